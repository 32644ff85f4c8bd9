// Stands in for the text format printer (TextFormat, TextGenerator) of the protobuf-csharp-port
// runtime: `name: value` lines, messages as `name { ... }` blocks, strings and bytes quoted and escaped.
using System;
using System.Globalization;
using System.Text;

namespace Google.ProtocolBuffers
{
	public sealed class TextGenerator
	{
		readonly StringBuilder text = new StringBuilder();
		string indent = "";

		public void Print(string name, object value)
		{
			text.Append(indent).Append(name);
			var message = value as AbstractMessage;
			if (message == null)
			{
				text.Append(": ").Append(Format(value)).Append('\n');
				return;
			}
			text.Append(" {\n");
			indent += "  ";
			message.PrintTo(this);
			indent = indent.Substring(2);
			text.Append(indent).Append("}\n");
		}

		static string Format(object value)
		{
			if (value is string)
				return Escape(Encoding.UTF8.GetBytes((string)value));
			if (value is ByteString)
				return Escape(((ByteString)value).bytes);
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is Enum)
				return value.ToString();
			return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture).Replace("Infinity", "inf").Replace("NaN", "nan");
		}

		static string Escape(byte[] bytes)
		{
			var s = new StringBuilder("\"");
			foreach (var b in bytes)
			{
				switch (b)
				{
					case (byte)'\n': s.Append("\\n"); break;
					case (byte)'\r': s.Append("\\r"); break;
					case (byte)'\t': s.Append("\\t"); break;
					case (byte)'"': s.Append("\\\""); break;
					case (byte)'\'': s.Append("\\'"); break;
					case (byte)'\\': s.Append("\\\\"); break;
					default:
						if (b < 0x20 || b >= 0x7f)
							s.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
						else
							s.Append((char)b);
						break;
				}
			}
			return s.Append('"').ToString();
		}

		public override string ToString()
		{
			return text.ToString();
		}
	}
}
