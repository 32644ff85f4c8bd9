using System;
using System.IO;
using System.Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AndroidBookingApp.Tests
{
	/// <summary>
	/// One phone for the whole test process, as the app's state lives for the process: the dispatch
	/// stand-in on a loopback port, and the app installed on the device stand-in.
	/// </summary>
	public static class TestPhone
	{
		public static Phone.Device Device { get; private set; }

		public static Dispatch.BookingServer Server { get; private set; }

		public static Phone.Device Start()
		{
			lock (typeof(TestPhone))
			{
				if (Device == null)
				{
					Server = Dispatch.BookingServer.Start(port: 0);
					Server.Log = null;
					WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
					Device = new Phone.Device(Path.Combine(Path.GetTempPath(), "AndroidBookingApp.Tests-" + Guid.NewGuid().ToString("N")));
					Device.Install(typeof(BookingApplication).Assembly);
				}
				return Device;
			}
		}
	}
}
