/// <summary>
/// A plain C# singleton made with new T() on first use. Only OnCreated runs on creation; the other
/// hooks are for subclasses (EventBus's load, save and reset overrides drop every subscription, so
/// nothing calls them on a timer).
/// </summary>
public abstract class LazySingleton<T> where T : LazySingleton<T>, new() {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T();
				instance.OnCreated();
			}
			return instance;
		}
	}

	public virtual void OnCreated() {
	}

	public virtual void OnLoad() {
	}

	public virtual void OnSave() {
	}

	public virtual void OnReset() {
	}

	public virtual void OnUpdate() {
	}
}
