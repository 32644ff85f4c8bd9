// Runs the stand-in for the dispatch server at booking-server.example on its own, on the given
// loopback port (default: a free one), until Ctrl+C.
using System;
using System.Threading;

namespace Dispatch
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 0;
			var server = BookingServer.Start(port, args.Length > 1 ? args[1] : null);
			Console.WriteLine("Dispatch server stand-in listening on loopback port {0} (use it as the HTTP proxy). Ctrl+C stops it.", server.Port);
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
