/*
 * Closes the generic base over CurrencyType keys and InAppPackage values as a concrete
 * serializable type.
 */
using System;
using UnityEngine;

[Serializable]
public class InAppPackageAsType : SerializableDictionaryBase<CurrencyType, InAppPackage>
{

}
