// Stand-in for the taxi company's dispatch server at booking-server.example, which can't be had
// here: a small HTTP/1.1 server on the loopback interface. The app reaches it through
// WebRequest.DefaultWebProxy, so requests arrive in absolute form
// ("POST http://booking-server.example/message/n0-n1-keyIndex-n2 HTTP/1.1").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Dispatch
{
	public sealed partial class BookingServer
	{
		/// <summary>The inverse of the native Encrypt, from the same libEncryption.so the app uses.</summary>
		[DllImport("Encryption", EntryPoint = "Decrypt")]
		static extern void Decrypt([In, Out] byte[] input, int length, int num0, int num1, int keyIndex, int num2);

		static readonly Regex MessagePath = new Regex(@"^/message/(-?\d+)-(-?\d+)-(-?\d+)-(-?\d+)$");

		TcpListener listener;
		volatile bool running;
		readonly object state = new object();

		public int Port { get; private set; }

		/// <summary>Where requests and sent texts are logged.</summary>
		public TextWriter Log { get; set; } = Console.Out;

		/// <summary>
		/// Starts a server on a free loopback port (or the given one) with the data files in
		/// dataFolder (default: BookingServerData beside this assembly), keeping its trips in
		/// tripsFile when one is given.
		/// </summary>
		public static BookingServer Start(int port = 0, string dataFolder = null, string tripsFile = null)
		{
			var server = new BookingServer(dataFolder ?? Path.Combine(AppContext.BaseDirectory, "BookingServerData"), tripsFile);
			server.listener = new TcpListener(IPAddress.Loopback, port);
			server.listener.Start();
			server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
			server.running = true;
			new Thread(server.AcceptLoop) { IsBackground = true, Name = "BookingServer" }.Start();
			return server;
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { continue; }
				catch (ObjectDisposedException) { break; }
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
			{
				try
				{
					string[] requestLine = ReadLine(stream).Split(' ');
					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					for (string line; (line = ReadLine(stream)).Length > 0;)
					{
						int colon = line.IndexOf(':');
						if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
					}
					if (requestLine.Length < 3) { Respond(stream, 400, "text/plain", Encoding.ASCII.GetBytes("Bad request")); return; }
					if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
						stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
					byte[] body = ReadBody(stream, headers);

					// Absolute form through the proxy, origin form when called directly.
					string target = requestLine[1];
					var uri = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
						? new Uri(target)
						: new Uri("http://" + (headers.TryGetValue("Host", out var host) ? host : "localhost:" + Port) + target);
					int status = 500;
					string type = "text/plain";
					byte[] answer;
					try { answer = Route(requestLine[0].ToUpperInvariant(), uri, body, out status, out type); }
					catch (Exception e)
					{
						Log?.WriteLine("[dispatch] " + uri + " failed: " + e);
						answer = Encoding.ASCII.GetBytes("Server error");
					}
					Respond(stream, status, type, answer);
				}
				catch (Exception e)
				{
					Log?.WriteLine("[dispatch] connection failed: " + e.Message);
				}
			}
		}

		byte[] Route(string method, Uri uri, byte[] body, out int status, out string type)
		{
			string baseUrl = uri.GetLeftPart(UriPartial.Authority);
			string path = uri.AbsolutePath;
			status = 200;
			type = "text/html; charset=utf-8";
			Match m = MessagePath.Match(path);
			if (method == "POST" && m.Success)
			{
				type = "application/octet-stream";
				int[] n = new int[4];
				for (int i = 0; i < 4; i++) n[i] = int.Parse(m.Groups[i + 1].Value, CultureInfo.InvariantCulture);
				Decrypt(body, body.Length, n[0], n[1], n[2], n[3]);
				PB.MessageToServer request;
				try { request = PB.MessageToServer.ParseFrom(body); }
				catch (Exception e)
				{
					Log?.WriteLine("[dispatch] unreadable message: " + e.Message);
					status = 400;
					type = "text/plain";
					return Encoding.ASCII.GetBytes("The message could not be read.");
				}
				lock (state) return Answer(request, baseUrl).ToByteArray();
			}
			if (method == "GET")
			{
				lock (state)
				{
					byte[] page = Page(path, baseUrl, ref type);
					if (page != null) return page;
				}
			}
			status = 404;
			type = "text/plain";
			return Encoding.ASCII.GetBytes("Not found: " + path);
		}

		/// <summary>Offer pictures, the card payment page, the privacy policy and the download page.</summary>
		byte[] Page(string path, string baseUrl, ref string type)
		{
			string[] parts = path.Trim('/').Split('/');
			if (parts.Length == 2 && parts[0] == "media" && parts[1].EndsWith(".png"))
			{
				Offer offer = offers.Find(o => o.Id == parts[1].Substring(0, parts[1].Length - 4));
				if (offer == null) return null;
				type = "image/png";
				return Png(96, 96, Convert.FromHexString(offer.Colour));
			}
			if (parts.Length == 2 && parts[0] == "pay")
			{
				Trip trip = trips.Find(t => t.Reference == Uri.UnescapeDataString(parts[1]));
				if (trip == null) return null;
				// A plain page: it never reports a payment by itself; leaving it through the
				// "native:" link is a navigation the user makes.
				return Html("Card payment", string.Format(
					"<p>Booking {0}: {1}{2}</p><form><p>Card number <input name=\"card\"/></p></form>" +
					"<p><a href=\"native://payment-complete?reference={0}\">Pay and return to the app</a></p>",
					WebUtility.HtmlEncode(trip.Reference), WebUtility.HtmlEncode(Setting("CurrencySymbol")), trip.Fare));
			}
			if (path == "/privacy") return Html("Privacy policy", "<p>" + WebUtility.HtmlEncode(Setting("PrivacyPolicyText")) + "</p>");
			if (path == "/download") return Html("Download", "<p>The newest version of the app is " + WebUtility.HtmlEncode(Setting("MinimumAppVersion")) + ".</p>");
			return null;
		}

		static byte[] Html(string title, string content)
		{
			return Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><title>" + title + "</title></head><body><h1>" + title + "</h1>" + content + "</body></html>");
		}

		static void Respond(Stream stream, int status, string type, byte[] body)
		{
			string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found" : "Error";
			string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n", status, reason, type, body.Length);
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(body);
			stream.Flush();
		}

		static string ReadLine(Stream stream)
		{
			var line = new StringBuilder();
			for (int b; (b = stream.ReadByte()) != '\n';)
			{
				if (b < 0) throw new IOException("connection closed");
				if (b != '\r') line.Append((char)b);
			}
			return line.ToString();
		}

		static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
		{
			var body = new MemoryStream();
			if (headers.TryGetValue("Transfer-Encoding", out var coding) && coding.Contains("chunked", StringComparison.OrdinalIgnoreCase))
			{
				for (int size; (size = int.Parse(ReadLine(stream).Split(';')[0].Trim(), NumberStyles.HexNumber)) > 0; ReadLine(stream))
					body.Write(ReadExactly(stream, size));
				while (ReadLine(stream).Length > 0) { }
			}
			else if (headers.TryGetValue("Content-Length", out var length))
				body.Write(ReadExactly(stream, int.Parse(length, CultureInfo.InvariantCulture)));
			return body.ToArray();
		}

		static byte[] ReadExactly(Stream stream, int count)
		{
			var buffer = new byte[count];
			stream.ReadExactly(buffer, 0, count);
			return buffer;
		}

		/// <summary>A plain RGB PNG of one colour.</summary>
		static byte[] Png(int width, int height, byte[] rgb)
		{
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++) z.Write(rgb, 0, 3);
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			var header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8; // bits per channel
			header[9] = 2; // RGB
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string kind, byte[] data)
		{
			var chunk = new byte[data.Length + 12];
			BigEndian(chunk, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(kind, 0, 4, chunk, 4);
			data.CopyTo(chunk, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(chunk, data.Length + 8, ~crc);
			png.Write(chunk);
		}

		static void BigEndian(byte[] buffer, int offset, uint value)
		{
			for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
		}
	}
}
