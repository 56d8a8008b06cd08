namespace FullSerializer.Internal {
    public class ForwardingConverter : ConverterBase2 {
        public override void ENCKBIIPFFP(System.Type storageType, object instance) {
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).ENCKBIIPFFP(storageType);
        }
        public override void IEMIBCIELOE(System.Type storageType, object instance, ref SerializedData data) {
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).IEMIBCIELOE(storageType, ref data);
        }
        public override void COIAPGHHMAN(System.Type storageType, object instance) {
            if (instance == null) {
                return;
            }
            ((TypedConverter)instance).COIAPGHHMAN(storageType);
        }
        public override bool LJLALGHLLAI(System.Type type) {
            return typeof(TypedConverter).IsAssignableFrom(type);
        }
        public ForwardingConverter() {
        }
        public override void KLDBMIFHLJO(System.Type storageType, object instance, ref SerializedData data) {
            if (!(instance is TypedConverter)) {
                throw new System.InvalidCastException(string.Concat(new object[]{"Please ensure the converter for ", storageType, " actually returns an instance of it, not an instance of ", instance.GetType()}));
            }
            ((TypedConverter)instance).KFDFJONJHJJ(storageType, ref data);
        }
    }
}
