// Stand-in for the FullSerializer core's converter bases (the library's core is absent; the converters themselves are in src/FullSerializer): ConverterBase, ConverterBase<T>, ConverterBase2, TypedConverter.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    /// <summary>
    /// Base of a converter that owns how some types are written and read. The converters in src
    /// each override the same few roles under their own names, so every role is a chain of
    /// virtual members: the serializer calls the first one, and each default hands on to the next,
    /// so whichever link a converter overrides is the one that runs.
    ///   handles a type:      CanProcess -> HasAddMethod -> CanProcessDateOrTime -> IsWeakReference15 -> IsNullableGeneric64 -> false
    ///   read:                TryDeserialize -> DeserializeIndexedList -> TryDeserializeDateString -> DeserializeWeakReference7 -> TryDeserializeNullable27 -> fail
    ///   write:               TrySerialize -> SerializeGenericItems -> TrySerializeRoundTrip -> SerializeWeakReference25 -> TrySerializeNullable73 -> fail
    ///   new instance:        CreateInstance -> CreateDefaultInstance -> CreateWeakReference11 -> GetStorageTypeNullable70 -> CreateFallback
    ///   cycle support:       RequestCycleSupport -> RejectsCycles -> RejectsType15 -> true
    ///   inheritance support: RequestInheritanceSupport -> RejectsInheritance -> RejectsType19 -> true ("$type" is written when true)
    /// </summary>
    public abstract class ConverterBase
    {
        // ---- handles a type
        public virtual bool CanProcess(Type type) { return HasAddMethod(type); }
        public virtual bool HasAddMethod(Type type) { return CanProcessDateOrTime(type); }
        public virtual bool CanProcessDateOrTime(Type type) { return IsWeakReference15(type); }
        public virtual bool IsWeakReference15(Type type) { return IsNullableGeneric64(type); }
        public virtual bool IsNullableGeneric64(Type type) { return false; }

        // ---- read
        public virtual ProcessResult TryDeserialize(SerializedData data, ref object instance, Type storageType) { return DeserializeIndexedList(data, ref instance, storageType); }
        public virtual ProcessResult DeserializeIndexedList(SerializedData data, ref object instance, Type storageType) { return TryDeserializeDateString(data, ref instance, storageType); }
        public virtual ProcessResult TryDeserializeDateString(SerializedData data, ref object instance, Type storageType) { return DeserializeWeakReference7(data, ref instance, storageType); }
        public virtual ProcessResult DeserializeWeakReference7(SerializedData data, ref object instance, Type storageType) { return TryDeserializeNullable27(data, ref instance, storageType); }
        public virtual ProcessResult TryDeserializeNullable27(SerializedData data, ref object instance, Type storageType) { return ProcessResult.Fail(GetType().Name + " cannot read " + storageType); }

        // ---- write
        public virtual ProcessResult TrySerialize(object instance, out SerializedData serialized, Type storageType) { return SerializeGenericItems(instance, out serialized, storageType); }
        public virtual ProcessResult SerializeGenericItems(object instance, out SerializedData serialized, Type storageType) { return TrySerializeRoundTrip(instance, out serialized, storageType); }
        public virtual ProcessResult TrySerializeRoundTrip(object instance, out SerializedData serialized, Type storageType) { return SerializeWeakReference25(instance, out serialized, storageType); }
        public virtual ProcessResult SerializeWeakReference25(object instance, out SerializedData serialized, Type storageType) { return TrySerializeNullable73(instance, out serialized, storageType); }
        public virtual ProcessResult TrySerializeNullable73(object instance, out SerializedData serialized, Type storageType) { serialized = null; return ProcessResult.Fail(GetType().Name + " cannot write " + storageType); }

        // ---- new instance
        public virtual object CreateInstance(SerializedData data, Type storageType) { return CreateDefaultInstance(data, storageType); }
        public virtual object CreateDefaultInstance(SerializedData data, Type storageType) { return CreateWeakReference11(data, storageType); }
        public virtual object CreateWeakReference11(SerializedData data, Type storageType) { return GetStorageTypeNullable70(data, storageType); }
        public virtual object GetStorageTypeNullable70(SerializedData data, Type storageType) { return CreateFallback(data, storageType); }
        protected virtual object CreateFallback(SerializedData data, Type storageType) { return MetaType.Get(SerializerUtility.Config, storageType).CreateInstance(); }

        // ---- cycle and inheritance support
        public virtual bool RequestCycleSupport(Type storageType) { return RejectsCycles(storageType); }
        public virtual bool RejectsCycles(Type storageType) { return RejectsType15(storageType); }
        public virtual bool RejectsType15(Type storageType) { return true; }
        public virtual bool RequestInheritanceSupport(Type storageType) { return RejectsInheritance(storageType); }
        public virtual bool RejectsInheritance(Type storageType) { return RejectsType19(storageType); }
        public virtual bool RejectsType19(Type storageType) { return true; }

        // ---- helpers
        protected ProcessResult CheckType(SerializedData data, DataKind kind)
        {
            if (data == null || data.Type != kind) return ProcessResult.Fail(GetType().Name + " expected " + kind + " but got " + (data == null ? DataKind.Null : data.Type) + " in " + data);
            return ProcessResult.Success;
        }

        protected ProcessResult CheckKey(SerializedData data, string key, out SerializedData subitem)
        {
            subitem = null;
            if (data == null || !data.IsDictionary) return ProcessResult.Fail(GetType().Name + " expected an object holding \"" + key + "\"");
            if (!data.AsDictionary.TryGetValue(key, out subitem)) return ProcessResult.Fail(GetType().Name + " requires a <" + key + "> key in the data " + data);
            return ProcessResult.Success;
        }
    }

    /// <summary>
    /// A direct converter: writes a T as a JSON object, field by field. The subclasses in src each
    /// name the three steps their own way; each step is a chain as in ConverterBase:
    ///   write:        WriteCurveSet8 -> WriteCenterAndSize -> WriteGradientKeys -> SerializeKeyframe07 -> WriteValue -> SerializeRectComponents -> SerializeStyleStateFields10
    ///   read:         ReadCurveSet15 -> ReadCenterAndSize -> ReadGradientKeys -> DeserializeKeyframe08 -> ReadValue -> DeserializeRectComponents -> DeserializeStyleStateFields08
    ///   new instance: (ConverterBase chain) -> CreateCurve5 -> CreateKeyframeInstance19 -> CreateDefaultValue42 -> CreateInstance2 -> CreateStyleState04 -> new T
    /// Member helpers: SerializeMember, DeserializeMember.
    /// </summary>
    public abstract class ConverterBase<TModel> : ConverterBase
    {
        public override bool CanProcess(Type type) { return type == typeof(TModel); }
        public override bool RequestCycleSupport(Type storageType) { return false; }
        public override bool RequestInheritanceSupport(Type storageType) { return false; }

        public override ProcessResult TrySerialize(object instance, out SerializedData serialized, Type storageType)
        {
            serialized = SerializedData.CreateDictionary();
            return WriteCurveSet8((TModel)instance, serialized.AsDictionary);
        }

        public override ProcessResult TryDeserialize(SerializedData data, ref object instance, Type storageType)
        {
            ProcessResult result = CheckType(data, DataKind.Object);
            if (result.Failed) return result;
            TModel model = instance is TModel m ? m : (TModel)CreateInstance(data, storageType);
            result = ProcessResult.Merge(result, ReadCurveSet15(data.AsDictionary, ref model));
            instance = model;
            return result;
        }

        // ---- write chain
        protected virtual ConvertResult WriteCurveSet8(TModel model, Dictionary<string, SerializedData> serialized) { return WriteCenterAndSize(model, serialized); }
        protected virtual ConvertResult WriteCenterAndSize(TModel model, Dictionary<string, SerializedData> serialized) { return WriteGradientKeys(model, serialized); }
        protected virtual ConvertResult WriteGradientKeys(TModel model, Dictionary<string, SerializedData> serialized) { return SerializeKeyframe07(model, serialized); }
        protected virtual ConvertResult SerializeKeyframe07(TModel model, Dictionary<string, SerializedData> serialized) { return WriteValue(model, serialized); }
        protected virtual ConvertResult WriteValue(TModel model, Dictionary<string, SerializedData> serialized) { return SerializeRectComponents(model, serialized); }
        protected virtual ConvertResult SerializeRectComponents(TModel model, Dictionary<string, SerializedData> serialized) { return SerializeStyleStateFields10(model, serialized); }
        protected virtual ConvertResult SerializeStyleStateFields10(TModel model, Dictionary<string, SerializedData> serialized) { return ConvertResult.Success; }

        // ---- read chain
        protected virtual ConvertResult ReadCurveSet15(Dictionary<string, SerializedData> data, ref TModel model) { return ReadCenterAndSize(data, ref model); }
        protected virtual ConvertResult ReadCenterAndSize(Dictionary<string, SerializedData> data, ref TModel model) { return ReadGradientKeys(data, ref model); }
        protected virtual ConvertResult ReadGradientKeys(Dictionary<string, SerializedData> data, ref TModel model) { return DeserializeKeyframe08(data, ref model); }
        protected virtual ConvertResult DeserializeKeyframe08(Dictionary<string, SerializedData> data, ref TModel model) { return ReadValue(data, ref model); }
        protected virtual ConvertResult ReadValue(Dictionary<string, SerializedData> data, ref TModel model) { return DeserializeRectComponents(data, ref model); }
        protected virtual ConvertResult DeserializeRectComponents(Dictionary<string, SerializedData> data, ref TModel model) { return DeserializeStyleStateFields08(data, ref model); }
        protected virtual ConvertResult DeserializeStyleStateFields08(Dictionary<string, SerializedData> data, ref TModel model) { return ConvertResult.Success; }

        // ---- new-instance chain (entered from the end of ConverterBase's)
        protected override object CreateFallback(SerializedData data, Type storageType) { return CreateCurve5(data, storageType); }
        public virtual object CreateCurve5(SerializedData data, Type storageType) { return CreateKeyframeInstance19(data, storageType); }
        public virtual object CreateKeyframeInstance19(SerializedData data, Type storageType) { return CreateDefaultValue42(data, storageType); }
        public virtual object CreateDefaultValue42(SerializedData data, Type storageType) { return CreateInstance2(data, storageType); }
        public virtual object CreateInstance2(SerializedData data, Type storageType) { return CreateStyleState04(data, storageType); }
        public virtual object CreateStyleState04(SerializedData data, Type storageType) { return MetaType.Get(SerializerUtility.Config, typeof(TModel)).CreateInstance(); }

        // ---- member helpers
        protected ConvertResult SerializeMember<TMember>(Dictionary<string, SerializedData> data, Type overrideConverterType, string name, TMember value)
        {
            SerializedData memberData;
            ProcessResult result = SerializerUtility.TrySerialize(typeof(TMember), value, out memberData);
            if (result.Succeeded) data[name] = memberData;
            return result;
        }

        protected ConvertResult DeserializeMember<TMember>(Dictionary<string, SerializedData> data, Type overrideConverterType, string name, out TMember value)
        {
            SerializedData memberData;
            if (!data.TryGetValue(name, out memberData))
            {
                value = default(TMember);
                return ProcessResult.Fail("Unable to find member \"" + name + "\"");
            }
            object storage = null;
            ProcessResult result = SerializerUtility.TryDeserialize(memberData, typeof(TMember), ref storage);
            value = storage is TMember t ? t : default(TMember);
            return result;
        }
    }

    /// <summary>
    /// A processor: hooks run around the (de)serialization of the types it accepts.
    ///   CanProcess(type)                                                    accepts the type
    ///   OnBeforeSerialize(type, instance)                                   before serialization
    ///   OnAfterSerialize(type, instance, ref data)                          after serialization
    ///   OnBeforeDeserializeAfterInstanceCreation(type, instance, ref data)  after the instance is created, before it is filled
    ///   OnAfterDeserialize(type, instance)                                  after deserialization
    /// </summary>
    public abstract class ConverterBase2
    {
        public virtual bool CanProcess(Type type) { return false; }
        public virtual void OnBeforeSerialize(Type storageType, object instance) { }
        public virtual void OnAfterSerialize(Type storageType, object instance, ref SerializedData data) { }
        public virtual void OnBeforeDeserializeAfterInstanceCreation(Type storageType, object instance, ref SerializedData data) { }
        public virtual void OnAfterDeserialize(Type storageType, object instance) { }
    }

    /// <summary>
    /// Callbacks an object can take from ForwardingConverter: OnBeforeSerialize before it is written,
    /// OnAfterSerialize after it is written, OnBeforeDeserialize before it is filled, OnAfterDeserialize after.
    /// </summary>
    public interface TypedConverter
    {
        void OnBeforeSerialize(Type storageType);
        void OnAfterSerialize(Type storageType, ref SerializedData data);
        void OnBeforeDeserialize(Type storageType, ref SerializedData data);
        void OnAfterDeserialize(Type storageType);
    }
}
