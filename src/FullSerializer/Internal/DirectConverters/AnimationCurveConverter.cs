/*
 * Converts a UnityEngine.AnimationCurve to and from a dictionary of named serialized members: its
 * keyframes and its pre- and post-wrap modes. CreateCurve5 supplies a new curve. WriteCurveSet8
 * stores the three members under fixed keys, and ReadCurveSet15 reads those keys back into a curve
 * passed by reference. Both directions merge each member's outcome into one ConvertResult.
 */
#pragma warning disable 0162
#pragma warning disable 1591

namespace FullSerializer.Internal.DirectConverters {
    public class AnimationCurveConverter : ConverterBase<UnityEngine.AnimationCurve> {
        /// <summary>
        /// Ignores both arguments and returns a curve made by the parameterless constructor.
        /// </summary>
        public override object CreateCurve5(SerializedData data, System.Type storageType) {
            return new UnityEngine.AnimationCurve();
        }
        protected override ConvertResult WriteCurveSet8(UnityEngine.AnimationCurve model, System.Collections.Generic.Dictionary<string, SerializedData> serialized) {
            // Every member is attempted even if an earlier one fails, because each call runs
            // before its result is merged.
            var result = ConvertResult.Success;
            // These key names must match the ones ReadCurveSet15 looks up.
            result = ConvertResult.Merge(result, SerializeMember(serialized, null, "keys", model.keys));
            result = ConvertResult.Merge(result, SerializeMember(serialized, null, "preWrapMode", model.preWrapMode));
            result = ConvertResult.Merge(result, SerializeMember(serialized, null, "postWrapMode", model.postWrapMode));
            return result;
        }
        protected override ConvertResult ReadCurveSet15(System.Collections.Generic.Dictionary<string, SerializedData> data, ref UnityEngine.AnimationCurve model) {
            var result = ConvertResult.Success;
            UnityEngine.Keyframe[] keys = model.keys;
            // Because keys is passed as out, its value copied from the model is never seen by
            // DeserializeMember and always gets replaced, so model.keys takes whatever comes back, even
            // when reading fails.
            result = ConvertResult.Merge(result, DeserializeMember(data, null, "keys", out keys));
            model.keys = keys;
            UnityEngine.WrapMode preWrapMode = model.preWrapMode;
            // As with keys, the out argument discards the value just copied from the model.
            result = ConvertResult.Merge(result, DeserializeMember(data, null, "preWrapMode", out preWrapMode));
            model.preWrapMode = preWrapMode;
            UnityEngine.WrapMode postWrapMode = model.postWrapMode;
            result = ConvertResult.Merge(result, DeserializeMember(data, null, "postWrapMode", out postWrapMode));
            model.postWrapMode = postWrapMode;
            return result;
        }
    }
}

#pragma warning restore 0162
#pragma warning restore 1591
