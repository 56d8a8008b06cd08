/*
 * Converts System.WeakReference values to and from a dictionary holding the referenced target and
 * its resurrection-tracking flag. Serialization writes both entries only while the target is
 * alive, so a collected reference becomes an empty dictionary. Deserialization builds a new
 * WeakReference only when a "Target" entry exists; otherwise the passed-in instance is left
 * unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using FullSerializer.Internal;

namespace FullSerializer.Internal {
    public class WeakReferenceConverter : ConverterBase {
        /// <summary>
        /// Starts as a reference to null, which deserialization replaces when the data carries a
        /// target.
        /// </summary>
        public override object CreateWeakReference11 (SerializedData data, Type storageType){ return new System.WeakReference(default(object)); }
        public override bool IsWeakReference15 (Type type){ return type == typeof(System.WeakReference); }
        public override bool RejectsType15 (Type storageType){ return false; }
        public override bool RejectsType19 (Type storageType){ return false; }
        /// <summary>
        /// The target is serialized with object as its declared type, and a failure there returns
        /// early without adding either entry.
        /// </summary>
        public override ProcessResult SerializeWeakReference25 (object instance, out SerializedData serialized, Type storageType) { System.WeakReference weakReference = (System.WeakReference)instance; ProcessResult result = ProcessResult.Success; serialized = SerializedData.CreateDictionary(); if (weakReference.IsAlive) { SerializedData serializedTarget; ProcessResult targetResult; if ((targetResult = result = ProcessResult.Merge(result, SerializerUtility.TrySerialize<object>(weakReference.Target, out serializedTarget))).Failed) { return result; } serialized.AsDictionary["Target"] = serializedTarget; serialized.AsDictionary["TrackResurrection"] = new SerializedData(weakReference.TrackResurrection); } return result; }
        /// <summary>
        /// Data that is not an object fails before any entry is read; a missing or non-bool
        /// "TrackResurrection" falls back to false.
        /// </summary>
        public override ProcessResult DeserializeWeakReference7 (SerializedData data, ref object instance, Type storageType) { ProcessResult result = ProcessResult.Success; ProcessResult typeResult; if ((typeResult = result = ProcessResult.Merge(result, CheckType(data, DataKind.Object))).Failed) { return result; } if (data.AsDictionary.ContainsKey("Target")) { SerializedData serializedTarget = data.AsDictionary["Target"]; object target = default(object); ProcessResult targetResult; if ((targetResult = result = ProcessResult.Merge(result, SerializerUtility.TryDeserialize(serializedTarget, typeof(object), ref target))).Failed) { return result; } bool trackResurrection = false; if (data.AsDictionary.ContainsKey("TrackResurrection") && data.AsDictionary["TrackResurrection"].IsBool) { trackResurrection = data.AsDictionary["TrackResurrection"].AsBool; } instance = new System.WeakReference(target, trackResurrection); } return result; }
    }
}
