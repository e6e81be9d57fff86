// Stand-in for uGameDB, the key-value database the lobby keeps accounts and friend lists in; in memory.
namespace uGameDB
{
	public class Bucket
	{
		public string name;
		public Bucket(string name) { this.name = name; }
	}

	public class BitStream : uLink.BitStream
	{
		public BitStream(bool isWriting) : base(isWriting) { }
		public BitStream(byte[] data) : base(data) { }
	}

	public enum RequestError { None, NotFound, ConnectionFailed }
}
