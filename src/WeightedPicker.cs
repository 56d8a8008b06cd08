using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a key at random with chance proportional to its weight; keys with weight 0 or less are never picked.
/// </summary>
public class WeightedPicker<T> {
	private readonly List<KeyValuePair<T, int>> items = new List<KeyValuePair<T, int>>();
	private readonly int total;

	public WeightedPicker(IEnumerable<KeyValuePair<T, int>> weights) {
		foreach (KeyValuePair<T, int> pair in weights) {
			if (pair.Value > 0) {
				items.Add(pair);
				total += pair.Value;
			}
		}
	}

	/// <summary>
	/// Returns default(T) when no key has a positive weight.
	/// </summary>
	public T Pick() {
		if (total <= 0) {
			return default(T);
		}
		int roll = Random.Range(0, total);
		foreach (KeyValuePair<T, int> pair in items) {
			if (roll < pair.Value) {
				return pair.Key;
			}
			roll -= pair.Value;
		}
		return items[items.Count - 1].Key;
	}
}

public static class WeightedPickerExtensions {
	public static WeightedPicker<T> ToWeightedPicker<T>(this IEnumerable<KeyValuePair<T, int>> weights) {
		return new WeightedPicker<T>(weights);
	}
}
