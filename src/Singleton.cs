using UnityEngine;

/// <summary>
/// A MonoBehaviour singleton: the first use finds the one in the scene, or makes a GameObject that
/// carries it and survives scene loads (NetworkSync keeps its clock running in Update). OnCreated runs
/// once when the instance is taken.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
				instance.OnCreated();
			}
			return instance;
		}
	}

	public virtual void OnCreated() {
	}
}
