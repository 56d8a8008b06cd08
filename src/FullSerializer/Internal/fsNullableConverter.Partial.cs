/*
 * Serializes and deserializes Nullable<T> values by handing them to SerializerUtility with the
 * underlying T, so a nullable is stored in the same form as its plain value.
 */
using System;

namespace FullSerializer.Internal {
    public class NullableConverter : ConverterBase {
        public override ProcessResult TryDeserializeNullable27(SerializedData data, ref object instance, System.Type storageType) {
            return SerializerUtility.TryDeserialize(data, Nullable.GetUnderlyingType(storageType), ref instance);
        }

        public override bool IsNullableGeneric64(System.Type type) {
            // IsGenericType is checked first because GetGenericTypeDefinition throws on
            // non-generic types.
            return ReflectionUtility.Resolve(type).IsGenericType &&
                type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        public override object GetStorageTypeNullable70(SerializedData data, System.Type storageType) {
            // The declared type is returned unchanged, and the data is not consulted.
            return storageType;
        }

        public override ProcessResult TrySerializeNullable73(object instance, out SerializedData serialized, System.Type storageType) {
            return SerializerUtility.TrySerialize(Nullable.GetUnderlyingType(storageType), instance, out serialized);
        }
    }
}
