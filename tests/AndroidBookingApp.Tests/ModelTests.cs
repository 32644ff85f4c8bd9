/*
 * Runs the model classes of the installed app against the database the app opened. The constructor
 * brings up the shared phone before every test, and the Address and Booking helpers build the
 * protocol-buffer messages the model consumes. Most tests change process-wide state such as
 * TaxiCompanyConfig.Current, the stored user, AppConfig fields or preferences, and put it back in
 * a finally block so later tests see it unchanged. Database tests either tag their rows with a
 * per-run prefix or clear the table first, because rows from other tests share the same database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using Google.ProtocolBuffers;
using Xunit;
using Zaltelio.Model;

namespace AndroidBookingApp.Tests
{
	/// <summary>
	/// The model's rules, run against the database the installed app opened.
	/// </summary>
	[Collection("phone")]
	public class ModelTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so Start runs before every test, but it
		/// creates the server and device only on the first call and returns the same device
		/// afterwards.
		/// </summary>
		public ModelTests()
		{
			TestPhone.Start();
		}

		/// <summary>
		/// The display text joins house, street and town with spaces and then trims the ends. For
		/// example, a street of "High Street" alone gives " High Street " and then "High Street".
		/// Empty middle parts still leave a double space.
		/// </summary>
		static PB.Address Address(long id, string name = "", string house = "", string street = "", string town = "", string postcode = "")
		{
			return PB.Address.CreateBuilder().SetId(id).SetName(name).SetHouse(house).SetStreet(street).SetTown(town)
				.SetPostcode(postcode).SetDisplayText(string.Join(" ", house, street, town).Trim()).Build();
		}

		/// <summary>
		/// The booking id is the UTF-8 bytes of the given string, and every booking gets the same
		/// pickup: address 1 on High Street.
		/// </summary>
		static PB.Booking Booking(string id, PB.BookingStatus status, string reference = "")
		{
			return PB.Booking.CreateBuilder().SetBookingId(ByteString.CopyFromUtf8(id)).SetBookingReference(reference)
				.SetPickup(Address(1, street: "High Street"))
				.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(status)).Build();
		}

		[Fact]
		public void TaxiCompanyConfigUpdateWritesEachSettingToItsColumnAndEachStartKeepsThem()
		{
			var config = new TaxiCompanyConfig
			{
				VehicleTypes = new List<VehicleType> { new VehicleType { Id = 4, Name = "Estate", CabXType = "EST", MaxPassengers = 6 } },
				BookingRequirement = new List<BookingRequirement> { new BookingRequirement { Id = 2, Name = "Pets", CabXName = "PET" } },
				TaxiSettings = new TaxiSettings { AllowCardPayments = true, LocationPollingInSeconds = 15, PrivacyPolicyURL = "http://policy.example/", AddressSearchRadius = "12", HideMapRedefineButton = true, CurrencySymbol = "€", ForceAsDirected = true }
			};
			config.Update();

			// Single throws unless Update left exactly one settings row, so this also checks that
			// rows are not duplicated.
			var settings = ApplicationDatabase.Connection.Query<TaxiSettings>("SELECT * FROM TaxiSettings").Single();
			Assert.True(settings.AllowCardPayments && settings.HideMapRedefineButton && settings.ForceAsDirected);
			// Flags not set in the initializer must read back false, which shows the row holds
			// this config and not stale values.
			Assert.False(settings.DontAllowCashPayments || settings.AlternateAddressSearch || settings.MapRefineFullAddress);
			Assert.Equal(15, settings.LocationPollingInSeconds);
			Assert.Equal("http://policy.example/", settings.PrivacyPolicyURL);
			Assert.Equal("12", settings.AddressSearchRadius);
			Assert.Equal("€", settings.CurrencySymbol);
			var vehicle = ApplicationDatabase.Connection.Query<VehicleType>("SELECT * FROM VehicleType").Single();
			Assert.Equal(("Estate", "EST", 6), (vehicle.Name, vehicle.CabXType, vehicle.MaxPassengers));
			Assert.Equal("PET", ApplicationDatabase.Connection.Query<BookingRequirement>("SELECT * FROM BookingRequirement").Single().CabXName);

			// Two starts in a row with no server answer between still load what Update wrote.
			// TypeInitializer.Invoke does nothing once the type is initialised, so the static
			// constructor is called from IL.
			var start = new DynamicMethod("Start", null, Type.EmptyTypes, typeof(TaxiCompanyConfig).Module, true);
			// The dynamic method belongs to the model's module and skips visibility checks, so its
			// body can call the static constructor directly. The body is just that call and a
			// return.
			var il = start.GetILGenerator();
			il.Emit(OpCodes.Call, typeof(TaxiCompanyConfig).TypeInitializer);
			il.Emit(OpCodes.Ret);
			// Running the static constructor replaces Current, so the instance other tests use is
			// kept here and put back in finally.
			var before = TaxiCompanyConfig.Current;
			TestPhone.Device.Settle();
			try
			{
				start.Invoke(null, null);
				start.Invoke(null, null);
				var loaded = TaxiCompanyConfig.Current;
				Assert.Equal(("http://policy.example/", 15, true), (loaded.TaxiSettings.PrivacyPolicyURL, loaded.TaxiSettings.LocationPollingInSeconds, loaded.TaxiSettings.AllowCardPayments));
				Assert.Equal("Estate", loaded.VehicleTypes.Single().Name);
				Assert.Equal("PET", loaded.BookingRequirement.Single().CabXName);

				// The first server answer after a start is still written.
				loaded.TaxiSettings = new TaxiSettings { PrivacyPolicyURL = "http://answer.example/" };
				loaded.Update();
				// The answer must replace the stored settings row rather than add one; a second
				// row would make Single throw.
				Assert.Equal("http://answer.example/", ApplicationDatabase.Connection.Query<TaxiSettings>("SELECT * FROM TaxiSettings").Single().PrivacyPolicyURL);
			}
			finally
			{
				TaxiCompanyConfig.Current = before;
			}
		}

		[Fact]
		public void BookingsKeepOrderActiveFilterStatusUpdatesAndCardPayment()
		{
			// Eight hex characters make this run's ids unique in the shared table. The mine helper
			// keeps only ids with this prefix and strips it, so "1a2b3c4db" becomes "b".
			string run = Guid.NewGuid().ToString("N").Substring(0, 8);
			Bookings.Add(Booking(run + "a", PB.BookingStatus.BOOKED, "R1"));
			Bookings.Add(Booking(run + "b", PB.BookingStatus.BOOKED, "R2"), paidByCreditCard: true);
			Bookings.Add(Booking(run + "c", PB.BookingStatus.JOB_COMPLETED, "R3"));
			Func<IEnumerable<PB.Booking>, string> mine = list => string.Join(",", list.Select(b => b.BookingId.ToStringUtf8()).Where(id => id.StartsWith(run)).Select(id => id.Substring(8)));

			// Within a status the newest comes first; finished bookings sort last and are not active.
			Assert.Equal("b,a,c", mine(Bookings.GetAll()));
			// The completed booking c is left out of the active list.
			Assert.Equal("b,a", mine(Bookings.GetActive()));
			// Only booking b was added with paidByCreditCard set.
			Assert.True(Bookings.IsPaidByCreditCard(ByteString.CopyFromUtf8(run + "b")));
			Assert.False(Bookings.IsPaidByCreditCard(ByteString.CopyFromUtf8(run + "a")));

			// The update carries only the id and status info. The asserts below show that the
			// stored booking keeps its reference and pickup, so the update is merged into it
			// rather than replacing it.
			Bookings.UpdateBookingStatus(PB.BookingStatusUpdate.CreateBuilder().SetBookingId(ByteString.CopyFromUtf8(run + "a"))
				.SetBookingStatusInfo(PB.BookingStatusInfo.CreateBuilder().SetStatus(PB.BookingStatus.JOB_CANCELLED).SetEta(7)).Build());
			var cancelled = Bookings.GetAll().Single(b => b.BookingId.ToStringUtf8() == run + "a");
			Assert.Equal(PB.BookingStatus.JOB_CANCELLED, cancelled.BookingStatusInfo.Status);
			Assert.Equal("R1", cancelled.BookingReference);
			Assert.Equal("High Street", cancelled.Pickup.Street);
			// A cancelled booking drops out of the active list.
			Assert.Equal("b", mine(Bookings.GetActive()));

			// Removal takes the string id, not the ByteString.
			foreach (var id in new[] { "a", "b", "c" })
				Bookings.Remove(run + id);
			Assert.Equal("", mine(Bookings.GetAll()));
		}

		[Fact]
		public void FavouriteAddressesKeepOneRowPerIdAndRemoveAndClear()
		{
			// The table is cleared first because favourites from other runs would change GetAll.
			FavouriteAddresses.ClearAll();
			FavouriteAddresses.Add(Address(9001, street: "Mill Lane"));
			// A second add with the same id replaces the first, so only house "4" remains for
			// 9001.
			FavouriteAddresses.Add(Address(9001, street: "Mill Lane", house: "4"));
			FavouriteAddresses.Add(Address(9002, street: "Quay Road"));
			Assert.Equal(new[] { "4" }, FavouriteAddresses.GetAll().Where(a => a.Id == 9001).Select(a => a.House));

			// An address with only its id set is enough to remove the stored one.
			FavouriteAddresses.Remove(Address(9001));
			Assert.Equal(new long[] { 9002 }, FavouriteAddresses.GetAll().Select(a => a.Id));

			FavouriteAddresses.ClearAll();
			Assert.Empty(FavouriteAddresses.GetAll());
		}

		[Fact]
		public void UserDetailsLoadTheNewestRowAndNeedNameAndPhone()
		{
			// The stored user is kept so the finally block can save it back.
			var before = UserDetails.Load();
			try
			{
				new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900001", EmailAddress = "" }.Save();
				new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900002", EmailAddress = "ann@example.com" }.Save();
				var user = UserDetails.Load();
				// After two saves, Load returns the later row.
				Assert.Equal("07700900002", user.PhoneNumber);
				Assert.True(user.IsValid());
				// A whitespace-only phone is invalid, and so is a missing name.
				Assert.False(new UserDetails { Name = "Ann Lee", PhoneNumber = " " }.IsValid());
				Assert.False(new UserDetails { PhoneNumber = "07700900001" }.IsValid());
			}
			finally
			{
				before.Save();
			}
		}

		[Fact]
		public void CurrentBookingFillsDefaultsAndCabExchangeNames()
		{
			var config = TaxiCompanyConfig.Current;
			// The three members are kept as a tuple so the finally block can restore them
			// together.
			var saved = (config.VehicleTypes, config.BookingRequirement, config.TaxiSettings);
			try
			{
				config.VehicleTypes = new List<VehicleType> { new VehicleType { Id = 3, CabXType = "SAL" }, new VehicleType { Id = 5, CabXType = "MPV" } };
				config.BookingRequirement = new List<BookingRequirement> { new BookingRequirement { Id = 1, CabXName = "WCH" }, new BookingRequirement { Id = 2, CabXName = "PET" } };
				config.TaxiSettings = new TaxiSettings();
				var current = new CurrentBooking { Pickup = Address(1, street: "High Street") };

				var booking = current.Booking;
				// With no choices made, the booking uses the first configured vehicle type (id 3)
				// and one passenger.
				Assert.Equal(3, booking.BookingOptions.VehicleTypeId);
				Assert.Equal(1, booking.BookingOptions.NumberOfPassengers);
				Assert.False(booking.HasDestination);
				// With cab exchange off, no cab-exchange vehicle type is set.
				Assert.False(booking.BookingOptions.HasCabxvehicletype);

				// Changing the flag on the same config changes the next read of Booking, so
				// Booking is rebuilt on every read.
				config.TaxiSettings.CabExchangeEnabled = true;
				Assert.Equal("SAL", current.Booking.BookingOptions.Cabxvehicletype);
				current.VehicleType = 5;
				// Requirement 7 has no config entry and is dropped. The names come out in the
				// order given, PET then WCH, not in config order.
				current.Requirements = new List<int> { 2, 7, 1 };
				booking = current.Booking;
				Assert.Equal("MPV", booking.BookingOptions.Cabxvehicletype);
				Assert.Equal("PET WCH", booking.BookingOptions.Cabxfacilities);

				current.BookingType = PB.BookingType.BOOKING_TYPE_CARD;
				// The request carries the stored user's phone, so a valid user is saved first when
				// none exists.
				if (!UserDetails.Load().IsValid())
					new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900001", EmailAddress = "" }.Save();
				// Request is a serialized MessageToServer holding the booking, customer and device
				// info.
				var sent = PB.MessageToServer.ParseFrom(current.Request);
				Assert.Equal(PB.BookingType.BOOKING_TYPE_CARD, sent.RequestMakeBooking.BookingType);
				Assert.Equal(current.BookingId, sent.RequestMakeBooking.Booking.BookingId);
				Assert.Equal(UserDetails.Load().PhoneNumber, sent.RequestMakeBooking.Customer.PhoneNumber);
				Assert.StartsWith(AppConfig.BundleIdentifier, sent.DeviceInfo.ApplicationIdentifier.ToStringUtf8());
			}
			finally
			{
				(config.VehicleTypes, config.BookingRequirement, config.TaxiSettings) = saved;
			}
		}

		[Fact]
		public void AddressTextFollowsTheCompanyFlags()
		{
			var config = TaxiCompanyConfig.Current;
			var saved = config.TaxiSettings;
			try
			{
				var address = Address(1, house: "12", street: "Main St", town: "Leeds", postcode: "LS1 1AA");
				config.TaxiSettings = new TaxiSettings();
				// With no flags set, the title puts " , " after the house. The full address equals
				// the helper's display text and leaves out the postcode.
				Assert.Equal("12 , Main St, Leeds", address.GetTitleText());
				Assert.Equal("12 Main St Leeds", address.GetFullAddress());

				config.TaxiSettings = new TaxiSettings { AddressNumberAfterStreet = true };
				Assert.Equal("Main St, 12, Leeds", address.GetTitleText());
				// With the number after the street, the full address is comma-separated and
				// includes the postcode.
				Assert.Equal("Main St, 12, Leeds, LS1 1AA", address.GetFullAddress());
				// A name is placed first. A missing town and postcode leave no empty parts.
				Assert.Equal("Inn, Main St, 3", Address(2, name: "Inn", house: "3", street: "Main St").GetFullAddress());

				config.TaxiSettings = new TaxiSettings { AddressNumberAfterStreet = true, AlternateAddressSearch = true };
				// With alternate search on, spaces in the street become "#" and the street is
				// followed by "- ".
				Assert.Equal("Main#St- 12, Leeds", address.GetTitleText());

				config.TaxiSettings = new TaxiSettings { AddressNumberAfterStreet = true, HideMapAddressNumber = true };
				// Hiding the number drops the house from the full address.
				Assert.Equal("Inn, Main St", Address(2, name: "Inn", house: "3", street: "Main St").GetFullAddress());

				config.TaxiSettings = new TaxiSettings { HideMapAddressNumber = true, ShowMapStreetOnly = true };
				// With these flags, the full address keeps the house and street but drops the town
				// and postcode.
				Assert.Equal("12, Main St", address.GetFullAddress());
				// When a name is present it takes the place of the house.
				Assert.Equal("Inn, Main St", Address(2, name: "Inn", house: "3", street: "Main St").GetFullAddress());
			}
			finally
			{
				config.TaxiSettings = saved;
			}
		}

		[Fact]
		public void AppConfigReadsFlagsAndMultiCompanyBlocks()
		{
			var device = TestPhone.Device;
			// The lines mix company blocks with other keys and include a blank line, to check that
			// neither breaks parsing.
			var file = Path.GetTempFileName();
			File.WriteAllLines(file, new[] {
				"CFBundleName = Test Cabs", "EmailAddressRequired = YES", "DisableTextBack = yes", "MultiCompany-Enabled = 1",
				"MultiCompany-1-ZaltelioId = 11", "MultiCompany-1-Name = North Cars", "MultiCompany-1-PhoneNumber = 0111 222 333",
				"MultiCompany-1-DefaultCoordinateLatitude = 51.51", "StyleName = Plain", "MultiCompany-2-ZaltelioId = 12", "MultiCompany-2-Name = South Cars",
				"TaxiCompany-WebAddress = http://cabs.example/", "", "TaxiCompany-PhoneNumber = 0999" });
			try
			{
				device.AppConfigFile = file;
				// MultiCompanies is cleared so loading builds a fresh list.
				AppConfig.MultiCompanies = null;
				AppConfig.LoadAppConfig(device.App.Assets);
				Assert.Equal("Test Cabs", AppConfig.TaxiCompanyName);
				// The asserts show that "YES" reads as false, while "yes" and "1" read as true.
				Assert.False(AppConfig.EmailAddressRequired);
				Assert.True(AppConfig.DisableTextBack && AppConfig.MultiCompanyEnabled);
				// Spaces are stripped from a company phone, and a company without a phone line
				// gets an empty phone.
				Assert.Equal(new[] { "11 North Cars 0111222333", "12 South Cars " }, AppConfig.MultiCompanies.Select(c => c.Id + " " + c.Name + " " + c.Phone));
				Assert.Equal(51.51f, AppConfig.MultiCompanies[0].Latitude);
				// A key after the blank line is still read.
				Assert.Equal("0999", AppConfig.TaxiCompanyPhoneNumber);
				Assert.Equal("Plain http://cabs.example/", AppConfig.StyleName + " " + AppConfig.TaxiCompanyWebsite);
			}
			finally
			{
				// Once enabled, a MultiCompany-Enabled line is read as a company line, so it is reset here.
				device.AppConfigFile = null;
				// The default file is then reloaded, so the app's normal settings are back for
				// later tests.
				AppConfig.MultiCompanyEnabled = false;
				AppConfig.MultiCompanies = null;
				AppConfig.LoadAppConfig(device.App.Assets);
				File.Delete(file);
			}
		}

		[Fact]
		public void ResponseHeadersRefillTheConfigAndSetOrClearTheUpgrade()
		{
			var config = TaxiCompanyConfig.Current;
			var saved = (config.VehicleTypes, config.BookingRequirement, config.TaxiSettings);
			// The upgrade flags are read from the app's default shared preferences.
			var preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(TestPhone.Device.App);
			try
			{
				var headers = PB.MessageToPhone.CreateBuilder()
					.SetTaxiCompanyConfig(PB.CompanyConfig.CreateBuilder()
						.SetVehicleTypeList(PB.VehicleTypeList.CreateBuilder().AddVehicleTypes(PB.VehicleTypeInfo.CreateBuilder().SetId(8).SetName("Minibus").SetMaxPassengers(8)))
						.SetTaxiCompanySettings(PB.TaxiCompanySettings.CreateBuilder().SetCurrencySymbol("$")
							.SetPaymentOptions(PB.PaymentOptions.CreateBuilder().SetDontAllowCashPayments(true))))
					.SetAppUpdateDetails(PB.AppUpdateDetails.CreateBuilder().SetDownloadUrl("http://download.example/").SetDisplayMessageTitle("New version"))
					.SetMessageBody(ByteString.CopyFromUtf8("body"));

				// The call applies the config and update details, then returns the body bytes.
				var body = Messaging.ProcessHeadersAndExtractMessageBody(TestPhone.Device.App, headers.Build().ToByteArray());
				Assert.Equal("body", System.Text.Encoding.UTF8.GetString(body));
				Assert.Equal("Minibus 8", string.Join(",", config.VehicleTypes.Select(v => v.Name + " " + v.MaxPassengers)));
				// A header without a requirement list leaves an empty list, not the old one.
				Assert.Empty(config.BookingRequirement);
				Assert.True(config.TaxiSettings.DontAllowCashPayments);
				// Polling was not sent, so the settings take 30 seconds.
				Assert.Equal(30, config.TaxiSettings.LocationPollingInSeconds);
				Assert.True(preferences.GetBoolean("update_required", false));
				Assert.Equal("http://download.example/", preferences.GetString("upgrade_url", null));

				// An empty message gives no body, clears the upgrade flags and title, and leaves
				// the config as it was, since it carries no config.
				Assert.Null(Messaging.ProcessHeadersAndExtractMessageBody(TestPhone.Device.App, PB.MessageToPhone.CreateBuilder().Build().ToByteArray()));
				Assert.False(preferences.GetBoolean("update_required", true));
				Assert.Equal("", preferences.GetString("upgrade_title", null));
				Assert.Equal("Minibus", config.VehicleTypes.Single().Name);
			}
			finally
			{
				(config.VehicleTypes, config.BookingRequirement, config.TaxiSettings) = saved;
			}
		}

		[Fact]
		public void PickupTimeIsAsapUntilSetAndNeverEarlierThanNow()
		{
			var time = new PickupTime();
			Assert.Equal("ASAP", time.DisplayText);

			time.ChangeTo(DateTime.Now.AddMinutes(2));
			// After a time two minutes ahead, Value is within a minute of now.
			Assert.True((DateTime.Now - time.Value).Duration() < TimeSpan.FromMinutes(1));

			var later = new DateTime(2031, 3, 4, 17, 45, 0);
			time.ChangeTo(later);
			var sent = time.ToProtocolBuffers();
			// The protocol-buffer time carries the same year, month, day, hour and minute that
			// were set.
			Assert.Equal((2031, 3, 4, 17, 45), (sent.Year, sent.Month, sent.Day, sent.Hour, sent.Minute));
			// The display text starts with the 24-hour time.
			Assert.StartsWith("17:45", time.DisplayText);

			// Going back to ASAP restores the initial display text.
			time.ChangeToASAP();
			Assert.Equal("ASAP", time.DisplayText);
		}
	}
}
