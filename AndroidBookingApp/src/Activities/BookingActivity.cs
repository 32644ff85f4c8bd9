/*
 * Main booking form: a calendar for the pickup time plus buttons for pickup, destination and extra
 * details, all backed by the shared Bookings.CurrentBooking. The address buttons mark which end is
 * being edited through AddressSearch before opening the search options screen. OnResume relabels
 * the buttons from the booking whenever the user comes back. The chosen time is written into the
 * booking in OnPause, and Book routes to upgrade, registration, an error toast or payment
 * depending on stored state.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Net;
using Android.Database;
using Android.Runtime;
using Android.Provider;
using AndroidBookingApp.Controls;
using Zaltelio.Model;
using PB;
using Intent = Android.Content.Intent;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/booking_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class BookingActivity : Activity
    {
        private Calendar calendar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.BookingCommonLayout);
            calendar = new Calendar(this);
            // The calendar starts from the booking's current pickup time; OnPause writes the
            // edited value back.
            calendar.CurrentDateTime = Bookings.CurrentBooking.PickupTime.Value;
            FindViewById<LinearLayout>(Resource.Id.layoutCalendar).AddView(calendar);

            ((LinearLayout.LayoutParams) FindViewById<ScrollView>(Resource.Id.scrollView).LayoutParameters).TopMargin =
                -Utils.DpiToPx(this, 48);

            Button buttonAddress = FindViewById<Button>(Resource.Id.buttonAddress);
            buttonAddress.SetBackgroundDrawable(Graphics.ROUNDED_TOP_S);
            buttonAddress.Click += (sender, e) =>
            {
                AddressSearch.ActivatePickup();
                StartActivity(typeof (AddressSearchOptionsActivity));
            };
            FindViewById<Button>(Resource.Id.buttonDestination).Click += (sender, e) =>
            {
                AddressSearch.ActivateDestination();
                StartActivity(typeof(AddressSearchOptionsActivity));
            };
            Button buttonAdditional = FindViewById<Button>(Resource.Id.buttonAdditional);
            buttonAdditional.SetBackgroundDrawable(Graphics.ROUNDED_BOTTOM_S);
            buttonAdditional.Click += (sender, e) => StartActivity(typeof (AdditionalInfoActivity));

            FindViewById<Button>(Resource.Id.buttonNext).Click += (sender, e) => Book();
        }

        /// <summary>
        /// Runs on each return from the address screens, so the labels show the current pickup and
        /// destination or a placeholder.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            Button buttonAddress = FindViewById<Button>(Resource.Id.buttonAddress);
            if (Bookings.CurrentBooking.Pickup != null)
                buttonAddress.Text = Utils.GetTitleText(Bookings.CurrentBooking.Pickup);
            else
                buttonAddress.SetText(Resource.String.booking_pickup_address);

            Button buttonDestination = FindViewById<Button>(Resource.Id.buttonDestination);
            // ForceAsDirected hides the destination choice entirely. Otherwise an unset
            // destination reads as "directed" when it is optional and as a prompt when it is
            // required.
            if (TaxiCompanyConfig.Current.TaxiSettings.ForceAsDirected)
            {
                buttonDestination.Visibility = ViewStates.Gone;
            }
            else
            {
                buttonDestination.Visibility = ViewStates.Visible;
                if (Bookings.CurrentBooking.Destination != null)
                    buttonDestination.Text = Utils.GetTitleText(Bookings.CurrentBooking.Destination);
                else if (TaxiCompanyConfig.Current != null && !TaxiCompanyConfig.Current.DestinationRequired)
                    buttonDestination.SetText(Resource.String.booking_destination_directed);
                else
                    buttonDestination.SetText(Resource.String.booking_destination_address);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Saved on every pause, including when the address or payment screens come to the
            // front, so the booking holds the time the user sees.
            Bookings.CurrentBooking.PickupTime.ChangeTo(calendar.CurrentDateTime);
        }

        /// <summary>
        /// Leaving this form discards the chosen company and returns to the main screen.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Bookings.CurrentCompany = null;
            ActivityUtils.ToMainActivity(this);
        }

        /// <summary>
        /// A stored update_required flag sends the user to the upgrade screen first. Next, invalid
        /// user details send them to registration. A required but empty destination then shows a
        /// toast and the form stays open. Payment opens only when all these checks pass.
        /// </summary>
        private void Book()
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            if (preferences.GetBoolean("update_required", false))
            {
                MainActivity.Instance.StartActivity(typeof(AppUpgradeActivity));
            }
            else
            {
            UserDetails userDetails = UserDetails.Load();
            if (userDetails.IsValid())
            {
                if (TaxiCompanyConfig.Current != null && TaxiCompanyConfig.Current.DestinationRequired && Bookings.CurrentBooking.Destination == null)
                    Toast.MakeText(this, GetString(Resource.String.booking_error_required_destination), ToastLength.Short).Show();
                else
                    StartActivity(typeof(PaymentActivity));
            }
            else
                StartActivity(typeof(RegistrationActivity));
        }
        }

        /// <summary>
        /// Read-only view of the shared booking for code that holds this activity.
        /// </summary>
        public CurrentBooking CurrentBooking {
            get { return Bookings.CurrentBooking; }
        }
    }
}
