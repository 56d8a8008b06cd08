using UnityEngine;

/// <summary>
/// A ScriptableObject of which the game has one asset, loaded on first use from Resources under the
/// class name (DataManager comes from Resources/DataManager).
/// </summary>
public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Resources.Load<T>(typeof(T).Name);
				if (instance == null) {
					Debug.LogError("No " + typeof(T).Name + " asset in Resources");
				}
			}
			return instance;
		}
	}
}
