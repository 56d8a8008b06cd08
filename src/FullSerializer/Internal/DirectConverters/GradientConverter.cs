/*
 * Converts a Unity Gradient to and from a dictionary of named serialized members, storing its
 * alpha keys and color keys under fixed names, and supplies an empty Gradient as the starting
 * instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FullSerializer.Internal.DirectConverters
{
    public class GradientConverter : ConverterBase<Gradient>
    {
        protected override ConvertResult WriteGradientKeys(Gradient model, Dictionary<string, SerializedData> serialized)
        {
            var result = ConvertResult.Success;
            // Each member's result is added onto the running result, so the outcome of both key
            // arrays is reported together.
            result += SerializeMember(serialized, null, "alphaKeys", model.alphaKeys);
            result += SerializeMember(serialized, null, "colorKeys", model.colorKeys);
            return result;
        }
        protected override ConvertResult ReadGradientKeys(Dictionary<string, SerializedData> data, ref Gradient model)
        {
            var result = ConvertResult.Success;
            var t1 = model.alphaKeys;
            result += DeserializeMember(data, null, "alphaKeys", out t1);
            // The read array is assigned back through the property so the gradient takes the
            // deserialized keys.
            model.alphaKeys = t1;
            var t2 = model.colorKeys;
            result += DeserializeMember(data, null, "colorKeys", out t2);
            model.colorKeys = t2;
            return result;
        }
        public override object CreateInstance(SerializedData data, Type storageType)
        {
            // The serialized data and storage type are ignored here; members are filled in
            // separately.
            return new Gradient();
        }
    }
}
