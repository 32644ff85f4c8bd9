/*
 * Collects a street address or a postcode from the user, starts a search through
 * AddressSearch.Active and opens AddressListActivity. Both activities get a reference coordinate
 * the same way. They read a last-known GPS fix if the gps provider is on, and otherwise use the
 * current company's position or the configured default. The first live fix then replaces that
 * coordinate and the listener is removed. The address screen picks one of three layouts from
 * TaxiCompanyConfig settings; in the alternate layout a street-type radio choice plus street, km
 * and number fields are combined into a pattern that is previewed live and sent as the search
 * text.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Android.Text;
using Zaltelio.Model;
using AndroidBookingApp.Controls;
using AndroidBookingApp.Services;
using Android.Content;
using Com.Google.Android.Gms.Common;
using Android.Support.V4.App;
using Com.Google.Android.Gms.Maps;
using Com.Google.Android.Gms.Maps.Model;
using Intent = Android.Content.Intent;
using String = System.String;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/address_search_address", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class AddressSearchActivity : Activity, ILocationListener
    {
        /// <summary>
        /// Intent extra key; its string value pre-fills the free-text field, but only when the
        /// screen opens with a non-alternate layout.
        /// </summary>
        public const String PATTERN = "Pattern";

        private LocationManager locationManager;
        private string locationProvider;
        /// <summary>
        /// Reference point sent with each search. GetCurrentLocation, DefaultLocation or
        /// OnLocationChanged set it, and it stays null if none of them produces a value.
        /// </summary>
        private PB.Coordinate coord;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The alternate layout has five street-type radio buttons and separate street, km and
            // number fields. Every click or text change rebuilds the preview label, so the label
            // always matches what buildAddressText(true) returns.
            if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
            {
                SetContentView(Resource.Layout.AddressSearchAlternateLayout);
                RadioButton typeKR = (RadioButton)FindViewById(Resource.Id.typeKR);
                RadioButton typeCL = (RadioButton)FindViewById(Resource.Id.typeCL);
                RadioButton typeTV = (RadioButton)FindViewById(Resource.Id.typeTV);
                RadioButton typeDG = (RadioButton)FindViewById(Resource.Id.typeDG);
                RadioButton typeAV = (RadioButton)FindViewById(Resource.Id.typeAV);
                EditText txtStreet = (EditText)FindViewById(Resource.Id.txtStreet);
                EditText txtKm = (EditText)FindViewById(Resource.Id.txtKm);
                EditText txtNumber = (EditText)FindViewById(Resource.Id.txtNumber);
                typeKR.Click += (object sender, EventArgs e) => updateAddressLabel();
                typeCL.Click += (object sender, EventArgs e) => updateAddressLabel();
                typeTV.Click += (object sender, EventArgs e) => updateAddressLabel();
                typeDG.Click += (object sender, EventArgs e) => updateAddressLabel();
                typeAV.Click += (object sender, EventArgs e) => updateAddressLabel();
                txtStreet.TextChanged += (object sender, TextChangedEventArgs e) => updateAddressLabel();
                txtKm.TextChanged += (object sender, TextChangedEventArgs e) => updateAddressLabel();
                txtNumber.TextChanged += (object sender, TextChangedEventArgs e) => updateAddressLabel();
            }
            else
            {
                // The two layouts differ in where the number field sits; the search handler reads
                // txtText and txtNumber from either.
                if (TaxiCompanyConfig.Current.TaxiSettings.AddressNumberAfterStreet) SetContentView(Resource.Layout.AddressSearchAltNumberLayout);
                else SetContentView(Resource.Layout.AddressSearchLayout);
                if (TaxiCompanyConfig.Current.TaxiSettings.HideAddressNumber)
                {
                    EditText txtNumber = (EditText)FindViewById(Resource.Id.txtNumber);
                    // Invisible rather than Gone keeps the field's space in the layout; its text
                    // is still read when searching.
                    txtNumber.Visibility = ViewStates.Invisible;
                }
            }

            // Runs before the user can press search so coord can be filled early; a later GPS fix
            // may still replace it.
            GetCurrentLocation();

            Button searchButton = FindViewById<Button>(Resource.Id.btnSearch);
            searchButton.Click += (sender, e) =>
            {
                if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                {
                    String newStreet = FindViewById<EditText>(Resource.Id.txtStreet).Text.Trim();
                    String newKM = FindViewById<EditText>(Resource.Id.txtKm).Text.Trim();
                    String newNumber = FindViewById<EditText>(Resource.Id.txtNumber).Text.Trim();
                    // All three alternate fields are required; on a missing one only a toast is
                    // shown and the screen stays open.
                    if( newStreet.Length == 0 || newKM.Length == 0 || newNumber.Length == 0 )
                    {
                        Toast.MakeText(this, "Por favor rellena todos los campos", ToastLength.Short).Show();
                        return;
                    }
                    else
                    {
                        // The pattern sent leaves the number out (addNumber false), e.g. "KR 45
                        // 12", while the number goes in its own argument.
                        String addressText = buildAddressText(false);
                        AddressSearch.Active.Pattern = addressText;
                        AddressSearch.Active.BeginRequestForAddressSearch(
                            coord,
                            addressText,
                            false,
                            null,
                            newNumber,
                            false);
                    }
                }
                else
                {
                    String number = FindViewById<EditText>(Resource.Id.txtNumber).Text.Trim();
                    String text = FindViewById<EditText>(Resource.Id.txtText).Text.Trim();
                    AddressSearch.Active.Pattern = text;
                    // An empty number switches the third argument to true and sends an empty
                    // number; otherwise the number is sent with false.
                    if (String.IsNullOrEmpty(number))
                    {
                        AddressSearch.Active.BeginRequestForAddressSearch(
                                                coord,
                                                text,
                                                true,
                                                null,
                                                "",
                                                false);
                    }
                    else
                    {
                        AddressSearch.Active.BeginRequestForAddressSearch(
                            coord,
                            text,
                            false,
                            null,
                            number,
                            false);
                    }
                }
                // Hides the keyboard that was made visible at creation before the results list
                // opens.
                Window.SetSoftInputMode(SoftInput.StateHidden);
                StartActivity(typeof(AddressListActivity));
            };

            // txtText exists only in the non-alternate layouts, so only they take the pattern.
            if (Intent.HasExtra(PATTERN) && !TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
            {
                FindViewById<EditText>(Resource.Id.txtText).Text = Intent.GetStringExtra(PATTERN);
            }
            Window.SetSoftInputMode(SoftInput.StateVisible);
        }
        /// <summary>
        /// Builds the alternate address from the street-type code and the fields. With KR checked,
        /// street "45", km "12" and number "30", addNumber true gives "KR 45#12 - 30" and false
        /// gives "KR 45 12". An empty number drops the " - " suffix. With no radio checked the code
        /// is empty and the text starts with a space.
        /// </summary>
        private String buildAddressText(Boolean addNumber)
        {
            String street = "";
            RadioButton typeKR = (RadioButton)FindViewById(Resource.Id.typeKR);
            RadioButton typeCL = (RadioButton)FindViewById(Resource.Id.typeCL);
            RadioButton typeTV = (RadioButton)FindViewById(Resource.Id.typeTV);
            RadioButton typeDG = (RadioButton)FindViewById(Resource.Id.typeDG);
            RadioButton typeAV = (RadioButton)FindViewById(Resource.Id.typeAV);
            String txtStreet = FindViewById<EditText>(Resource.Id.txtStreet).Text.Trim();
            String txtKm = FindViewById<EditText>(Resource.Id.txtKm).Text.Trim();
            String txtNumber = FindViewById<EditText>(Resource.Id.txtNumber).Text.Trim();
            // The checks run in order, so if more than one button were checked the last one tested
            // (AV) would win.
            if (typeKR.Checked) street = "KR";
            if (typeCL.Checked) street = "CL";
            if (typeTV.Checked) street = "TV";
            if (typeDG.Checked) street = "DG";
            if (typeAV.Checked) street = "AV";
            String newNumber = "";
            if (addNumber && txtNumber.Length > 0)
            {
                newNumber = String.Format(" - {0}", txtNumber);
            }
            String tpl;
            if (addNumber) { tpl = "{0} {1}#{2}{3}"; }
            else { tpl = "{0} {1} {2}{3}"; }
            return String.Format(tpl,street, txtStreet, txtKm, newNumber);
        }

        /// <summary>
        /// Refreshes the preview label from buildAddressText(true); every radio button and text
        /// field of the alternate layout triggers it.
        /// </summary>
        private void updateAddressLabel()
        {
            TextView txtAlternate = FindViewById<TextView>(Resource.Id.txtAddressPattern);
            txtAlternate.Text = buildAddressText(true);
        }

        /// <summary>
        /// Without the gps provider it falls straight back to DefaultLocation. With it, it picks
        /// the best enabled fine-accuracy provider and registers for updates with zero time and
        /// distance thresholds so the first fix comes as soon as possible. It then seeds coord from
        /// the last known location.
        /// </summary>
        private void GetCurrentLocation()
        {
            locationManager = (LocationManager) GetSystemService(LocationService);
            if (locationManager.IsProviderEnabled("gps"))
            {
                Criteria criteria = new Criteria();
                criteria.Accuracy = Accuracy.Fine;
                locationProvider = locationManager.GetBestProvider(criteria, true);

                locationManager.RequestLocationUpdates(locationProvider, 0, 0, this);
        
                // If reading or converting the last known location throws, the fallback position
                // is used instead; the update registration stays active and can still overwrite
                // coord.
                try
                {
                    coord = locationManager.GetLastKnownLocation(locationProvider).ToCoordinate();
                }
                catch
                {
                    DefaultLocation();
                }
            }
            else
            {
                DefaultLocation();
            }
        }

        /// <summary>
        /// Prefers the selected company's coordinates, then the app default, but the default only
        /// when at least one of its two values is non-zero. If neither applies, coord keeps its
        /// previous value.
        /// </summary>
        private void DefaultLocation()
        {
            if (Bookings.CurrentCompany != null)
            {
                coord = PB.Coordinate.CreateBuilder().SetLatitude(Bookings.CurrentCompany.Latitude).SetLongitude(Bookings.CurrentCompany.Longitude).Build();                        
            }
            else if (AppConfig.DefaultLatitude != 0f || AppConfig.DefaultLongitude != 0f)
            {
                coord = PB.Coordinate.CreateBuilder().SetLatitude(AppConfig.DefaultLatitude).SetLongitude(AppConfig.DefaultLongitude).Build();                    
            }
        }

        /// <summary>
        /// Takes the first fix and unregisters, so this path updates coord at most once per screen.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            coord = location.ToCoordinate();
            locationManager.RemoveUpdates(this);
        }

        // A listener still waiting for its first fix is released with the screen.
        protected override void OnDestroy()
        {
            locationManager.RemoveUpdates(this);
            base.OnDestroy();
        }

        /// <summary>
        /// Provider events are not used; the empty bodies only satisfy ILocationListener.
        /// </summary>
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

    /// <summary>
    /// Uses the same location handling as AddressSearchActivity; the search sends the postcode and
    /// number to BeginRequestForPostcodeSearch with no required-field checks.
    /// </summary>
    [Activity(Label = "@string/address_search_postcode", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class PostcodeSearchActivity : Activity, ILocationListener
    {
        private LocationManager locationManager;
        private string locationProvider;
        private PB.Coordinate coord;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.SetSoftInputMode(SoftInput.StateVisible);
            if (TaxiCompanyConfig.Current.TaxiSettings.AddressNumberAfterStreet)
            {
                SetContentView(Resource.Layout.PostcodeSearchAltNumberLayout);
            }
            else
            {
                SetContentView(Resource.Layout.PostcodeSearchLayout);

            }
            if (TaxiCompanyConfig.Current.TaxiSettings.HideAddressNumber)
            {
                EditText txtNumber = (EditText)FindViewById(Resource.Id.txtNumber);
                txtNumber.Visibility = ViewStates.Invisible;
            }
            GetCurrentLocation();

            Button searchButton = FindViewById<Button>(Resource.Id.btnSearch);
            searchButton.Click += (sender, e) =>
            {
                String number = FindViewById<EditText>(Resource.Id.txtNumber).Text.Trim();
                String text = FindViewById<EditText>(Resource.Id.txtPostcode).Text.Trim();

                // Both values are trimmed and may be empty; the search starts regardless and the
                // results list opens.
                AddressSearch.Active.BeginRequestForPostcodeSearch(
                    coord,
                    text,
                    number);
                Window.SetSoftInputMode(SoftInput.StateHidden);
                StartActivity(typeof(AddressListActivity));
            };
        }

        private void GetCurrentLocation()
        {
            locationManager = (LocationManager)GetSystemService(LocationService);
            if (locationManager.IsProviderEnabled("gps"))
            {
                Criteria criteria = new Criteria();
                criteria.Accuracy = Accuracy.Fine;
                locationProvider = locationManager.GetBestProvider(criteria, true);
                locationManager.RequestLocationUpdates(locationProvider, 0, 0, this);
                try
                {
                    coord = locationManager.GetLastKnownLocation(locationProvider).ToCoordinate();
                }
                catch
                {
                    DefaultLocation();
                }
            }
            else
            {
                DefaultLocation();
            }
        }

        /// <summary>
        /// Same fallback order as in AddressSearchActivity: company position, then a non-zero app
        /// default, otherwise coord is left unchanged.
        /// </summary>
        private void DefaultLocation()
        {
            if (Bookings.CurrentCompany != null)
            {
                coord = PB.Coordinate.CreateBuilder().SetLatitude(Bookings.CurrentCompany.Latitude).SetLongitude(Bookings.CurrentCompany.Longitude).Build();
            }
            else if (AppConfig.DefaultLatitude != 0f || AppConfig.DefaultLongitude != 0f)
            {
                coord = PB.Coordinate.CreateBuilder().SetLatitude(AppConfig.DefaultLatitude).SetLongitude(AppConfig.DefaultLongitude).Build();
            }
        }


        /// <summary>
        /// Single-shot: the first fix replaces coord and further updates stop.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            coord = location.ToCoordinate();
            locationManager.RemoveUpdates(this);
        }

        // A listener still waiting for its first fix is released with the screen.
        protected override void OnDestroy()
        {
            locationManager.RemoveUpdates(this);
            base.OnDestroy();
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
