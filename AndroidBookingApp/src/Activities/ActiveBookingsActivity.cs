/*
 * Shows the stored bookings in a list and keeps their statuses current in three ways: push updates
 * reach UpdateBooking through a broadcast receiver, the refresh button sends a status request
 * through SendMessageActivity and reads the reply in OnActivityResult, and a long press can remove
 * a finished booking. iBookings and iAdapter are shared state: ReloadBookings replaces both from
 * Zaltelio.Model.Bookings, while UpdateBooking edits iBookings in place. The row buttons call back
 * into Cancel, ShowOnMap and ShowOffers through delegates handed to the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Webkit;

using AndroidBookingApp.Services;

namespace AndroidBookingApp.Activities
{
	[Activity (Label = "@string/current_bookings_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class ActiveBookingsActivity : Activity, IPushNotificationReceiver
	{
		#region interface implementation

		/// <summary>
		/// Puts the updated booking back at the same index, so its row keeps its place, and also
		/// stores the new status in the model. An update whose BookingId matches no listed booking
		/// is ignored.
		/// </summary>
		public void UpdateBooking (PB.BookingStatusUpdate update)
		{
			var oldBooking = iBookings.Where (b => b.BookingId.Equals (update.BookingId)).FirstOrDefault ();
			if(oldBooking != null)
			{
				var position = iBookings.IndexOf(oldBooking);
				iBookings.Remove(oldBooking);
				// The Booking message is rebuilt from the old one with only the status info
				// replaced.
				var newBooking = PB.Booking.CreateBuilder(oldBooking).SetBookingStatusInfo(update.BookingStatusInfo).Build();
				Zaltelio.Model.Bookings.UpdateBookingStatus(update);
				iBookings.Insert(position, newBooking);
				// The adapter was built over iBookings, so a notification is enough to redraw the
				// changed row.
				iAdapter.NotifyDataSetChanged();
			}
		}

		#endregion

		/// <summary>
		/// Action for the intent filter below; the receiver is built with this activity as its
		/// IPushNotificationReceiver.
		/// </summary>
		public const string BROADCAST_INTENT = "BroadcastActiveBookingsActivity";

		private IList<PB.Booking> iBookings;
		private ActiveBookingsListAdapter iAdapter;
		private ListView list;
		private PushNotificationBroadcast receiver;
		#region activity callback
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.ActiveBookingsLayout);
			
			var refreshButton = FindViewById<Button>(Resource.Id.refreshButton);
			refreshButton.Click += (sender, e) => Refresh();

			list = FindViewById<ListView>(Resource.Id.listview);
			// Long press goes to Delete, which acts only for some statuses.
			list.ItemLongClick += (sender, args) => Delete (args.Position);
			// Must run after list is found, because ReloadBookings assigns list.Adapter.
			ReloadBookings ();
			RegisterForContextMenu(list);
			
			// The receiver is registered here and unregistered in OnDestroy.
			RegisterReceiver(receiver = new PushNotificationBroadcast(this), new IntentFilter(BROADCAST_INTENT));
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			UnregisterReceiver(receiver);
		}
		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			// The request code is not checked, so any OK result that carries message data is
			// parsed as a booking status response.
			if(resultCode == Result.Ok)
			{
				var messageData = SendMessageActivity.GetMessageDataFromIntent(data);
				if(messageData != null)
				{
					Refresh(PB.ResponseBookingStatus.ParseFrom (messageData));
				}
			}
		}
		#endregion
		#region private

		/// <summary>
		/// Builds a new list and a new adapter from the model each time, wiring the row buttons
		/// back to this activity.
		/// </summary>
		private void ReloadBookings()
		{
			iBookings = Zaltelio.Model.Bookings.GetAll ();
			iAdapter = new ActiveBookingsListAdapter (this, iBookings,
			                                          (booking) => Cancel (booking),
			                                          (booking) => ShowOnMap(booking),
													  (booking) => ShowOffers(booking));
			list.Adapter = iAdapter;
		}
		
		/// <summary>
		/// Only COMPLETE, BOOKED_ON, CANCELLED and PENDING bookings can be removed; for any other
		/// status a long press does nothing. Removal happens only after the user confirms, and the
		/// whole list is then reloaded.
		/// </summary>
		private void Delete(int position)
		{
			var booking = iBookings[position];
			switch(booking.BookingStatusInfo.Status)
			{
			case PB.BookingStatus.COMPLETE:
			case PB.BookingStatus.BOOKED_ON:
			case PB.BookingStatus.CANCELLED:
			case PB.BookingStatus.PENDING:
				new AlertDialog.Builder(this)
					.SetTitle(Resource.String.current_bookings_remove_title)
					.SetMessage(Resource.String.current_bookings_remove_msg)
					.SetPositiveButton(Resource.String.ok, delegate {
							Zaltelio.Model.Bookings.Remove(booking);
							ReloadBookings();
					})
					.SetNegativeButton(Resource.String.cancel, delegate{})
				.Create().Show();
				return;
			}
		}
		
		/// <summary>
		/// Asks for every stored booking in one request: with three stored bookings, the request
		/// carries three ids. The reply comes back through OnActivityResult.
		/// </summary>
		private void Refresh()
		{
			var builder = PB.RequestBookingStatus.CreateBuilder ();
			foreach(var b in Zaltelio.Model.Bookings.GetAll())
			{
				builder.AddBookingId(b.BookingId);
			}
			
			var request = builder.Build();
			var data = Zaltelio.Model.Messaging.CreateMessage(request, (m) => m.SetRequestBookingStatus(request));
			var sendMessageIntent = SendMessageActivity.CreateSendMessageIntent(this, data);
			this.StartActivityForResult(sendMessageIntent, 0);
		}
		
		/// <summary>
		/// Applies only the updates for bookings still stored locally, then reloads the list once.
		/// </summary>
		private void Refresh(PB.ResponseBookingStatus resp)
		{
			var bookings = Zaltelio.Model.Bookings.GetAll();
			foreach(var update in resp.StatusUpdateList)
			{
				var booking = bookings.Where(b => b.BookingId.Equals(update.BookingId)).FirstOrDefault();
				if(booking != null)
				{
					Zaltelio.Model.Bookings.UpdateBookingStatus(update);
				}
			}
			ReloadBookings ();
		}

		/// <summary>
		/// A booking paid by credit card is not cancelled here; the user only gets a message.
		/// </summary>
		private void Cancel (PB.Booking booking)
		{
			if(Zaltelio.Model.Bookings.IsPaidByCreditCard(booking.BookingId))
			{
				new AlertDialog.Builder(this)
					.SetTitle(Resource.String.current_bookings_status_alert_title)
					.SetMessage(Resource.String.msg_cancel_prepayed_booking)
					.SetNegativeButton(Resource.String.ok, delegate{})
				.Create().Show();
				return;
			}
			var intent = CancelBookingActivity.CreateCancelBookingIntent(this, booking.BookingId.ToByteArray());
			this.StartActivityForResult(intent, 0);
		}
		/// <summary>
		/// The booking is passed through the static BookingToDisplayOnMap, which
		/// BookingTrackActivityV2 reads in OnCreate. Nothing happens when Play services are not
		/// enabled.
		/// </summary>
		private void ShowOnMap(PB.Booking booking)
		{
			if(ActivityUtils.IsGooglePlayServicesEnabled(this))
			{
				Zaltelio.Model.Bookings.BookingToDisplayOnMap = booking;
				this.StartActivity(typeof(BookingTrackActivityV2));
			}
		}

		private void ShowOffers(PB.Booking booking)
		{
			var intent = new Intent (this, typeof(CabMediaPlaylistActivity));
			// The id travels as a base64 string under the "BookingId" extra.
			intent.PutExtra ("BookingId", booking.BookingId.ToBase64());
			this.StartActivity (intent);
		}
		#endregion
	}
}
