/*
 * Runs the booking journey on the shared test phone: the booking form and calendar, address and
 * postcode searches, the map and its refine screen, favourites, additional information, and
 * payment. Each test starts from Ready, which puts the app on the main screen with a fresh booking
 * and clears the house numbers of both searches. Server settings are changed through Company,
 * whose returned object puts the old values back and refetches them when disposed, so nested using
 * blocks undo in reverse order. Fixed addresses built by Place are placed straight into the
 * current booking when a test needs a filled pickup or destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using AndroidBookingApp.Activities;
using Google.ProtocolBuffers;
using Xunit;
using Zaltelio.Model;

namespace AndroidBookingApp.Tests
{
	/// <summary>
	/// Jobs 6 to 12: the booking form, address and postcode searches, the map, favourites, additional
	/// information, payment and confirmation, driven as the user does against the dispatch stand-in.
	/// </summary>
	[Collection("phone")]
	public class Jobs6To12Tests
	{
		/// <summary>
		/// Builds a protocol buffer address whose first line is house and street and whose second
		/// is the town; the display text adds the postcode, and the coordinate is stored as floats.
		/// </summary>
		static PB.Address Place(long id, string house, string street, string postcode, double lat, double lng)
		{
			return PB.Address.CreateBuilder().SetId(id).AddLines(house + " " + street).AddLines("Brackenford").SetPostcode(postcode)
				.SetName("").SetStreet(street).SetHouse(house).SetTown("Brackenford").SetStreetText(street + ", Brackenford")
				.SetDisplayText(house + " " + street + ", Brackenford, " + postcode)
				.SetCoordinate(PB.Coordinate.CreateBuilder().SetLatitude((float)lat).SetLongitude((float)lng)).Build();
		}

		/// <summary>
		/// The ids are the server's address ids, not house numbers: the Harbour Road address has id
		/// 8 and the Church Street one id 7.
		/// </summary>
		static readonly PB.Address HighStreet16 = Place(16, "16", "High Street", "BF1 1BB", 51.5082, -0.1290);
		static readonly PB.Address HarbourRoad10 = Place(8, "10", "Harbour Road", "BF2 4EF", 51.5022, -0.1388);
		static readonly PB.Address ChurchStreet12 = Place(7, "12", "Church Street", "BF1 3CE", 51.5060, -0.1246);

		/// <summary>The main screen with a fresh booking (and the given pickup and destination).</summary>
		static Phone.Device Ready(PB.Address pickup = null, PB.Address destination = null)
		{
			var device = TestPhone.OnMainScreen();
			Bookings.CurrentBooking = new CurrentBooking { Pickup = pickup, Destination = destination };
			Bookings.CurrentCompany = null;
			// Both searches lose their house numbers; pickup is activated last, so it is the
			// active search when a test begins.
			AddressSearch.ActivateDestination();
			AddressSearch.Active.HouseNo = "";
			AddressSearch.ActivatePickup();
			AddressSearch.Active.HouseNo = "";
			device.NewToasts();
			return device;
		}

		/// <summary>Sets company settings on the server and lets the app fetch them; disposing puts them back.</summary>
		static IDisposable Company(params string[] nameValues)
		{
			// Takes name/value pairs, so the argument count must be even; the old value of each
			// name is kept next to the name.
			var saved = new List<string>();
			for (int i = 0; i < nameValues.Length; i += 2)
			{
				saved.Add(nameValues[i]);
				saved.Add(TestPhone.Server.Settings[nameValues[i]]);
				TestPhone.Server.Settings[nameValues[i]] = nameValues[i + 1];
			}
			Refresh();
			// Disposing calls Company again with the saved pairs: if a setting was "false" and is
			// set to "true", the saved pair sets it back to "false" and refreshes.
			return new Restore(() => Company(saved.ToArray()));
		}

		/// <summary>
		/// The same booking-status request the app sends on waking, used here only to make it fetch
		/// settings.
		/// </summary>
		static void Refresh()
		{
			var request = PB.RequestBookingStatus.CreateBuilder().AddBookingId(ByteString.CopyFrom(new byte[16]));
			SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestBookingStatus(request)));
		}

		sealed class Restore : IDisposable
		{
			readonly Action undo;
			public Restore(Action undo) { this.undo = undo; }
			public void Dispose() { undo(); }
		}

		static void SearchAddress(Phone.Device device, string text, string number = "")
		{
			// The number is typed before the text, so an empty number also clears anything left
			// from an earlier search.
			device.Type("txtNumber", number);
			device.Type("txtText", text);
			device.Tap("btnSearch");
		}

		// ---- job 6: book a taxi ----

		[Fact]
		public void BookingFormKeepsThePickupTimeAndChecksDestinationAndUser()
		{
			var device = Ready();
			// With no pickup, Book opens the search options, and the "as directed" choice is not
			// offered.
			device.Tap("btnBook");
			Assert.Equal("AddressSearchOptionsActivity", device.ActivityName);
			Assert.False(device.Shows("btn_as_directed"));
			device.Back();

			Bookings.CurrentBooking.Pickup = HighStreet16;
			device.Tap("btnBook");
			Assert.Equal("BookingActivity", device.ActivityName);
			Assert.Equal("16 , High Street, Brackenford", device.TextOf("buttonAddress"));
			Assert.Equal("Choose destination", device.TextOf("buttonDestination"));
			// Scrolling the day list by one row moves the pickup day to tomorrow, and leaving and
			// reopening the form must keep it.
			device.Scroll("CalendarListView", 1);
			device.Back();
			device.Tap("btnBook");
			var tomorrow = DateTime.Today.AddDays(1);
			Assert.Equal(tomorrow, Bookings.CurrentBooking.PickupTime.Value.Date);

			device.Tap("buttonNext");
			Assert.Equal(new[] { "Please choose a destination" }, device.NewToasts());
			Bookings.CurrentBooking.Destination = HarbourRoad10;
			device.Tap("buttonNext");
			Assert.Equal("PaymentActivity", device.ActivityName);
			// The payment screen shows the date in the dd-MM-yyyy form.
			Assert.EndsWith(tomorrow.ToString("dd-MM-yyyy"), device.TextOf("when_response"));
			device.Back();
			try
			{
				// A new user at Next is sent to registration; the finally block signs the usual
				// user back in.
				TestPhone.NewUser();
				device.Tap("buttonNext");
				Assert.Equal("RegistrationActivity", device.ActivityName);
			}
			finally
			{
				TestPhone.OnMainScreen();
			}
		}

		[Fact]
		public void CalendarTurnsDatesAndTwelveHourClockBothWays()
		{
			var device = TestPhone.OnMainScreen();
			var day = DateTime.Today.AddDays(1);
			// The times cover a minute past midnight, half past noon, a later afternoon, the last
			// minute of a year and a morning in February, so the twelve-hour clock is checked both
			// ways.
			var times = new[] { day.AddMinutes(5), day.AddHours(12).AddMinutes(30), day.AddDays(1).AddHours(15).AddMinutes(45),
				new DateTime(day.Year + 1, 12, 31, 23, 59, 0), new DateTime(day.Year + 1, 2, 1, 11, 0, 0) };
			var read = new List<DateTime>();
			float textSize = 0;
			// The control is built on the app's UI thread, and the values are compared after the
			// run returns.
			device.Run(() =>
			{
				var calendar = new AndroidBookingApp.Controls.Calendar(device.TopActivity);
				// The rows' text size is in sp, which the phone scales by its density once.
				var days = (Android.Widget.ListView)((Android.Views.ViewGroup)calendar.GetChildAt(0)).GetChildAt(0);
				// Row index 1 of the first list inside the calendar is measured.
				textSize = ((Android.Widget.TextView)days.Adapter.GetView(1, null, days)).TextSize;
				foreach (var time in times)
				{
					calendar.CurrentDateTime = time;
					read.Add(calendar.CurrentDateTime);
				}
			});
			Assert.Equal(times, read);
			Assert.Equal(AndroidBookingApp.Controls.Calendar.TEXT_DPI_SIZE, textSize);
		}

		// ---- job 7: search an address ----

		[Fact]
		public void AddressSearchNarrowsAStreetAndTakesANumberedAddress()
		{
			var device = Ready();
			device.Tap("btnBook");
			device.Tap("btn_address");
			SearchAddress(device, "High Street");
			Assert.Equal("Pickup", device.Title);
			Assert.Equal("High Street, Brackenford", device.TextOf("line1"));
			Assert.True(device.Shows("age_check"));
			// Row 0 is the street itself, which opens its numbered addresses; row 1 of that list
			// is taken as the pickup.
			device.ClickItem("list", 0);
			Assert.Equal("18 , High Street, Brackenford", device.TextOf("line1[2]"));
			device.ClickItem("list", 1);
			Assert.Equal("BookingActivity", device.ActivityName);
			Assert.Equal("16 , High Street, Brackenford", device.TextOf("buttonAddress"));

			device.Tap("buttonAddress");
			device.Tap("btn_address");
			// With a number typed, only the matching address is listed, with no second row.
			SearchAddress(device, "Church Street", "3");
			Assert.Equal("3 , Church Street, Brackenford", device.TextOf("line1"));
			Assert.False(device.Shows("line1[1]"));
			device.ClickItem("list", 0);
			Assert.Equal("3", Bookings.CurrentBooking.Pickup.House);
		}

		[Fact]
		public void AddressSearchOffersNationwideThenSaysNotFound()
		{
			var device = Ready();
			device.Tap("btnBook");
			device.Tap("btn_address");
			SearchAddress(device, "The Green");
			Assert.Equal("No address found nearby. Search nationwide?", device.TextOf("message"));
			device.DialogButton("OK");
			// Accepting the nationwide offer finds an address in another town.
			Assert.Equal("3 , The Green, Ashcombe Wick", device.TextOf("line1"));
			device.Back();
			SearchAddress(device, "Nowhere Lane");
			// The second search gets the same offer; when nationwide also finds nothing, a toast
			// says so and the list is empty.
			device.DialogButton("OK");
			Assert.Equal(new[] { "No address found" }, device.NewToasts());
			Assert.False(device.Shows("line1"));
		}

		[Fact]
		public void HouseNumberDialogAndSublistRewriteTheFirstLine()
		{
			var device = Ready();
			device.Tap("btnBook");
			device.Tap("btn_address");
			// A number is kept as the house, while text such as a building name is kept as the
			// name with an empty house; the second pass overwrites the first, as the assert below
			// shows.
			foreach (var typed in new[] { "12", "Rose House" })
			{
				SearchAddress(device, "Mill Lane");
				device.ClickItem("list", 0);
				device.Tap("Enter house number");
				device.Type("EditText", typed);
				device.DialogButton("OK");
				device.Tap("buttonAddress");
				device.Tap("btn_address");
			}
			var pickup = Bookings.CurrentBooking.Pickup;
			Assert.Equal(new[] { "Rose House Mill Lane", "", "Rose House" }, new[] { pickup.LinesList[0], pickup.House, pickup.Name });

			SearchAddress(device, "Mill Lane");
			device.ClickItem("list", 0);
			var list = device.TopActivity;
			// Calls the private SublistNoResults method on the UI thread to bring up the house
			// number dialog directly.
			device.Run(() => typeof(AddressListActivity).GetMethod("SublistNoResults", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, null));
			device.Type("EditText", "7");
			device.DialogButton("OK");
			Assert.Equal("7 Mill Lane", Bookings.CurrentBooking.Pickup.LinesList[0]);

			using (Company("UseGoogleAddressSearch", "true"))
			{
				device.Tap("buttonAddress");
				device.Tap("btn_address");
				SearchAddress(device, "Street");
				// With the Google search on, row 1 of the results is taken and the typed number is
				// put in front of the street.
				device.ClickItem("list", 1);
				device.Type("EditText", "5");
				device.DialogButton("OK");
				Assert.Equal("5 Church Street", Bookings.CurrentBooking.Pickup.LinesList[0]);
			}
		}

		[Fact]
		public void AlternateLayoutsBuildTheirSearch()
		{
			var device = Ready();
			using (Company("AlternateAddressSearch", "true"))
			{
				device.Tap("btnBook");
				device.Tap("btn_address");
				device.Type("txtStreet", "10");
				device.Type("txtKm", "5");
				// Before a road type is chosen, the pattern begins with a space; the street and km
				// fields are joined by #.
				Assert.Equal(" 10#5", device.TextOf("txtAddressPattern"));
				device.Tap("typeCL");
				device.Type("txtNumber", "3");
				Assert.Equal("CL 10#5 - 3", device.TextOf("txtAddressPattern"));
				device.Tap("btnSearch");
				// The search keeps the road type and both numbers as the pattern and the number
				// after the dash as the house.
				Assert.Equal(new[] { "CL 10 5", "3" }, new[] { AddressSearch.Active.Pattern, AddressSearch.Active.HouseNo });
				while (device.ActivityName != "AddressSearchActivity") device.Back();
				device.Type("txtKm", "");
				device.Tap("btnSearch");
				Assert.Contains("Por favor rellena todos los campos", device.NewToasts());
				Assert.Equal("AddressSearchActivity", device.ActivityName);
				device.Back();
				int crashes = device.Crashes.Count;
				// Starting the search screen with only a pattern extra must not add to the crash
				// count.
				device.Run(() => device.TopActivity.StartActivity(new Intent(device.TopActivity, typeof(AddressSearchActivity)).PutExtra(AddressSearchActivity.PATTERN, "CL 10")));
				Assert.Equal(crashes, device.Crashes.Count);
			}
			device = Ready();
			using (Company("AddressNumberAfterStreet", "true"))
			{
				device.Tap("btnBook");
				device.Tap("btn_address");
				// In the screen dump, the text field comes before the number field when the number
				// follows the street.
				Assert.True(device.Screen().IndexOf("#txtText") < device.Screen().IndexOf("#txtNumber"));
				SearchAddress(device, "Harbour Road", "15");
				Assert.Equal("Harbour Road, 15, Brackenford", device.TextOf("line1"));
			}
		}

		// ---- job 8: search a postcode ----

		[Fact]
		public void PostcodeSearchFillsPickupAndDestination()
		{
			var device = Ready();
			device.Tap("btnBook");
			device.Tap("btn_postcode");
			device.Type("txtPostcode", "BF1 3CD");
			device.Type("txtNumber", "3");
			device.Tap("btnSearch");
			Assert.Equal("3 , Church Street, Brackenford", device.TextOf("line1"));
			device.ClickItem("list", 0);
			device.Tap("buttonDestination");
			device.Tap("btn_postcode");
			// The postcode is typed in lower case and with no number, and it still finds the
			// address.
			device.Type("txtPostcode", "bf2 4ef");
			device.Type("txtNumber", "");
			device.Tap("btnSearch");
			Assert.Equal("Destination", device.Title);
			device.ClickItem("list", 0);
			Assert.Equal("10 , Harbour Road, Brackenford", device.TextOf("buttonDestination"));
			// The pickup found by postcode and number has id 6, and the destination has id 8.
			Assert.Equal(new[] { 6L, 8L }, new[] { Bookings.CurrentBooking.Pickup.Id, Bookings.CurrentBooking.Destination.Id });
		}

		// ---- job 9: pick on the map ----

		[Fact]
		public void MapFollowsPansAndTakesTheRefinedAddress()
		{
			var device = Ready();
			device.GpsFix(51.5105, -0.1330);
			device.Tap("btnBook");
			device.Tap("btn_current_location");
			// The waits give the map time to look up the address at the GPS position and, after
			// the pan, at the new centre.
			device.Wait(1500);
			Assert.Equal("2 Mill Lane, Brackenford, BF1 2AA", device.TextOf("location_v2_address"));
			device.Wait(600);
			device.MapPan(51.5060, -0.1246);
			device.Wait(1500);
			Assert.Equal("12 Church Street, Brackenford, BF1 3CE", device.TextOf("location_v2_address"));
			device.Tap("location_v2_refine");
			device.Type("location_edit_text_house_number", "99");
			// Refining with house number 99 rewrites the shown address, and Select then makes it
			// the pickup's first line.
			device.Tap("location_edit_btn_button_select");
			Assert.Equal("99 Church Street, Brackenford", device.TextOf("location_v2_address"));
			device.Tap("location_v2_select");
			Assert.Equal("99 , Church Street, Brackenford", device.TextOf("buttonAddress"));
			Assert.Equal("99 Church Street", Bookings.CurrentBooking.Pickup.LinesList[0]);
		}

		[Fact]
		public void MapStartsAtTheDefaultAndForcedNumberGoesStraightToTheBooking()
		{
			var device = Ready();
			// With GPS off, the map opens at the app's default coordinate, shown with five
			// decimals.
			device.GpsOff();
			using (Company("ForceMapAddressNumber", "true"))
			{
				device.Tap("btnBook");
				device.Tap("btn_current_location");
				Assert.Contains("camera 51.50740,-0.12780", device.DescribeMap()[0]);
				Assert.Equal("7 Market Square, Brackenford, BF1 1AA", device.TextOf("location_v2_address"));
				// With a forced number, Select opens the number screen, and confirming it goes
				// straight back to the booking form.
				device.Tap("location_v2_select");
				Assert.Equal("LocationEditActivity", device.ActivityName);
				device.Type("location_edit_text_house_number", "9");
				device.Tap("location_edit_btn_button_select");
				Assert.Equal("9 , Market Square, Brackenford", device.TextOf("buttonAddress"));
				// The chosen address is also saved as a favourite with id 11 and the typed house.
				Assert.Contains(FavouriteAddresses.GetAll(), a => a.Id == 11 && a.House == "9");
			}
		}

		[Fact]
		public void RefineScreenBuildsTheDisplayTextForEachLayout()
		{
			var device = Ready(HighStreet16);
			AddressSearch.ActivateDestination();
			// Opens the refine screen for the given address with ForceAddressEntry set, types the
			// text, confirms, and returns the destination's display text, since the destination
			// search is the active one.
			Func<string, PB.Address, string> refine = (typed, address) =>
			{
				device.Run(() =>
				{
					var intent = new Intent(device.TopActivity, typeof(LocationEditActivity));
					intent.PutExtra("ForceAddressEntry", true);
					intent.PutExtra("address", address.ToByteArray());
					device.TopActivity.StartActivity(intent);
				});
				device.Type("location_edit_text_house_number", typed);
				device.Tap("location_edit_btn_button_select");
				return Bookings.CurrentBooking.Destination.DisplayText;
			};
			Assert.Equal("99 Church Street, Brackenford", refine("99", ChurchStreet12));
			// Typed text that is not a number is kept as the name with an empty house, as the next
			// assert checks.
			Assert.Equal("Flat 2 Church Street, Brackenford", refine("Flat 2", ChurchStreet12));
			var d = Bookings.CurrentBooking.Destination;
			Assert.Equal(new[] { "Flat 2 Church Street", "", "Flat 2" }, new[] { d.LinesList[0], d.House, d.Name });
			using (Company("AddressNumberAfterStreet", "true"))
			{
				// When the number follows the street, it goes after the street and the postcode is
				// appended; text is kept in front of the street.
				Assert.Equal("Harbour Road, 99, Brackenford, BF2 4EF", refine("99", HarbourRoad10));
				Assert.Equal("Rose House, Church Street, Brackenford, BF1 3CE", refine("Rose House", ChurchStreet12));
				using (Company("MapRefineFullAddress", "true"))
				{
					// MapRefineFullAddress keeps only the typed number and the street, with no
					// town.
					Assert.Equal("99 Harbour Road", refine("99", HarbourRoad10));
					using (Company("AlternateAddressSearch", "true"))
						Assert.Equal("CL 10#5 - 3", refine("CL 10#5 - 3", ChurchStreet12));
				}
			}
			int crashes = device.Crashes.Count;
			// With no address extra, confirming leaves the refine screen open and adds no crash.
			device.Run(() => device.TopActivity.StartActivity(new Intent(device.TopActivity, typeof(LocationEditActivity))));
			device.Type("location_edit_text_house_number", "5");
			device.Tap("location_edit_btn_button_select");
			Assert.Equal(new object[] { "LocationEditActivity", crashes }, new object[] { device.ActivityName, device.Crashes.Count });
		}

		// ---- job 10: favourites ----

		[Fact]
		public void FavouritesAreKeptSelectedAndDeleted()
		{
			var device = Ready();
			FavouriteAddresses.ClearAll();
			device.Tap("btnBook");
			// With no favourites, the section is hidden.
			Assert.False(device.Shows("favourites_section"));
			device.Tap("btn_postcode");
			device.Type("txtPostcode", "BF2 4EF");
			device.Tap("btnSearch");
			device.ClickItem("list", 0);
			device.Tap("buttonDestination");
			Assert.Equal("10 , Harbour Road, Brackenford", device.TextOf("line1"));
			// The address chosen by postcode has become favourite 0, and choosing it fills the
			// destination.
			device.ClickItem("favourites_list", 0);
			Assert.Equal("10 , Harbour Road, Brackenford", device.TextOf("buttonDestination"));

			device.Tap("buttonDestination");
			device.LongClickItem("favourites_list", 0);
			Assert.Equal("10 Harbour Road, Brackenford, BF2 4EF", device.TextOf("message"));
			// No closes the delete question and keeps the favourite; Yes deletes it and hides the
			// empty section.
			device.DialogButton("No");
			Assert.True(device.Shows("favourites_list"));
			device.LongClickItem("favourites_list", 0);
			device.DialogButton("Yes");
			Assert.False(device.Shows("favourites_section"));
			Assert.Empty(FavouriteAddresses.GetAll());
		}

		// ---- job 11: additional info ----

		[Fact]
		public void AdditionalInfoIsKeptAndSentWithTheBooking()
		{
			var device = Ready(HighStreet16, HarbourRoad10);
			device.Tap("btnBook");
			device.Tap("buttonAdditional");
			Assert.Equal("Saloon - 1 passengers", device.TextOf("additional_info_vehicle_type"));
			device.Tap("additional_info_vehicle_type");
			// Two lists: vehicle type and passenger count. Vehicle row 2 is sent as type id 3, and
			// passenger row 5 is 6 passengers.
			device.ClickItem("ListView", 2);
			device.ClickItem("ListView[1]", 5);
			device.DialogButton("OK");
			Assert.Equal("People carrier - 6 passengers", device.TextOf("additional_info_vehicle_type"));
			// Requirement checkbox index 1 is sent as requirement id 2.
			device.Tap("additional_info_req_chk[1]");
			device.Type("additional_info_freq", "Ring the bell");
			device.Back();

			device.Tap("buttonNext");
			Assert.Equal(new[] { "People carrier", "6", "Ring the bell" },
				new[] { device.TextOf("vehicle_type_response"), device.TextOf("passengers_response"), device.TextOf("requirements_response") });
			device.Tap("btnCash");
			// The stored booking is found by the reference on the confirmation screen.
			var stored = Bookings.GetAll().Single(b => b.BookingReference == device.TextOf("reference_response"));
			Assert.Equal(3, stored.BookingOptions.VehicleTypeId);
			Assert.Equal(6, stored.BookingOptions.NumberOfPassengers);
			Assert.Equal(new[] { 2 }, stored.BookingOptions.BookingRequirementIdsList);
			Assert.Equal("Ring the bell", stored.Note);
		}

		[Fact]
		public void SmallerVehicleResetsThePassengers()
		{
			var device = Ready(HighStreet16, HarbourRoad10);
			device.Tap("btnBook");
			device.Tap("buttonAdditional");
			device.Tap("additional_info_vehicle_type");
			device.ClickItem("ListView", 2);
			// Passenger row 6 is 7 passengers; choosing vehicle row 0 then cuts the passenger list
			// to four rows.
			device.ClickItem("ListView[1]", 6);
			device.ClickItem("ListView", 0);
			Assert.Contains("ListView rows=4", device.Screen());
			device.DialogButton("Cancel");
			// Cancel leaves the vehicle type at 0; after that, passenger row 3 and vehicle row 1
			// give 4 passengers in an estate.
			Assert.Equal(0, Bookings.CurrentBooking.VehicleType);
			device.Tap("additional_info_vehicle_type");
			device.ClickItem("ListView[1]", 3);
			device.ClickItem("ListView", 1);
			device.DialogButton("OK");
			Assert.Equal("Estate - 4 passengers", device.TextOf("additional_info_vehicle_type"));
		}

		// ---- job 12: pay and confirm ----

		[Fact]
		public void CashBookingIsConfirmedStoredAndFollowed()
		{
			var device = Ready(HighStreet16, HarbourRoad10);
			device.Tap("btnBook");
			device.Tap("buttonNext");
			Assert.Equal(new[] { "16 , High Street, Brackenford", "10 , Harbour Road, Brackenford", "1", "Saloon" },
				new[] { device.TextOf("from_response"), device.TextOf("to_response"), device.TextOf("passengers_response"), device.TextOf("vehicle_type_response") });
			Assert.Equal("£ " + Bookings.CurrentBooking.Fare, device.TextOf("estimated_fare_response"));
			// The fare has two decimal places and is shown with a pound sign and a space.
			Assert.Matches(@"^\d+\.\d\d$", Bookings.CurrentBooking.Fare);
			Assert.True(device.Shows("btnCard"));
			Assert.False(device.Shows("btnAccount"));
			device.Tap("btnCash");
			Assert.Equal("Booking confirmed", device.TextOf("status_title_response"));
			var reference = device.TextOf("reference_response");
			Assert.Matches(@"^BRK\d+$", reference);
			Assert.Contains(Bookings.GetAll(), b => b.BookingReference == reference && b.HasDestination);
			// A confirmed booking starts the push notification service and clears the current
			// booking.
			Assert.Contains("PushNotificationService", device.Services);
			Assert.Null(Bookings.CurrentBooking.Pickup);
			device.Back();
			Assert.Equal("MainActivity", device.ActivityName);
		}

		[Fact]
		public void CardPageReturnsThroughTheServersLinkOrCancels()
		{
			var device = Ready(HighStreet16, HarbourRoad10);
			device.Tap("btnBook");
			device.Tap("buttonNext");
			device.Tap("btnCard");
			var id = Bookings.CurrentBooking.BookingId;
			var page = device.WebUrl();
			device.Back();
			// No keeps the card page open on the same URL.
			device.DialogButton("No");
			Assert.Equal(page, device.WebUrl());
			string html;
			// The page is fetched through the server's port as a proxy, and the first link in its
			// HTML is followed as the app would follow it.
			using (var http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + TestPhone.Server.Port) }))
				html = http.GetStringAsync(page).Result;
			device.WebNavigate(Regex.Match(html, "href=\"([^\"]+)\"").Groups[1].Value);
			Assert.True(device.Shows("save_booking_response"));
			Assert.True(Bookings.IsPaidByCreditCard(id));

			device = Ready(HighStreet16, HarbourRoad10);
			device.Tap("btnBook");
			device.Tap("buttonNext");
			device.Tap("btnCard");
			id = Bookings.CurrentBooking.BookingId;
			device.Back();
			// Yes cancels the card payment and removes the booking from the stored list.
			device.DialogButton("Yes");
			Assert.Equal("MainActivity", device.ActivityName);
			Assert.DoesNotContain(Bookings.GetAll(), b => b.BookingId.Equals(id));
		}

		[Fact]
		public void PaymentFollowsEstimateAndAccountSettings()
		{
			var device = Ready(HighStreet16, HighStreet16);
			device.Tap("btnBook");
			device.Tap("buttonNext");
			// When pickup and destination are the same, the app warns first and then shows no
			// estimate.
			Assert.Equal("THE PICKUP AND THE DESTINATION ARE THE SAME PLACE", device.TextOf("message"));
			device.DialogButton("OK");
			Assert.Equal("n/a", device.TextOf("estimated_fare_response"));

			// An account with a wrong password is saved so the account payment fails; the finally
			// block saves the user again without an account.
			new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900111", EmailAddress = "", AccountCode = "ACC1001", AccountPassword = "wrong" }.Save();
			try
			{
				using (Company("RequestFareEstimatesForCashPayments", "false"))
				{
					device = Ready(HighStreet16, HarbourRoad10);
					device.Tap("btnBook");
					device.Tap("buttonNext");
					// With cash estimates off, the estimate block is hidden, and with an account
					// saved, the card button gives way to the account button.
					Assert.False(device.Shows("estimates_layout"));
					Assert.False(device.Shows("btnCard"));
					device.Tap("btnAccount");
					Assert.Equal(new[] { "Booking failed", "Your account code or password is not valid." },
						new[] { device.TextOf("status_title_response"), device.TextOf("status_message_response") });
				}
			}
			finally
			{
				new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900111", EmailAddress = "" }.Save();
			}
		}
	}
}
