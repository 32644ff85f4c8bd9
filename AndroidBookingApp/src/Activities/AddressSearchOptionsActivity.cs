/*
 * Shows the start screen of an address search for pickup or destination: a list of saved
 * favourites plus buttons that open postcode search, address search, current location or an
 * as-directed choice. OnCreate calls one Init method per section. These read the company's taxi
 * settings to hide buttons and to pick which rounded background sits at the top or bottom of the
 * button group. Choosing a favourite or as-directed writes into the current booking and opens the
 * booking screen, and a long press deletes a favourite after confirmation.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Zaltelio.Model;
using PB;
using Android.Views;
using Android.Content.PM;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/address_search_address", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class AddressSearchOptionsActivity : Activity
    {
        private AddressListAdapter iFavouritesAdapter;
        /// <summary>
        /// Positions reported by the list view index this list, which is also the list the adapter
        /// was built from.
        /// </summary>
        private IList<Address> iFavouriteAddresses;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.AddressSearchOptions);

            InitFavourites();
            InitAddressAndPostcode();
            InitLocation();
            InitAsDirected();
        }

        /// <summary>
        /// The base call finishes the activity first; the company is then cleared only when the
        /// booking still has no pickup.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // if back pressed when picking pickup and have yet to pick dest, reset to origin
            if (Bookings.CurrentBooking.Pickup == null)
            {
                Bookings.CurrentCompany = null;
            }
        }

        /// <summary>
        /// Leaves the destination empty and opens booking; the button is offered only for
        /// destination searches whose company does not require one.
        /// </summary>
        private void AsDirected()
        {
            Bookings.CurrentBooking.Destination = null;
            StartActivity(typeof(BookingActivity));
        }

        /// <summary>
        /// An empty favourites list hides the whole section and sets up no adapter or handlers, so
        /// the later removal path is never reachable in that case.
        /// </summary>
        private void InitFavourites()
        {
            iFavouriteAddresses = FavouriteAddresses.GetAll();
            
            if (iFavouriteAddresses.Count == 0)
            {
                FindViewById(Resource.Id.favourites_section).Visibility = ViewStates.Gone;
                return;
            }
            else
            {
                FindViewById(Resource.Id.favourites_section).Visibility = ViewStates.Visible;
            }

            iFavouritesAdapter = new AddressListAdapter(this, iFavouriteAddresses, Resource.Layout.AddressListItemCard);

            var listView = FindViewById<ListView>(Resource.Id.favourites_list);
            listView.Adapter = iFavouritesAdapter;

            listView.ItemClick += (obj, args) => SelectFavourite(args.Position);
            listView.ItemLongClick += (obj, args) => RemoveFavourite(args.Position);
        }

        private void InitAddressAndPostcode()
        {
            var btnPostcode = FindViewById<Button>(Resource.Id.btn_postcode);
            var btnAddress = FindViewById<Button>(Resource.Id.btn_address);
            
            // With postcode search off, the address button becomes the top of the group and takes
            // the rounded-top background.
            if (TaxiCompanyConfig.Current.TaxiSettings.DisablePostcodeSearch)
            {
                btnPostcode.Visibility = ViewStates.Gone;

                btnAddress.SetBackgroundDrawable(Graphics.ROUNDED_TOP_S);
            }
            else
            {
                btnPostcode.Visibility = ViewStates.Visible;
                btnPostcode.SetBackgroundDrawable(Graphics.ROUNDED_TOP_S);
                btnPostcode.Click += delegate { StartActivity(typeof(PostcodeSearchActivity)); };
            }
            
            if (TaxiCompanyConfig.Current.TaxiSettings.DisableAddressSearch)
            {
                btnAddress.Visibility = ViewStates.Gone;
            }
            else
            {
                btnAddress.Visibility = ViewStates.Visible;
                btnAddress.Click += delegate { StartActivity(typeof(AddressSearchActivity)); };
            }
        }

        private void InitLocation()
        {
            var btnLocation = FindViewById<Button>(Resource.Id.btn_current_location);
            
            // The location button is rounded at both ends only when it is the sole button in the
            // group, that is when both searches are disabled; otherwise it closes the group at the
            // bottom.
            if (TaxiCompanyConfig.Current.TaxiSettings.DisableAddressSearch && TaxiCompanyConfig.Current.TaxiSettings.DisablePostcodeSearch)
            {
                btnLocation.SetBackgroundDrawable(Graphics.ROUNDED_BOTH);
            }
            else
            {
                btnLocation.SetBackgroundDrawable(Graphics.ROUNDED_BOTTOM_S);
            }

            btnLocation.Click += delegate
                {
                    // Nothing happens on a tap when the Play services check returns false.
                    if (ActivityUtils.IsGooglePlayServicesEnabled(this))
                    {
                        StartActivity(typeof(LocationActivityV2));
                    }
                };
        }

        private void InitAsDirected()
        {
            var btnAsDirected = FindViewById<Button>(Resource.Id.btn_as_directed);
            
            // Hidden for pickups, and for destinations when a current config requires one.
            if (AddressSearch.Active.IsPickup || (AddressSearch.Active.IsDestination && TaxiCompanyConfig.Current != null && TaxiCompanyConfig.Current.DestinationRequired))
            {
                btnAsDirected.Visibility = ViewStates.Gone;
            }
            else
            {
                btnAsDirected.Click += delegate { AsDirected(); };
            }
        }

        private void RemoveFavourite(int position)
        {
            // Checks the long-press position before asking. Deletion happens only on Yes: the
            // address is removed from saved storage, this list and the adapter, and the section is
            // hidden once none are left.
            if (position >= 0 && position < iFavouriteAddresses.Count)
            {
                var addressToDelete = iFavouriteAddresses[position];

                var builder = new AlertDialog.Builder(this);
                var address = AddressFormatter.Format(addressToDelete, "");
                builder.SetTitle(Resource.String.favourites_confirm_delete_title);
                builder.SetMessage(address);
                builder.SetPositiveButton(Resource.String.dialog_yes, delegate {
                    FavouriteAddresses.Remove(addressToDelete);
                    iFavouriteAddresses.Remove(addressToDelete);
                    iFavouritesAdapter.Remove(addressToDelete);
                    iFavouritesAdapter.NotifyDataSetChanged();
                    if (iFavouriteAddresses.Count == 0)
                    {
                        FindViewById(Resource.Id.favourites_section).Visibility = ViewStates.Gone;
                    }
                });
                builder.SetNegativeButton(Resource.String.dialog_no, delegate { });
                builder.Create().Show();
            }
        }

        private void SelectFavourite(int position)
        {
            // Hands the favourite to the active search as the chosen address, the same way a
            // search result is chosen.
            var address = iFavouriteAddresses[position];
            AddressSearch.Active.AddressSelected(address, Bookings.CurrentBooking);
            StartActivity(typeof(BookingActivity));
        }
    }
}
