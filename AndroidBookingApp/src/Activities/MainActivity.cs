/*
 * Launcher screen that, once a valid user is stored, wires the booking, current bookings, account,
 * offers, phone and about buttons, each of which starts another activity or shows a dialog.
 * OnResume sends the user to company selection or registration and finishes this screen when those
 * are missing, which is why OnCreate skips all binding for an invalid user. On the first start
 * after an install or upgrade it clears favourite addresses and fires a background status request.
 * ActivityUtils adds Activity extensions for returning to this screen and for checking Google Play
 * services.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Zaltelio.Model;

namespace AndroidBookingApp.Activities
{
	[Activity(Label = "@string/ApplicationName", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
	public class MainActivity : Activity
	{
		/// <summary>
		/// Every constructed MainActivity overwrites the static instance, and nothing clears it, so
		/// Instance returns the most recently created one.
		/// </summary>
		public MainActivity()
		{
			instance = this;
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.MainView);

			// For an invalid user the layout stays unbound, because OnResume will replace this
			// screen with registration.
			if (Zaltelio.Model.UserDetails.Load().IsValid())
			{

				TaxiCompanyPhoneBinding();

				Button btnBook = FindViewById<Button>(Resource.Id.btnBook);
				btnBook.Click += (sender, e) => this.MakeBooking();

				Button btnViewCurrentBooking = FindViewById<Button>(Resource.Id.btnViewCurrentBooking);
				btnViewCurrentBooking.Click += (sender, e) => this.CurrentBookings();

				Button btnCreateAccount = FindViewById<Button>(Resource.Id.btnCreateAccount);
				btnCreateAccount.Click += (sender, e) => this.PersonalDetails();

				Button btnCabMedia = FindViewById<Button>(Resource.Id.btnCabMediaOffers);
				if (TaxiCompanyConfig.Current.TaxiSettings.AllowCabmedia)
				{
					btnCabMedia.Visibility = ViewStates.Visible;
					btnCabMedia.Click += (sender, e) => this.CabMediaOffers();
				}
				else
					btnCabMedia.Visibility = ViewStates.Gone;

				// Sits inside the valid-user branch, so the version check and setAppVersion wait
				// until a user has registered.
				PerformInitialisationIfNewVersion();

				Button btnAbout = FindViewById<Button>(Resource.Id.btnAbout);
				// With CabExchange enabled the about button is resized to 32 by 24 as converted by
				// Utils.DpiToPx and given the CabExchange image; the click still goes to
				// VersionInfo, which then opens CabExchangeInfoActivity.
				if (TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled)
				{
					int linearWidth = Utils.DpiToPx(btnAbout, 32);
					int linearHeight = Utils.DpiToPx(btnAbout, 24);
					btnAbout.LayoutParameters = new LinearLayout.LayoutParams(linearWidth, linearHeight);
					btnAbout.SetBackgroundResource(Resource.Drawable.btnInfoCabX);
				}
				btnAbout.Click += (sender, e) => this.VersionInfo();

				// The selected company's name wins over the configured company name; with neither,
				// the label from the Activity attribute stays.
				if (Bookings.CurrentCompany != null)
				{
					Title = Bookings.CurrentCompany.Name;
				}
				else if (!string.IsNullOrEmpty(AppConfig.TaxiCompanyName))
				{
					Title = AppConfig.TaxiCompanyName;
				}
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Checked on every resume, so returning here later also redirects. Company selection
			// is checked first, and Finish removes this screen so Back cannot reach an unbound
			// view.
			if (AppConfig.MultiCompanyEnabled && Bookings.CurrentCompany == null)
			{
				StartActivity(typeof(MultiCompanyActivity));
				this.Finish();
			}
			else if (!UserDetails.Load().IsValid())
			{
				StartActivity(typeof(RegistrationActivity));
				this.Finish();
			}
		}

		void PerformInitialisationIfNewVersion()
		{
			PackageInfo packageInfo = this.PackageManager.GetPackageInfo(this.PackageName, 0);

			// if a new build, then reset or remove any references to the old build
			int newVersionCode = packageInfo.VersionCode;

			var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
			// A fresh install reads the default 0, so it counts as new. Example: stored 12,
			// installed 13 clears favourites and stores 13; stored 13, installed 13 or lower does
			// nothing.
			int existingVersionCode = prefs.GetInt("version_code", 0);
			if (newVersionCode > existingVersionCode)
			{
				prefs.Edit().PutInt("version_code", newVersionCode).Commit();
				FavouriteAddresses.ClearAll();
				DummyRequest();
			}

			// set the current version of the app
			Zaltelio.Model.Utils.setAppVersion(packageInfo.VersionCode.ToString());
		}

		void DummyRequest()
		{
			// Fire-and-forget on a background thread; the empty catch keeps any failure of the
			// request from reaching the app.
			new Thread(() =>
			{
				try
				{
					var request = PB.RequestBookingStatus.CreateBuilder();
					request.AddBookingId(Google.ProtocolBuffers.ByteString.CopyFrom(new byte[16]));

					var payload = Messaging.CreateMessage<PB.RequestBookingStatus.Builder>(request, message => message.SetRequestBookingStatus(request));
					SendMessageActivity.MakeStaticRequest(payload);
				}
				catch { }
			}).Start();
		}

		void TaxiCompanyPhoneBinding()
		{
			// The selected company's phone wins over the configured one; when the result is empty
			// the button keeps its layout text and gets no click handler.
			string phoneNumber = Bookings.CurrentCompany != null ? Bookings.CurrentCompany.Phone : AppConfig.TaxiCompanyPhoneNumber;
			if (!string.IsNullOrEmpty(phoneNumber))
			{
				Button btnPhone = FindViewById<Button>(Resource.Id.btnPhone);
				btnPhone.Text = phoneNumber;
				btnPhone.Click += (sender, e) => StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + phoneNumber)));
			}
		}

		void MakeBooking()
		{
			// A pickup with coordinates goes straight to the booking form; otherwise the pickup
			// search is activated first so the address search fills the pickup.
			if (Bookings.CurrentBooking.Pickup != null && Bookings.CurrentBooking.Pickup.HasCoordinate)
				StartActivity(typeof(BookingActivity));
			else
			{
				Zaltelio.Model.AddressSearch.ActivatePickup();
				StartActivity(typeof(AddressSearchOptionsActivity));
			}
		}

		void CurrentBookings()
		{
			StartActivity(typeof(ActiveBookingsActivity));
		}

		void PersonalDetails()
		{
			StartActivity(typeof(RegistrationActivity));
		}

		void CabMediaOffers()
		{
			var playlist = CabMedia.PlaylistGet(null);
			var coupons = CabMedia.CouponList();
			// The offers screen opens when a playlist exists or at least one coupon does; an empty
			// coupon list with no playlist shows the wait dialog instead.
			if (playlist != null || (coupons != null && coupons.Count > 0))
				StartActivity(typeof(CabMediaPlaylistActivity));
			else
			{
				new AlertDialog.Builder(this)
						.SetTitle(Resource.String.CabMediaWaitTitle)
						.SetMessage(Resource.String.CabMediaWaitMessage)
						.SetNegativeButton(Resource.String.OkayDialogMessage, (sender, e) => { })
						.Create().Show();
			}
		}

		void VersionInfo()
		{
			if (TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled)
				StartActivity(typeof(CabExchangeInfoActivity));
			else
			{
				new AlertDialog.Builder(this)
						.SetTitle(AppConfig.TaxiCompanyName)
						.SetMessage(string.Format("{0} {1}", GetString(Resource.String.version_header), PackageManager.GetPackageInfo(PackageName, PackageInfoFlags.MetaData).VersionName))
						.SetNegativeButton(Resource.String.OkayDialogMessage, (sender, e) => { })
						.Create().Show();
			}
		}

		public static MainActivity Instance
		{
			get { return instance; }
		}

		static MainActivity instance;
	}

	/// <summary>
	/// Extension methods usable from any Activity.
	/// </summary>
	public static class ActivityUtils
	{
		public static void ToMainActivity(this Activity context)
		{
			Intent intent = new Intent(context, typeof(MainActivity));
			// ClearTop with SingleTop brings an existing MainActivity forward and removes
			// activities above it, and Finish also closes the calling screen.
			intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			context.StartActivity(intent);
			context.Finish();
		}

		public static bool IsGooglePlayServicesEnabled(this Activity context)
		{
			// Returns true only on ConnectionResult.Success; any other result shows the dialog and
			// returns false at once, without waiting for the user's choice.
			if (Android.Gms.Common.GooglePlayServicesUtil.IsGooglePlayServicesAvailable(context) == Android.Gms.Common.ConnectionResult.Success)
			{
				return true;
			}

			new AlertDialog.Builder(context)
					.SetMessage(Resource.String.google_play_services_disabled)
					.SetNegativeButton(Resource.String.location_error_settings_cancel_button, (obj, args) => { ((AlertDialog)obj).Dismiss(); })
					.SetPositiveButton(Resource.String.location_error_setting_play_store_button, (obj, args) =>
					{
						// If no app handles the market link, StartActivity throws and the Play
						// Store web page is opened instead.
						try { context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.google.android.gms"))); }
						catch { context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=com.google.android.gms"))); }
					})
					.Create().Show();
			return false;
		}
	}
}
