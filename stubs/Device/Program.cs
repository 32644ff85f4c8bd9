// The start: a console phone. It starts the dispatch server stand-in on a free loopback port, points
// the app's web requests at it, installs the app on the device stand-in and reads one command a line
// from standard input, printing the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Phone
{
	public static class Program
	{
		const string Help = @"commands:
  screen                      print the screen again
  tap TARGET                  tap a view (its #id, or its text)
  longtap TARGET              long press a view
  type TARGET TEXT            type TEXT into a field (replacing what it holds)
  item LIST N / longitem LIST N   click / long click row N of a list
  select GALLERY N            select item N of a gallery
  scroll LIST N               scroll a list so row N is first
  dialog BUTTON               press a dialog button (its text)
  back                        the back button
  launch                      tap the app's icon
  gps LAT LNG / gpsoff        give a GPS fix / switch GPS off
  pan LAT LNG                 pan the map to a point
  marker NAME                 tap a map marker (title or icon name)
  web URL                     follow a link in the web view
  notification N              open notification N
  wait MS                     let time pass
  sms                         the text messages the server sent
  offline / online            lose / get back the phone's network connection
  quit";

		public static int Main(string[] args)
		{
			string data = Path.Combine(Path.GetTempPath(), "AndroidBookingApp-phone"), config = null, serverData = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--config") config = Path.GetFullPath(args[i + 1]);
				else if (args[i] == "--server-data") serverData = Path.GetFullPath(args[i + 1]);
			}

			// What the app and the server write to the console goes to the phone's log, as on a phone.
			var screen = Console.Out;
			var log = new StreamWriter(Path.Combine(Directory.CreateDirectory(data).FullName, "logcat.txt"), true) { AutoFlush = true };
			Console.SetOut(TextWriter.Synchronized(log));
			var server = Dispatch.BookingServer.Start(port: 0, dataFolder: serverData, tripsFile: Path.Combine(data, "dispatch-trips.txt"));
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
			var device = new Device(data) { AppConfigFile = config };
			device.Install(typeof(AndroidBookingApp.BookingApplication).Assembly);
			screen.WriteLine(device.Screen());

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) continue;
				if (words[0] == "quit") break;
				try
				{
					if (!Do(device, server, words, screen)) { screen.WriteLine(Help); continue; }
				}
				catch (Exception e)
				{
					screen.WriteLine("! " + e.Message);
				}
				screen.WriteLine(device.Screen());
			}
			server.Stop();
			return 0;
		}

		static bool Do(Device device, Dispatch.BookingServer server, string[] w, TextWriter screen)
		{
			Func<int, double> number = i => double.Parse(w[i], CultureInfo.InvariantCulture);
			switch (w[0] + "/" + w.Length)
			{
				case "screen/1": break;
				case "tap/2": case "tap/3": device.Tap(string.Join(" ", w, 1, w.Length - 1)); break;
				case "longtap/2": case "longtap/3": device.LongTap(string.Join(" ", w, 1, w.Length - 1)); break;
				case "type/3": device.Type(w[1], w[2]); break;
				case "type/2": device.Type(w[1], ""); break;
				case "item/3": device.ClickItem(w[1], int.Parse(w[2])); break;
				case "longitem/3": device.LongClickItem(w[1], int.Parse(w[2])); break;
				case "select/3": device.Select(w[1], int.Parse(w[2])); break;
				case "scroll/3": device.Scroll(w[1], int.Parse(w[2])); break;
				case "dialog/2": case "dialog/3": device.DialogButton(string.Join(" ", w, 1, w.Length - 1)); break;
				case "back/1": device.Back(); break;
				case "launch/1": device.Launch(); break;
				case "gps/3": device.GpsFix(number(1), number(2)); break;
				case "gpsoff/1": device.GpsOff(); break;
				case "pan/3": device.MapPan(number(1), number(2)); break;
				case "marker/2": case "marker/3": device.MarkerTap(string.Join(" ", w, 1, w.Length - 1)); break;
				case "web/2": device.WebNavigate(w[1]); break;
				case "notification/2": device.OpenNotification(int.Parse(w[1])); break;
				case "wait/2": device.Wait(int.Parse(w[1])); break;
				case "sms/1": foreach (var text in server.TextMessages) screen.WriteLine(text); break;
				case "offline/1": WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ClosedPort()); break;
				case "online/1": WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port); break;
				default: return false;
			}
			return true;
		}

		/// <summary>A loopback port that nothing listens on: requests through it can't connect, as on a phone with no network.</summary>
		static int ClosedPort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
