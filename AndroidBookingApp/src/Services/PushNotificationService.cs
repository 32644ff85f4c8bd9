using System;
using Android.App;
using Android.Content;
using Android.OS;
using Zaltelio.Model;
using Google.ProtocolBuffers;
using PP = Google.ProtocolBuffers;
using PB;
using Android.Widget;
using AndroidBookingApp.Activities;
using Android.Runtime;
namespace AndroidBookingApp.Services
{
    // This service allows us to check server for push data, for times when the service cannot use GCM because:
    // 1. a user is not logged in to a Google account and, which the case we couldn't check for GCM updates; or
    // 2. An enterprise app which forbids "Background data" setting, can not check GCM updates.

    [Service(Label = "@string/ServiceName")]
    public class PushNotificationService : Service
    {
        bool running = false;
        bool tracking = false;
        static PushNotificationService current = null;

        public static PushNotificationService CURRENT { get { return current; } }

        public override Android.OS.IBinder OnBind(Android.Content.Intent intent)
        {
            return null;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            current = this;
        }

        // Called by Android when our service is started. This is not neccessarily on an app startup - just on startup of the above service
        public override void OnStart(Android.Content.Intent intent, int startId)
        {
            base.OnStart(intent, startId);
            // The running flag keeps repeated start requests from spawning a second polling thread
            // while one is still alive.
            if (!running)
            {
                running = true;
                new Java.Lang.Thread(delegate
                {
                    // Polling continues only while the service is running and at least one booking
                    // is active. When both conditions hold no longer, the loop ends and the
                    // service stops itself.
                    while (running && Bookings.ExistActiveJobs())
                    {
                        try
                        {
                            var notifications = Poll();
                            // Notify the appropriate receivers if there's anything to notify
                            if (notifications != null)
                            {
                                if (notifications.BookingStatusUpdatesCount > 0)
                                {
                                    foreach (var update in notifications.BookingStatusUpdatesList)
                                    {
                                        // The local booking record is updated before broadcasting
                                        // so that screens reacting to the broadcast see the new
                                        // status.
                                        Bookings.UpdateBookingStatus(update);

                                        // update through local broadcasts and send a notification - incase we can't launch the app.
                                        SendBroadcast(update);
                                        // Every status update also raises a notification, even
                                        // when a screen is open to receive the broadcast.
                                        SendNotification(update);
                                    }
                                }
                                if (notifications.HasCabMediaSummary)
                                {
                                    // Get the playlist directly because the notification only contains a summary
                                    var playlistResponse = GetCabMediaSummaryPlaylist(notifications.CabMediaSummary.BookingId);
                                    // A playlist response without a playlist adds nothing and
                                    // raises no notification.
                                    if (playlistResponse.HasPlayList)
                                    {
                                        CabMedia.PlaylistAdd(playlistResponse.PlayList);
                                        SendNotification(notifications.CabMediaSummary);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            //Does not interrupt continueous polling if one or more polls fail.
                        }
                        // There are 30 seconds between polls, and a failed poll still waits the
                        // full interval before retrying.
                        Java.Lang.Thread.Sleep(30 * 1000);
                    }

                    // This is reached once polling ends, whether because no active jobs remain or
                    // because OnDestroy cleared the running flag; only the former stops the service.
                    if (running) StopService(new Intent(this, typeof(PushNotificationService)));
                }).Start();

            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing both flags lets the polling and tracking threads leave their loops after
            // their current sleep. They are not interrupted.
            running = tracking = false;
            current = null;
        }

        public void StartTaxiTracking(ByteString bookingId)
        {
            // Each call starts a new tracking thread. Calling it while tracking is already on
            // leaves two threads polling.
            tracking = true;
            new Java.Lang.Thread(delegate
            {
                while (tracking)
                {
                    try
                    {
                        var request = RequestDriverTracking.CreateBuilder().SetBookingId(bookingId).Build();
                        var byteMessage = Messaging.CreateMessage(request, m => m.SetRequestDriverTracking(request));
                        AndroidBookingApp.Activities.SendMessageActivity.MakeStaticRequest(byteMessage);
                    }
                    catch (Exception) { } // no big deal, try again

                    // The interval is read on every pass, so a change to LocationPollingInSeconds
                    // takes effect on the next cycle. For example, a value of 10 gives 10000 ms.
                    Java.Lang.Thread.Sleep(TaxiCompanyConfig.Current.TaxiSettings.LocationPollingInSeconds * 1000L);
                }
            }).Start();
        }

        public void StopTaxiTracking()
        {
            // The tracking thread exits after finishing its current sleep, not immediately.
            tracking = false;
        }

        private ResponsePlayList GetCabMediaSummaryPlaylist(string bookingId)
        {
            var request = RequestPlayList.CreateBuilder().SetBookingId(bookingId).Build();
            var message = Messaging.CreateMessage(request, m => m.SetRequestPlayList(request));
            var response = SendMessageActivity.MakeStaticRequest(message);

            return ResponsePlayList.ParseFrom(response);
        }

        private string FormatBookingStatus(BookingStatus status)
        {
            switch (status)
            {
                case BookingStatus.STATUS_ACCEPTED:
                    return GetString(Resource.String.bookinggatewaybookingaccepted);
                case BookingStatus.STATUS_CALLING:
                    return GetString(Resource.String.bookinggatewaybookingcalling);
                case BookingStatus.STATUS_DRIVER_ARRIVED:
                    return GetString(Resource.String.bookinggatewaybookingwaiting);
                case BookingStatus.STATUS_ON_ROUTE:
                    return GetString(Resource.String.bookinggatewaybookingonroute);
                case BookingStatus.STATUS_PASSENGER_ONBOARD:
                    return GetString(Resource.String.bookinggatewaypassengeronboad);
                case BookingStatus.STATUS_COMPLETED:
                    return GetString(Resource.String.bookinggatewaycompleted);
                case BookingStatus.STATUS_NOT_COMPLETED:
                    return GetString(Resource.String.bookinggatewaynotcompleted);
                default:
                    // Statuses not listed here produce an empty string. That is not null, so a
                    // notification with empty text is still shown.
                    return "";

            }
        }

        private string FormatCabMediaSummary(CabMediaSummary summary)
        {
            return string.Format(GetString(Resource.String.MediaNotification), summary.NumberOfOffers);
        }

        // Poll server for all booking status updates
        private ResponseNotifications Poll()
        {
            var request = RequestNotifications.CreateBuilder().Build();
            var responseBytes = SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage(request, m => m.SetRequestNotifications(request)));

            // A null or empty reply counts as "nothing to report" rather than as a parse error.
            if (responseBytes != null && responseBytes.Length > 0)
            {
                return PB.ResponseNotifications.ParseFrom(responseBytes);
            }

            return null;
        }

        // Last ditch effort - we can't broadcast events to an application that isn't running, so notify the user that something has happened.
        public void SendNotification<T>(T update)
        {
            string content = null;
            Intent resultActivity = null;

            if (update is PB.BookingStatusUpdate)
            {
                var bookingUpdate = update as PB.BookingStatusUpdate;
                // Booking updates
                if (bookingUpdate.HasBookingStatusInfo && bookingUpdate.BookingStatusInfo.HasStatus)
                {
                    content = FormatBookingStatus(bookingUpdate.BookingStatusInfo.Status);
                    resultActivity = new Intent(this, typeof(ActiveBookingsActivity));
                }
            }
            else if (update is CabMediaSummary)
            {
                var summary = update as CabMediaSummary;
                // Cab media updates
                if (summary.HasBookingId && summary.HasNumberOfOffers)
                {
                    content = FormatCabMediaSummary(summary);
                    //Activity to launch
                    resultActivity = new Intent(this, typeof(CabMediaPlaylistActivity));
                    resultActivity.PutExtra("BookingId", summary.BookingId);
                }
            }

            //Send notification
            if (content != null && resultActivity != null)
            {
                string title = GetString(Resource.String.BookingStatusNotification);

                var notificationView = new RemoteViews(PackageName, Resource.Layout.notification);
                notificationView.SetTextViewText(Resource.Id.notification_title, title);
                notificationView.SetTextViewText(Resource.Id.notification_text, content);

                var notification = new Notification();
                // OneShot means the notification's intent can be used only once.
                notification.ContentIntent = PendingIntent.GetActivity(this, 0, resultActivity, PendingIntentFlags.OneShot);
                notification.Icon = Resource.Drawable.Notification_Icon;
                notification.TickerText = CharSequence.ArrayFromStringArray(new string[] { title })[0];
                notification.ContentView = notificationView;

                var nm = (NotificationManager)GetSystemService(Service.NotificationService);
                // The id comes from the service handle, so each new notification replaces the
                // previous one instead of stacking up.
                nm.Notify(Handle.ToInt32(), notification);
            } 
        }

        private void SendBroadcast(BookingStatusUpdate update)
        {
            // Updates without a status reach neither receiver. Those with a status always go to
            // the active bookings screen.
            if (update.HasBookingStatusInfo && update.BookingStatusInfo.HasStatus)
            {
                // This broadcast is pinged when any status updates arrive, and an Active bookings screen registers to receive them
                Intent intent = new Intent(ActiveBookingsActivity.BROADCAST_INTENT);
                // The whole update is sent as protobuf bytes, so receivers must parse it with
                // BookingStatusUpdate.ParseFrom.
                intent.PutExtra("Booking", update.ToByteArray());
                intent.SetPackage(PackageName);
                this.SendBroadcast(intent);
            }

            // Only updates carrying a taxi coordinate go to the map screen, so one update may
            // produce zero, one or two broadcasts.
            if (update.HasBookingStatusInfo && update.BookingStatusInfo.HasTaxiInfo && update.BookingStatusInfo.TaxiInfo.HasCoordinate)
            {
                // This broadcast is pinged when taxi position updates arrive, and a booking map screen registers to receive them
                Intent intent = new Intent(BookingTrackActivityV2.BROADCAST_INTENT);
                intent.PutExtra("Booking", update.ToByteArray());
                intent.SetPackage(PackageName);
                this.SendBroadcast(intent);
            }


        }

    }
}
