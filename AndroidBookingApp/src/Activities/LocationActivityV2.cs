/*
 * Lets the user pick an address on a map and use it as the booking's pickup or destination.
 * LocationButton is a small view group that stacks an image button over a caption. The activity
 * adds the map fragment in OnCreate and configures the map once, on the first OnResume. It then
 * places the camera at the address extra, the last known GPS fix, or a default position. Camera
 * moves start a one-second timer that triggers a reverse-geocoding request on a background thread.
 * The searchID tick stamp ensures that only the latest request updates the address and the screen.
 */
using System;
using System.Timers;
using System.Threading;
using Zaltelio.Model;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;

using Java.Lang;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Common;

using Android.Support.V4.App;

namespace AndroidBookingApp.Activities
{
    /// <summary>
    /// The button and its caption are built in code, so both constructors that layout inflation can
    /// use call Initialize.
    /// </summary>
    public class LocationButton : ViewGroup
    {
        private ImageButton btn;
        private TextView txt;

        public System.Action Click { set; get; }
        
        public LocationButton (Context context, Android.Util.IAttributeSet attrs)
            : base (context, attrs)
        {
            Initialize();
        }

        public LocationButton (Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : base (context, attrs, defStyle)
        {
            Initialize();
        }
    
        private void Initialize()
        {
            btn = new ImageButton(Context);
            btn.SetBackgroundColor(Color.Transparent);
            // The activity assigns the Click action, and it stays null on buttons the activity
            // never configures, hence the null check.
            btn.Click += (object obj, EventArgs args) => { if (Click != null) Click(); };
            AddView(btn);
            
            txt = new TextView(Context);
            txt.Gravity = GravityFlags.CenterHorizontal | GravityFlags.Top;

            // We need a padding at the start because the gradient for this view is 
            // way too big
            txt.SetPadding(0, Utils.DpiToPx(txt, 5), 0, 0);

            txt.SetTextSize(ComplexUnitType.Dip, 12);
            txt.SetTextColor(Color.White);
            txt.SetTypeface(null, TypefaceStyle.Bold);
            AddView(txt);
        }

        /// <summary>
        /// Children are positioned only when the bounds change. The button takes the top three
        /// quarters and the caption starts at two thirds of the height, so the two overlap. For
        /// example, a height of 120 places the button at 0–90 and the caption at 80–120. The view
        /// also writes its own size back into its LayoutParameters.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            if (changed)
            {
                int width = r - l;
                int height = b - t;

                ViewGroup.LayoutParams lparams = LayoutParameters;
                lparams.Width = width;
                lparams.Height = height;
                LayoutParameters = lparams;

                btn.Layout(0, 0, width, height - height / 4);
                txt.Layout(0, height - height / 3, width, height);
            }
        }

        public void SetContentResources(int imgID, int strID)
        {
            // FitXy stretches the gradient drawable to fill the whole button area.
            btn.SetScaleType(ImageView.ScaleType.FitXy);
            btn.SetImageResource(imgID);
            txt.SetText(strID);
        }
    }
    
    // ---------------------------------------------------------------------------------

