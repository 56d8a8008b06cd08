/*
 * Converts a Unity Bounds to and from a keyed dictionary of serialized data, storing the box as
 * two Vector3 members, "center" and "size". The read and write methods use the same two keys, so
 * they must stay matched.
 */
using FullSerializer;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FullSerializer.Internal.DirectConverters
{
	public class BoundsDirectConverter : ConverterBase<Bounds>
	{
		public BoundsDirectConverter()
		{
		}

		public override object CreateInstance(SerializedData data, Type storageType)
		{
			// The default Bounds has zero center and zero size.
			return default(Bounds);
		}

		protected override ConvertResult ReadCenterAndSize(Dictionary<string, SerializedData> data, ref Bounds model)
		{
			ConvertResult result = ConvertResult.Success;
			Vector3 vector = model.center;
			// Results are combined with Merge instead of returning early, so size is still read
			// after a center failure.
			result = ConvertResult.Merge(result, base.DeserializeMember<Vector3>(data, null, "center", out vector));
			model.center = vector;
			Vector3 vector2 = model.size;
			result = ConvertResult.Merge(result, base.DeserializeMember<Vector3>(data, null, "size", out vector2));
			model.size = vector2;
			return result;
		}

		protected override ConvertResult WriteCenterAndSize(Bounds model, Dictionary<string, SerializedData> serialized)
		{
			ConvertResult result = ConvertResult.Success;
			// These keys must match the ones ReadCenterAndSize looks up.
			result = ConvertResult.Merge(result, base.SerializeMember<Vector3>(serialized, null, "center", model.center));
			result = ConvertResult.Merge(result, base.SerializeMember<Vector3>(serialized, null, "size", model.size));
			return result;
		}
	}
}
