/*
 * Converts KeyValuePair values to and from a serialized dictionary holding "Key" and "Value"
 * entries. Each half is handled by SerializerUtility using the pair's generic argument types.
 * Messages from both halves are gathered into one ProcessResult instead of stopping at the first.
 */
namespace FullSerializer.Internal {
  public class PairConverter : ConverterBase
  {
    public override bool CanProcess(System.Type type)
    {
      // Resolve is tested first so GetGenericTypeDefinition only runs on generic types. For
      // example, KeyValuePair<string,int> passes and List<int> fails.
      return ReflectionUtility.Resolve(type).IsGenericType && (type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.KeyValuePair<,>));
    }
    public override ProcessResult TrySerialize(object instance, out SerializedData serialized, System.Type storageType)
    {
      System.Reflection.PropertyInfo b1 = ReflectionUtility.GetDeclaredProperty(storageType, "Key");
      System.Reflection.PropertyInfo b2 = ReflectionUtility.GetDeclaredProperty(storageType, "Value");
      object key = b1.GetValue(instance, null);
      object value = b2.GetValue(instance, null);
      System.Type[] types = storageType.GetGenericArguments();
      System.Type keyT = types[0];
      System.Type valueT = types[1];
      ProcessResult status = ProcessResult.Success;
      SerializedData statusKey;
      // A failed key still lets the value be serialized, because the messages are only added here.
      status.AddMessages(SerializerUtility.TrySerialize(keyT, key, out statusKey));
      SerializedData statusVal;
      status.AddMessages(SerializerUtility.TrySerialize(valueT, value, out statusVal));
      serialized = SerializedData.CreateDictionary();
      // Each entry is written only when its serialized form is not null, so the output may lack
      // one.
      if (SerializedData.IsNotEqual(statusKey, null)) { serialized.AsDictionary["Key"] = statusKey; }
      if (SerializedData.IsNotEqual(statusVal, null)) { serialized.AsDictionary["Value"] = statusVal; }
      return status;
    }
    public override ProcessResult TryDeserialize(SerializedData data, ref object instance, System.Type storageType)
    {
      ProcessResult status = ProcessResult.Success;
      SerializedData statusKey;
      // A missing "Key" or "Value" entry returns before any conversion. Merge keeps earlier
      // messages.
      if ((status = ProcessResult.Merge(status, CheckKey(data, "Key", out statusKey))).Failed) return status;
      SerializedData statusVal;
      if ((status = ProcessResult.Merge(status, CheckKey(data, "Value", out statusVal))).Failed) return status;
      System.Type[] types = storageType.GetGenericArguments();
      System.Type keyT = types[0];
      System.Type valueT = types[1];
      object key = null;
      object val = null;
      status.AddMessages(SerializerUtility.TryDeserialize(statusKey, keyT, ref key));
      status.AddMessages(SerializerUtility.TryDeserialize(statusVal, valueT, ref val));
      // The pair is built through its (key, value) constructor, even when either half reported
      // errors.
      instance = System.Activator.CreateInstance(storageType, key, val);
      return status;
    }
    public override bool RequestCycleSupport(System.Type storageType)
    {
      return false;
    }
    public override bool RequestInheritanceSupport(System.Type storageType)
    {
      return false;
    }
  }
}
