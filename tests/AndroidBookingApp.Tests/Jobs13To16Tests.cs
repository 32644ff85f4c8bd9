using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Content;
using AndroidBookingApp.Activities;
using AndroidBookingApp.Services;
using Google.ProtocolBuffers;
using Xunit;
using Zaltelio.Model;
using S = PB.BookingStatus;

namespace AndroidBookingApp.Tests
{
	/// <summary>Jobs 13-16: active bookings, cancel, track, status updates.</summary>
	[Collection("phone")]
	public class Jobs13To16Tests
	{
		/// <summary>No stored bookings: each is cancelled at the dispatch stand-in (freeing its taxi) and removed.</summary>
		static void Clear()
		{
			foreach (var b in Bookings.GetAll())
			{
				SendMessageActivity.MakeStaticRequest(Bookings.MakeCancelBookingMessage(b.BookingId.ToByteArray()));
				Bookings.Remove(b);
			}
		}

		/// <summary>Books a cash taxi from 7 Market Square to 21 Kingfisher Way as the user does; back on the main screen.</summary>
		static PB.Booking Book(Phone.Device d)
		{
			// Each leg reads as button:house number:street; for the first, Split(':') gives
			// btnBook, 7 and Market Square, so that button opens the address form, the number and
			// street are typed in and the first search result is taken.
			foreach (var leg in new[] { "btnBook:7:Market Square", "buttonDestination:21:Kingfisher Way" })
			{
				var p = leg.Split(':');
				d.Tap(p[0]);
				d.Tap("btn_address");
				d.Type("txtNumber", p[1]);
				d.Type("txtText", p[2]);
				d.Tap("btnSearch");
				d.ClickItem("list", 0);
			}
			d.Tap("buttonNext");
			d.Tap("btnCash");
			// The reference shown on the confirmation is the only link back to the stored booking;
			// Single below throws if no stored booking, or more than one, has it.
			string reference = d.TextOf("reference_response");
			TestPhone.OnMainScreen();
			return Bookings.GetAll().Single(b => b.BookingReference == reference);
		}

		/// <summary>Waits (on the test's thread, up to a poll and a bit) until the condition holds.</summary>
		static bool Until(Func<bool> condition)
		{
			// The condition is checked at once and then every 250 ms; a check that fails after 35
			// s have passed returns false, so the caller's assert fails instead of hanging. A
			// condition first true on the third check returns after about 0.5 s.
			for (var watch = Stopwatch.StartNew(); !condition(); Thread.Sleep(250))
				if (watch.ElapsedMilliseconds > 35000) return false;
			return true;
		}

		static PB.Booking Stored(PB.Booking b)
		{
			// Bookings are matched by the content of their id bytes, not by object, so a freshly
			// read copy is found; null means the booking has left the store.
			return Bookings.GetAll().SingleOrDefault(x => x.BookingId.Equals(b.BookingId));
		}

		static PB.BookingStatusUpdate Update(ByteString id, S status)
		{
			// The update carries only the id and a status, with no taxi details or ETA.
			return PB.BookingStatusUpdate.CreateBuilder().SetBookingId(id).SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(status).Build()).Build();
		}

		/// <summary>The screen lines of row i of the bookings list.</summary>
		static string Row(Phone.Device d, int i)
		{
			string s = d.Screen();
			// The colon keeps "row 1:" from matching "row 10:". Starting the second search at
			// Math.Max(a, 0) stops IndexOf from throwing on -1, so a missing row reaches the
			// assert below with the whole screen as its message. For i = 1 the result runs from
			// "row 1:" to just before "row 2:", or to the end of the screen for the last row.
			int a = s.IndexOf("row " + i + ":"), b = s.IndexOf("row " + (i + 1) + ":", Math.Max(a, 0));
			Assert.True(a >= 0, s);
			return b < 0 ? s.Substring(a) : s.Substring(a, b - a);
		}

