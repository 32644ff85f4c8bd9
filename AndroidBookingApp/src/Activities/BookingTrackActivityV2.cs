/*
 * Shows one booking on a map with pickup, destination and taxi markers, plus labels for the
 * vehicle's colour, make, registration and ETA, and keeps them current from push updates. The
 * booking comes from the static Bookings.BookingToDisplayOnMap, which ActiveBookingsActivity sets
 * before starting this screen. OnCreate adds the map fragment and registers the receiver. OnResume
 * fetches the map, adds the markers once, fits the camera and starts taxi tracking on the running
 * PushNotificationService, and OnPause stops tracking. UpdateBooking swaps in new status info,
 * moves the taxi marker when coordinates arrive and rewrites the vehicle labels.
 */
using System;
using System.Drawing;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.V4.App;
using Android.Graphics;

using AndroidBookingApp.Services;
using Zaltelio.Model;
using PB;

namespace AndroidBookingApp.Activities
{
	[Activity (Label = "@string/booking_status_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class BookingTrackActivityV2 : FragmentActivity, IPushNotificationReceiver
	{
		#region interface implementation
		
		/// <summary>
		/// The taxi marker moves only when the update carries taxi coordinates and the markers
		/// exist, which is after the first OnResume.
		/// </summary>
		public void UpdateBooking (PB.BookingStatusUpdate update)
		{
			booking = PB.Booking.CreateBuilder(booking).SetBookingStatusInfo(update.BookingStatusInfo).Build();
			if(update.HasBookingStatusInfo 
			   && update.BookingStatusInfo.HasTaxiInfo 
			   && update.BookingStatusInfo.TaxiInfo.HasCoordinate
			   && taxiMarker != null)
			{
				taxiMarker.Position = update.BookingStatusInfo.TaxiInfo.Coordinate.ToLatLng();
			}
			setVehicleInfo();
		}
		
		#endregion
		
		/// <summary>
		/// The fragment is added in code, so this tag is how SetupMap finds it again.
		/// </summary>
		private const string MAP_FRAGMENT_TAG = "ZALTELIO_MAP";
		
		public const string BROADCAST_INTENT = "BroadcastBookingMapScreenActivity";

		private GoogleMap map;
		private PB.Booking booking;
		private Marker pickupMarker;
		private Marker destinationMarker;
		private Marker taxiMarker;
		private LocationManager locationManager;
		private PushNotificationBroadcast receiver;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.BookingTrackActivity);
			CreateMapFragment();
			// Read once, so a later change to the static value does not affect this screen.
			booking = Zaltelio.Model.Bookings.BookingToDisplayOnMap;
			locationManager = (LocationManager) GetSystemService (Context.LocationService);
			
			RegisterReceiver(receiver = new PushNotificationBroadcast(this), new IntentFilter(BROADCAST_INTENT));
			
			// Fills the labels from the stored status before any push update arrives.
			setVehicleInfo();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			UnregisterReceiver(receiver);
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			// Runs on every resume; markers and the marker-click handler are added only the first
			// time.
			SetupMap();
			if(PushNotificationService.CURRENT != null)
			{
				// Tracking runs only while the screen is in the foreground: it starts on each
				// resume and stops on each pause.
				PushNotificationService.CURRENT.StartTaxiTracking(booking.BookingId);
			}
		}
		
		protected override void OnPause ()
		{
			base.OnPause ();
			if(PushNotificationService.CURRENT != null)
			{
				PushNotificationService.CURRENT.StopTaxiTracking();
			}
		}

		/// <summary>
		/// Committed in OnCreate; SetupMap looks the fragment up later by MAP_FRAGMENT_TAG.
		/// </summary>
		private void CreateMapFragment()
		{
			var fragmentTransaction = this.SupportFragmentManager.BeginTransaction();
			fragmentTransaction.Add(Resource.Id.mapContainer, SupportMapFragment.NewInstance(), MAP_FRAGMENT_TAG);
			fragmentTransaction.Commit();
		}

		private void SetupMap()
		{
			map = ((SupportMapFragment) this.SupportFragmentManager.FindFragmentByTag(MAP_FRAGMENT_TAG)).Map;
			map.UiSettings.ZoomControlsEnabled = false;
			map.UiSettings.MyLocationButtonEnabled = false;
			map.UiSettings.CompassEnabled = false;
			map.MyLocationEnabled = true;
			HandleMarkers();
			SpanToCoordinates();
		}
		
		private void HandleMarkers()
		{
			// The pickupMarker check makes markers and the click handler get created only once
			// across resumes. A booking without a pickup gets no markers at all, including the
			// taxi marker.
			if(booking != null && booking.HasPickup && pickupMarker == null)
			{
				pickupMarker = map.AddMarker(new MarkerOptions().InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_marker_pickup)).SetPosition(booking.Pickup.Coordinate.ToLatLng()));
				// The taxi marker starts at a fixed position, and UpdateBooking moves it once an
				// update brings taxi coordinates.
				taxiMarker = map.AddMarker(new MarkerOptions().InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_marker_taxi)).SetPosition(new LatLng(1000, 1000)));
				
				if(booking.HasDestination)
				{
					destinationMarker = map.AddMarker(new MarkerOptions().InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_marker_destination)).SetPosition(booking.Destination.Coordinate.ToLatLng()));
				}
				
				// One handler serves all markers by comparing the clicked marker's Id with each
				// stored marker.
				map.MarkerClick += (object obj, GoogleMap.MarkerClickEventArgs args) =>
				{
					if(pickupMarker != null && args.P0.Id == pickupMarker.Id)
					{
						new AlertDialog.Builder(this).SetTitle(Resource.String.map_pickup).SetMessage(AddressFormatter.Format(booking.Pickup,"")).Create().Show();
					}
						
					if(destinationMarker != null && args.P0.Id == destinationMarker.Id)
					{
						new AlertDialog.Builder(this).SetTitle(Resource.String.map_destination).SetMessage(AddressFormatter.Format(booking.Destination,"")).Create().Show();
					}
						
					if(taxiMarker != null && args.P0.Id == taxiMarker.Id)
					{
						new AlertDialog.Builder(this).SetTitle(Resource.String.map_taxi_location).SetMessage(getVehicleDescription()).Create().Show();
					}
				};
			}
		}

		/// <summary>
		/// Joins the fields that are present with spaces. For example, Color "Black", Make "Ford",
		/// no Model and Reg "X1" give "Black Ford X1". Trim drops the trailing space left when Reg
		/// is missing.
		/// </summary>
		private String getVehicleDescription()
		{
			String strVehicle = "";
			var vehicle = booking.BookingStatusInfo.TaxiInfo.Vehicle;
			if(vehicle.HasColor)
			{
				strVehicle += vehicle.Color + " " ;
			}
			if(vehicle.HasMake)
			{
				strVehicle += vehicle.Make + " " ;
			}
			if(vehicle.HasModel)
			{
				strVehicle += vehicle.Model + " " ;
			}
			if(vehicle.HasReg)
			{
				strVehicle += vehicle.Reg;
			}
			return strVehicle.Trim();

		}

		/// <summary>
		/// A label is cleared when its field is absent, so values from an earlier update do not
		/// stay on screen.
		/// </summary>
		private void setVehicleInfo()
		{
			var vehicle = booking.BookingStatusInfo.TaxiInfo.Vehicle;
			var color = FindViewById<TextView>(Resource.Id.lblVehicleColor);
			var make = FindViewById<TextView>(Resource.Id.lblVehicleMake);
			var reg = FindViewById<TextView>(Resource.Id.lblVehicleReg);
			var eta = FindViewById<TextView>(Resource.Id.lblVehicleEta);
			
			if(vehicle.HasColor)
			{
				color.Text = vehicle.Color;
			}
			else
			{
				color.Text = "";
			}
			
			if(vehicle.HasMake)
			{
				make.Text = vehicle.Make;
			}
			else
			{
				make.Text = "";
			}
			
			if(vehicle.HasReg)
			{
				reg.Text = vehicle.Reg;
			}
			else
			{
				reg.Text = "";
			}
			
			if(booking.BookingStatusInfo.HasEta)
			{
				eta.Text = GetString(Resource.String.vehicle_info_arriving_in) + " " + booking.BookingStatusInfo.Eta.ToString();
			}
			else
			{
				eta.Text = GetString(Resource.String.vehicle_info_arriving_soon);
			}
			
		}
		
		/// <summary>
		/// Fits the camera around the device's last GPS fix (when GPS is on and a fix exists), the
		/// pickup, the destination and the taxi. LatLngBounds.Builder.Build needs at least one
		/// included point. The view height is reduced by 100 pixels, and the padding is 75 dp.
		/// </summary>
		private void SpanToCoordinates()
		{
			var display = WindowManager.DefaultDisplay;
			var boundsBuilder = new LatLngBounds.Builder();
			
			if(locationManager.IsProviderEnabled (LocationManager.GpsProvider))
			{
				// Picks the best enabled provider that meets fine accuracy.
				var provider = locationManager.GetBestProvider (new Criteria {Accuracy = Accuracy.Fine}, true);
				var location = locationManager.GetLastKnownLocation (provider);
				if(location != null)
				{
					boundsBuilder.Include (new LatLng (location.Latitude, location.Longitude));
				}
			}
			
			if(booking.HasPickup)
			{
				boundsBuilder.Include (booking.Pickup.Coordinate.ToLatLng());
			}
			
			if(booking.HasDestination)
			{
				boundsBuilder.Include (booking.Destination.Coordinate.ToLatLng());
			}
			if(booking.BookingStatusInfo.TaxiInfo.HasCoordinate)
			{
				boundsBuilder.Include (booking.BookingStatusInfo.TaxiInfo.Coordinate.ToLatLng());
			}
			
			map.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(boundsBuilder.Build(), display.Width, display.Height - 100, Utils.DpiToPx(this, 75)));
		}
	}
}