	[Activity (Label = "@string/location_select_address", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class LocationActivityV2 : FragmentActivity, ILocationListener
    {
        /// <summary>
        /// SetupMap uses this tag to find the fragment that CreateMapFragment added.
        /// </summary>
        private const string MAP_FRAGMENT_TAG = "ZALTELIO_MAP";

        private const string BUNDLE_ADDRESS = "address";

        private GoogleMap map;
        private TextView txtLocation;        // indicates the final location
        private LocationManager locationManager;
        private string locationProvider;
        /// <summary>
        /// This reflects whether the GPS provider was enabled at setup or at the last center tap.
        /// It gates the my-location layer and the center button.
        /// </summary>
        private bool gpsEnabled;
        private bool isMapSetup;
        /// <summary>
        /// A programmatic camera move sets this flag. The next camera change only clears it, so
        /// that move doesn't trigger a timed search.
        /// </summary>
        private bool skipSearch;
        
		private PB.Coordinate coord;
        private PB.Address address;     // found location
        
        /// <summary>
        /// The timer is static, so it is shared by every instance. Each new timer disposes the
        /// previous one, so only the latest camera stop leads to a search.
        /// </summary>
        private static System.Timers.Timer mapSearchTimer;
        /// <summary>
        /// This holds the DateTime ticks at which the latest Search started. Search threads compare
        /// it to their own id to drop stale results, and camera changes use it for a half-second
        /// throttle.
        /// </summary>
        private long searchID;
        
        /// <summary>
        /// This is true only when HandleButtons configured the refine button, so toggleMapButtons
        /// leaves that button alone otherwise.
        /// </summary>
        private bool refineAllowed;

        // Android Activity Events:
        // ---------------------------------------------------------------------
        
        // Create the activity and fetch all member data. SetContentView() may
        // have nothing to do with the actual activity.
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.location_v2);
            
            // The fragment is only added here; SetupMap looks it up by tag in OnResume to get the
            // map.
            CreateMapFragment();
            HandleButtons();
        }
        
        // Android emits this event after the activity becomes visible.
        protected override void OnResume()
        {
            base.OnResume();

            SetupMap();
        }
        
        // The refine screen hands its address back to this single-instance screen as a new intent.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // A new address is applied only after the map is set up, because StartupLocation needs
            // the map and txtLocation, which SetupMap and MiscInit create.
            if (isMapSetup && intent.HasExtra(BUNDLE_ADDRESS)) { Intent = intent; StartupLocation(); }
        }

        // A location listener still waiting for its first fix is released with the screen.
        protected override void OnDestroy()
        {
            // locationManager is still null if SetupMap never ran, for example when the activity
            // is destroyed before its first resume.
            if (locationManager != null)
                locationManager.RemoveUpdates(this);
            base.OnDestroy();
        }

        // Componeny Setup:
        // ---------------------------------------------------------------------
        
        private void CreateMapFragment()
        {
            Android.Support.V4.App.FragmentTransaction tr = SupportFragmentManager.BeginTransaction();
            tr.Add(Resource.Id.location_v2_map, SupportMapFragment.NewInstance(), MAP_FRAGMENT_TAG);
            tr.Commit();
        }
        
        private void SetupMap()
        {
            // The isMapSetup flag makes this run once, so later resumes keep the camera and don't
            // add another CameraChange handler. It turns true only after StartupLocation has run.
            if (!isMapSetup)
            {
                map = ((SupportMapFragment)SupportFragmentManager.FindFragmentByTag (MAP_FRAGMENT_TAG)).Map;
                map.UiSettings.ZoomControlsEnabled = false;
                map.UiSettings.MyLocationButtonEnabled = false;
                map.UiSettings.CompassEnabled = false;
                map.CameraChange += (object obj, GoogleMap.CameraChangeEventArgs args) => 
                {
                    if (skipSearch)
                    {
                        skipSearch = false;
                        return;
                    }

                    // DateTime ticks are 100 ns units, so 5,000,000 ticks is half a second. A
                    // camera change 0.3 s after a search began gives 3,000,000, and no timer
                    // starts.
                    long curTime = System.DateTime.Now.Ticks;
                    double elapsedTime = curTime - searchID;

                    if (elapsedTime > 5000000)
                        startSearchTimer();
                };
                
                // MiscInit must come first, since StartupLocation writes txtLocation and
                // GetCurrentLocation uses locationManager.
                MiscInit();
                StartupLocation();
                isMapSetup = true;
            }
        }
           