		[Fact]
		public void Job13_ActiveBookings_ShowsRowsRefreshesAndOffersRemoval()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			var booking = Book(d);
			// The phone's copy is stale (passed on) until the user refreshes.
			Bookings.UpdateBookingStatus(Update(booking.BookingId, S.BOOKED_ON));
			d.Tap("btnViewCurrentBooking");
			Assert.Equal("Current bookings", d.Title);
			Assert.Equal("Passed to a partner company", d.TextOf("bookingsListStatus"));
			Assert.Equal("7 , Market Square, Brackenford", d.TextOf("bookingsListFromValue"));
			Assert.Equal("21 , Kingfisher Way, Brackenford", d.TextOf("bookingsListTowardsValue"));
			Assert.Equal(booking.BookingReference, d.TextOf("bookingsListReferenceValue"));
			var t = booking.PickupTime;
			// The pickup time is rebuilt without seconds and formatted in the current culture, so
			// the app's texts must match that culture's day, month and AM/PM names.
			var when = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0);
			Assert.Equal(when.ToString("dddd dd MMM yyyy"), d.TextOf("bookingsListDateValue"));
			Assert.Equal(when.ToString("h:mm tt"), d.TextOf("bookingsListTimeValue"));
			Assert.False(d.Shows("bookingsListTrackButton"));
			d.LongClickItem("listview", 0);
			Assert.Equal("Remove this booking from the list?", d.TextOf("message"));
			// The negative button must leave the booking in the store.
			d.DialogButton("negative");
			Assert.NotNull(Stored(booking));
			// A pushed update brings the options onto the same row, and they work.
			d.Run(() => d.App.SendBroadcast(new Intent(ActiveBookingsActivity.BROADCAST_INTENT).PutExtra("Booking", Update(booking.BookingId, S.DUE).ToByteArray())));
			// With DUE the Track button appears on the broadcast row, and tapping it must open the
			// tracking activity.
			d.Tap("bookingsListTrackButton");
			Assert.Equal("BookingTrackActivityV2", d.ActivityName);
			d.Back();

			d.Tap("refreshButton");
			var status = Stored(booking).BookingStatusInfo.Status;
			Assert.Contains(status, new[] { S.BOOKED, S.DUE });
			Assert.Equal(status == S.BOOKED ? "Booked" : "Finding a taxi", d.TextOf("bookingsListStatus"));
			Assert.True(d.Shows("bookingsListTrackButton") && d.Shows("bookingsListCancelButton") && d.Shows("btnCabMedia"));
			// Neither BOOKED nor DUE may be removed, so the long press must open no dialog.
			d.LongClickItem("listview", 0);
			Assert.False(d.DialogOpen);
			Assert.Equal(crashes, d.Crashes.Count);
		}

		[Fact]
		public void Job14_CancelBooking_ConfirmsSendsAndStores_CardPaidRefused()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			var booking = Book(d);
			d.Tap("btnViewCurrentBooking");
			d.Tap("bookingsListCancelButton");
			Assert.Equal("CancelBookingActivity", d.ActivityName);
			// Confirming sends the cancel and returns to the list, where the stored status must be
			// CANCELLED and the row must no longer offer Cancel.
			d.Tap("btnYes");
			Assert.Equal("ActiveBookingsActivity", d.ActivityName);
			Assert.Equal(S.CANCELLED, Stored(booking).BookingStatusInfo.Status);
			Assert.Equal("Booking cancelled", d.TextOf("bookingListClarificationText"));
			Assert.False(d.Shows("bookingsListCancelButton"));
			d.LongClickItem("listview", 0);
			// The positive button removes the cancelled booking; with the list empty the status
			// text is no longer shown.
			d.DialogButton("positive");
			Assert.Null(Stored(booking));
			Assert.False(d.Shows("bookingsListStatus"));

			// A booking paid by card: the app only explains.
			var paid = PB.Booking.CreateBuilder(booking).SetBookingId(ByteString.CopyFrom(Guid.NewGuid().ToByteArray()))
				.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(S.DUE).Build()).Build();
			// The copy gets a fresh Guid id so Stored tells it apart from the first booking, and
			// status DUE so its row offers Cancel.
			Bookings.Add(paid, true);
			TestPhone.OnMainScreen();
			d.Tap("btnViewCurrentBooking");
			d.Tap("bookingsListCancelButton");
			// The tap stays on the list and opens an explanation instead of CancelBookingActivity;
			// the unchanged DUE status shows nothing was cancelled.
			Assert.Equal("ActiveBookingsActivity", d.ActivityName);
			Assert.Equal("Cannot cancel", d.TextOf("title"));
			Assert.Equal("This booking has been paid by card. Please call us to cancel it.", d.TextOf("message"));
			Assert.Equal(S.DUE, Stored(paid).BookingStatusInfo.Status);
			Bookings.Remove(paid);
			Assert.Equal(crashes, d.Crashes.Count);
		}

		[Fact]
		public void Job15_TrackBooking_MapMarkersVehicleAndPushedTaxi()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			var booking = Book(d);
			// A second active booking, whose taxi must not reach the first one's Track screen.
			var other = Book(d);
			// Taken to DUE as the service's first poll would (the dispatch stand-in moves it one step per poll).
			if (Stored(booking).BookingStatusInfo.Status == S.BOOKED)
			{
				// The request has no fields set, and every update in the answer is stored, not
				// only the one for this booking.
				var request = PB.RequestNotifications.CreateBuilder().Build();
				Bookings.UpdateBookingStatus(PB.ResponseNotifications.ParseFrom(SendMessageActivity.MakeStaticRequest(
					Messaging.CreateMessage(request, m => m.SetRequestNotifications(request)))).BookingStatusUpdatesList);
			}
			var log = new StringWriter();
			TestPhone.Server.Log = log;
			try
			{
				d.Tap("btnViewCurrentBooking");
				// Rows sort by status, so the booking may be in either row; the Track button of
				// the row holding its reference is tapped by index.
				d.Tap("bookingsListTrackButton[" + (Row(d, 0).Contains(booking.BookingReference) ? 0 : 1) + "]");
				d.Wait(1500);
				Assert.Equal("Track booking", d.Title);
				var info = Stored(booking).BookingStatusInfo;
				var map = string.Join("\n", d.DescribeMap());
				Assert.Contains("51.50740,-0.12780 icon map_marker_pickup", map);
				Assert.Contains("51.51590,-0.11980 icon map_marker_destination", map);
				// Until a taxi is allocated the taxi marker stands at 1000,1000; the wait below is
				// for that marker to move.
				Assert.Contains("1000.00000,1000.00000 icon map_marker_taxi", map);
				// The camera spans pickup, destination and (once there is one) taxi.
				var camera = map.Split('\n')[0].Split(' ')[1].Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				Assert.InRange(camera[0], 51.5074 - 0.01, 51.5159 + 0.01);
				Assert.InRange(camera[1], -0.1278 - 0.01, -0.1198 + 0.01);
				// Before allocation the status may or may not carry an ETA, so the expected label
				// follows the stored status.
				Assert.Equal(info.HasEta ? "Arriving in " + info.Eta : "Arriving soon", d.TextOf("lblVehicleEta"));
				Assert.Contains("[dispatch] driver tracking", log.ToString());
				d.MarkerTap("map_marker_pickup");
				Assert.Equal("Pickup", d.TextOf("title"));
				Assert.Equal("7 Market Square, Brackenford, BF1 1AA", d.TextOf("message"));
				d.Back();

				// The service's next poll allocates a taxi and pushes it onto the open map.
				Assert.True(Until(() => !string.Join("\n", d.DescribeMap()).Contains("1000.00000")));
				info = Stored(booking).BookingStatusInfo;
				Assert.Contains(string.Format("{0:F5},{1:F5} icon map_marker_taxi", info.TaxiInfo.Coordinate.Latitude, info.TaxiInfo.Coordinate.Longitude), string.Join("\n", d.DescribeMap()));
				var v = info.TaxiInfo.Vehicle;
				Assert.Equal(v.Color, d.TextOf("lblVehicleColor"));
				Assert.Equal(v.Make, d.TextOf("lblVehicleMake"));
				Assert.Equal(v.Reg, d.TextOf("lblVehicleReg"));
				Assert.Equal("Arriving in " + info.Eta, d.TextOf("lblVehicleEta"));
				d.MarkerTap("map_marker_taxi");
				Assert.Equal(string.Join(" ", v.Color, v.Make, v.Model, v.Reg), d.TextOf("message"));
				d.Back();
				// Leaving the screen for a notification and coming back keeps one set of markers.
				d.OpenNotification(d.Notifications.Count - 1);
				d.Back();
				// Three markers, pickup, destination and taxi, show the map was not filled a
				// second time on coming back.
				Assert.Equal(3, d.DescribeMap().Count(l => l.StartsWith("marker")));

				// Once the other booking has its taxi too, the screen still shows only its own.
				Assert.True(Until(() => Stored(other).BookingStatusInfo.HasTaxiInfo));
				d.Settle();
				info = Stored(booking).BookingStatusInfo;
				Assert.Contains(string.Format("{0:F5},{1:F5} icon map_marker_taxi", info.TaxiInfo.Coordinate.Latitude, info.TaxiInfo.Coordinate.Longitude), string.Join("\n", d.DescribeMap()));
				Assert.Equal(info.TaxiInfo.Vehicle.Reg, d.TextOf("lblVehicleReg"));
				Assert.NotEqual(Stored(other).BookingStatusInfo.TaxiInfo.Vehicle.Reg, d.TextOf("lblVehicleReg"));
				Assert.Equal(crashes, d.Crashes.Count);
			}
			finally { TestPhone.Server.Log = null; }
		}

		[Fact]
		public void Job15_TrackBookingWithoutPickup_TakesATaxiUpdate()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			var id = ByteString.CopyFrom(Guid.NewGuid().ToByteArray());
			// The booking has no pickup, and its destination and the pushed taxi share one
			// coordinate.
			var at = PB.Coordinate.CreateBuilder().SetLatitude(51.5159f).SetLongitude(-0.1198f).Build();
			Bookings.Add(PB.Booking.CreateBuilder().SetBookingId(id).SetBookingReference("R1")
				.SetPickupTime(PB.DateAndTime.CreateBuilder().SetYear(2026).SetMonth(3).SetDay(2).SetHour(14).SetMinute(5).Build())
				.SetDestination(PB.Address.CreateBuilder().SetDisplayText("Kingfisher Way").SetCoordinate(at).Build())
				.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(S.JOBASSIGNED).Build()).Build());
			try
			{
				d.Tap("btnViewCurrentBooking");
				d.Tap("bookingsListTrackButton");
				var update = PB.BookingStatusUpdate.CreateBuilder().SetBookingId(id).SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder()
					.SetStatus(S.JOBASSIGNED).SetTaxiInfo(PB.TaxiInfo.CreateBuilder().SetCoordinate(at))).Build();
				d.Run(() => d.App.SendBroadcast(new Intent(BookingTrackActivityV2.BROADCAST_INTENT).PutExtra("Booking", update.ToByteArray())));
				// Only the handling of the broadcast is under test: the screen must stay on Track
				// booking with no new crash.
				d.Settle();
				Assert.Equal("Track booking", d.Title);
			}
			finally { Bookings.Remove(id.ToStringUtf8()); }
			Assert.Equal(crashes, d.Crashes.Count);
		}

		[Fact]
		public void Job16_StatusUpdates_PollStoreBroadcastNotifyAndStop()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			var booking = Book(d);
			// Making a booking must have started the polling service.
			Assert.Contains("PushNotificationService", d.Services);
			// The first poll for the booking brings its first step and the cab media summary.
			Assert.True(Until(() => Stored(booking).BookingStatusInfo.Status == S.DUE));
			// The playlist is kept under the booking id in base64, and its booking id field must
			// hold the booking reference.
			Assert.True(Until(() => CabMedia.PlaylistGet(booking.BookingId.ToBase64()) != null));
			Assert.Contains(d.Notifications, n => n.EndsWith(" new offers"));
			Assert.Equal(booking.BookingReference, CabMedia.PlaylistGet(booking.BookingId.ToBase64()).ZaltelioBookingId);
			d.OpenNotification(d.Notifications.Count - 1);
			Assert.Equal("CabMediaPlaylistActivity", d.ActivityName);

			// The next one reaches the open bookings screen.
			TestPhone.OnMainScreen();
			d.Tap("btnViewCurrentBooking");
			Assert.Equal("Finding a taxi", d.TextOf("bookingsListStatus"));
			// The list is already open, so the JOBASSIGNED step must reach it and change its
			// status text.
			Assert.True(Until(() => Stored(booking).BookingStatusInfo.Status == S.JOBASSIGNED));
			d.Settle();
			Assert.Equal("Taxi allocated", d.TextOf("bookingsListStatus"));
			// JOBASSIGNED puts no text after the separator of the status notification.
			Assert.Equal("Booking status | ", d.Notifications.Last());

			// Nothing active: the service stops after its next wait.
			Clear();
			// With the store empty the service must stop on its own within the 35 s of Until.
			Assert.True(Until(() => !d.Services.Contains("PushNotificationService")));
			Assert.Equal(crashes, d.Crashes.Count);
		}

		[Fact]
		public void BookingsList_StatusTextsImagesOptionsAndRemoval()
		{
			var d = TestPhone.OnMainScreen();
			int crashes = d.Crashes.Count;
			Clear();
			// status, status text, end text, image, Track/Cancel/Offers shown, removable (rows sort by status)
			var rules = new object[][]
			{
				new object[] { S.BOOKED, "Booked", null, "progress_requesting", true, false },
				new object[] { S.BOOKED_ON_A_WAITING, "Waiting for a partner company", null, "progress_requesting", true, false },
				new object[] { S.ALLOCATING, "Status unknown", null, null, true, false },
				new object[] { S.DUE, "Finding a taxi", null, "progress_allocating", true, false },
				new object[] { S.JOBASSIGNED, "Taxi allocated", null, "progress_allocated", true, false },
				new object[] { S.JOBASSIGNEDA, "Taxi on its way", null, "progress_allocated", true, false },
				new object[] { S.PENDING, "Status unknown", null, null, false, true },
				new object[] { S.BOOKED_ON, "Passed to a partner company", null, null, false, true },
				new object[] { S.STATUS_DRIVER_ARRIVED, "Status unknown", null, null, false, false },
				new object[] { S.COMPLETE, "Booked", "Journey completed", "progress_completed", false, true },
				new object[] { S.CANCELLED, "Booked", "Booking cancelled", "progress_cancelled", false, true },
			};
			// Each booking's reference is R plus the status name, such as RDUE; all share one
			// pickup time and a pickup with only a name, and none has a destination.
			foreach (var r in rules)
				Bookings.Add(PB.Booking.CreateBuilder().SetBookingId(ByteString.CopyFrom(Guid.NewGuid().ToByteArray())).SetBookingReference("R" + r[0])
					.SetPickupTime(PB.DateAndTime.CreateBuilder().SetYear(2026).SetMonth(3).SetDay(2).SetHour(14).SetMinute(5).Build())
					.SetPickup(PB.Address.CreateBuilder().SetName("Old Forge Inn").Build())
					.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus((S)r[0]).Build()).Build());
			try
			{
				d.Tap("btnViewCurrentBooking");
				// The table is in the list's sort order, so row i matches rules[i].
				for (int i = 0; i < rules.Length; i++)
				{
					var r = rules[i];
					string row = Row(d, i);
					Assert.Contains("\"R" + r[0] + "\"", row);
					Assert.Contains("#bookingsListStatus \"" + r[1] + "\"", row);
					// A null end text means the id is followed straight by a line end; dropping \r
					// lets this hold for either line ending.
					Assert.Contains("#bookingListClarificationText" + (r[2] == null ? "\n" : " \"" + r[2] + "\""), row.Replace("\r", ""));
					// Where no image is expected, no drawable at all may appear in the row.
					Assert.Equal(r[3] != null, row.Contains("src=drawable/" + r[3]));
					// The three options are shown or hidden together.
					Assert.Equal((bool)r[4], row.Contains("#bookingsListTrackButton") && row.Contains("#bookingsListCancelButton") && row.Contains("#btnCabMedia"));
					Assert.Contains("#bookingsListTowardsValue \"As directed\"", row);
					if ((bool)r[4])
					{
						// Tapping Track must make this row's booking the one the map shows.
						d.Tap("bookingsListTrackButton[" + i + "]");
						Assert.Equal("R" + r[0], Bookings.BookingToDisplayOnMap.BookingReference);
						d.Back();
					}
					d.LongClickItem("listview", i);
					Assert.Equal((bool)r[5], d.DialogOpen);
					if (d.DialogOpen) d.DialogButton("negative");
				}
				// These fixed texts hold only where the current culture names days and months in
				// English and uses PM.
				Assert.Contains("\"Monday 02 Mar 2026\"", Row(d, 0));
				Assert.Contains("\"2:05 PM\"", Row(d, 0));

				// Offers only when the company allows cab media (the config comes with each answer).
				TestPhone.Server.Settings["AllowCabmedia"] = "false";
				// The refresh fetches an answer that carries AllowCabmedia false, so Track must
				// stay while the Offers button goes.
				d.Tap("refreshButton");
				Assert.True(d.Shows("bookingsListTrackButton"));
				Assert.False(d.Shows("btnCabMedia"));
			}
			finally
			{
				// The setting is restored and fetched again before the bookings are removed, so
				// later tests share the server and phone with cab media on.
				TestPhone.Server.Settings["AllowCabmedia"] = "true";
				d.Tap("refreshButton");
				foreach (var b in Bookings.GetAll()) Bookings.Remove(b);
			}
			Assert.True(d.Shows("btnCabMedia"));
			Assert.Equal(crashes, d.Crashes.Count);
		}

		[Fact]
		public void StatusNotifications_TextsAndOpening()
		{
			var d = TestPhone.OnMainScreen();
			var id = ByteString.CopyFrom(Guid.NewGuid().ToByteArray());
			Bookings.Add(PB.Booking.CreateBuilder().SetBookingId(id).SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(S.DUE).Build()).Build());
			try
			{
				// The service is started only when no instance is running; CURRENT is then the one
				// whose notifications are sent below.
				if (PushNotificationService.CURRENT == null)
					d.Run(() => d.App.StartService(new Intent(d.App, typeof(PushNotificationService))));
				var service = PushNotificationService.CURRENT;
				// Each status gives the text after "Booking status | ", and DUE gives none.
				foreach (var pair in new[] { Tuple.Create(S.STATUS_DRIVER_ARRIVED, "Your taxi is waiting outside"), Tuple.Create(S.STATUS_PASSENGER_ONBOARD, "Passenger on board"), Tuple.Create(S.DUE, "") })
				{
					d.Run(() => service.SendNotification(Update(id, pair.Item1)));
					Assert.Equal("Booking status | " + pair.Item2, d.Notifications.Last());
				}
				d.OpenNotification(d.Notifications.Count - 1);
				Assert.Equal("ActiveBookingsActivity", d.ActivityName);
				// A cab media summary for the same booking puts its offer count into the
				// notification text.
				d.Run(() => service.SendNotification(PB.CabMediaSummary.CreateBuilder().SetBookingId(id.ToBase64()).SetNumberOfOffers(3).Build()));
				Assert.Equal("Booking status | You have 3 new offers", d.Notifications.Last());
			}
			finally { Bookings.Remove(id.ToStringUtf8()); }
		}
	}
}
