// Stands in for the message and builder base classes of the protobuf-csharp-port runtime
// (GeneratedMessage, GeneratedBuilder) that the classes made by ProtoGen derive from. The bytes on
// the wire are read and written by Google.Protobuf's CodedInputStream and CodedOutputStream.
using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;

namespace Google.ProtocolBuffers
{
	/// <summary>What every message can do, whatever its type.</summary>
	public abstract class AbstractMessage
	{
		public abstract bool IsInitialized { get; }

		public abstract void WriteTo(CodedOutputStream output);

		public abstract void PrintTo(TextGenerator text);

		public byte[] ToByteArray()
		{
			var stream = new MemoryStream();
			var output = new CodedOutputStream(stream);
			WriteTo(output);
			output.Flush();
			return stream.ToArray();
		}

		public ByteString ToByteString()
		{
			return new ByteString(ToByteArray());
		}

		/// <summary>The message in protobuf text format, one <c>field: value</c> a line.</summary>
		public override string ToString()
		{
			var text = new TextGenerator();
			PrintTo(text);
			return text.ToString();
		}

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == GetType() && ((AbstractMessage)obj).ToByteString() == ToByteString();
		}

		public override int GetHashCode()
		{
			return ToByteString().GetHashCode();
		}
	}

	public abstract class GeneratedMessage<TMessage, TBuilder> : AbstractMessage
		where TMessage : GeneratedMessage<TMessage, TBuilder>
		where TBuilder : GeneratedBuilder<TMessage, TBuilder>
	{
		public abstract TBuilder ToBuilder();
	}

	public abstract class GeneratedBuilder<TMessage, TBuilder>
		where TMessage : GeneratedMessage<TMessage, TBuilder>
		where TBuilder : GeneratedBuilder<TMessage, TBuilder>
	{
		/// <summary>The message being built.</summary>
		protected abstract TMessage MessageBeingBuilt { get; }

		/// <summary>The message as it stands, required fields set or not; the builder goes on with a copy.</summary>
		public abstract TMessage BuildPartial();

		public abstract TBuilder MergeFrom(TMessage other);

		public abstract TBuilder MergeFrom(CodedInputStream input);

		public bool IsInitialized { get { return MessageBeingBuilt.IsInitialized; } }

		public TMessage Build()
		{
			if (!IsInitialized)
				throw new UninitializedMessageException(MessageBeingBuilt);
			return BuildPartial();
		}

		/// <summary>Build() for a message just parsed: a missing required field is an invalid message.</summary>
		public TMessage BuildParsed()
		{
			if (!IsInitialized)
				throw new InvalidProtocolBufferException(new UninitializedMessageException(MessageBeingBuilt).Message);
			return BuildPartial();
		}

		public TBuilder MergeFrom(byte[] data)
		{
			try
			{
				return MergeFrom(new CodedInputStream(data));
			}
			catch (Google.Protobuf.InvalidProtocolBufferException e)
			{
				throw new InvalidProtocolBufferException(e.Message);
			}
		}

		public TBuilder MergeFrom(ByteString data)
		{
			return MergeFrom(data.bytes);
		}

		protected static void ThrowIfNull(object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
		}
	}

	/// <summary>The field encodings that the generated code hands on to Google.Protobuf.</summary>
	public static class Wire
	{
		public static void WriteBytes(CodedOutputStream output, int field, ByteString value)
		{
			output.WriteTag(field, WireFormat.WireType.LengthDelimited);
			output.WriteBytes(UnsafeByteOperations.UnsafeWrap(value.bytes));
		}

		public static void WriteMessage(CodedOutputStream output, int field, AbstractMessage value)
		{
			WriteBytes(output, field, value.ToByteString());
		}

		public static ByteString ReadBytes(CodedInputStream input)
		{
			return new ByteString(input.ReadBytes().ToByteArray());
		}

		/// <summary>Reads one value of a repeated number field, or all of them when they come packed.</summary>
		public static void ReadRepeated<T>(CodedInputStream input, uint tag, Func<CodedInputStream, T> read, List<T> list)
		{
			if (WireFormat.GetTagWireType(tag) != WireFormat.WireType.LengthDelimited)
			{
				list.Add(read(input));
				return;
			}
			var packed = new CodedInputStream(input.ReadBytes().ToByteArray());
			while (!packed.IsAtEnd)
				list.Add(read(packed));
		}
	}

	/// <summary>Stands in for Google.ProtocolBuffers.UninitializedMessageException: a required field is unset.</summary>
	public class UninitializedMessageException : Exception
	{
		public UninitializedMessageException(AbstractMessage message)
			: base("Message " + message.GetType().FullName + " is missing required fields")
		{
		}
	}

	/// <summary>Stands in for Google.ProtocolBuffers.InvalidProtocolBufferException: bytes that are no valid message.</summary>
	public class InvalidProtocolBufferException : IOException
	{
		public InvalidProtocolBufferException(string message) : base(message)
		{
		}
	}
}
