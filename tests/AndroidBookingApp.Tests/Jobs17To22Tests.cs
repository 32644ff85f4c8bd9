/*
 * Drives the app on the shared test phone through its offers, upgrade, About, calling, sending and
 * new-version behaviour. Each fact taps and reads views by name through the device object, then
 * checks the stored state behind the screens: coupons, play lists, preferences, favourites and the
 * test server's log. Helpers create bookings and play lists through the app's own request path, so
 * the screens show real server answers. Server settings, app configuration, the default web proxy
 * and preferences are process-wide, so every fact that changes one restores it in a finally block.
 * The Collection attribute makes xUnit run these facts one at a time with the other classes in the
 * same collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using AndroidBookingApp.Activities;
using Xunit;
using Zaltelio.Model;
using Id = AndroidBookingApp.Resource.Id;

namespace AndroidBookingApp.Tests
{
	/// <summary>Jobs 17–22: cab media offers, app upgrade, About, calling the company, sending a message, a new app version.</summary>
	[Collection("phone")]
	public class Jobs17To22Tests
	{
		/// <summary>
		/// The helpers reach the phone through this shared device, so anything they leave on it
		/// carries over into later facts.
		/// </summary>
		static Phone.Device Device { get { return TestPhone.Device; } }

		static T On<T>(Func<Android.App.Activity, T> read)
		{
			// The reader's value comes out through this captured local, so the result is only
			// meaningful if Device.Run has run the delegate by the time it returns.
			T result = default(T);
			Device.Run(() => result = read(Device.TopActivity));
			return result;
		}

		/// <summary>
		/// The facts read and reset the upgrade flag and the version code in these preferences, so
		/// a flag left set here would block booking in later facts.
		/// </summary>
		static Android.Content.ISharedPreferences Prefs { get { return PreferenceManager.GetDefaultSharedPreferences(Device.App); } }

		static PB.Address Place(string postcode, double latitude, double longitude)
		{
			// The postcode serves as the postcode, the only address line and the display text. The
			// coordinates are narrowed to float, so 51.5064 is stored as the nearest float value.
			return PB.Address.CreateBuilder().SetPostcode(postcode).AddLines(postcode).SetDisplayText(postcode)
				.SetCoordinate(PB.Coordinate.CreateBuilder().SetLatitude((float)latitude).SetLongitude((float)longitude).Build()).Build();
		}

		/// <summary>A cash booking from Church Street (BF1) made through the app's model and stored as the payment screen stores it.</summary>
		static PB.Booking Book(PB.Address destination)
		{
			var current = new CurrentBooking { Pickup = Place("BF1 3CD", 51.5064, -0.1257), Destination = destination, BookingType = PB.BookingType.BOOKING_TYPE_CASH };
			// The request goes out synchronously, and the reply is parsed before the fact
			// continues.
			var made = PB.ResponseMakeBooking.ParseFrom(SendMessageActivity.MakeStaticRequest(current.Request));
			Assert.True(made.Success);
			// The reference and status are copied from the reply before current.Booking is read,
			// so the stored booking carries them.
			current.Reference = made.BookingReference;
			current.StatusInfo = made.BookingStatus.BookingStatusInfo;
			// Storing the booking makes it visible to the main screen and to status updates. Every
			// caller removes it again in its finally block.
			Bookings.Add(current.Booking);
			return current.Booking;
		}

		/// <summary>The booking's play list, fetched and kept as the push service does on a cab media summary.</summary>
		static void AddPlayList(PB.Booking booking)
		{
			// The booking id is base64-encoded here, and PlaylistGet later looks the play list up
			// by the same key.
			var request = PB.RequestPlayList.CreateBuilder().SetBookingId(booking.BookingId.ToBase64()).Build();
			// CreateMessage's second argument places the request in the outgoing message. Only the
			// play list from the response is kept.
			CabMedia.PlaylistAdd(PB.ResponsePlayList.ParseFrom(SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestPlayList(request)))).PlayList);
		}

		static void ClearCoupons()
		{
			// Clearing the coupons lets each fact start and end with none held, so the offers
			// button first shows its empty dialog.
			foreach (var coupon in CabMedia.CouponList()) CabMedia.CouponRemove(coupon.CouponId);
		}

		/// <summary>Any answer from the server (the app's own wake-up request).</summary>
		static void Answer()
		{
			// The content of this request does not matter. Any round trip gives the app an answer
			// whose headers carry the current server settings.
			var request = PB.RequestBookingStatus.CreateBuilder().AddBookingId(Google.ProtocolBuffers.ByteString.CopyFrom(new byte[16]));
			SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestBookingStatus(request)));
		}

		/// <summary>Closes every screen and taps the app's icon, so the main screen starts afresh.</summary>
		static void Relaunch()
		{
			// Back is pressed at most ten times, stopping once no activity is on top. The cap
			// keeps a screen that ignores Back from looping forever.
			for (int i = 0; i < 10 && Device.TopActivity != null; i++) Device.Back();
			Device.Launch();
		}

		[Fact]
		public void Job17_OffersFromMainScreen_GetCouponAndRemoveIt()
		{
			var device = TestPhone.OnMainScreen();
			ClearCoupons();
			var booking = Book(Place("BF2 5HJ", 51.4989, -0.1168));
			try
			{
				// No play list has been stored yet, so the offers button opens a dialog instead of
				// the play list screen.
				device.Tap("btnCabMediaOffers");
				Assert.Equal("No offers yet", device.TextOf("title"));
				device.DialogButton("negative");

				AddPlayList(booking);
				device.Tap("btnCabMediaOffers");
				Assert.Equal("CabMediaPlaylistActivity", device.ActivityName);
				// The first three categories are read as name/count pairs and flattened, so both
				// the order and the counts are checked together.
				Assert.Equal(new[] { "Food & Drink", "(2)", "Shopping", "(1)", "Entertainment", "(1)" },
					Enumerable.Range(0, 3).SelectMany(i => new[] { device.TextOf("cabmediaCategoryName[" + i + "]"), device.TextOf("cabmediaCategoryCount[" + i + "]") }));
				Assert.False(device.Shows("coupons_container"));

				device.ClickItem("cabmedia_categories", 0);
				Assert.Equal("Offers - Food & Drink", device.Title);
				// The pagination row has one child per offer: two for the first category.
				Assert.Equal(2, On(a => a.FindViewById<LinearLayout>(Id.layoutPagination).ChildCount));
				device.Tap("btnGetCoupon");
				Assert.Equal("CabMediaCouponActivity", device.ActivityName);
				Assert.Equal("10% off your bill", device.TextOf("coupon_title"));
				Assert.StartsWith("KETTLE-", device.TextOf("coupon_code"));
				Assert.Equal("Show this code at the counter before you pay.", device.TextOf("coupon_help"));
				Assert.True(device.Shows("cabmedia_coupon_image"));
				// The coupon's image is cached under its coupon id, not under its code.
				Assert.NotNull(CabMedia.CouponImageGet("CK10"));

				// Two Back presses return to the play list screen, which now lists the held
				// coupon.
				device.Back();
				device.Back();
				Assert.Equal("10% off your bill", device.TextOf("cabmediaCouponTitle"));
				device.LongClickItem("cabmedia_coupons", 0);
				// Choosing Keep in the long-click dialog leaves the coupon held.
				device.DialogButton("Keep");
				Assert.Single(CabMedia.CouponList());
				device.LongClickItem("cabmedia_coupons", 0);
				Assert.Equal("Remove the coupon 10% off your bill?", device.TextOf("message"));
				// After Remove, the coupon list is empty and its container hides again.
				device.DialogButton("Remove");
				Assert.False(device.Shows("coupons_container"));
				Assert.Empty(CabMedia.CouponList());
				Assert.Empty(device.Crashes);
			}
			finally
			{
				ClearCoupons();
				Bookings.Remove(booking);
			}
		}

		[Fact]
		public void Job17_AnOfferWhoseImageFails_TheOthersKeepTheirOwnImages()
		{
			var device = TestPhone.OnMainScreen();
			ClearCoupons();
			var booking = Book(Place("BF2 5HJ", 51.4989, -0.1168));
			try
			{
				var request = PB.RequestPlayList.CreateBuilder().SetBookingId(booking.BookingId.ToBase64()).Build();
				var list = PB.ResponsePlayList.ParseFrom(SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestPlayList(request)))).PlayList;
				var food = list.CategoriesList[0];
				// Only the first offer of the first category changes: its image URL now ends in a
				// different file, which this fact expects to fail to load.
				var missing = PB.Offer.CreateBuilder(food.OffersList[0]).SetImageUrl(food.OffersList[0].ImageUrl.Replace("/1.png", "/0.png")).Build();
				CabMedia.PlaylistAdd(PB.PlayList.CreateBuilder(list).SetCategories(0, PB.Category.CreateBuilder(food).SetOffers(0, missing).Build()).Build());

				device.Tap("btnCabMediaOffers");
				device.ClickItem("cabmedia_categories", 0);
				string screen = device.Screen();
				// The placeholder must appear in the screen dump at or before the first loaded
				// bitmap. If no bitmap is found, IndexOf gives -1, the range becomes empty and the
				// check fails.
				Assert.InRange(screen.IndexOf("src=drawable/coupon_placeholder"), 0, screen.IndexOf("ImageView bitmap"));
				// The second offer still loads its own image and gives its own coupon.
				device.Select("Gallery", 1);
				device.Tap("btnGetCoupon");
				Assert.Equal("A free pudding with a main", device.TextOf("coupon_title"));
				Assert.NotNull(CabMedia.CouponImageGet("LB-PUD"));
				Assert.Empty(device.Crashes);
			}
			finally
			{
				ClearCoupons();
				// This fact also cancels the booking on the server before removing it locally.
				SendMessageActivity.MakeStaticRequest(Bookings.MakeCancelBookingMessage(booking.BookingId.ToByteArray()));
				Bookings.Remove(booking);
			}
		}

		[Fact]
		public void Job17_BookingOffers_GetCouponOnlyForACouponNotHeld_PlayListOnlyWhileActive()
		{
			var device = TestPhone.OnMainScreen();
			ClearCoupons();
			var booking = Book(Place("BF7 2TU", 51.5224, 0.0022));
			try
			{
				AddPlayList(booking);
				// The coupon is already held, so any offer for it should show no Get button.
				CabMedia.CouponAdd(PB.Coupon.CreateBuilder().SetCouponId("CK10").SetTitle("10% off your bill").Build());
				device.Tap("btnViewCurrentBooking");
				device.Tap("btnCabMedia");
				Assert.Equal("CabMediaPlaylistActivity", device.ActivityName);
				Assert.Equal("10% off your bill", device.TextOf("cabmediaCouponTitle"));

				device.ClickItem("cabmedia_categories", 0);
				// In the first category, the first offer is for the held coupon and hides the
				// button, while the second shows it.
				Assert.False(device.Shows("btnGetCoupon"));
				device.Select("Gallery", 1);
				Assert.True(device.Shows("btnGetCoupon"));
				string screen = device.Screen();
				// With the second offer selected, a normal bullet must come before the active one
				// in the screen dump.
				Assert.InRange(screen.IndexOf("bullet_offer_normal"), 0, screen.IndexOf("bullet_offer_active"));
				device.Back();
				Assert.Equal("Entertainment", device.TextOf("cabmediaCategoryName[2]"));
				device.ClickItem("cabmedia_categories", 2);
				Assert.True(device.Shows("btnGetCoupon"));
				device.Select("Gallery", 1);
				Assert.False(device.Shows("btnGetCoupon"));

				Assert.NotNull(CabMedia.PlaylistGet(booking.BookingId.ToBase64()));
				// A completed status for the booking drops its play list, which is looked up by
				// the same base64 key.
				Bookings.UpdateBookingStatus(PB.BookingStatusUpdate.CreateBuilder().SetBookingId(booking.BookingId)
					.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(PB.BookingStatus.JOB_COMPLETED).Build()).Build());
				Assert.Null(CabMedia.PlaylistGet(booking.BookingId.ToBase64()));
			}
			finally
			{
				ClearCoupons();
				Bookings.Remove(booking);
			}
		}

		[Fact]
		public void Job18_UpdateDetailsOpenUpgradeScreen_BookRefusedUntilAnAnswerWithoutThem()
		{
			var device = TestPhone.OnMainScreen();
			Bookings.CurrentBooking = new CurrentBooking();
			// Raising the minimum version makes the server's answers carry upgrade details.
			TestPhone.Server.Settings["MinimumAppVersion"] = "2";
			try
			{
				// The address search answer carries the upgrade details, so the upgrade screen
				// opens instead of the results.
				device.Tap("btnBook");
				device.Tap("btn_address");
				device.Type("txtNumber", "3");
				device.Type("txtText", "Church Street");
				device.Tap("btnSearch");
				Assert.Equal("AppUpgradeActivity", device.ActivityName);
				Assert.Equal("A new version is available", device.TextOf("upgrade_title"));
				Assert.Equal("Please install the new version of the app to keep booking with us.", device.TextOf("upgrade_text"));
				device.Tap("upgrade_button");
				Assert.Equal("http://booking-server.example/download", device.WebUrl("updatewebview"));

				// Back shows the results, but Next is still refused while the stored flag stays
				// set.
				device.Back();
				device.ClickItem("list", 0);
				Assert.Equal("BookingActivity", device.ActivityName);
				device.Tap("buttonNext");
				Assert.Equal("AppUpgradeActivity", device.ActivityName);

				// Once the setting is lowered, the next answer, the postcode search, arrives
				// without upgrade details and clears the flag.
				TestPhone.Server.Settings["MinimumAppVersion"] = "1";
				device.Back();
				device.Tap("buttonDestination");
				device.Tap("btn_postcode");
				device.Type("txtPostcode", "BF2 5HJ");
				device.Tap("btnSearch");
				Assert.False(Prefs.GetBoolean("update_required", true));
				device.ClickItem("list", 0);
				device.Tap("buttonNext");
				Assert.Equal("PaymentActivity", device.ActivityName);
			}
			finally
			{
				TestPhone.Server.Settings["MinimumAppVersion"] = "1";
				// The flag lives in preferences and outlives the fact, so it is reset here as well
				// as in the server setting.
				Prefs.Edit().PutBoolean("update_required", false).Commit();
				Bookings.CurrentBooking = new CurrentBooking();
			}
		}

		[Fact]
		public void Job18_AnswerHeadersSetAndClearTheUpgradeRequirement()
		{
			TestPhone.Start();
			var details = PB.AppUpdateDetails.CreateBuilder().SetDownloadUrl("http://x.example/app").SetDisplayMessageTitle("T").SetDisplayMessageBody("B").Build();
			try
			{
				// A message carrying only update details yields a null body, sets the flag and
				// stores the URL, title and body text.
				var body = Messaging.ProcessHeadersAndExtractMessageBody(Device.App, PB.MessageToPhone.CreateBuilder().SetAppUpdateDetails(details).Build().ToByteArray());
				Assert.Null(body);
				Assert.True(Prefs.GetBoolean("update_required", false));
				Assert.Equal(new[] { "http://x.example/app", "T", "B" }, new[] { "upgrade_url", "upgrade_title", "upgrade_body" }.Select(k => Prefs.GetString(k, null)));

				// A message with a body and no details returns that body and clears both the flag
				// and the stored details.
				body = Messaging.ProcessHeadersAndExtractMessageBody(Device.App, PB.MessageToPhone.CreateBuilder()
					.SetMessageBody(Google.ProtocolBuffers.ByteString.CopyFromUtf8("x")).Build().ToByteArray());
				Assert.Equal("x", System.Text.Encoding.UTF8.GetString(body));
				Assert.False(Prefs.GetBoolean("update_required", true));
				Assert.Equal("", Prefs.GetString("upgrade_url", null));
			}
			finally
			{
				Prefs.Edit().PutBoolean("update_required", false).Commit();
			}
		}

		[Fact]
		public void Job19_AboutShowsTheVersion_OrTheCabExchangeCities()
		{
			var device = TestPhone.OnMainScreen();
			device.Tap("btnAbout");
			Assert.Equal("Example Cabs", device.TextOf("title"));
			Assert.Equal("Version 1.0", device.TextOf("message"));
			device.DialogButton("negative");

			// The change only reaches the app through the next answer's headers, hence Answer
			// before tapping About.
			TestPhone.Server.Settings["CabExchangeEnabled"] = "true";
			try
			{
				Answer();
				device.Tap("btnAbout");
				Assert.Equal("CabExchangeInfoActivity", device.ActivityName);
				Assert.Equal("Available cities: London, Manchester, Birmingham, Leeds, Liverpool...", device.TextOf("lblAvailableCities"));
			}
			finally
			{
				TestPhone.Server.Settings["CabExchangeEnabled"] = "false";
				// A second answer carries the disabled setting back to the app.
				Answer();
			}
		}

		[Fact]
		public void Job20_PhoneButtonDialsTheCompany_OrTheChosenCompany()
		{
			var device = TestPhone.OnMainScreen();
			device.Tap("btnPhone");
			// The last external intent is a dial intent carrying the company's number.
			Assert.Equal("android.intent.action.DIAL tel:01234 567890", device.ExternalIntents.Last());

			var companies = AppConfig.MultiCompanies;
			try
			{
				AppConfig.MultiCompanies = new[] { new MultiCompany { Id = "1", Name = "North Cars", Phone = "01111 111111" }, new MultiCompany { Id = "2", Name = "South Cars", Phone = "02222 222222" } };
				AppConfig.MultiCompanyEnabled = true;
				// The company list appears at launch when multi-company is enabled, so the app is
				// relaunched.
				Relaunch();
				Assert.Equal("MultiCompanyActivity", device.ActivityName);
				// The second company is chosen, and the title and dialled number follow that
				// choice.
				device.ClickItem("multi_company_list", 1);
				Assert.Equal("South Cars", device.Title);
				device.Tap("btnPhone");
				Assert.Equal("android.intent.action.DIAL tel:02222 222222", device.ExternalIntents.Last());
			}
			finally
			{
				AppConfig.MultiCompanyEnabled = false;
				AppConfig.MultiCompanies = companies;
				// The chosen company is cleared so the next launch does not reuse it.
				Bookings.CurrentCompany = null;
				Relaunch();
			}
		}

		[Fact]
		public void Job21_UnreachableServer_ErrorAndRetry()
		{
			var device = TestPhone.OnMainScreen();
			var proxy = WebRequest.DefaultWebProxy;
			// Binding port 0 yields a free port. Stopping the listener leaves nothing there, so
			// proxied connections are refused.
			var closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int port = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			try
			{
				device.Tap("btnBook");
				device.Tap("btn_address");
				device.Type("txtText", "Church Street");
				// The proxy is set only after typing, so only the search itself goes through it.
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
				device.Tap("btnSearch");
				Assert.Equal("SendMessageActivity", device.ActivityName);
				Assert.Equal("Could not reach the server. Please check your connection and try again.", device.TextOf("txtProgress"));
				Assert.Equal(Android.Graphics.Color.Red, On(a => a.FindViewById<TextView>(Id.txtProgress).CurrentTextColor));
				Assert.False(device.Shows("progress") || device.Shows("btnCancel"));
				// The user leaves the screen and comes back to it: it sends again, and fails again.
				device.Run(() => device.TopActivity.StartActivity(new Android.Content.Intent(device.TopActivity, typeof(Android.App.Activity))));
				device.Back();
				Assert.Equal("Could not reach the server. Please check your connection and try again.", device.TextOf("txtProgress"));

				WebRequest.DefaultWebProxy = proxy;
				var log = new StringWriter();
				// The writer is synchronized because the server can log from its own threads.
				TestPhone.Server.Log = TextWriter.Synchronized(log);
				device.Tap("btnRetry");
				Assert.Equal("AddressListActivity", device.ActivityName);
				Assert.Equal("Church Street, Brackenford", device.TextOf("line1"));
				// One tap, one search.
				Assert.Single(log.ToString().Split('\n'), line => line.Contains("address search"));
			}
			finally
			{
				WebRequest.DefaultWebProxy = proxy;
				TestPhone.Server.Log = null;
			}
		}

		[Fact]
		public void Job21_CancelAndBackAbandonTheRequest()
		{
			var device = TestPhone.OnMainScreen();
			var proxy = WebRequest.DefaultWebProxy;
			// The listener accepts connections but never answers them.
			var silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				device.Tap("btnBook");
				device.Tap("btn_address");
				device.Type("txtText", "Church Street");
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
				// The loop leaves the sending screen first with Cancel, then with Back.
				foreach (bool back in new[] { false, true })
				{
					// The server takes the request and never answers: tap without waiting for the device to settle.
					Device.Ui(() => Device.TopActivity.FindViewById<Button>(Id.btnSearch).PerformClick());
					// AcceptTcpClient returns once the app's request connects. Disposing the
					// client at the end of the using block hangs up, which ends the worker.
					using (silent.AcceptTcpClient())
					{
						var sending = Device.TopActivity;
						Assert.IsType<SendMessageActivity>(sending);
						Assert.Equal(ViewStates.Visible, sending.FindViewById<ProgressBar>(Id.progress).Visibility);
						Assert.Equal(ViewStates.Visible, sending.FindViewById<Button>(Id.btnCancel).Visibility);
						Assert.Equal(ViewStates.Gone, sending.FindViewById<Button>(Id.btnRetry).Visibility);
						if (back) Device.Ui(() => sending.OnBackPressed());
						else Device.Ui(() => sending.FindViewById<Button>(Id.btnCancel).PerformClick());
						// The sending screen has up to five seconds to close after Cancel or Back.
						Assert.True(SpinWait.SpinUntil(() => !(Device.TopActivity is SendMessageActivity), 5000));
					}
					// Here Abort does not wake a GetResponse already waiting: the worker ends when the server hangs up.
					Assert.True(Device.Settle());
					// A cancelled result: the search screen stays empty, with no "not found" message.
					Assert.Equal("AddressListActivity", device.ActivityName);
					Assert.False(device.Shows("line1") || device.DialogOpen);
					device.Back();
					Assert.Equal("AddressSearchActivity", device.ActivityName);
				}
			}
			finally
			{
				WebRequest.DefaultWebProxy = proxy;
				silent.Stop();
			}
		}

		[Fact]
		public void Job22_NewVersionClearsFavouritesAndWakesTheServer_SameVersionDoesNeither()
		{
			TestPhone.OnMainScreen();
			try
			{
				foreach (bool newVersion in new[] { true, false })
				{
					var log = new StringWriter();
					TestPhone.Server.Log = TextWriter.Synchronized(log);
					FavouriteAddresses.Add(Place("BF2 5HJ", 51.4989, -0.1168));
					// Resetting the stored code makes the next launch count as a new version.
					if (newVersion) Prefs.Edit().PutInt("version_code", 0).Commit();
					Relaunch();
					// After either launch, the stored code is 1.
					Assert.Equal(1, Prefs.GetInt("version_code", 0));
					Assert.Equal(newVersion, FavouriteAddresses.GetAll().Count == 0);
					// The wake-up request runs on a plain thread the device does not wait for.
					Assert.Equal(newVersion, SpinWait.SpinUntil(() => log.ToString().Contains("booking status from"), newVersion ? 10000 : 1000));
				}
			}
			finally
			{
				TestPhone.Server.Log = null;
				FavouriteAddresses.ClearAll();
			}
		}
	}
}
