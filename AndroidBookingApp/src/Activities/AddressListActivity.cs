/*
 * Runs an address lookup through a separate messaging activity and lists the returned addresses
 * for the active pickup or destination search. Each lookup is a round trip: Search starts that
 * activity for a result, and OnActivityResult parses the reply, fills the list and adds a button
 * for more options. Tapping a row that stands for several street numbers either asks for a house
 * number or name, or runs a sublist search keyed on that row's id. Any other row is handed to the
 * active search and the booking screen opens. The nationwide and isSublist flags steer both the
 * retry path on empty results and the back key.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Zaltelio.Model;
using PB;
using Android.Content.PM;
using System.Linq;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using AndroidBookingApp;
using Android.Runtime;
using Android.Graphics;

namespace AndroidBookingApp.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class AddressListActivity : ListActivity
    {
        /// <summary>
        /// Empty until the first reply arrives; the click handler and the extra button both index
        /// into whatever the latest successful search returned.
        /// </summary>
        private Address[] iAddressList = new Address[0];
        /// <summary>
        /// A search starts nationwide only when the company config gives no search radius;
        /// otherwise it stays local until the user accepts a nationwide retry.
        /// </summary>
        private bool nationwide = String.IsNullOrEmpty(TaxiCompanyConfig.Current.TaxiSettings.AddressSearchRadius);
        /// <summary>
        /// True while the shown list is the street-number breakdown of one tapped row; it changes
        /// the empty-result handling, the extra button's label and what back does.
        /// </summary>
        private bool isSublist;
        /// <summary>
        /// Kept across dialogs so that SublistNoResults can build on the row tapped before the
        /// sublist search.
        /// </summary>
        private Address selectedAddress;

        /// <summary>
        /// The title follows whether the active search is for pickup or destination, and the first
        /// search starts at once, so the list stays empty until its result comes back.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTitle(AddressSearch.Active.IsPickup ? Resource.String.booking_pickup : Resource.String.booking_destination);
            ListView.CacheColorHint = Color.Transparent;
            ListView.SetBackgroundColor(Color.White);
            Search();
        }

        /// <summary>
        /// Only a Result.Ok reply is handled. A missing payload and an empty address list are both
        /// thrown and caught so they share one no-results path: a failed sublist asks for the
        /// number by hand, a local search offers a nationwide retry, and a nationwide search shows
        /// a short not-found toast.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                var messageData = SendMessageActivity.GetMessageDataFromIntent(data);
                try
                {
                    if (messageData == null)
                    {
                        throw new InvalidOperationException();
                    }

                    // A payload that fails to parse also lands in the catch below, the same as the
                    // empty cases.
                    var addresses = PB.ResponseAddressList.ParseFrom(messageData).AddressesList.ToArray();

                    if (addresses.Length == 0)
                    {
                        throw new InvalidOperationException();
                    }

                    // A new adapter is built for each result rather than updating the old one, and
                    // the extra-options panel is rebuilt to match the new list.
                    iAddressList = addresses;
                    ListAdapter = new AddressListAdapter(this, iAddressList);
                    ToggleExtraOptions();
                }
                catch
                {
                    if (isSublist)
                    {
                        SublistNoResults();
                    }
                    else if (!nationwide)
                    {
                        new AlertDialog.Builder(this)
                            .SetMessage(Resource.String.search_address_try_nationwide)
                            .SetPositiveButton(Resource.String.dialog_ok, (obj, args) => SearchNationwide())
                            .Create()
                            .Show();
                    }
                    else
                    {
                        Toast.MakeText(this, Resource.String.search_address_not_found, ToastLength.Short).Show();
                    }
                }
            }
        }

        /// <summary>
        /// The position indexes iAddressList directly, so it relies on the adapter having been
        /// built from that same array.
        /// </summary>
        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);
            selectedAddress = iAddressList[position];
            if (selectedAddress.MultipleStreetNumbers)
            {
                // With Google search on, the house detail is typed into a dialog; otherwise a
                // second search lists the street numbers under the row's id, and the flag is set
                // before its reply arrives so that an empty reply goes to SublistNoResults.
                if (TaxiCompanyConfig.Current.TaxiSettings.UseGoogleAddressSearch)
                {
                    ShowExtraOptions(selectedAddress);
                }
                else
                {
                    AddressSearch.Active.BeginRequestForAddressSearch(null, null, false, selectedAddress.Id.ToString(), null, nationwide);
                    isSublist = true;
                    Search();
                }
            }
            else
            {
                // The chosen address is written into the current booking through the active search
                // before the booking screen opens.
                AddressSearch.Active.AddressSelected(selectedAddress, Bookings.CurrentBooking);
                StartActivity(typeof(BookingActivity));
            }
        }

        /// <summary>
        /// Removes any panel added by an earlier call and restores the list to full height, then
        /// adds a fresh panel when there is a sublist, a refined result set or a local search. For
        /// example, a local, unrefined search shows the nationwide button, while a sublist shows
        /// the show-more button that opens ShowExtraOptions for the first result.
        /// </summary>
        private void ToggleExtraOptions()
        {
            var parent = ListView.Parent as ViewGroup;
            // The list is expected at index 0 of its parent, so a second child can only be the
            // panel left by a previous result.
            if (parent != null && parent.ChildCount > 1)
            {
                var lp = ListView.LayoutParameters;
                lp.Height = ViewGroup.LayoutParams.MatchParent;
                ListView.LayoutParameters = lp;
                parent.RemoveViewAt(1);
            }

            if (isSublist || Utils.IsRefinedSearch(iAddressList) || !nationwide)
            {
                var root = new RelativeLayout(this);
                root.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

                var extra = new Button(this);
                extra.SetText((isSublist || Utils.IsRefinedSearch(iAddressList)) ? Resource.String.search_address_show_more : Resource.String.search_address_nationwide);
                extra.SetTextAppearance(this, Resource.Style.addressSearchOptionMedium);

                extra.Click += (obj, args) =>
                {
                    if (isSublist || Utils.IsRefinedSearch(iAddressList))
                    {
                        ShowExtraOptions(iAddressList[0]);
                    }
                    else
                    {
                        SearchNationwide();
                    }
                };

                root.AddView(extra);

                // Posted so that the button has been measured first. Its height sets both the
                // slide-up distance from the panel's bottom and how far the list shrinks, e.g. a
                // 120 px button on a 1600 px list animates the list down to 1480 px.
                extra.Post(() =>
                {
                    extra.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    extra.StartAnimation(new PopupAnimation(extra, root.Bottom, root.Bottom - extra.Height));
                    ListView.StartAnimation(new ShrinkAnimation(ListView, ListView.Height, ListView.Height - extra.Height));
                });

                ((ViewGroup)ListView.Parent).SetBackgroundColor(Color.White);
                ((ViewGroup)ListView.Parent).AddView(root);
            }
        }

        /// <summary>
        /// One free-text box accepts either a house number or a house name. Whatever is entered
        /// replaces the leading number of the given address's first line (the tapped row, or the
        /// first result), e.g. "12" with "3 High St" gives "12 High St".
        /// </summary>
        private void ShowExtraOptions(Address address)
        {
            var layout = new LinearLayout(this);
            // Five dp of padding, converted to pixels for the device density.
            var pad = Utils.DpiToPx(layout, 5);
            layout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
            layout.SetPadding(pad, pad, pad, pad);
            var txtHouseNo = new EditText(this);
            // Text keyboard with capitals so that entries such as "12A" can be typed; "12A" fails
            // the integer parse below and is sent as a name.
            txtHouseNo.InputType = InputTypes.ClassText | InputTypes.TextFlagCapCharacters;
            txtHouseNo.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
            layout.AddView(txtHouseNo);


            var alert = new AlertDialog.Builder(this)
                .SetMessage(Resource.String.search_address_extras_message)
                .SetPositiveButton(Resource.String.dialog_ok, delegate
                {
                    string houseNo = "";
                    string name = "";
                    int intValue;
                    // Only text that parses as an Int32 goes into the house field; any other text
                    // goes into the name field, and the other field is cleared.
                    bool isNumber = Int32.TryParse(txtHouseNo.Text, out intValue);
                    if (isNumber)
                    {
                        houseNo = txtHouseNo.Text;
                        name = "";
                    }
                    else
                    {
                        houseNo = "";
                        name = txtHouseNo.Text;
                    }
                    // An empty box closes the dialog without choosing anything, leaving the list
                    // on screen.
                    if (!String.IsNullOrEmpty(txtHouseNo.Text))
                    {
                        selectedAddress = Address.CreateBuilder(address)
                            .SetLines(0, string.Format("{0} {1}", txtHouseNo.Text, address.LinesList[0].ReplaceFirstNumber("").Trim()))
                            .SetHouse(houseNo)
                            .SetName(name)
                            .Build();
                        AddressSearch.Active.AddressSelected(selectedAddress, Bookings.CurrentBooking);
                        StartActivity(typeof(BookingActivity));
                    }
                })
                .SetView(layout)
                .Create();

            // Keeps the soft keyboard shown once the box gains focus.
            txtHouseNo.FocusChange += (obj, args) =>
                {
                    alert.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                };

            alert.Show();
        }

        /// <summary>
        /// Sets the flag before re-issuing the search so that an empty reply goes to the not-found
        /// toast instead of offering the nationwide retry again. The third argument is true when
        /// the active search holds no house number.
        /// </summary>
        private void SearchNationwide()
        {
            nationwide = true;
            AddressSearch.Active.BeginRequestForAddressSearch(null, null, String.IsNullOrEmpty(AddressSearch.Active.HouseNo), null, null, nationwide);
            Search();
        }

        /// <summary>
        /// Called when the street-number sublist came back empty. Clears the sublist flag, then
        /// asks for free text that is put in front of the first line of the row tapped earlier,
        /// e.g. "7" with "High St" gives "7 High St". Unlike ShowExtraOptions, no number is
        /// stripped and the house and name fields are left as they were.
        /// </summary>
        private void SublistNoResults()
        {
            isSublist = false;

            var txtInput = new EditText(this) { LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent), Focusable = true, FocusableInTouchMode = true };

            int pad = Utils.DpiToPx(txtInput, 10);
            var layout = new LinearLayout(this);
            layout.Orientation = Orientation.Horizontal;
            layout.SetPadding(pad, pad, pad, pad);
            layout.AddView(txtInput);

            var dialog = new AlertDialog.Builder(this)
                .SetMessage(Resource.String.search_address_sublist_message)
                .SetPositiveButton(Resource.String.dialog_ok, delegate
                {
                    if (!String.IsNullOrEmpty(txtInput.Text))
                    {
                        selectedAddress = Address.CreateBuilder(selectedAddress).SetLines(0, string.Format("{0} {1}", txtInput.Text, selectedAddress.LinesList[0])).Build();
                        AddressSearch.Active.AddressSelected(selectedAddress, Bookings.CurrentBooking);
                        StartActivity(typeof(BookingActivity));
                    }
                })
                .SetView(layout)
                .Create();

            txtInput.FocusChange += (obj, args) =>
            {
                dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            };


            dialog.Show();
            // Focus is requested after Show, so the focus handler sets the keyboard mode on a
            // window that already exists.
            txtInput.RequestFocus();
        }

        /// <summary>
        /// Sends the request built by the active search through the messaging activity. Request
        /// code 0 is never checked in OnActivityResult, so any Ok result goes through the same
        /// parsing.
        /// </summary>
        private void Search()
        {
            var message = AddressSearch.Active.GetActiveRequestMessage();
            var intent = SendMessageActivity.CreateSendMessageIntent(this, message);

            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Back from a sublist reruns the search with new arguments and nationwide passed as false,
        /// so the user returns to a top-level list instead of leaving the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            if (isSublist)
            {
                isSublist = false;
                AddressSearch.Active.BeginRequestForAddressSearch(null, null, true, null, "", false);
                Search();
            }
            else
            {
                base.OnBackPressed();
            }
        }
    }

    /// <summary>
    /// Binds addresses to rows of the given layout: title text from Utils on the first line and the
    /// postcode on the second. When the layout has an age-check section, it is shown only for rows
    /// with several street numbers.
    /// </summary>
    class AddressListAdapter : ArrayAdapter<Address>
    {
        int LayoutResourceId;
        private readonly Activity iActivity;
        private readonly IList<PB.Address> iAddresses;

        public AddressListAdapter(Activity aActivity, IList<Address> aAddresses, int layoutResourceId = Resource.Layout.AddressListItem)
            : base(aActivity, layoutResourceId, aAddresses)
        {
            LayoutResourceId = layoutResourceId;
            iActivity = aActivity;
            iAddresses = aAddresses;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled rows are reused as they are, so each field set below is overwritten at
            // every position.
            var itemView = convertView ?? iActivity.LayoutInflater.Inflate(LayoutResourceId, parent, false);

            var txtLine1 = itemView.FindViewById<TextView>(Resource.Id.line1);
            var txtLine2 = itemView.FindViewById<TextView>(Resource.Id.line2);
            var ageLayout = itemView.FindViewById<LinearLayout>(Resource.Id.age_check);

            var address = iAddresses[position];

            txtLine1.Text = Utils.GetTitleText(address);
            txtLine2.Text = address.Postcode;

            if (ageLayout != null)
            {
                ageLayout.Visibility = address.MultipleStreetNumbers ? ViewStates.Visible : ViewStates.Gone;
            }

            return itemView;
        }
    }

    /// <summary>
    /// Slides a view by animating its RelativeLayout top margin between two values over 500 ms. The
    /// view must already carry RelativeLayout parameters, which ToggleExtraOptions sets before it
    /// starts this animation.
    /// </summary>
    class PopupAnimation : Animation
    {
        private int from;
        private int to;
        View view;

        public PopupAnimation(View view, int from, int to)
        {
            this.from = from;
            this.to = to;
            this.view = view;
            this.Duration = 500;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            var layoutParams = view.LayoutParameters as RelativeLayout.LayoutParams;
            // Linear between the two ends on each frame, e.g. from 1600 to 1480 at time 0.5 gives
            // a margin of 1540.
            layoutParams.TopMargin = (int)(from + (to - from) * interpolatedTime);
            view.LayoutParameters = layoutParams;
            view.RequestLayout();
        }
    }

    /// <summary>
    /// Uses the same interpolation as PopupAnimation but on the view's height, shrinking the list
    /// to make room for the button.
    /// </summary>
    class ShrinkAnimation : Animation
    {
        private int from;
        private int to;
        View view;

        public ShrinkAnimation(View view, int from, int to)
        {
            this.from = from;
            this.to = to;
            this.view = view;
            this.Duration = 500;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            ViewGroup.LayoutParams layoutParams = view.LayoutParameters;
            layoutParams.Height = (int)(from + (to - from) * interpolatedTime);
            view.LayoutParameters = layoutParams;
            view.RequestLayout();
        }
    }
}