        // Create proper buttons, depending on configuration and set a click
        // handler for each of them.
        private void HandleButtons()
        {
            // The refine button is set up only when both the number and the redefine button are
            // shown. Otherwise it keeps its layout state, and refineAllowed stays false.
            if (!TaxiCompanyConfig.Current.TaxiSettings.HideMapAddressNumber && 
                !TaxiCompanyConfig.Current.TaxiSettings.HideMapRedefineButton)
            {
                refineAllowed = true;
                LocationButton refineButton = FindViewById<LocationButton>(Resource.Id.location_v2_refine);
                refineButton.SetContentResources(Resource.Drawable.btn_gradient_green, Resource.String.location_refine_title);
                refineButton.Click = () => { RefineLocation(false); };
            }
            
            LocationButton selectButton = FindViewById<LocationButton>(Resource.Id.location_v2_select);
            selectButton.SetContentResources(Resource.Drawable.btn_gradient_blue, Resource.String.location_select_title);
            selectButton.Click = () => { SelectLocation(); };
            
            FindViewById<ImageButton>(Resource.Id.location_v2_center).Click += (object sender, EventArgs e) => {
				CenterOnMe();
            };

        }
    
        private void MiscInit()
        {
            txtLocation = FindViewById<TextView>(Resource.Id.location_v2_address);
            
            locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // The map's my-location layer follows the GPS provider's enabled state at setup.
            gpsEnabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.GpsProvider);
            map.MyLocationEnabled = gpsEnabled;
        }
        
        // Event Setup:
        // ---------------------------------------------------------------------
        
        // This function performs the second inial step after all Android and view 
        // events have been emitted. Values may come from position intent, last 
        // known values, or default values. 
        private void StartupLocation()
        {
            skipSearch = true;

            // With an address extra, the text and coordinate come from that address and no search
            // runs for it.
            if (Intent.HasExtra(BUNDLE_ADDRESS))
            {
                address = PB.Address.ParseFrom(Intent.GetByteArrayExtra(BUNDLE_ADDRESS));
                txtLocation.Text = address.DisplayText;
        
                SetLocation(address.Coordinate.Latitude, address.Coordinate.Longitude);
                return;
            }

            // Without an extra, the camera goes to the last GPS fix without a search, or to a
            // default position with one.
            GetCurrentLocation(false);
        }
    
        // Button Events
        // ---------------------------------------------------------------------

        // Start the address detail activity.
        private void RefineLocation(bool forceAddressEntry)
        {
            // address is null while a search is pending or after one failed, so the user sees the
            // searching toast instead.
            if (address == null)
            {
                Toast.MakeText(this, Resource.String.location_searching_text, ToastLength.Short).Show();
                return;
            }
            
            Intent intent = new Intent(this, typeof(LocationEditActivity));
            intent.PutExtra ("ForceAddressEntry", forceAddressEntry);
            intent.PutExtra (BUNDLE_ADDRESS, address.ToByteArray());

            StartActivity(intent);
        }
        
        // Transfers the location to the booking pickup/destination.
        private void SelectLocation()
        {
            // When the config demands a house number, selecting always goes through the refine
            // screen with address entry forced, and nothing is stored here.
            if (TaxiCompanyConfig.Current.TaxiSettings.ForceMapAddressNumber)
            {
                RefineLocation(forceAddressEntry: true);
                return;
            }
            if (address == null)
            {
                Toast.MakeText(this, Resource.String.location_searching_text, ToastLength.Short).Show();
                return;
            }
            // The active search name is compared case-insensitively: "pickup" sets the pickup, and
            // any other name sets the destination.
            if (AddressSearch.Active.Name.ToLower () == "pickup")
            {
                Bookings.CurrentBooking.Pickup = address;
            } else
            {
                Bookings.CurrentBooking.Destination = address;
            }
            
            // The chosen address is also added to the favourites before returning to
            // BookingActivity.
            FavouriteAddresses.Add (address);
            StartActivity(typeof(BookingActivity));
        }
        
        // Center the map on my current location.
        private void CenterOnMe()
        {
            // The provider state is read again on each tap, so GPS enabled after setup takes
            // effect here; when it is off, the tap changes nothing else.
            map.MyLocationEnabled = gpsEnabled = locationManager.IsProviderEnabled (Android.Locations.LocationManager.GpsProvider);

            if (gpsEnabled)
                GetCurrentLocation(true);
        }

        // Sets the position of the map view and starts a search at that position.
        private void SetLocation(float lat, float lon, bool search=false)
        {
            // The camera zooms to four levels below the map's maximum; for example, a maximum of
            // 21 gives zoom 17.
            map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(lat, lon), map.MaxZoomLevel-4));
            
            if (search)
                Search(System.DateTime.Now.Ticks);
        }
        
        // Toggles the map buttons. This is our outstanding method to tell the user the
        // map computations are finished.
        private void toggleMapButtons(bool showButtons)
        {
            if (showButtons)
            {
                if (refineAllowed) FindViewById<LocationButton>(Resource.Id.location_v2_refine).Visibility = ViewStates.Visible;
                FindViewById<LocationButton>(Resource.Id.location_v2_select).Visibility = ViewStates.Visible;
            } else
            {
                if (refineAllowed) FindViewById<LocationButton>(Resource.Id.location_v2_refine).Visibility = ViewStates.Invisible;
                FindViewById<LocationButton>(Resource.Id.location_v2_select).Visibility = ViewStates.Invisible;
            }
        }
        
        // Starts a timer, which is used to delay the address search until scrolling has stopped
        // for a second.
        private void startSearchTimer()
        {
            // The text shows "searching" and the buttons are hidden until a Search result or error
            // shows them again.
            txtLocation.SetText(Resource.String.location_searching_text);
            
            RunOnUiThread (() => toggleMapButtons(false));

            // Each qualifying camera change replaces the pending timer, so continued scrolling
            // keeps pushing the search back.
            if (mapSearchTimer != null)
                mapSearchTimer.Dispose();
                    
            mapSearchTimer = new System.Timers.Timer(1000);
            mapSearchTimer.Elapsed+=new ElapsedEventHandler(OnTimeEvent);
            mapSearchTimer.Enabled = true;
            // With AutoReset false, the timer fires once per camera stop.
            mapSearchTimer.AutoReset = false;
            mapSearchTimer.Start();
        }
        
        private void OnTimeEvent(object source, ElapsedEventArgs e)
        {
            // Timer events arrive on a pool thread, while Search reads the map's camera and must
            // run on the UI thread.
            RunOnUiThread (() => Search(System.DateTime.Now.Ticks) );
        }
        
        // Get the current device location.
        private void GetCurrentLocation(bool search)
        {
            if (locationManager.IsProviderEnabled(Android.Locations.LocationManager.GpsProvider))
            {
                // The best enabled provider for fine accuracy is chosen and asked for updates with
                // no minimum time or distance. OnLocationChanged stops the updates after the first
                // fix.
                Criteria criteria = new Criteria { Accuracy = Accuracy.Fine };
                locationProvider = locationManager.GetBestProvider(criteria, true);

                locationManager.RequestLocationUpdates(locationProvider, 0, 0, this);

                try
                {
                    // The last known fix moves the camera at once. Any exception while converting
                    // it or moving the camera falls back to DefaultLocation.
                    coord = Utils.ToCoordinate(locationManager.GetLastKnownLocation(locationProvider));
                    SetLocation(coord.Latitude, coord.Longitude, search);
                } catch
                {
                    DefaultLocation();
                }
            } else
            {
                DefaultLocation();
            }
        }
        
        // Sets a default location according to config values: 1. company > 2. global default
        private void DefaultLocation()
        {
            // The current company's position comes first. The app default is used only when both
            // its coordinates are nonzero; otherwise the camera stays put and no search starts.
            if (Bookings.CurrentCompany != null)
            {
                SetLocation(Bookings.CurrentCompany.Latitude, Bookings.CurrentCompany.Longitude, true);
            } else if (AppConfig.DefaultLatitude != 0 && AppConfig.DefaultLongitude != 0)
            {
                SetLocation(AppConfig.DefaultLatitude, AppConfig.DefaultLongitude, true);
            }
        }
        
        private void Search(long id)
        {
            // The id is stored and the camera target is read on the UI thread, before the
            // background thread starts.
            searchID = id;
            var pos = map.CameraPosition.Target;
        
            new Java.Lang.Thread (new System.Action(delegate {
                try
                {
    
                    var request = PB.RequestNearestAddressForCoordinate
                        .CreateBuilder()
                        .SetCoordinate (PB.Coordinate.CreateBuilder ()
                        .SetLongitude ((float) pos.Longitude)
                        .SetLatitude ((float) pos.Latitude).Build ())
                        .Build ();
                    
                    byte[] msg = Messaging.CreateMessage (request, delegate(PB.MessageToServer.Builder m) {
                        m.SetRequestNearestAddressForCoordinate (request);
                    });
                    
                    // This blocking request runs on the background thread, so the UI stays
                    // responsive while it waits.
                    byte[] response = SendMessageActivity.MakeStaticRequest (msg);
            
                    // If another Search started meanwhile, searchID no longer matches, and this
                    // response is dropped without touching address or the screen.
                    if (searchID == id)
                    {
                        if (response != null && response.Length > 0)
                        {
                            var addressList = PB.ResponseAddressList.ParseFrom (response);
                            // An empty address list changes nothing, so the screen keeps its
                            // current text and button state.
                            if (addressList.AddressesCount > 0)
                            {
								// If the house number shouldn't be shown remove everything before the first space
								if (TaxiCompanyConfig.Current.TaxiSettings.HideMapAddressNumber)
								{
		                            // Hiding the house number clears House and rebuilds the first
		                            // line from the first line with its first number replaced and
		                            // trimmed. The "{0} {1}" format with an empty first argument
		                            // leaves a leading space.
		                            address = PB.Address
		                                .CreateBuilder(addressList.AddressesList[0])
		                                .SetLines (0, string.Format("{0} {1}", "", Utils.ReplaceFirstNumber(addressList.AddressesList [0].LinesList [0], "").Trim ()))
		                                .SetHouse("")
		                                .Build();
		                        } else
		                        {
									address = addressList.AddressesList [0];
		                        }

							
                                // These UI updates are posted to the main thread because this code
                                // runs on the background thread.
                                txtLocation.Post(() => txtLocation.Text = Utils.GetFullAddress (address));
                                RunOnUiThread (new System.Action(delegate {
                                    toggleMapButtons(true);
                                }));
                            }
                        } 
                        else
                        {
                            // A null or empty response is thrown into the catch below, so it is
                            // reported like any other failure.
                            throw new InvalidOperationException();
                        }
                    }
                } catch
                {
                    // A superseded search's failure leaves the newer search's result alone.
                    if (searchID != id)
                        return;
                    // The address is cleared so Select and Refine show the searching toast. The
                    // buttons return so the user can act.
                    address = null;
                    txtLocation.Post(() => txtLocation.SetText(Resource.String.location_search_error));
                    RunOnUiThread (new System.Action(delegate {
                        toggleMapButtons(true);
                    }));
                }
            })).Start();
        }
        
        // Location Listener:
        // ---------------------------------------------------------------------
        
        // Fires when the location changes. Stores the location and stops
        // further location updates.
        public void OnLocationChanged(Location location)
        {
            // The fix is only stored in coord and doesn't move the camera. Removing the updates
            // limits the listener to one fix.
            coord = Utils.ToCoordinate(location);
            locationManager.RemoveUpdates(this);
        }
        
        public void OnProviderDisabled(string provider)
        {
        }
        
        public void OnProviderEnabled(string provider)
        {
        }
        
        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }
    }
}
