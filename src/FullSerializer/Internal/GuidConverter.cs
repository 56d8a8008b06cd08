/*
 * Converts Guid values to and from JSON strings, and fails deserialization on any non-string data.
 */
namespace FullSerializer.Internal {
	using System;

	public class GuidConverter : ConverterBase {
		public override bool RejectsCycles (Type storageType) {
			return false;
		}

		public override bool CanProcess (Type type) {
			return type == typeof(Guid);
		}

		public override ProcessResult TryDeserialize (SerializedData data, ref object instance, Type storageType) {
			if (data.IsString) {
				// The Guid string constructor throws on malformed text instead of returning a
				// failure result.
				instance = new Guid(data.AsString);
				return ProcessResult.Success;
			}
			return ProcessResult.Fail(@"fsGuidConverter encountered an unknown JSON data type");
		}

		public override bool RejectsInheritance (Type storageType) {
			return false;
		}

		public override ProcessResult TrySerialize (object instance, out SerializedData serialized, Type storageType) {
			Guid guid = (Guid)instance;
			// ToString with no format writes the hyphenated 32-hex-digit form, which the string
			// constructor above can parse back.
			serialized = new SerializedData (guid.ToString ());
			return ProcessResult.Success;
		}

		public override object CreateInstance (SerializedData data, Type storageType) {
			// Returns a boxed default Guid, which TryDeserialize overwrites through its ref
			// parameter.
			return new Guid();
		}
	}
}
