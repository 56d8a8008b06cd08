// Stand-in for the serializable-dictionary asset's SerializableDictionaryBase<TKey,TValue>: a dictionary that JsonUtility fills through two arrays, {"keys":[...],"values":[...]}.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SerializableDictionaryBase<TKey, TValue> : IDictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField] TKey[] keys = new TKey[0];
    [SerializeField] TValue[] values = new TValue[0];

    [NonSerialized] Dictionary<TKey, TValue> dict;
    [NonSerialized] TKey[] syncedKeys;
    [NonSerialized] TValue[] syncedValues;

    /// <summary>The dictionary, rebuilt from the arrays whenever they were replaced (by deserialisation or a copy).</summary>
    Dictionary<TKey, TValue> D
    {
        get
        {
            if (dict == null || !ReferenceEquals(keys, syncedKeys) || !ReferenceEquals(values, syncedValues))
            {
                dict = new Dictionary<TKey, TValue>();
                if (keys != null)
                    for (int i = 0; i < keys.Length; i++)
                        if (keys[i] != null) dict[keys[i]] = values != null && i < values.Length ? values[i] : default(TValue);
                syncedKeys = keys;
                syncedValues = values;
            }
            return dict;
        }
    }

    void WriteBack()
    {
        keys = new TKey[dict.Count];
        values = new TValue[dict.Count];
        dict.Keys.CopyTo(keys, 0);
        dict.Values.CopyTo(values, 0);
        syncedKeys = keys;
        syncedValues = values;
    }

    public void OnBeforeSerialize() { if (dict != null) { Dictionary<TKey, TValue> d = D; WriteBack(); } }
    public void OnAfterDeserialize() { dict = null; }

    public TValue this[TKey key]
    {
        get { return D[key]; }
        set { D[key] = value; WriteBack(); }
    }

    public ICollection<TKey> Keys { get { return D.Keys; } }
    public ICollection<TValue> Values { get { return D.Values; } }
    public int Count { get { return D.Count; } }
    public bool IsReadOnly { get { return false; } }

    public void Add(TKey key, TValue value) { D.Add(key, value); WriteBack(); }
    public void Add(KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }
    public bool ContainsKey(TKey key) { return D.ContainsKey(key); }
    public bool Contains(KeyValuePair<TKey, TValue> item) { return ((ICollection<KeyValuePair<TKey, TValue>>)D).Contains(item); }
    public bool TryGetValue(TKey key, out TValue value) { return D.TryGetValue(key, out value); }
    public void Clear() { D.Clear(); WriteBack(); }
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { ((ICollection<KeyValuePair<TKey, TValue>>)D).CopyTo(array, arrayIndex); }

    public bool Remove(TKey key)
    {
        bool removed = D.Remove(key);
        if (removed) WriteBack();
        return removed;
    }

    public bool Remove(KeyValuePair<TKey, TValue> item)
    {
        bool removed = ((ICollection<KeyValuePair<TKey, TValue>>)D).Remove(item);
        if (removed) WriteBack();
        return removed;
    }

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return D.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
