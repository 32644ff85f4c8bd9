/*
 * Lets the user refine an address handed in as serialized protobuf bytes under the "address"
 * extra, by typing into one edit box. What the typed text means depends on the company settings
 * and on the "ForceAddressEntry" extra: a house number or name, a replacement street, or a whole
 * address line. ChooseLocation rebuilds the address from that text. With forced entry, the rebuilt
 * address becomes the current booking's pickup or destination and the app opens BookingActivity.
 * Otherwise the rebuilt address is forwarded, serialized the same way, to LocationActivityV2.
 * Because the screen is single-task, OnNewIntent swaps in the new intent and runs OnCreate again.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidBookingApp.Services;
using Zaltelio.Model;
using Google.ProtocolBuffers;

namespace AndroidBookingApp.Activities
{
    /// <summary>
    /// Single-task launch mode sends a repeat request to the existing instance through OnNewIntent
    /// instead of creating a new screen.
    /// </summary>
    [Activity(Label = "@string/location_edit_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class LocationEditActivity : Activity
    {
        /// <summary>
        /// The same key is used to read the incoming address and to send the rebuilt one onward,
        /// both as protobuf bytes.
        /// </summary>
        private const string BUNDLE_ADDRESS = "address";
        /// <summary>
        /// Stays null until an intent carries the address extra; ChooseLocation does nothing while
        /// it is null, and replaces it with the rebuilt address before sending.
        /// </summary>
        private PB.Address address;

        /// <summary>
        /// The one input box; depending on settings its text is taken as a house number, a house
        /// name or street text.
        /// </summary>
        EditText txtHouseNo;
        
        // Created when Activity is loaded for the first time.
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LocationEdit);

            //determine whether address is refined from primary search or map refine
            if (TaxiCompanyConfig.Current.TaxiSettings.MapRefineFullAddress)
            {
                // When the extra is missing this reads as false; here it only chooses which hint
                // the box shows.
                var forceAddressEntry = Intent.GetBooleanExtra("ForceAddressEntry", false);

                if (forceAddressEntry)
                {
                    this.FindViewById<TextView>(Resource.Id.location_edit_text_house_number).SetHint(Resource.String.location_edit_hint_house_number_map_optional);
                }
                else
                {
                    this.FindViewById<TextView>(Resource.Id.location_edit_text_house_number).SetHint(Resource.String.location_edit_hint_house_number_map_required);
                }
            }

            this.FindViewById<Button>(Resource.Id.location_edit_btn_button_select).Click += (s, e) => ChooseLocation();

            txtHouseNo = this.FindViewById<EditText>(Resource.Id.location_edit_text_house_number);

            //if we've selected an existing postcode then add it in here
            if (Intent.HasExtra(BUNDLE_ADDRESS))
            {
                // Expects bytes produced by ToByteArray, as sent when this screen forwards an
                // address.
                address = PB.Address.ParseFrom(Intent.GetByteArrayExtra(BUNDLE_ADDRESS));
                this.FindViewById<TextView>(Resource.Id.location_edit_text_postcode).Text = Utils.GetFullAddress(address);
                if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                {
                    // With alternate search the box is prefilled with the whole address, and
                    // ChooseLocation later takes the edited text as the street.
                    this.FindViewById<TextView>(Resource.Id.location_edit_text_house_number).Text = Utils.GetFullAddress(address);
                }
            }

            //set cursor to end
            txtHouseNo.SetSelection(txtHouseNo.Text.Length);

            //adjust keyboard so the button is visible
            Window.SetSoftInputMode(Android.Views.SoftInput.AdjustPan);
        }

        // Opened again for another address, this single-task screen starts over with it.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replacing Intent makes the rerun of OnCreate and later ChooseLocation read the new
            // extras; clearing address stops an intent without the extra from reusing the previous
            // one.
            Intent = intent;
            address = null;
            OnCreate(null);
        }

        /// <summary>
        /// Builds the refined address from the typed text and sends it onward. Nothing happens
        /// while the box is empty or no address was handed in, so the button has no effect until
        /// text is entered for an address.
        /// </summary>
        private void ChooseLocation()
        {
            if (!string.IsNullOrEmpty(txtHouseNo.Text) && address != null)
            {
                string street;
                string inputHouseNoEntry;
                string displaytext = "";

                // Read again here because OnNewIntent may have replaced the intent since OnCreate.
                var forceAddressEntry = Intent.GetBooleanExtra("ForceAddressEntry", false);

                // Alternate search and map refine take priority, in that order; the last branch
                // handles plain house-number entry.
                if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                {
                    inputHouseNoEntry = "";
                    street = txtHouseNo.Text;
                    // The empty house part leaves a leading space, e.g. " Main Road", which Trim
                    // removes when the address is built.
                    displaytext = string.Format("{0} {1}", inputHouseNoEntry, street);
                }

                else if (TaxiCompanyConfig.Current.TaxiSettings.MapRefineFullAddress)
                {
                    //came from map refine
                    if (forceAddressEntry)
                    {
                        // Forced entry from the map: the typed text is the house part and the
                        // address keeps its own street.
                        inputHouseNoEntry = txtHouseNo.Text;
                        street = address.Street;
                    }
                    //came from primary search
                    else
                    {
                        inputHouseNoEntry = "";
                        // Entry from primary search: the typed text replaces the street and no
                        // house part is used.
                        street = txtHouseNo.Text;
                    }
                    displaytext = string.Format("{0} {1}", inputHouseNoEntry, street);
                }

                else
                {
                    inputHouseNoEntry = txtHouseNo.Text;
                    street = address.Street;

                    // Builds a comma-separated line that skips empty parts: numeric entry "12"
                    // with street "Main Road" and town "Town" gives "Main Road, 12, Town", while
                    // "Rose Cottage" gives "Rose Cottage, Main Road, Town".
                    if (TaxiCompanyConfig.Current.TaxiSettings.AddressNumberAfterStreet)
                    {
                        int result;
                        // Only whole integers count, so "12A" is placed before the street, as a
                        // name would be.
                        bool isNumber = Int32.TryParse(inputHouseNoEntry, out result);

                        if (isNumber)
                        {
                            if (street.Length > 0)
                                displaytext += street;

                            if (inputHouseNoEntry.Length > 0) {
                                if (displaytext.Length > 0)
                                    displaytext += ", ";

                                displaytext += inputHouseNoEntry;
                            }
                        }
                        else
                        {
                            if (inputHouseNoEntry.Length > 0) {
                                if (displaytext.Length > 0)
                                    displaytext += ", ";

                                displaytext += inputHouseNoEntry;
                            }

                            if (street.Length > 0)
                            {
                                if (displaytext.Length > 0)
                                    displaytext += ", ";

                                displaytext += street;
                            }
                        }

                        if (address.Town.Length > 0)
                        {
                            if (displaytext.Length > 0)
                                displaytext += ", ";

                            displaytext += address.Town;
                        }
                        if (address.Postcode.Length > 0)
                        {
                            if (displaytext.Length > 0)
                                displaytext += ", ";

                            displaytext += address.Postcode;
                        }
                    }
                    else
                    {
                        // Without that setting the entry simply goes before the address's street
                        // text.
                        displaytext = string.Format("{0} {1}", inputHouseNoEntry, address.StreetText);
                    }
                }

                // add data into the pickup object
                string housenumber = "";
                string name = "";

                int number;
                // The same integer test decides whether the entry is stored as House or as Name,
                // with the other field cleared; in the two branches that use an empty entry, both
                // end up empty.
                bool isNumeric = Int32.TryParse(inputHouseNoEntry, out number);
                if (isNumeric)
                {
                    housenumber = inputHouseNoEntry;
                    name = "";
                }
                else
                {
                    housenumber = "";
                    name = inputHouseNoEntry;
                }
                address = PB.Address.CreateBuilder(address)
                    .SetLines(0, Utils.ReplaceFirstNumber(address.LinesList[0], inputHouseNoEntry))
                    .SetHouse(housenumber)
                    .SetName(name)
                    .SetStreet(street)
                    .SetDisplayText(displaytext.Trim())
                    .Build();
                
                // With forced entry the address goes straight into the booking and favourites
                // instead of through LocationActivityV2.
                if (forceAddressEntry)
                {
                    // The comparison ignores case; any active search whose name is not "pickup"
                    // fills the destination.
                    if (AddressSearch.Active.Name.ToLower() == "pickup")
                    {
                        Bookings.CurrentBooking.Pickup = address;
                    }
                    else
                    {
                        Bookings.CurrentBooking.Destination = address;
                    }

                    FavouriteAddresses.Add(address);
                    StartActivity(typeof(BookingActivity));
                }
                else
                {
                    var next = new Intent(this, typeof(LocationActivityV2));
                    // Carries the rebuilt address under the same key this screen reads, so the
                    // next screen receives the refined version.
                    next.PutExtra(BUNDLE_ADDRESS, address.ToByteArray());
                    this.StartActivity(next);
                }
            }
        }
    }
}
