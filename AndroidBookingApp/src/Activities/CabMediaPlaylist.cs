/*
 * Shows the saved coupons and the categories of a booking's playlist in two stacked containers.
 * OnCreate reads the BookingId extra once. Every OnResume fetches the coupons again from
 * CabMedia.CouponList and the playlist from CabMedia.PlaylistGet, builds new adapters, then sizes
 * both containers. A tap on a coupon opens CabMediaCouponActivity, and a long press offers to
 * delete it. A tap on a category opens CabMediaCategoryActivity with that category and the
 * playlist's identifiers. Each adapter is built over the same list object the activity keeps.
 */
using System;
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

using Java.Lang;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Common;

using System.Collections.Generic;

namespace AndroidBookingApp.Activities
{
	/// <summary>
	/// Each row shows the category name and, beside it, its offer count in parentheses; for
	/// example, an OffersCount of 3 shows "(3)".
	/// </summary>
	internal class CabMediaCategoriesAdapter: ArrayAdapter <PB.Category>
	{
		private IList <PB.Category> categories;
        
		public CabMediaCategoriesAdapter (Context ctxt, IList <PB.Category> data)
            :base (ctxt, Resource.Layout.cabmediacategory, data)
		{
            categories = data;
		}

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
			PB.Category cat = categories[position];

