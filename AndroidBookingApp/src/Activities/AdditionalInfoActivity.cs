/*
 * Collects the extra details of the booking being made and writes every change straight into
 * Bookings.CurrentBooking; there is no separate save step. The activity shows three things: a
 * button labelled with the vehicle type and passenger count, a free-text field, and a checkbox
 * list of the configured booking requirements. Tapping the button opens
 * AdditionalInfoVehicleTypePicker. The picker keeps its own working selection while
 * VehicleTypeAdapter and PassengerAdapter grey out the chosen rows, and it hands the result back
 * through a callback only when the user presses OK. BookingRequirementAdapter reports each
 * checkbox click as an (id, checked) pair, and the activity adds that id to the booking's
 * Requirements list or removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Widget;
using Android.Views;
using Android.Text;
using Android.Graphics;

using Zaltelio.Model;

namespace AndroidBookingApp.Activities
{
    /// <summary>
    /// SingleTop reuses the instance already on top of the task instead of stacking a second copy
    /// of this screen.
    /// </summary>
    [Activity(Label = "@string/additional_info_title", ScreenOrientation=ScreenOrientation.Portrait, LaunchMode=LaunchMode.SingleTop)]
    public class AdditionalInfoActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The content view must be set before any FindViewById call below, or those lookups
            // find nothing.
            SetContentView(Resource.Layout.AdditionalInfo);

            // Tapping the outer layout acts as "tap outside to dismiss" for the soft keyboard.
            FindViewById<LinearLayout>(Resource.Id.additional_info_zero).Click += (sender, args) =>
            {
                HideKeyboard();
            };

            FindViewById<Button>(Resource.Id.additional_info_vehicle_type).Click += (sender, args) =>
            {
                ChooseVehicleAndPassengers();
            };

            Button vt = FindViewById<Button>(Resource.Id.additional_info_vehicle_type);
            // A VehicleType of 0 means nothing has been chosen yet. In that case the label shows
            // the first configured type with 1 passenger, but those values are not written into
            // CurrentBooking until the picker is confirmed. Example: type 3 with 2 passengers
            // gives "<name of type 3> - 2 <passengers string>".
            if (Bookings.CurrentBooking.VehicleType > 0)
                vt.SetText(string.Format("{0} - {1} {2}", TaxiCompanyConfig.Current.VehicleTypes.Where(v => v.Id == Bookings.CurrentBooking.VehicleType).FirstOrDefault().Name, 
                    Bookings.CurrentBooking.Passengers, GetString(Resource.String.passengers)), TextView.BufferType.Normal);
            else
                vt.SetText(string.Format("{0} - {1} {2}", TaxiCompanyConfig.Current.VehicleTypes[0].Name, 1, 
                    GetString(Resource.String.passengers)), TextView.BufferType.Normal);

            var freq = FindViewById<EditText>(Resource.Id.additional_info_freq);

            // The stored text is loaded before the TextChanged handler is attached, so filling the
            // field does not itself trigger the write-back.
            freq.SetText(Bookings.CurrentBooking.FurtherRequirements, TextView.BufferType.Normal);
            freq.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(delegate
            {
                // Runs on every edit, so the booking always holds the field's latest text.
                Bookings.CurrentBooking.FurtherRequirements = freq.Text;
            });

            LoadRequirements();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs each time the screen comes back to the front: focus is taken off the free-text
            // field and the keyboard is hidden, so it does not pop up on its own.
            PreventDefaultFocus(FindViewById<EditText>(Resource.Id.additional_info_freq));
        }

        /// <summary>
        /// Does nothing when no company configuration is loaded. The booking's current values seed
        /// the picker, which turns zeros into defaults. The callback, and with it the booking
        /// update, only runs when the dialog's OK is pressed.
        /// </summary>
        void ChooseVehicleAndPassengers()
        {
            if (TaxiCompanyConfig.Current != null)
            {
                AdditionalInfoVehicleTypePicker picker = new AdditionalInfoVehicleTypePicker(this, TaxiCompanyConfig.Current.VehicleTypes, 
                    Bookings.CurrentBooking.VehicleType, Bookings.CurrentBooking.Passengers);

                picker.Show(delegate(int vehicleId, int passengers) 
                {
                    Bookings.CurrentBooking.VehicleType = vehicleId;
                    Bookings.CurrentBooking.Passengers = passengers;

                    // The label is rebuilt from the confirmed vehicle id, in the same format
                    // OnCreate uses.
                    FindViewById<Button>(Resource.Id.additional_info_vehicle_type).SetText(
                        string.Format("{0} - {1} {2}", TaxiCompanyConfig.Current.VehicleTypes.Where(v => v.Id == vehicleId).FirstOrDefault().Name, 
                            passengers, GetString(Resource.String.passengers)), 
                        TextView.BufferType.Normal);
                });
            }
        }

        /// <summary>
        /// With no configuration the panel keeps the visibility set in the layout. The booking's
        /// own Requirements list is passed as the adapter's active set, so the checkboxes start
        /// from it and the callback then edits that same list.
        /// </summary>
        void LoadRequirements()
        {
            if (TaxiCompanyConfig.Current != null)
            {   
                LinearLayout reqLayout = FindViewById<LinearLayout>(Resource.Id.additional_info_req_panel);

                if (TaxiCompanyConfig.Current.BookingRequirement.Count > 0)
                {
                    // Load view.
                    ListView lv = (ListView)((LayoutInflater)GetSystemService(
                        Context.LayoutInflaterService)).Inflate(Resource.Layout.AdditionalInfoRequirement, null);

                    // Load adapter.
                    lv.Adapter = new BookingRequirementAdapter(this, TaxiCompanyConfig.Current.BookingRequirement, delegate(int id, bool active)
                    {
                        // A checked box adds the requirement id to the booking; an unchecked box
                        // removes it.
                        if (active)
                        {
                            Bookings.CurrentBooking.Requirements.Add(id);
                        }
                        else
                        {
                            Bookings.CurrentBooking.Requirements.Remove(id);
                        }
                    }, Bookings.CurrentBooking.Requirements);

                    // Add to layout.
                    FindViewById<LinearLayout>(Resource.Id.additional_info_req).AddView(lv);

                    // Show hidden components.
                    reqLayout.Visibility = ViewStates.Visible;
                }
                else
                {
                    // With no configured requirements the whole panel is removed from the layout,
                    // not just made invisible.
                    reqLayout.Visibility = ViewStates.Gone;
                }
            }
        }

        void HideKeyboard()
        {
            Window.SetSoftInputMode(SoftInput.StateHidden);
        }

        /// <summary>
        /// Clearing focus alone can leave the keyboard open, so it is also hidden explicitly.
        /// </summary>
        void PreventDefaultFocus(View v)
        {
            v.ClearFocus();
            HideKeyboard();
        }
    }

    /// <summary>
    /// One row per requirement: its name and a checkbox that is ticked when the id is in the active
    /// list. Clicks go to the action callback as (requirement id, new checked state).
    /// </summary>
    class BookingRequirementAdapter : ArrayAdapter<BookingRequirement>
    {
        IList<BookingRequirement> bookingRequirements;
        IList<int> active;
        Action<int, bool> action;

        public BookingRequirementAdapter(Context ctxt, IList<BookingRequirement> bookingRequirements, Action<int, bool> action, IList<int> active = null)
            : base(ctxt, Resource.Layout.AdditionalInfoRequirementRow, bookingRequirements)
        {
            this.bookingRequirements = bookingRequirements;
            this.active = active;
            this.action = action;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A click handler is attached only when a row is first inflated. Recycled rows keep
            // their old handler, which still reports correctly because it reads the id from the
            // checkbox Tag, and the Tag is reset for the current position on every call.
            bool newView = convertView == null;
            View view = convertView ?? ((LayoutInflater)parent.Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.AdditionalInfoRequirementRow, null);

            var req = bookingRequirements[position];
            view.FindViewById<TextView>(Resource.Id.additional_info_req_txt).SetText(req.Name, TextView.BufferType.Normal);

            CheckBox reqChk = view.FindViewById<CheckBox>(Resource.Id.additional_info_req_chk);
            reqChk.Tag = req.Id;
            // A null active list leaves every box unchecked.
            reqChk.Checked = active != null && active.Contains(req.Id);

            if (newView)
            {
                reqChk.Click += new EventHandler(delegate(object obj, System.EventArgs args)
                {
                    CheckBox chk = (CheckBox)obj;
                    if (action != null)
                        action((int)chk.Tag, chk.Checked);
                });
            }

            return view;
        }
    }

    /// <summary>
    /// Dialog for choosing a vehicle type and passenger count. vehicleId and passengers hold the
    /// working selection: item clicks change them, OK passes them to the callback, and Cancel
    /// throws them away.
    /// </summary>
    public class AdditionalInfoVehicleTypePicker
    {
        Context ctxt;
        IList<VehicleType> vehicles;
        int vehicleId;
        int passengers;

        ListView vList;
        ListView pList;

        public AdditionalInfoVehicleTypePicker(Context ctxt, IList<VehicleType> vehicles, int vehicleId = 0, int passengers = 0)
        {
            this.ctxt = ctxt;
            this.vehicles = vehicles;
            this.vehicleId = vehicleId;
            this.passengers = passengers;
        }

        /// <summary>
        /// If the vehicle list is null or empty, no dialog is shown and the callback never runs.
        /// </summary>
        public void Show(Action<int, int> action)
        {
           if (vehicles != null && vehicles.Count > 0)
           {
               // Zeros mean "not chosen": the first vehicle and 1 passenger are used instead.
               if (vehicleId == 0)
                   vehicleId = vehicles[0].Id;

               if (passengers == 0)
                   passengers = 1;

               LayoutInflater inf = (LayoutInflater)ctxt.GetSystemService(Context.LayoutInflaterService);

               vList = (ListView)inf.Inflate(Resource.Layout.AdditionalInfoVehicleType, null, false);
               vList.Adapter = new VehicleTypeAdapter(ctxt, vehicles, vehicleId);
               // This handler uses pList, which is only assigned further down. That is fine
               // because no click can happen until the dialog is shown at the end of this method.
               vList.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(delegate(object obj, AdapterView.ItemClickEventArgs args)
               {
                   VehicleType vehicle = vehicles[args.Position];

                   vehicleId = vehicle.Id;

                   ((VehicleTypeAdapter)vList.Adapter).VehicleId = vehicleId;
                   ((VehicleTypeAdapter)vList.Adapter).NotifyDataSetChanged();

                   // A passenger count above the new vehicle's maximum falls back to 1. Example: 6
                   // passengers then a vehicle with a maximum of 4 gives 1; 3 passengers would
                   // stay 3.
                   passengers = passengers > vehicle.MaxPassengers ? 1 : passengers;

                   // The passenger list is replaced with one built from the newly chosen vehicle.
                   pList.Adapter = new PassengerAdapter(ctxt, vehicle.MaxPassengers.Split(), passengers);
               });

               pList = (ListView)inf.Inflate(Resource.Layout.AdditionalInfoPassengers, null, false);
               // The first passenger list comes from the vehicle that matches the starting
               // vehicleId.
               pList.Adapter = new PassengerAdapter(ctxt,vehicles.Where(v => v.Id == vehicleId).FirstOrDefault().MaxPassengers.Split(), passengers);
               pList.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(delegate(object obj, AdapterView.ItemClickEventArgs args)
               {
                   // Rows are numbered from 1, so position 0 means 1 passenger, matching the row
                   // labels.
                   passengers = args.Position + 1;

                   ((PassengerAdapter)pList.Adapter).Current = passengers;
                   ((PassengerAdapter)pList.Adapter).NotifyDataSetChanged();
               });

               View content = inf.Inflate(Resource.Layout.AdditionalInfoVehiclePassengerPicker, null, false);
               content.FindViewById<LinearLayout>(Resource.Id.vehicle_picker_container).AddView(vList);
               content.FindViewById<LinearLayout>(Resource.Id.passenger_picker_container).AddView(pList);

                // OK reports the working selection; Cancel has an empty handler, so it only closes
                // the dialog.
                new AlertDialog.Builder(ctxt).SetView(content).SetTitle(Resource.String.select_vehicle_and_passengers)
                    .SetPositiveButton(Resource.String.ok, delegate(object obj, DialogClickEventArgs args)
                    {
                        if (action != null)
                            action(vehicleId, passengers);
                    })
                    .SetNegativeButton(Resource.String.cancel, delegate(object obj, DialogClickEventArgs args) { }).Create().Show();
            }
        }
    }

    /// <summary>
    /// Shows one row per vehicle type name and greys out the row whose Id equals VehicleId. The
    /// picker changes VehicleId and then calls NotifyDataSetChanged to move the highlight.
    /// </summary>
    class VehicleTypeAdapter : ArrayAdapter<VehicleType>
    {
        IList<VehicleType> vehicles;

        public VehicleTypeAdapter(Context ctxt, IList<VehicleType> vehicles, int vehicleId = 0)
            : base(ctxt, Resource.Layout.AdditionalInfoVehicleTypeRow, vehicles)
        {
            this.vehicles = vehicles;
            VehicleId = vehicleId;
        }

        public int VehicleId { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? ((LayoutInflater)parent.Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.AdditionalInfoVehicleTypeRow, null);

            view.FindViewById<TextView>(Resource.Id.additional_info_vehicle_type_txt).SetText(vehicles[position].Name, TextView.BufferType.Normal);
            // Recycled rows may still be grey from an earlier position, so the background is reset
            // before the match test.
            view.SetBackgroundColor(Color.Transparent);

            if (vehicles[position].Id == VehicleId)
            {
                view.SetBackgroundColor(Color.Gray);
            }

            return view;
        }
    }

    /// <summary>
    /// Renders one row per element of the list, labelled position + 1 with the passengers string.
    /// The element values themselves are never read here. Current is compared with position + 1, so
    /// Current 3 greys the third row.
    /// </summary>
    class PassengerAdapter : ArrayAdapter<int>
    {
        IList<int> passengers;

        public PassengerAdapter(Context ctxt, IList<int> passengers, int current = 0)
            : base(ctxt, Resource.Layout.AdditionalInfoPassengersRow, passengers)
        {
            this.passengers = passengers;
            Current = current;
        }

        public int Current { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? ((LayoutInflater)parent.Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.AdditionalInfoPassengersRow, null);

            view.FindViewById<TextView>(Resource.Id.additional_info_passengers_txt).SetText(string.Format("{0} {1}", position + 1, view.Context.GetString(Resource.String.passengers)), TextView.BufferType.Normal);
            // Same reset as in VehicleTypeAdapter, because recycled rows can carry an old
            // highlight.
            view.SetBackgroundColor(Color.Transparent);

            if (Current == position + 1)
            {
                view.SetBackgroundColor(Color.Gray);
            }

            return view;
        }
    }
}
