/*
 * Base asset for level missions; each subclass builds its own description text.
 */
using UnityEngine;

public abstract class Mission : ScriptableObject {
	public abstract string GetDescription();
}
