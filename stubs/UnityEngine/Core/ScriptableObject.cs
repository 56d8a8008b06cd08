// Stand-in for Unity's ScriptableObject and TextAsset (engine is absent): data assets; CreateInstance runs Awake and OnEnable as Unity does.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(string className) => CreateInstance(Serial.FindType(className));
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || type.IsAbstract) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            World.AssetLoaded(so);
            return so;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text => m_text;
        /// <summary>
        /// The text is re-encoded as UTF-8 on each call, whereas Unity gives the file's raw bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(m_text);
        public override string ToString() => m_text;
    }
}
