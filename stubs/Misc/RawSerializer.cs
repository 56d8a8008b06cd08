// Stand-in for the Clifton.Tools.Data raw binary serializer that StageData writes its .axc files with: per value a presence byte, then the value (strings length-prefixed UTF-8).
using System;
using System.IO;
using System.Text;

namespace Clifton.Tools.Data
{
    public class RawSerializer
    {
        readonly BinaryWriter writer;

        public RawSerializer(Stream stream) { writer = new BinaryWriter(stream, new UTF8Encoding(false), true); }

        public void Serialize(object value)
        {
            if (value == null) { writer.Write((byte)0); writer.Flush(); return; }
            writer.Write((byte)1);
            switch (value)
            {
                case string s: writer.Write(s); break;
                case int i: writer.Write(i); break;
                case long l: writer.Write(l); break;
                case short sh: writer.Write(sh); break;
                case byte b: writer.Write(b); break;
                case bool bo: writer.Write(bo); break;
                case float f: writer.Write(f); break;
                case double d: writer.Write(d); break;
                case char c: writer.Write(c); break;
                case DateTime dt: writer.Write(dt.Ticks); break;
                case Guid g: writer.Write(g.ToByteArray()); break;
                case byte[] bytes: writer.Write(bytes.Length); writer.Write(bytes); break;
                default: throw new NotSupportedException("RawSerializer: " + value.GetType());
            }
            writer.Flush();
        }
    }

    public class RawDeserializer
    {
        readonly BinaryReader reader;

        public RawDeserializer(Stream stream) { reader = new BinaryReader(stream, new UTF8Encoding(false), true); }

        public object Deserialize(Type type)
        {
            if (reader.ReadByte() == 0) return null;
            if (type == typeof(string)) return reader.ReadString();
            if (type == typeof(int)) return reader.ReadInt32();
            if (type == typeof(long)) return reader.ReadInt64();
            if (type == typeof(short)) return reader.ReadInt16();
            if (type == typeof(byte)) return reader.ReadByte();
            if (type == typeof(bool)) return reader.ReadBoolean();
            if (type == typeof(float)) return reader.ReadSingle();
            if (type == typeof(double)) return reader.ReadDouble();
            if (type == typeof(char)) return reader.ReadChar();
            if (type == typeof(DateTime)) return new DateTime(reader.ReadInt64());
            if (type == typeof(Guid)) return new Guid(reader.ReadBytes(16));
            if (type == typeof(byte[])) return reader.ReadBytes(reader.ReadInt32());
            throw new NotSupportedException("RawDeserializer: " + type);
        }
    }
}