			// A recycled row view is reused as is, and a new one is inflated from cabmediacategory
			// only when the list has none to recycle.
			convertView = 
				convertView == null
                ? ((LayoutInflater)parent.Context.GetSystemService ("layout_inflater"))
                .Inflate (Resource.Layout.cabmediacategory, null) : convertView;
            convertView.FindViewById <TextView> (Resource.Id.cabmediaCategoryName).Text = cat.Name;
			convertView.FindViewById <TextView> (Resource.Id.cabmediaCategoryCount).Text = string.Format ("({0})", cat.OffersCount);
            return convertView;
        }
    }

	// ---------------------------------------------------------------------------------

	internal class CabMediaCouponsAdapter: ArrayAdapter <PB.Coupon>
	{
		private IList <PB.Coupon> coupons;
        
		public CabMediaCouponsAdapter (Context ctxt, IList <PB.Coupon> data)
            :base (ctxt, Resource.Layout.cabmediacoupon_list, data)
		{
			coupons = data;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
        {
			convertView = 
				convertView == null
                ? ((LayoutInflater)parent.Context.GetSystemService ("layout_inflater"))
                .Inflate (Resource.Layout.cabmediacoupon_list, null) : convertView;

			// A position past the end of coupons leaves the recycled row's title as it was, rather
			// than indexing out of range.
			if (position < coupons.Count)
			{
				convertView.FindViewById <TextView> (Resource.Id.cabmediaCouponTitle).Text = coupons [position].Title;
			}

			return convertView;
        }
    }
	
	// ---------------------------------------------------------------------------------
	
	[Activity (Label = "@string/cab_media_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class CabMediaPlaylistActivity : Activity
    {
        /// <summary>
        /// This stays null when the intent has no BookingId extra, and is then passed as null to
        /// CabMedia.PlaylistGet.
        /// </summary>
        private string bookingId;
		private PB.PlayList playlist;
		private IList <PB.Coupon> coupons;
		private ListView listCoupons;
		private ListView listCategories;
            
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView (Resource.Layout.cabmediaplaylist);

            ReadInputData();
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Both lists are reloaded on every resume, so changes made on other screens show up
			// here. AdjustLayouts runs last because it reads the coupons field that FillCoupons
			// has just set.
			FillCoupons();
			FillCategories();
			AdjustLayouts();
		}

        private void ReadInputData()
        {
			if (Intent.HasExtra ("BookingId"))
			{
	            bookingId = Intent.GetStringExtra("BookingId");
			}
        }

		private void FillCoupons ()
		{
			coupons = CabMedia.CouponList ();
			var layout = FindViewById <LinearLayout> (Resource.Id.coupons_container);

			if (coupons != null && coupons.Count > 0)
			{
				layout.Visibility = ViewStates.Visible;

				// Handlers are attached only the first time a list view is found, so repeated
				// resumes don't stack duplicate click handlers; the adapter itself is replaced on
				// every call.
				if (listCoupons == null)
				{
					listCoupons = FindViewById <ListView> (Resource.Id.cabmedia_coupons);
					// The handlers index into the coupons field when the click happens, and that
					// field always holds the list the current adapter was built from.
					listCoupons.ItemClick += (object obj, AdapterView.ItemClickEventArgs args) => {ViewCoupon(args.Position);};
					listCoupons.ItemLongClick += (object obj, AdapterView.ItemLongClickEventArgs args) => {RemoveCoupon(args.Position);};
				}
				listCoupons.Adapter = new CabMediaCouponsAdapter(this, coupons);
			}
			else
			{
				layout.Visibility = ViewStates.Gone;
			}
		}

		private void FillCategories ()
		{
			playlist = CabMedia.PlaylistGet (bookingId);
			var layout = FindViewById <LinearLayout> (Resource.Id.categories_container);
			// A null playlist hides the categories container, but a playlist with no categories
			// still shows it, empty.
			if (playlist != null)
			{
				layout.Visibility = ViewStates.Visible;

				if (listCategories == null)
				{
					listCategories = FindViewById <ListView> (Resource.Id.cabmedia_categories);
					listCategories.ItemClick += (object obj, AdapterView.ItemClickEventArgs args) => {CategorySelected(args.Position);};
				}
				listCategories.Adapter = new CabMediaCategoriesAdapter(this, playlist.CategoriesList);
			}
			else
			{
				layout.Visibility = ViewStates.Gone;
			}
		}

		private void CategorySelected (int position)
		{
			Intent intent = new Intent (this, typeof (AndroidBookingApp.Activities.CabMediaCategoryActivity));
			// The category travels as serialized bytes. The booking ids come from the playlist,
			// not from the bookingId field.
			intent.PutExtra ("Category", playlist.CategoriesList [position].ToByteArray ());
			intent.PutExtra ("BookingId", playlist.BookingId);
			intent.PutExtra ("ZaltelioBookingId", playlist.ZaltelioBookingId);
			intent.PutExtra ("OutletId", playlist.OutletId);
			StartActivity (intent);
		}

		private void ViewCoupon (int position)
		{
			Intent intent = new Intent (this, typeof (AndroidBookingApp.Activities.CabMediaCouponActivity));
			intent.PutExtra ("Coupon", coupons [position].ToByteArray ());
			StartActivity (intent);
		}

		private void RemoveCoupon (int position)
		{
			// The coupon object is captured before the dialog opens, so the Yes handler removes
			// that coupon even if positions change meanwhile.
			PB.Coupon coupon = coupons[position];

			new AlertDialog.Builder(this)
				.SetTitle(Resource.String.cab_media_remove_coupon_title)
				.SetMessage(string.Format(GetString(Resource.String.cab_media_remove_coupon_text), coupon.Title))
				.SetNegativeButton(Resource.String.cab_media_remove_coupon_no, delegate { })
				.SetPositiveButton(Resource.String.cab_media_remove_coupon_yes, delegate {
					// The coupon is deleted from CabMedia storage first, then dropped from the
					// list and the adapter. The list then refreshes and the layout is recomputed
					// for the new count.
					CabMedia.CouponRemove (coupon.CouponId);

					var adapter = (CabMediaCouponsAdapter) listCoupons.Adapter;
					coupons.Remove(coupon);
					adapter.Remove(coupon);
					adapter.NotifyDataSetChanged();
					AdjustLayouts();

					// When the last coupon goes, the container is hidden now, since FillCoupons
					// would only hide it on the next resume.
					if (coupons.Count == 0)
					{
			            FindViewById<LinearLayout>(Resource.Id.coupons_container).Visibility = ViewStates.Gone;
					}
				})
				.Create().Show(); 
		}

		private void AdjustLayouts ()
		{
			var couponsLayout = FindViewById <LinearLayout> (Resource.Id.coupons_container);
			var categoriesLayout = FindViewById <LinearLayout> (Resource.Id.categories_container);

			// If we have four coupons we have to take up more space for coupons.
			if (coupons != null && coupons.Count >= 4)
			{
				// With four or more coupons, both containers get MatchParent height and weight
				// 0.5, so they split the available height equally.
				couponsLayout.LayoutParameters.Height = ViewGroup.LayoutParams.MatchParent;
				categoriesLayout.LayoutParameters.Height = ViewGroup.LayoutParams.MatchParent;
				
				((LinearLayout.LayoutParams)couponsLayout.LayoutParameters).Weight = 0.5f;
				((LinearLayout.LayoutParams)categoriesLayout.LayoutParameters).Weight = 0.5f; 
			}
			else
			{
				// With null or fewer than four coupons, both containers wrap their content at
				// weight 0, so each takes only the height its list needs.
				couponsLayout.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
				categoriesLayout.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
				((LinearLayout.LayoutParams)couponsLayout.LayoutParameters).Weight = 0; 
				((LinearLayout.LayoutParams)categoriesLayout.LayoutParameters).Weight = 0;
 
			}
		}
    }
}
