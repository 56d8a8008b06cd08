/*
 * Routes serialization lifecycle hooks for types assignable to TypedConverter to the instance's
 * own methods, so each object runs its own before and after steps. CanProcess picks these types.
 * Each hook casts the instance and passes on the storage type and, where given, the serialized
 * data.
 */
namespace FullSerializer.Internal {
    public class ForwardingConverter : ConverterBase2 {
        public override void OnBeforeSerialize(System.Type storageType, object instance) {
            // A null instance has nothing to forward to, so the hook does nothing.
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).OnBeforeSerialize(storageType);
        }
        public override void OnAfterSerialize(System.Type storageType, object instance, ref SerializedData data) {
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).OnAfterSerialize(storageType, ref data);
        }
        public override void OnAfterDeserialize(System.Type storageType, object instance) {
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).OnAfterDeserialize(storageType);
        }
        public override bool CanProcess(System.Type type) {
            // True for TypedConverter itself and for any type deriving from or implementing it.
            return typeof(TypedConverter).IsAssignableFrom(type);
        }
        public ForwardingConverter() {
        }
        public override void OnBeforeDeserializeAfterInstanceCreation(System.Type storageType, object instance, ref SerializedData data) {
            // A wrong instance type is reported here as an InvalidCastException naming both the
            // storage type and the actual type, instead of being left to the cast below.
            if (!(instance is TypedConverter)) {
                throw new System.InvalidCastException(string.Concat(new object[]{"Please ensure the converter for ", storageType, " actually returns an instance of it, not an instance of ", instance.GetType()}));
            }
            ((TypedConverter)instance).OnBeforeDeserialize(storageType, ref data);
        }
    }
}
