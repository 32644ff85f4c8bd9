/*
 * Turns each booking into a list row with a status icon and texts, pickup date and time, addresses
 * and reference, plus option buttons that call the cancel, track and offers delegates from the
 * activity. Rows are recycled. Every GetView call fills the views again, but click handlers are
 * attached only when a row is first inflated, and they find their booking through the row's Tag
 * when clicked. IsEnabled uses the same four removable statuses as the activity's Delete.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidBookingApp.Activities
{
	class ActiveBookingsListAdapter : ArrayAdapter<PB.Booking>
	{
		private const int ListItemResourceId = Resource.Layout.bookings_list_item;

		private Activity iActivity;
		private IList<PB.Booking> iBookings;
		private Action<PB.Booking> cancel;
		private Action<PB.Booking> track;
		private Action<PB.Booking> offers;
		
		/// <summary>
		/// The delegates default to null, and every button checks for null, so a missing delegate
		/// makes its button do nothing. iBookings holds the caller's list reference, so clicks look
		/// up the caller's current contents.
		/// </summary>
		public ActiveBookingsListAdapter(Activity aActivity, IList<PB.Booking> aBookings,
		                                 Action<PB.Booking> cancel = null,
		                                 Action<PB.Booking> track = null,
		                                 Action<PB.Booking> offers = null) : base(aActivity, ListItemResourceId, aBookings)
		{
			iActivity = aActivity;
			iBookings = aBookings;
			this.cancel = cancel;
			this.track = track;
			this.offers = offers;
		}
		
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			// Recorded before convertView is replaced, because only new rows get listeners.
			var buildView = convertView == null;
			
			View row = convertView ?? iActivity.LayoutInflater.Inflate(ListItemResourceId, parent, false);

			// A position past the end of the list returns the row without filling it.
			if(position < iBookings.Count)
			{
				var booking = iBookings[position];
				// Built from the PickupTime fields with seconds set to zero.
				var pickupDate = new DateTime(booking.PickupTime.Year, booking.PickupTime.Month, booking.PickupTime.Day,
				                              booking.PickupTime.Hour, booking.PickupTime.Minute, 0);

				var imageProgress = row.FindViewById<ImageView>(Resource.Id.bookingsListProgressImage);
				imageProgress.SetImageResource( GetProgressImage(booking.BookingStatusInfo.Status) );
				
				var textBookingStatus = row.FindViewById<TextView>(Resource.Id.bookingsListStatus);
				textBookingStatus.SetText(GetStatusText(booking.BookingStatusInfo.Status));
				
				//clarification text
				var textBookingStatusEnd = row.FindViewById<TextView>(Resource.Id.bookingListClarificationText);
				textBookingStatusEnd.SetText(GetStatusEndText(booking.BookingStatusInfo.Status));
				
				var textDate = row.FindViewById<TextView>(Resource.Id.bookingsListDateValue);
				textDate.Text = pickupDate.ToString("dddd dd MMM yyyy");
				
				var textTime = row.FindViewById<TextView>(Resource.Id.bookingsListTimeValue);
				// A 14:05 pickup shows as "2:05 PM" under an English culture.
				textTime.Text = pickupDate.ToString("h:mm tt");
				
				var textPickup = row.FindViewById<TextView>(Resource.Id.bookingsListFromValue);
				textPickup.Text = Zaltelio.Model.Utils.GetTitleText(booking.Pickup);
				
				var textDestination = row.FindViewById<TextView>(Resource.Id.bookingsListTowardsValue);
				// With no destination display text, the field shows the current_bookings_options
				// string instead.
				if(!String.IsNullOrEmpty(booking.Destination.DisplayText))
				{
					textDestination.Text = Zaltelio.Model.Utils.GetTitleText(booking.Destination);
				}
				else
				{
					textDestination.SetText(Resource.String.current_bookings_options);
				}
				
				var textReference = row.FindViewById<TextView>(Resource.Id.bookingsListReferenceValue);
				textReference.Text = booking.BookingReference;
				
				//options
				var layoutOptions = row.FindViewById<LinearLayout>(Resource.Id.layoutOptions);
				var btnCabmedia = row.FindViewById<Button>(Resource.Id.btnCabMedia);
				// The tag holds the position the row shows now, so a recycled row acts on its own booking.
				row.Tag = position;
				// Without this check a recycled row would gain another handler on each reuse, and
				// one tap would fire the action several times.
				if(buildView)
				{
					//bind listeners
					row.FindViewById<Button>(Resource.Id.bookingsListTrackButton).Click +=
						(sender, e) => { if(track != null) track(iBookings[(int)row.Tag]); };
					row.FindViewById<Button>(Resource.Id.bookingsListCancelButton).Click +=
						(sender, e) => { if(cancel != null) cancel(iBookings[(int)row.Tag]); };
					btnCabmedia.Click += (s,e) => { if(offers != null) offers(iBookings[(int)row.Tag]); };
				}

				// Options show for six active statuses, and the cab media button also depends on
				// the company setting. Visibility is set in both branches because a recycled row
				// keeps whatever it showed before.
				if(CanShowOptions(booking.BookingStatusInfo.Status))
				{
					layoutOptions.Visibility = ViewStates.Visible;
					if (Zaltelio.Model.TaxiCompanyConfig.Current.TaxiSettings.AllowCabmedia)
						btnCabmedia.Visibility = ViewStates.Visible;
					else
						btnCabmedia.Visibility = ViewStates.Gone;
				}
				else
				{
					layoutOptions.Visibility = ViewStates.Gone;
				}
			}
			
			return row;
		}
		
		public override bool IsEnabled (int position)
		{
			// A row is enabled only when its booking can be removed.
			return CanDelete(iBookings[position].BookingStatusInfo.Status);
		}
		
		private bool CanDelete(PB.BookingStatus status)
		{
			switch(status)
			{
			case PB.BookingStatus.COMPLETE:
			case PB.BookingStatus.BOOKED_ON:
			case PB.BookingStatus.CANCELLED:
			case PB.BookingStatus.PENDING:
				return true;
			default:
				return false;
			}
		}
		
		/// <summary>
		/// Builds the list on every call; true only for BOOKED, BOOKED_ON_A_WAITING, JOBASSIGNED,
		/// JOBASSIGNEDA, DUE and ALLOCATING.
		/// </summary>
		private bool CanShowOptions(PB.BookingStatus status)
		{
			var optionsList = new List<PB.BookingStatus>();
			optionsList.Add(PB.BookingStatus.BOOKED);
			optionsList.Add(PB.BookingStatus.BOOKED_ON_A_WAITING);
			optionsList.Add(PB.BookingStatus.JOBASSIGNED);
			optionsList.Add(PB.BookingStatus.JOBASSIGNEDA);
			optionsList.Add(PB.BookingStatus.DUE);
			optionsList.Add(PB.BookingStatus.ALLOCATING);
			return optionsList.Contains(status);
		}
		
		#region private
		
		/// <summary>
		/// Statuses not listed here, such as BOOKED_ON, PENDING or ALLOCATING, return -1 instead of
		/// a drawable id.
		/// </summary>
		private int GetProgressImage(PB.BookingStatus status)
		{
			switch(status)
			{
			case PB.BookingStatus.BOOKED:
			case PB.BookingStatus.BOOKED_ON_A_WAITING:
				return Resource.Drawable.progress_requesting;
			case PB.BookingStatus.DUE:
				return Resource.Drawable.progress_allocating;
			case PB.BookingStatus.JOBASSIGNED:
			case PB.BookingStatus.JOBASSIGNEDA:
				return Resource.Drawable.progress_allocated;
			case PB.BookingStatus.COMPLETE:
				return Resource.Drawable.progress_completed;
			case PB.BookingStatus.CANCELLED:
				return Resource.Drawable.progress_cancelled;
			}
			return -1;
		}
		
		/// <summary>
		/// BOOKED, CANCELLED and COMPLETE share one text, and the clarification from
		/// GetStatusEndText tells them apart. Any status not listed falls to booking_status_9.
		/// </summary>
		private int GetStatusText(PB.BookingStatus status)
		{
			switch(status)
			{
			case PB.BookingStatus.BOOKED:
			case PB.BookingStatus.CANCELLED:
			case PB.BookingStatus.COMPLETE:
				return Resource.String.booking_status_1;
			case PB.BookingStatus.DUE:
				return Resource.String.booking_status_2;
			case PB.BookingStatus.JOBASSIGNED:
				return Resource.String.booking_status_3;
			case PB.BookingStatus.JOBASSIGNEDA:
				return Resource.String.booking_status_4;
			case PB.BookingStatus.BOOKED_ON:
				return Resource.String.booking_status_7;
			case PB.BookingStatus.BOOKED_ON_A_WAITING:
				return Resource.String.booking_status_8;
			default:
				return Resource.String.booking_status_9;
			}
		}
		
		/// <summary>
		/// Only COMPLETE and CANCELLED get a clarification. Every other status gets no_text, which
		/// also overwrites the text a recycled row showed before.
		/// </summary>
		private int GetStatusEndText(PB.BookingStatus status)
		{
			switch(status)
			{
			case PB.BookingStatus.COMPLETE:
				return Resource.String.booking_status_complete;
			case PB.BookingStatus.CANCELLED:
				return Resource.String.booking_status_cancelled;
			default:
				return Resource.String.no_text;
			}
		}
		
		#endregion
	}
}
