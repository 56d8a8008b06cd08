/*
 * Converts a Unity Rect to and from a dictionary of four float members keyed xMin, yMin, xMax and
 * yMax. Each member's ConvertResult is merged into one result, so a problem with any single edge
 * shows up in the value returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace FullSerializer.Internal.DirectConverters {
public class RectDirectConverter : ConverterBase<Rect> {
/// <summary>
/// Returns default(Rect), a rect with all four edges at zero.
/// </summary>
public override object CreateInstance2(SerializedData data, Type storageType) {
return default(Rect);
}
public RectDirectConverter() {
}
protected override ConvertResult DeserializeRectComponents(Dictionary<string, SerializedData> data, ref Rect model) {
ConvertResult result = ConvertResult.Success;
// Unity's xMin setter keeps xMax fixed and its xMax setter keeps xMin fixed, so each min is set
// before its max. For example, starting from zero, stored values 2 and 5 give x 2 and width 3.
float xMin = model.xMin;
result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "xMin", out xMin));
model.xMin = xMin;
float yMin = model.yMin;
result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "yMin", out yMin));
model.yMin = yMin;
float xMax = model.xMax;
result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "xMax", out xMax));
model.xMax = xMax;
float yMax = model.yMax;
result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "yMax", out yMax));
model.yMax = yMax;
return result;
}
protected override ConvertResult SerializeRectComponents(Rect model, Dictionary<string, SerializedData> serialized) {
ConvertResult result = ConvertResult.Success;
// The edges are written rather than position and size, so these keys match the ones
// DeserializeRectComponents reads.
result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "xMin", model.xMin));
result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "yMin", model.yMin));
result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "xMax", model.xMax));
result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "yMax", model.yMax));
return result;
}
}
}
