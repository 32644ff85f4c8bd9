// Stands in for Google.ProtocolBuffers.ByteString of the protobuf-csharp-port runtime: an immutable
// string of bytes, equal to another by content.
using System;
using System.Linq;
using System.Text;

namespace Google.ProtocolBuffers
{
	public sealed class ByteString : IEquatable<ByteString>
	{
		public static readonly ByteString Empty = new ByteString(new byte[0]);

		internal readonly byte[] bytes;

		internal ByteString(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static ByteString CopyFrom(byte[] bytes)
		{
			return new ByteString((byte[])bytes.Clone());
		}

		public static ByteString CopyFromUtf8(string text)
		{
			return new ByteString(Encoding.UTF8.GetBytes(text));
		}

		public static ByteString FromBase64(string base64)
		{
			return new ByteString(Convert.FromBase64String(base64));
		}

		public string ToBase64()
		{
			return Convert.ToBase64String(bytes);
		}

		public string ToStringUtf8()
		{
			return Encoding.UTF8.GetString(bytes);
		}

		public byte[] ToByteArray()
		{
			return (byte[])bytes.Clone();
		}

		public int Length { get { return bytes.Length; } }

		public bool IsEmpty { get { return bytes.Length == 0; } }

		public bool Equals(ByteString other)
		{
			return !ReferenceEquals(other, null) && bytes.SequenceEqual(other.bytes);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ByteString);
		}

		public override int GetHashCode()
		{
			// System.HashCode is seeded per process, so equal bytes hash alike only within one
			// run; the runtime's ByteString hashes from the bytes alone.
			var hash = new HashCode();
			hash.AddBytes(bytes);
			return hash.ToHashCode();
		}

		public static bool operator ==(ByteString a, ByteString b)
		{
			return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
		}

		public static bool operator !=(ByteString a, ByteString b)
		{
			return !(a == b);
		}
	}
}
