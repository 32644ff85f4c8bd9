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

		/// <summary>
		/// The main screen for a registered user, with every other screen closed (through the
		/// app's own way back to it).
		/// </summary>
		public static Phone.Device OnMainScreen()
		{
			var device = Start();
			if (!Zaltelio.Model.UserDetails.Load().IsValid())
				new Zaltelio.Model.UserDetails { Name = "Ann Lee", PhoneNumber = "07700900111", EmailAddress = "" }.Save();
			device.Run(() =>
			{
				if (device.TopActivity == null)
					device.Launch();
				else
					Activities.ActivityUtils.ToMainActivity(device.TopActivity);
			});
			device.Settle();
			return device;
		}

		/// <summary>A phone whose user has not registered yet.</summary>
		public static Phone.Device NewUser()
		{
			var device = Start();
			Zaltelio.Model.ApplicationDatabase.Connection.DeleteAll<Zaltelio.Model.UserDetails>();
			return device;
		}
	}
}
