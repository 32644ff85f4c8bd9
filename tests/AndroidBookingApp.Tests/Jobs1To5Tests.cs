/*
 * Drives the booking app on the shared test phone through start-up, company choice, registration,
 * personal details and the privacy link. Helpers change the server's settings or the app's config
 * text and then reload them: Setting sends a status request so the app fetches the new values, and
 * LoadConfig writes a config file the app reads in place of its assets. Each test that changes a
 * setting or config puts it back in a finally block, because the phone, server and static
 * AppConfig state are shared by every test in the "phone" collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidBookingApp.Activities;
using Xunit;
using Zaltelio.Model;

namespace AndroidBookingApp.Tests
{
	/// <summary>Jobs 1 to 5: start, choose a company, register, update personal details, privacy policy.</summary>
	[Collection("phone")]
	public class Jobs1To5Tests
	{
		/// <summary>
		/// Config text in the app's key = value form with two MultiCompany blocks; the second block
		/// spells NAME in capitals and spaces its phone number differently, so the parser's case
		/// and space handling are both exercised.
		/// </summary>
		const string Companies = @"CFBundleName = Example Cabs
TaxiCompany-PhoneNumber = 01234 567890
MultiCompany-Enabled = 1

MultiCompany-1-ZaltelioId = north
MultiCompany-1-Name = North Cars
MultiCompany-1-PhoneNumber = 01234 111111
MultiCompany-1-DefaultCoordinateLatitude = 51.515
MultiCompany-1-DefaultCoordinateLongitude = -0.128
MultiCompany-2-ZaltelioId = south
MultiCompany-2-NAME = South Taxis
MultiCompany-2-PhoneNumber = 01234 222 222
MultiCompany-2-DefaultCoordinateLatitude = 51.5
MultiCompany-2-DefaultCoordinateLongitude = -0.127
";

		/// <summary>
		/// Every helper and test talks to this one shared device.
		/// </summary>
		static Phone.Device D { get { return TestPhone.Device; } }

		/// <summary>Closes every screen and taps the app's icon.</summary>
		static void Restart()
		{
			// At most ten Back presses, so the loop ends even if the screen stack never empties;
			// Launch then starts the app from its first screen.
			for (int i = 0; i < 10 && D.TopActivity != null; i++) D.Back();
			D.Launch();
		}

		/// <summary>The app's wake-up request, which brings the server's current settings to the app.</summary>
		static void Sync()
		{
			// A booking-status request with one 16-byte booking id, built through the protocol
			// buffer builder; the reply is what carries the server's settings back.
			var request = PB.RequestBookingStatus.CreateBuilder().AddBookingId(Google.ProtocolBuffers.ByteString.CopyFrom(new byte[16]));
			SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestBookingStatus(request)));
		}

		/// <summary>
		/// Writes the value on the server first and syncs after, so the app reads the new value and
		/// not the old one.
		/// </summary>
		static void Setting(string name, string value)
		{
			TestPhone.Server.Settings[name] = value;
			Sync();
		}

		static void LoadConfig(string text)
		{
			// The file goes into the device's data folder, and AppConfigFile points the app at it
			// in place of its built-in assets.
			var file = Path.Combine(D.DataFolder, "AppConfig-test.txt");
			File.WriteAllText(file, text);
			D.AppConfigFile = file;
			// The company list is cleared before reloading, so a list from an earlier load cannot
			// survive into this one.
			AppConfig.MultiCompanies = null;
			AppConfig.LoadAppConfig(D.App.Assets);
		}

		/// <summary>
		/// Undoes LoadConfig: drops the file override, the multi-company flag, the list and the
		/// chosen company, then reloads from the assets.
		/// </summary>
		static void RestoreConfig()
		{
			D.AppConfigFile = null;
			AppConfig.MultiCompanyEnabled = false;
			AppConfig.MultiCompanies = null;
			Bookings.CurrentCompany = null;
			AppConfig.LoadAppConfig(D.App.Assets);
		}

		/// <summary>A new user at the app's start.</summary>
		static void NewUserStarts()
		{
			TestPhone.NewUser();
			Restart();
			Assert.Equal("RegistrationActivity", D.ActivityName);
		}

		/// <summary>The new user fills in the registration screen and taps Register.</summary>
		static void Register(string phone, string name, string email = "")
		{
			D.Type("txtPhoneNumInputField", phone);
			D.Type("txtNameInputField", name);
			D.Type("txtEmailInputField", email);
			D.Tap("btnRegister");
		}

		static string LastCode()
		{
			// Takes the last text the server sent and returns the four digits before " is your".
			return Regex.Match(TestPhone.Server.TextMessages.Last(), @"(\d{4}) is your").Groups[1].Value;
		}

		/// <summary>
		/// The code must have at least four characters; character i goes into digit box i + 1, then
		/// Confirm is tapped.
		/// </summary>
		static void TypeCode(string code)
		{
			for (int i = 0; i < 4; i++) D.Type("txtVerificationDigit" + (i + 1), code[i].ToString());
			D.Tap("btnConfirm");
		}

		[Fact]
		public void StartSendsANewUserToRegistrationAndARegisteredOneToTheMainScreen()
		{
			NewUserStarts();
			try
			{
				// Saving details for the new user makes the next start skip registration.
				new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900111", EmailAddress = "" }.Save();
				Setting("AllowCabmedia", "true");
				Restart();
				Assert.Equal("MainActivity", D.ActivityName);
				Assert.Equal("Example Cabs", D.Title);
				Assert.Equal("01234 567890", D.TextOf("btnPhone"));
				Assert.True(D.Shows("btnAbout") && D.Shows("btnCabMediaOffers"));

				// Turning the setting off must hide the offers button after a restart; the finally
				// block turns it back on for the other tests.
				Setting("AllowCabmedia", "false");
				Restart();
				Assert.Equal("MainActivity", D.ActivityName);
				Assert.False(D.Shows("btnCabMediaOffers"));
			}
			finally { Setting("AllowCabmedia", "true"); }
		}

		[Fact]
		public void ChoosingACompanyMakesItTheCurrentOne()
		{
			TestPhone.OnMainScreen();
			try
			{
				LoadConfig(Companies);
				Restart();
				Assert.Equal("MultiCompanyActivity", D.ActivityName);
				Assert.Equal(new[] { "North Cars", "South Taxis" }, new[] { D.TextOf("title[0]"), D.TextOf("title[1]") });

				// Row index 1 is the second block, so the south company becomes current and its
				// phone loses its spaces: "01234 222 222" gives "01234222222".
				D.ClickItem("multi_company_list", 1);
				Assert.Equal("MainActivity", D.ActivityName);
				Assert.Equal("south", Bookings.CurrentCompany.Id);
				Assert.Equal("South Taxis", D.Title);
				Assert.Equal("01234222222", D.TextOf("btnPhone"));
			}
			finally { RestoreConfig(); Restart(); }
		}

		[Fact]
		public void MultiCompanyBlocksAreReadOnlyAfterTheyAreEnabled()
		{
			TestPhone.Start();
			try
			{
				LoadConfig(Companies);
				Assert.True(AppConfig.MultiCompanyEnabled);
				Assert.Equal(2, AppConfig.MultiCompanies.Count);
				var north = AppConfig.MultiCompanies[0];
				var south = AppConfig.MultiCompanies[1];
				Assert.Equal(new[] { "north", "North Cars", "01234111111" }, new[] { north.Id, north.Name, north.Phone });
				Assert.Equal(51.515f, north.Latitude);
				Assert.Equal(-0.128f, north.Longitude);
				// the field name is matched without regard to case; spaces leave the phone number
				Assert.Equal(new[] { "south", "South Taxis", "01234222222" }, new[] { south.Id, south.Name, south.Phone });

				// The flag is cleared here before reloading with Enabled = 0, so the asserts show
				// that the reload leaves it false and the list null.
				AppConfig.MultiCompanyEnabled = false;
				LoadConfig(Companies.Replace("MultiCompany-Enabled = 1", "MultiCompany-Enabled = 0"));
				Assert.False(AppConfig.MultiCompanyEnabled);
				Assert.Null(AppConfig.MultiCompanies);
			}
			finally { RestoreConfig(); }
		}

		[Fact]
		public void RegisteringConfirmsTheCodeSavesTheUserAndFetchesFavourites()
		{
			TestPhone.Start();
			try
			{
				// Cab exchange is on for this test only, so the favourites are fetched; the
				// finally block turns it off and syncs.
				TestPhone.Server.Settings["CabExchangeEnabled"] = "true";
				FavouriteAddresses.ClearAll();
				NewUserStarts();
				Register("07700900111", "Fern Hill", "fern@example.com");
				Assert.True(D.Shows("txtVerificationDigit1"));
				// accounts.txt: 07700900111 has the favourites 19 and 10
				Assert.True(D.WaitFor(() => new long[] { 10, 19 }.All(id => FavouriteAddresses.GetAll().Any(a => a.Id == id)), 10000));

				TypeCode(LastCode());
				Assert.Equal("MainActivity", D.ActivityName);
				var user = UserDetails.Load();
				Assert.Equal(new[] { "07700900111", "Fern Hill", "fern@example.com" }, new[] { user.PhoneNumber, user.Name, user.EmailAddress });
			}
			finally { Setting("CabExchangeEnabled", "false"); }
		}

		[Fact]
		public void RegistrationChecksPhoneNameAndRequiredEmailInTurn()
		{
			try
			{
				LoadConfig("EmailAddressRequired = 1\n");
				NewUserStarts();
				Assert.True(D.Shows("Email *"));
				// Drains earlier toasts so only this test's toasts are compared.
				D.NewToasts();
				// Four taps with four phone values: empty gives "enter your mobile", the two short
				// ones give "valid", and the eleven-digit one passes to the name check, which
				// fails; the fifth tap after a name fails on the required email.
				foreach (var typed in new[] { "", "12345", "077009001", "07700900123" })
				{
					D.Type("txtPhoneNumInputField", typed);
					D.Tap("btnRegister");
				}
				D.Type("txtNameInputField", "Ann Lee");
				D.Tap("btnRegister");
				Assert.Equal(new[] { "Please enter your mobile phone number", "Please enter a valid mobile phone number",
					"Please enter a valid mobile phone number", "Please enter your name", "Please enter your email address" }, D.NewToasts());
				Assert.Equal("RegistrationActivity", D.ActivityName);
				Assert.True(D.Shows("txtPhoneNumInputField"));

				// the same rule when a registered user saves personal details
				TestPhone.OnMainScreen();
				// The personal details screen reuses the registration fields and button, so the
				// required-email rule applies there too.
				D.Tap("btnCreateAccount");
				D.Type("txtEmailInputField", "");
				D.Tap("btnRegister");
				Assert.Equal(new[] { "Please enter your email address" }, D.NewToasts());
			}
			finally { RestoreConfig(); }
		}

		[Fact]
		public void AWrongCodeIsRefusedAndDisableTextBackSkipsTheCode()
		{
			try
			{
				NewUserStarts();
				Register("07700900123", "Ann Lee");
				var code = LastCode();
				D.NewToasts();
				// Any code other than the one sent will do, so 2222 is used when the real code is
				// 1111.
				TypeCode(code == "1111" ? "2222" : "1111");
				Assert.Equal(new[] { "The code is not correct" }, D.NewToasts());
				Assert.True(D.Shows("btnConfirm"));
				Assert.False(UserDetails.Load().IsValid());

				// With DisableTextBack the info text is hidden and Register goes straight to the
				// main screen with no code.
				LoadConfig("DisableTextBack = YES\n");
				NewUserStarts();
				Assert.False(D.Shows("txtProvideInfo"));
				Register("07700900124", "Bo Day");
				Assert.Equal("MainActivity", D.ActivityName);
				Assert.Equal("07700900124", UserDetails.Load().PhoneNumber);
			}
			finally { RestoreConfig(); }
		}

		[Fact]
		public void PersonalDetailsShowTheSavedValuesAndSaveTheEdits()
		{
			TestPhone.OnMainScreen();
			// This test has no finally and leaves account bookings on, which is the value the
			// other tests restore.
			Setting("AllowAccountBookings", "true");
			var user = UserDetails.Load();
			D.Tap("btnCreateAccount");
			Assert.Equal(user.PhoneNumber, D.TextOf("txtPhoneNumInputField"));
			Assert.Equal(user.Name, D.TextOf("txtNameInputField"));
			D.NewToasts();
			D.Type("txtNameInputField", "Ann Lee-Park");
			D.Type("txtEmailInputField", "ann@example.com");
			D.Type("txtAccountCodeInputField", "ACC1001");
			D.Type("txtAccountPasswordInputField", "orchid42");
			D.Tap("btnRegister");
			Assert.Equal(new[] { "Your details have been saved" }, D.NewToasts());
			user = UserDetails.Load();
			Assert.Equal(new[] { "Ann Lee-Park", "ann@example.com", "ACC1001", "orchid42" }, new[] { user.Name, user.EmailAddress, user.AccountCode, user.AccountPassword });
		}

		[Fact]
		public void WithoutAccountBookingsPersonalDetailsDropTheAccount()
		{
			TestPhone.OnMainScreen();
			// The account fields are saved before the setting is turned off, so the save below
			// shows that they are cleared.
			new UserDetails { Name = "Ann Lee", PhoneNumber = "07700900111", EmailAddress = "", AccountCode = "ACC1001", AccountPassword = "orchid42" }.Save();
			try
			{
				Setting("AllowAccountBookings", "false");
				D.Tap("btnCreateAccount");
				Assert.False(D.Shows("txtAccountCodeInputField"));
				D.Tap("btnRegister");
				Assert.Equal("", UserDetails.Load().AccountCode);
			}
			finally { Setting("AllowAccountBookings", "true"); }
		}

		[Fact]
		public void ThePrivacyLinkOpensThePolicyOrSaysThereIsNone()
		{
			NewUserStarts();
			try
			{
				Setting("PrivacyPolicyUrl", "http://booking-server.example/privacy");
				D.Tap("lblPrivacyPolicy");
				Assert.Equal("PrivacyPolicyActivity", D.ActivityName);
				Assert.Equal("http://booking-server.example/privacy", D.WebUrl());

				D.Back();
				// With an empty URL the link stays on the registration screen and shows a dialog,
				// which OK closes.
				Setting("PrivacyPolicyUrl", "");
				D.Tap("lblPrivacyPolicy");
				Assert.Equal("RegistrationActivity", D.ActivityName);
				Assert.Equal("This company has not published a privacy policy.", D.TextOf("message"));
				D.DialogButton("OK");
			}
			finally { Setting("PrivacyPolicyUrl", "http://booking-server.example/privacy"); }
		}
	}
}
