/*
 * Converts Unity GUIStyleState values to and from a dictionary of serialized members, covering
 * only the background texture and the text color under fixed keys. Every field is attempted even
 * after an earlier one fails, and the per-field results are combined with Merge. Creation returns
 * a blank state that deserialization then fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FullSerializer.Internal.DirectConverters {
    public class StyleStateConverter : ConverterBase<GUIStyleState> {
        protected override ConvertResult SerializeStyleStateFields10(GUIStyleState model, Dictionary<string, SerializedData> serialized) {
            var result = ConvertResult.Success;
            result = ConvertResult.Merge(result, SerializeMember<Texture2D>(serialized, null, "background", model.background));
            result = ConvertResult.Merge(result, SerializeMember<Color>(serialized, null, "textColor", model.textColor));

            return result;
        }

        protected override ConvertResult DeserializeStyleStateFields08(Dictionary<string, SerializedData> data, ref GUIStyleState model) {
            var result = ConvertResult.Success;

            Texture2D background = model.background;
            // The value read through the out variable is assigned back to the model on the next
            // line.
            result = ConvertResult.Merge(result, DeserializeMember<Texture2D>(data, null, "background", out background));
            model.background = background;
            Color textColor = model.textColor;
            result = ConvertResult.Merge(result, DeserializeMember<Color>(data, null, "textColor", out textColor));
            model.textColor = textColor;

            return result;
        }

        /// <summary>
        /// Both arguments are ignored, so every call returns the same empty default state.
        /// </summary>
        public override object CreateStyleState04(SerializedData data, Type storageType) {
            return new GUIStyleState();
        }
    }
}
