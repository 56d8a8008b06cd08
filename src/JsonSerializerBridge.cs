/*
 * Converts objects to and from compact JSON through one shared FullSerializer instance, and every
 * call asserts the serializer's result succeeded instead of returning the failure.
 */
using UnityEngine;
using System;
using FullSerializer;

public static class JsonSerializerBridge {


	static readonly fsSerializer serializer = new fsSerializer();

    
	public static string SerializeToJson(Type type, object value) {
		fsData data;
		serializer.TrySerialize(type, value, out data).AssertSuccess();

		return fsJsonPrinter.CompressedJson (data);
	}

	public static object DeserializeFromJson(Type type, string json) {
		fsData data = fsJsonParser.Parse (json);

		// Starting from null makes the serializer build a new instance of the given type.
		object deserialized = null;
		serializer.TryDeserialize(data, type, ref deserialized).AssertSuccess();

		return deserialized;
	}

	/// <summary>
	/// if u send a string also can fill the data
	/// </summary>
	public static void PopulateFromJson(Type type, string json, object target) {
		fsData data = fsJsonParser.Parse (json);

		// A non-null target makes FullSerializer fill that existing object in place.
		serializer.TryDeserialize(data, type, ref target).AssertSuccess();
	}
}
