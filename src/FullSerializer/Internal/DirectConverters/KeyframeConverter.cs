/*
 * Converts a Unity Keyframe to and from a dictionary of named members, using the same five keys in
 * both directions. Each member's outcome is folded into one result with ConvertResult.Merge, so a
 * failing member does not stop the rest from being processed.
 */
using System;
using System.Collections.Generic;

namespace FullSerializer.Internal.DirectConverters {
	public class KeyframeConverter : ConverterBase<UnityEngine.Keyframe> {
		/// <summary>
		/// Key names must match those read below, or stored data will not load back.
		/// </summary>
		protected override ConvertResult SerializeKeyframe07(UnityEngine.Keyframe model, Dictionary<string, SerializedData> serialized) {
			var result = ConvertResult.Success;
			result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "time", model.time));
			result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "value", model.value));
			result = ConvertResult.Merge(result, this.SerializeMember<int>(serialized, null, "tangentMode", model.tangentMode));
			result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "inTangent", model.inTangent));
			result = ConvertResult.Merge(result, this.SerializeMember<float>(serialized, null, "outTangent", model.outTangent));
			return result;
		}

		protected override ConvertResult DeserializeKeyframe08(Dictionary<string, SerializedData> data, ref UnityEngine.Keyframe model) {
			var result = ConvertResult.Success;
			// The seed value is discarded, because the out argument always overwrites it.
			float time = model.time;
			result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "time", out time));
			// Keyframe members are properties, which cannot be passed as out, so each value passes
			// through a local.
			model.time = time;
			float value = model.value;
			result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "value", out value));
			model.value = value;
			int tangentMode = model.tangentMode;
			result = ConvertResult.Merge(result, this.DeserializeMember<int>(data, null, "tangentMode", out tangentMode));
			model.tangentMode = tangentMode;
			float inTangent = model.inTangent;
			result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "inTangent", out inTangent));
			model.inTangent = inTangent;
			float outTangent = model.outTangent;
			result = ConvertResult.Merge(result, this.DeserializeMember<float>(data, null, "outTangent", out outTangent));
			model.outTangent = outTangent;
			return result;
		}

		public override object CreateKeyframeInstance19(SerializedData data, Type storageType) {
			// Returns a zero-valued Keyframe for the deserialize method to fill through its ref
			// parameter.
			return default(UnityEngine.Keyframe);
		}
	}
}
