// Stand-in for uGameDB, the key-value database the lobby keeps accounts and friend lists in; in memory.
using System.Collections.Generic;

namespace uGameDB
{
	/// <summary>Records by key in one named bucket. Requests complete at once.</summary>
	public class Bucket
	{
		/// <summary>
		/// Records are kept only in this static table for the life of the process, shared by every
		/// Bucket with the same name, instead of on a database server.
		/// </summary>
		static readonly Dictionary<string, Dictionary<string, byte[]>> buckets = new Dictionary<string, Dictionary<string, byte[]>>();
		public string name;
		public Bucket(string name) { this.name = name; }

		Dictionary<string, byte[]> records
		{
			get
			{
				Dictionary<string, byte[]> r;
				if (!buckets.TryGetValue(name, out r)) buckets[name] = r = new Dictionary<string, byte[]>();
				return r;
			}
		}

		public GetRequest Get(string key)
		{
			byte[] data;
			return new GetRequest(records.TryGetValue(key, out data) ? data : null);
		}

		public Request Set(string key, BitStream value)
		{
			records[key] = value.GetDataByteArray();
			return new Request(RequestError.None);
		}
	}

	public class Request
	{
		public readonly RequestError error;
		public Request(RequestError error) { this.error = error; }
		public bool isSuccessful { get { return error == RequestError.None; } }
	}

	public class GetRequest : Request
	{
		readonly byte[] data;
		public GetRequest(byte[] data) : base(data == null ? RequestError.NotFound : RequestError.None) { this.data = data; }
		public BitStream GetValue() { return new BitStream(data); }
	}

	public class BitStream : uLink.BitStream
	{
		public BitStream(bool isWriting) : base(isWriting) { }
		public BitStream(byte[] data) : base(data) { }
	}

	public enum RequestError { None, NotFound }
}
