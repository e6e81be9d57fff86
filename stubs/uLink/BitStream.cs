// Stand-in for uLink's BitStream: a binary stream of typed values, with codecs for the types a caller registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;

namespace uLink
{
	public delegate object BitStreamReader(BitStream stream, params object[] codecOptions);
	public delegate void BitStreamWriter(BitStream stream, object value, params object[] codecOptions);

	public static class BitStreamCodec
	{
		internal static readonly Dictionary<Type, (BitStreamReader read, BitStreamWriter write)> codecs = new Dictionary<Type, (BitStreamReader, BitStreamWriter)>();
		public static void Add<T>(BitStreamReader reader, BitStreamWriter writer) => codecs[typeof(T)] = (reader, writer);
	}

	public class BitStream
	{
		readonly MemoryStream data;
		readonly BinaryWriter writer;
		readonly BinaryReader reader;
		public bool isWriting { get; internal set; }
		public bool isReading => !isWriting;

		public BitStream(bool isWriting) : this(new byte[0]) { this.isWriting = isWriting; }
		public BitStream() : this(true) { }
		public BitStream(byte[] bytes)
		{
			data = new MemoryStream();
			data.Write(bytes, 0, bytes.Length);
			data.Position = 0;
			writer = new BinaryWriter(data);
			reader = new BinaryReader(data);
		}
		public byte[] GetDataByteArray() => data.ToArray();
		public int bytesRemaining => (int)(data.Length - data.Position);

		public void Write<T>(T value, params object[] codecOptions) => WriteObject(typeof(T), value, codecOptions);
		public T Read<T>(params object[] codecOptions) => (T)ReadObject(typeof(T), codecOptions);

		/// <summary>Writes a value of a known type; "object" values carry their type's name first.</summary>
		public void WriteObject(Type t, object v, params object[] codecOptions)
		{
			if (BitStreamCodec.codecs.TryGetValue(t, out var codec)) { writer.Write(v != null); if (v != null) codec.write(this, v, codecOptions); return; }
			if (t == typeof(object)) { writer.Write(v == null ? "" : v.GetType().AssemblyQualifiedName); if (v != null) WriteObject(v.GetType(), v, codecOptions); return; }
			if (t.IsEnum) { writer.Write(Convert.ToInt64(v)); return; }
			switch (v)
			{
				case bool b: writer.Write(b); return;
				case byte b: writer.Write(b); return;
				case sbyte b: writer.Write(b); return;
				case short s: writer.Write(s); return;
				case ushort s: writer.Write(s); return;
				case int i: writer.Write(i); return;
				case uint i: writer.Write(i); return;
				case long l: writer.Write(l); return;
				case ulong l: writer.Write(l); return;
				case float f: writer.Write(f); return;
				case double d: writer.Write(d); return;
				case char c: writer.Write(c); return;
				case DateTime d: writer.Write(d.ToBinary()); return;
				case Vector3 p: writer.Write(p.x); writer.Write(p.y); writer.Write(p.z); return;
				case Vector2 p: writer.Write(p.x); writer.Write(p.y); return;
				case Quaternion q: writer.Write(q.x); writer.Write(q.y); writer.Write(q.z); writer.Write(q.w); return;
				case Color c: writer.Write(c.r); writer.Write(c.g); writer.Write(c.b); writer.Write(c.a); return;
				case NetworkViewID id: writer.Write(id.id); return;
				case NetworkPlayer p: writer.Write(p.id); return;
			}
			if (t == typeof(string)) { writer.Write(v != null); if (v != null) writer.Write((string)v); return; }
			if (t == typeof(IPEndPoint)) { writer.Write(v?.ToString() ?? ""); return; }
			if (t == typeof(BitStream)) { byte[] b = ((BitStream)v).GetDataByteArray(); writer.Write(b.Length); writer.Write(b); return; }
			if (t.IsArray)
			{
				var a = (Array)v;
				writer.Write(a == null ? -1 : a.Length);
				if (a != null) foreach (object x in a) WriteObject(t.GetElementType(), x, codecOptions);
				return;
			}
			throw new NotSupportedException("No codec for " + t);
		}

		public object ReadObject(Type t, params object[] codecOptions)
		{
			if (BitStreamCodec.codecs.TryGetValue(t, out var codec)) return reader.ReadBoolean() ? codec.read(this, codecOptions) : null;
			if (t == typeof(object)) { string name = reader.ReadString(); return name == "" ? null : ReadObject(Type.GetType(name), codecOptions); }
			if (t.IsEnum) return Enum.ToObject(t, reader.ReadInt64());
			if (t == typeof(bool)) return reader.ReadBoolean();
			if (t == typeof(byte)) return reader.ReadByte();
			if (t == typeof(sbyte)) return reader.ReadSByte();
			if (t == typeof(short)) return reader.ReadInt16();
			if (t == typeof(ushort)) return reader.ReadUInt16();
			if (t == typeof(int)) return reader.ReadInt32();
			if (t == typeof(uint)) return reader.ReadUInt32();
			if (t == typeof(long)) return reader.ReadInt64();
			if (t == typeof(ulong)) return reader.ReadUInt64();
			if (t == typeof(float)) return reader.ReadSingle();
			if (t == typeof(double)) return reader.ReadDouble();
			if (t == typeof(char)) return reader.ReadChar();
			if (t == typeof(DateTime)) return DateTime.FromBinary(reader.ReadInt64());
			if (t == typeof(Vector3)) return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			if (t == typeof(Vector2)) return new Vector2(reader.ReadSingle(), reader.ReadSingle());
			if (t == typeof(Quaternion)) return new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			if (t == typeof(Color)) return new Color(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			if (t == typeof(NetworkViewID)) return new NetworkViewID(reader.ReadInt32());
			if (t == typeof(NetworkPlayer)) return new NetworkPlayer(reader.ReadInt32());
			if (t == typeof(string)) return reader.ReadBoolean() ? reader.ReadString() : null;
			if (t == typeof(IPEndPoint)) { string s = reader.ReadString(); return s == "" ? null : IPEndPoint.Parse(s); }
			if (t == typeof(BitStream)) return new BitStream(reader.ReadBytes(reader.ReadInt32()));
			if (t.IsArray)
			{
				int n = reader.ReadInt32();
				if (n < 0) return null;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++) a.SetValue(ReadObject(t.GetElementType(), codecOptions), i);
				return a;
			}
			throw new NotSupportedException("No codec for " + t);
		}

		public byte ReadByte() => Read<byte>();
		public int ReadInt32() => Read<int>();
		public string ReadString() => Read<string>();
		public Vector3 ReadVector3() => Read<Vector3>();
		public Quaternion ReadQuaternion() => Read<Quaternion>();
	}
}
