/*
 * Value type that bundles a product id, a receipt, string metadata, failure and completion
 * callbacks, and an owning MonoBehaviour. Copies share one Metadata dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct PurchaseRequest
	{
	public string ProductId;

	public string Receipt;

	public Dictionary<string, string> Metadata;

	public Action<string> OnFailed;

	public Action<long, string> OnComplete;

	public MonoBehaviour Owner;
}
