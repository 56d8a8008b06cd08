using UnityEngine;
using System;
using FullSerializer;

public static class JsonSerializerBridge {


	/// <summary>
	/// One serializer instance is shared by every call in this class.
	/// </summary>
	static readonly HLJELJCGHIF serializer = new HLJELJCGHIF();

    
	public static string SerializeToJson(Type type, object value) {
		DGCOILENJGE data;
		serializer.OKECBCGCDDG(type, value, out data).MLDGKABDDPM();

		return CELGIGJHBPE.FCBFHEMHICO (data);
	}

	public static object DeserializeFromJson(Type type, string json) {
		DGCOILENJGE data = FCBLAGBLBPC.FAHKJFKCPGC (json);

		object deserialized = null;
		serializer.FGDKFKFDNEF(data, type, ref deserialized).MLDGKABDDPM();

		return deserialized;
	}

	/// <summary>
	/// if u send a string also can fill the data
	/// </summary>
	public static void PopulateFromJson(Type type, string json, object target) {
		DGCOILENJGE data = FCBLAGBLBPC.FAHKJFKCPGC (json);

		// Only the local copy of target is passed by ref, so if the serializer swaps in a new
		// instance, the caller never sees it.
		serializer.FGDKFKFDNEF(data, type, ref target).MLDGKABDDPM();
	}
}
