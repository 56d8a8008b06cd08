namespace FullSerializer.Internal.DirectConverters {
    public class LayerMaskConverter : ConverterBase<UnityEngine.LayerMask> {
        protected override ConvertResult ReadValue(System.Collections.Generic.Dictionary<string, SerializedData> data, ref UnityEngine.LayerMask model) {
            ConvertResult result = ConvertResult.Success;
            int value; value = model.value;
            // Reads the "value" entry written by WriteValue and merges its status into the result.
            result = ConvertResult.Merge(result, DeserializeMember<int>(data, null, "value", out value));
            // Assigned even when deserialization reports failure, so the mask holds whatever
            // DeserializeMember set through the out parameter.
            model.value = value;
            return result;
        }

        protected override ConvertResult WriteValue(UnityEngine.LayerMask model, System.Collections.Generic.Dictionary<string, SerializedData> serialized) {
            ConvertResult result = ConvertResult.Success;
            // Stores the whole mask as one integer under "value", the same key ReadValue looks up.
            result = ConvertResult.Merge(result, SerializeMember<int>(serialized, null, "value", model.value));
            return result;
        }

        public override object CreateDefaultValue42(SerializedData data, System.Type storageType) {
            // A default LayerMask has a value of 0, meaning no layers selected.
            return default(UnityEngine.LayerMask);
        }
    }
}
