/*
 * Asks the user to confirm cancelling one booking, whose id arrives as a byte-array extra. On yes
 * it hands a cancel message to SendMessageActivity and waits for its result. An Ok result is
 * parsed into a status update, which is passed to the push notification service when both exist.
 * Whatever the result, it then opens the active bookings list and closes itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/cancel_booking_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class CancelBookingActivity : Activity
    {
        private const string BOOKING_ID = "BOOKING_ID";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CancelBookingLayout);

            FindViewById<Button>(Resource.Id.btnNo).Click += (sender, e) => Finish();
            FindViewById<Button>(Resource.Id.btnYes).Click += (sender, e) => Cancel();
        }

        private void Cancel()
        {
            byte[] bookingId = GetBookingId();
            // Without an id there is nothing to send, so the screen just closes.
            if (bookingId == null) Finish();
            else StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, Zaltelio.Model.Bookings.MakeCancelBookingMessage(bookingId)), 0);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (resultCode == Result.Ok)
            {
                PB.BookingStatusUpdate status =
                    Zaltelio.Model.Bookings.ProcessCancelBookingResponse(SendMessageActivity.GetMessageDataFromIntent(data));
                if (status != null && AndroidBookingApp.Services.PushNotificationService.CURRENT != null)
                    AndroidBookingApp.Services.PushNotificationService.CURRENT.SendNotification(status);
                SetResult(Result.Ok);
            }
            StartActivity(typeof(ActiveBookingsActivity));
            Finish();
        }

        private byte[] GetBookingId()
        {
            return Intent.GetByteArrayExtra(BOOKING_ID);
        }

        /// <summary>
        /// Builds the intent callers use to open this screen; the byte array becomes the booking id
        /// that GetBookingId reads.
        /// </summary>
        public static Intent CreateCancelBookingIntent(Context aContext, byte[] aMessageData)
        {
            Intent intent = new Intent(aContext, typeof(CancelBookingActivity));
            intent.PutExtra(BOOKING_ID, aMessageData);
            return intent;
        }
    }
}
