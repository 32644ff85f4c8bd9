/*
 * Lists the companies from AppConfig.MultiCompanies. Tapping one makes it the current company,
 * starts a fresh booking and opens MainActivity. The adapter fills one row per company with its
 * name and a fixed description.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Zaltelio.Model;
using Android.OS;
using Android.Views;
using System.Collections.Generic;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/ApplicationName", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class MultiCompanyActivity : Activity
    {
        ListView lstMultiCompanies;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            // Set our view from the multi company layout resource
            SetContentView(Resource.Layout.MultiCompany);

            lstMultiCompanies = this.FindViewById<ListView>(Resource.Id.multi_company_list);

            lstMultiCompanies.Adapter = new MultiCompanyAdapter(this, AppConfig.MultiCompanies);
            lstMultiCompanies.ItemClick += (obj, args) => {
                // The click position indexes the same list the adapter was built from, so the
                // tapped row and the chosen company match.
                Bookings.CurrentCompany = AppConfig.MultiCompanies[args.Position];
                // A new booking keeps details entered for the previous company from carrying over.
                Bookings.CurrentBooking = new CurrentBooking(); //reset
                StartActivity(typeof(MainActivity));
            };
        }
    }

    class MultiCompanyAdapter : ArrayAdapter<MultiCompany>
    {
        /// <summary>
        /// Kept so GetView can read rows by position from the list passed to the base adapter.
        /// </summary>
        IList<MultiCompany> multiCompanies;

        public MultiCompanyAdapter(Context context, IList<MultiCompany> list)
            : base(context, Resource.Layout.MultiCompanyItem, list)
        {
            multiCompanies = list;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // The ListView passes in a recycled row when it has one; a new row is inflated only
            // when none is offered, with attachToRoot false because the list adds the row itself.
            if (view == null)
            {
                view = ((Activity)this.Context).LayoutInflater.Inflate(Resource.Layout.MultiCompanyItem, parent, false);
            }

            MultiCompany mc = multiCompanies[position];

            view.FindViewById<TextView>(Resource.Id.title).Text = mc.Name;
            // Every row gets the same description resource; only the title varies with the
            // company.
            view.FindViewById<TextView>(Resource.Id.description).SetText(Resource.String.multi_company_description);
            view.FindViewById<LinearLayout>(Resource.Id.show_cab).Visibility = ViewStates.Visible;

            return view;
        }
    }
}
