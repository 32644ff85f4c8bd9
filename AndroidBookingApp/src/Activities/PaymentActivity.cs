/*
 * Shows a summary of Bookings.CurrentBooking and offers cash, card or account payment as the
 * company settings and saved account details allow. Each choice sets the booking type and sends
 * the booking's request through SendMessageActivity for a result. The request code then tells
 * OnActivityResult whether the reply is an estimate, a cancellation or a booking response. When
 * estimates are enabled and a destination exists, an estimate-only request goes out first and its
 * fare fills the summary. A successful booking swaps to a result layout. Card payments then load a
 * payment page and wait for a URL starting with "native", which runs NativeCall to save the
 * booking, reset the current booking and start the push service. The canGoBack and completed flags
 * decide whether Back offers a cancellation, returns to the main screen or simply leaves.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidBookingApp.Controls;
using AndroidBookingApp.Services;
using Zaltelio.Model;
using Google.ProtocolBuffers;
using System.Threading;
using Android.Graphics;
using System.Linq;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/payment_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class PaymentActivity : Activity
    {
        /// <summary>
        /// With an OK result, every code other than REQUEST_ESTIMATES and REQUEST_CANCEL is parsed
        /// as a booking response, so cash, card and account share that path and only
        /// REQUEST_PAY_BY_CARD switches to the payment page.
        /// </summary>
        private const int REQUEST_ESTIMATES = 1;
        private const int REQUEST_PAY_WITH_CASH = 2;
        private const int REQUEST_PAY_BY_CARD = 3;
        private const int REQUEST_CANCEL = 4;
        private const int REQUEST_PAY_BY_ACCOUNT = 5;

        /// <summary>
        /// Holds the web client whose callback finishes a card payment.
        /// </summary>
        private PaymentWebClient client;
        /// <summary>
        /// False only while the card payment page is showing; OnCreate and NativeCall set it back
        /// to true.
        /// </summary>
        private bool canGoBack;
        /// <summary>
        /// Set once a booking succeeds, so Back then returns to the main screen instead of the
        /// previous one.
        /// </summary>
        private bool completed;
        /// <summary>
        /// Filled by ShowEstimatesFare only when cab exchange picked a vendor other than the app's
        /// own; CompleteBooking shows it beside the reference.
        /// </summary>
        private string vendor;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Payment);

            // Without config or settings all payment setup is skipped, but the booking summary
            // below is still filled in.
            if (TaxiCompanyConfig.Current != null && TaxiCompanyConfig.Current.TaxiSettings != null)
            {
                if (TaxiCompanyConfig.Current.VehicleTypes.Count == 0)
                {
                    // With no vehicle types the screen fires a background request and leaves
                    // through the base Back handling, skipping this class's override.
                    DummyRequest();
                    base.OnBackPressed();
                }
                else
                {
                    var btnCash = this.FindViewById<Button>(Resource.Id.btnCash);
                    //pay by cash option unavailable or disallowed
                    if (TaxiCompanyConfig.Current.TaxiSettings.DontAllowCashPayments)
                    {
                        // Cash and account buttons are removed with Gone, while the card button is
                        // made Invisible and keeps its space.
                        btnCash.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        btnCash.Click += (s, e) => PayWithCash();
                    }

                    var btnCard = this.FindViewById<Button>(Resource.Id.btnCard);

                    if (!TaxiCompanyConfig.Current.TaxiSettings.AllowCardPayments)
                    {
                        btnCard.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        btnCard.Click += (s, e) => PayByCard();
                    }

                    var userDetails = UserDetails.Load();
                    var btnAccount = this.FindViewById<Button>(Resource.Id.btnAccount);
                    //only available if allowed in taxi settings, account code set and password set
                    if (!TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings ||
                        string.IsNullOrEmpty(userDetails.AccountCode) ||
                        string.IsNullOrEmpty(userDetails.AccountPassword))
                    {
                        btnAccount.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        btnAccount.Click += (s, e) => PayByAccount();
                    }

                    // set the vehicle type...

                    var selectedVehicle = TaxiCompanyConfig.Current.VehicleTypes.Where(v => v.Id == Bookings.CurrentBooking.VehicleType).FirstOrDefault();
                    if (selectedVehicle == null)
                        selectedVehicle = TaxiCompanyConfig.Current.VehicleTypes.First();

                    this.FindViewById<TextView>(Resource.Id.vehicle_type_response).Text = selectedVehicle.Name;

                    // Without estimates the card button is hidden too, so card payment is offered
                    // only on the estimate path.
                    if (!TaxiCompanyConfig.Current.TaxiSettings.RequestFareEstimatesForCashPayments || Bookings.CurrentBooking.Destination == null)
                    {
                        this.FindViewById<LinearLayout>(Resource.Id.estimates_layout).Visibility = ViewStates.Gone;
                        btnCard.Visibility = ViewStates.Invisible;

                        if (!TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled)
                        {
                            this.FindViewById<LinearLayout>(Resource.Id.cab_exchange_estimates_layout).Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        // Sets the booking type to estimate-only; any later payment choice
                        // overwrites it before sending.
                        GetEstimatedFare();
                    }
                }
            }
            
            // PickupTime must hold a value; it is shown as a 12-hour time with AM/PM, then
            // day-month-year.
            this.FindViewById<TextView>(Resource.Id.when_response).Text = Bookings.CurrentBooking.PickupTime.Value.ToString("hh:mm tt dd-MM-yyyy");
            this.FindViewById<TextView>(Resource.Id.from_response).Text = Utils.GetTitleText(Bookings.CurrentBooking.Pickup);
            this.FindViewById<TextView>(Resource.Id.to_response).Text = Bookings.CurrentBooking.Destination != null ? Utils.GetTitleText(Bookings.CurrentBooking.Destination) : GetString(Resource.String.booking_further_details_status);
            // A passenger count of 0 is shown as "1".
            this.FindViewById<TextView>(Resource.Id.passengers_response).Text = Math.Max(Bookings.CurrentBooking.Passengers, 1).ToString();
            this.FindViewById<TextView>(Resource.Id.requirements_response).Text = Bookings.CurrentBooking.FurtherRequirements ?? "";

            canGoBack = true;
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            // OK replies with no message data are ignored; for Canceled, only estimate, card and
            // cash requests react.
            if (resultCode == Android.App.Result.Ok) 
            {
                var messageData = SendMessageActivity.GetMessageDataFromIntent(data);
                if (messageData != null)
                {
                    if (requestCode == REQUEST_ESTIMATES)
                    {
                        ShowEstimatesFare(PB.ResponseMakeBookingEstimateOnly.ParseFrom(messageData));
                    }
                    else if (requestCode == REQUEST_CANCEL)
                    {
                        CancelDone();
                    }
                    else
                    {
                        CompleteBooking(PB.ResponseMakeBooking.ParseFrom(messageData), requestCode == REQUEST_PAY_BY_CARD);
                    }
                }
            }
            else if (resultCode == Android.App.Result.Canceled)
            {
                if(requestCode == REQUEST_ESTIMATES)
                {
                    // A cancelled estimate request returns to BookingActivity and closes this
                    // screen rather than leaving it without a fare.
                    this.StartActivity(typeof(BookingActivity));
                    this.Finish();
                }
                else if (requestCode == REQUEST_PAY_BY_CARD || requestCode == REQUEST_PAY_WITH_CASH)
                {
                    this.OnBackPressed();
                }
            }
        }

        void CompleteBooking(PB.ResponseMakeBooking booking, bool payByCard)
        {
            // After this the Payment layout's views are gone, so ShowStatus and NativeCall look up
            // views in the result layout.
            SetContentView(Resource.Layout.ModalReturnActivity);
            
            if (booking.Success == true)
            {
                ShowStatus(true, booking.BookingReference);

                // A different cab-exchange vendor swaps the tick for the rival tick and appends
                // the vendor id to the rival text.
                if(TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled && !String.IsNullOrEmpty(vendor)) {
                    this.FindViewById<ImageView>(Resource.Id.reference_tick).Visibility = ViewStates.Gone;
                    this.FindViewById<ImageView>(Resource.Id.reference_rival_tick).Visibility = ViewStates.Visible;
                    this.FindViewById<TextView>(Resource.Id.reference_rival).Visibility = ViewStates.Visible;
                    this.FindViewById<TextView>(Resource.Id.reference_rival).Text = GetString(Resource.String.reference_rival) + vendor;
                }

                // Status and reference are stored before NativeCall adds the booking to the saved
                // list and resets the current one.
                Bookings.CurrentBooking.StatusInfo = booking.BookingStatus.BookingStatusInfo;
                Bookings.CurrentBooking.Reference = booking.BookingReference;

                // The save section stays hidden and Back is blocked until the payment page signals
                // completion through the client callback.
                if (payByCard)
                {
                    this.FindViewById<LinearLayout>(Resource.Id.save_booking_response).Visibility = ViewStates.Gone;

                    client = new PaymentWebClient(() => NativeCall(true));
                    var cardWebView = this.FindViewById<WebView>(Resource.Id.card_pay_web);
                    cardWebView.Visibility = ViewStates.Visible;
                    cardWebView.LoadUrl(booking.CardPaymentInfo.CardPaymentUrl);
                    cardWebView.SetWebViewClient(client);
                    cardWebView.Settings.JavaScriptEnabled = true;

                    canGoBack = false;
                }
                else
                {
                    // Cash and account bookings are saved at once.
                    NativeCall(false);
                }

                // Set even while a card payment is pending, since canGoBack already blocks Back
                // until NativeCall runs.
                completed = true;
            }
            else
            {
                // A failure leaves completed false, so Back goes to the previous screen as usual.
                ShowStatus(false, booking.FailureReason);
            }
        }

        void CancelDone()
        {
            // Clear booking
            Bookings.CurrentBooking = new CurrentBooking();
            // Clearing the booking before returning means the main screen starts with empty
            // booking details.
            ActivityUtils.ToMainActivity(this);
        }

        void ShowEstimatesFare(PB.ResponseMakeBookingEstimateOnly estimates)
        {
            // vendor is recorded only when cab exchange is on and the selected vendor differs from
            // the app's own.
            if (TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled && estimates.AppVendorId != estimates.SelectedVendorId)
            {
                vendor = estimates.SelectedVendorId;
                this.FindViewById<LinearLayout>(Resource.Id.cab_exchange_estimates_layout).Visibility = ViewStates.Visible;
            }
            
            // An error message wins over any fare; the fare shows "n/a" and the dialog's button
            // only closes it.
            if (estimates.HasErrorMessage)
            {
                this.FindViewById<TextView>(Resource.Id.estimated_fare_response).Text = "n/a";
                new AlertDialog.Builder(this).SetTitle(Resource.String.booking_status_unavailable).SetMessage(estimates.ErrorMessage).SetNegativeButton(Resource.String.dialog_ok, (obj, args) => {}).Create().Show();
            }
            else if (estimates.HasEstimatedFare)
            {
                // Cost and fare are kept on the current booking, not only shown.
                Bookings.CurrentBooking.Cost = estimates.EstimatedCost;
                Bookings.CurrentBooking.Fare = estimates.EstimatedFare;
                string currency = TaxiCompanyConfig.Current.TaxiSettings.CurrencySymbol;
                // With currency "£" and fare 12.50 the text reads "£ 12.50".
                this.FindViewById<TextView>(Resource.Id.estimated_fare_response).Text = string.Format("{0} {1}", currency, estimates.EstimatedFare);
            }
        }

        // makes a request to the server for an estimated fare - the result arrives in OnActivityResult
        void GetEstimatedFare() {
            Bookings.CurrentBooking.BookingType = PB.BookingType.BOOKING_TYPE_ESTIMATE_ONLY;
            // BookingType is set before Request is read so the sent request carries the
            // estimate-only type.
            StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, Bookings.CurrentBooking.Request), REQUEST_ESTIMATES);
        }

        // these functions make requests to the server to make bookings paid by cash, card or account
        void PayByCard()
        {
            // Each payment method sets its booking type first, then sends the request under its
            // own request code.
            Bookings.CurrentBooking.BookingType = PB.BookingType.BOOKING_TYPE_CARD;
            StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, Bookings.CurrentBooking.Request), REQUEST_PAY_BY_CARD);
        }

        void PayByAccount(){
            Bookings.CurrentBooking.BookingType = PB.BookingType.BOOKING_TYPE_ACCOUNT;
            StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, Bookings.CurrentBooking.Request), REQUEST_PAY_BY_ACCOUNT);
        }

        void PayWithCash()
        {
            Bookings.CurrentBooking.BookingType = PB.BookingType.BOOKING_TYPE_CASH;
            StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, Bookings.CurrentBooking.Request), REQUEST_PAY_WITH_CASH);
        }

        /// <summary>
        /// Processes activities after booking has been sent successfully - saves booking and starts push notification service
        /// </summary>
        void NativeCall(bool payByCreditCard = false)
        {
            // Hiding the web page and showing the save section ends the card step, and Back works
            // again.
            this.FindViewById<WebView>(Resource.Id.card_pay_web).Visibility = ViewStates.Gone;
            this.FindViewById<LinearLayout>(Resource.Id.save_booking_response).Visibility = ViewStates.Visible;
            canGoBack = true;

            // The booking is added before the reset; resetting first would lose the booking that
            // was just made.
            Bookings.Add(Bookings.CurrentBooking.Booking, payByCreditCard);
            Bookings.CurrentBooking = new CurrentBooking(); //reset

            StartPushNotificationService();
        }

        // displays the correct booking status message depending on response
        private void ShowStatus(bool success, string data)
        {
            // These views belong to the result layout loaded by CompleteBooking.
            TextView title = this.FindViewById<TextView>(Resource.Id.status_title_response);
            TextView message = this.FindViewById<TextView>(Resource.Id.status_message_response);
            TextView reference = this.FindViewById<TextView>(Resource.Id.reference_response);
            ImageView image = this.FindViewById<ImageView>(Resource.Id.reference_tick);

            if (success)
            {
                title.SetText(Resource.String.booking_success_title);
                message.SetText(Resource.String.booking_success_message);
                reference.Text = data ?? "";
            }
            else 
            {
                title.SetText(Resource.String.booking_failure_title);
                title.SetTextColor(Color.Red);
                // Only an exact match to this server text is replaced with the localized
                // invalid-account message; any other reason is shown as received.
                if (data == "ACCOUNT DETAILS ARE INVALID") {
                    message.SetText(Resource.String.booking_failure_message_invalid_account);
                }
                else {
                    message.Text = data ?? "";
                }
                reference.Visibility = ViewStates.Gone;
                image.Visibility = ViewStates.Gone;
            }
        }

        // starts the push notification service unless it is already running
        private void StartPushNotificationService()
        {
            // Relies on the service's static CURRENT being set while it runs.
            if (PushNotificationService.CURRENT == null)
            {
                this.StartService(new Intent(this, typeof(PushNotificationService)));
            }
        }

        // controls what the back button does based on the status of the payment and if it has been completed
        public override void OnBackPressed()
        {
            // While a card payment is pending, Back asks for confirmation; Yes sends a cancel
            // message for the current BookingId, whose OK reply runs CancelDone.
            if (!canGoBack){
                new AlertDialog.Builder(this).SetTitle(Resource.String.cancel_booking_title).SetMessage(Resource.String.cancel_booking_message).
                    SetPositiveButton(
                        Resource.String.BOOKING_JOB_JOB_ACTION_YES,
                        (sender, args) => {
                            StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, 
                                Bookings.MakeCancelBookingMessage(Bookings.CurrentBooking.BookingId.ToByteArray())), REQUEST_CANCEL);
                        }).
                    SetNegativeButton(
                        Resource.String.cancel_booking_no,
                        (sender, args) => {}
                    ).Create().Show();
            }
            else
            {
                // The current company is cleared on every Back that leaves this screen.
                Bookings.CurrentCompany = null;

                if (completed)
                    ActivityUtils.ToMainActivity(this);
                else
                    base.OnBackPressed();
            }
        }

        /// <summary>
        /// Dummies the request to the server in the case that the user has not specified vehicle types
        /// </summary>
        void DummyRequest()
        {
            // The request runs off the UI thread, and any exception is swallowed so leaving the
            // screen is not interrupted.
            new Thread(() => {
                try
                {
                    // Builds a booking-status request carrying a single 16-byte booking id.
                    var request = PB.RequestBookingStatus.CreateBuilder().AddBookingId(ByteString.CopyFrom(new byte[16]));
                    SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, a => a.SetRequestBookingStatus(request)));
                }
                catch
                {
                }
            }).Start();
        }
    }

    /// <summary>
    /// Watches page navigation in the card payment view and runs the supplied action when the page
    /// asks for the native side.
    /// </summary>
    class PaymentWebClient : WebViewClient
    {
        Action goToNativeCode;

        public PaymentWebClient(Action goToNativeCode)
        {
            this.goToNativeCode = goToNativeCode;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // Any URL beginning with "native" triggers the callback; returning false still leaves
            // the URL for the WebView to load.
            if (url.StartsWith("native"))
            {
                if (goToNativeCode != null) goToNativeCode();

                return false;
            }

            // All other URLs get the default WebViewClient handling.
            return base.ShouldOverrideUrlLoading(view, url);
        }
    }
}
