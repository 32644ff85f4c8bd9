/*
 * Receives broadcasts carrying a booking status update and passes them on to whatever
 * IPushNotificationReceiver the receiver was built with. The "Booking" extra is read as bytes and
 * parsed as PB.BookingStatusUpdate before being handed over.
 */
using System.Collections.Concurrent;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using Zaltelio.Model;

using Java.Lang;

namespace AndroidBookingApp.Services
{
    public interface IPushNotificationReceiver
    {
        void UpdateBooking(PB.BookingStatusUpdate bookingStatus);
    }

    [BroadcastReceiver]
    public class PushNotificationBroadcast : BroadcastReceiver
    {
        IPushNotificationReceiver receiver;

        /// <summary>
        /// Android creates manifest-registered receivers through a parameterless constructor. Such
        /// an instance has no receiver, so it ignores every broadcast.
        /// </summary>
        public PushNotificationBroadcast() : base()
        {
        }

        public PushNotificationBroadcast(IPushNotificationReceiver receiver) : base()
        {
            this.receiver = receiver;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // An update is passed on only when there is a receiver and the intent has a "Booking"
            // extra.
            if (receiver != null && intent.Extras.ContainsKey("Booking")) {
                receiver.UpdateBooking(PB.BookingStatusUpdate.ParseFrom(
                    intent.GetByteArrayExtra("Booking")));
            }
        }
    }
}
