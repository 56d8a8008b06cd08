using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourcesPreload : MonoBehaviour {
private Dictionary<string, Object> go_dict = new Dictionary<string, Object>();
void Awake()
{
	foreach (ResourceConfig config in configs) {
		var objs = Resources.LoadAll(config.path);
		foreach (var obj in objs) {
			var obj1 = obj as GameObject;
			if (obj1 == null) continue;
			go_dict[config.path + "/" + obj.name] = obj1.GetComponent (config.FetchAssemblyType ());
		}
	}
	GC.Collect();
}
    public T Load<T>(string path) where T:Object
    {
        if (!go_dict.ContainsKey(path)) {
            var go = Resources.Load(path) as GameObject;
            go_dict[path] = go.GetComponent<T>();
        }
        return go_dict[path] as T;
    }
    public ResourceConfig[] configs;
}
