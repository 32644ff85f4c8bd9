/*
 * Shows the offers of one CabMedia category in a gallery with a row of page bullets, and lets the
 * user request the coupon attached to the selected offer. The category, the two booking ids and
 * the outlet id arrive as intent extras. The coupon request goes through SendMessageActivity, and
 * OnActivityResult stores the returned coupon with the offer's image and opens
 * CabMediaCouponActivity. prevPosition links these steps: it holds the last selected offer and is
 * used both to switch bullets and to handle the coupon result.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using PB;
using Zaltelio.Model;

namespace AndroidBookingApp.Activities
{
	[Activity(Label="@string/cab_media_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class CabMediaCategoryActivity: Activity
	{
		private OffersGallery galleryOffers;
		private Category category;
		private IList<Coupon> coupons;
		private string bookingId;
		private string zaltelioBookingId;
		private int outletId;
		
		private Button btnGetCoupon;
		private LinearLayout layoutPagination;
		
		/// <summary>
		/// Index of the last selected offer; FillOffers starts it at 0.
		/// </summary>
		private int prevPosition;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView (Resource.Layout.CabMediaCategoryOffers);
			ReadInputData();
			
			// Relies on ReadInputData having set category.
			Title = String.Format("{0} - {1}", Title, category.Name);
			
			BindCouponButton();
			FillOffers();
			AddBullets();
		}
		
		/// <summary>
		/// Uses prevPosition as the offer the coupon was for. Its image buffer is stored with the
		/// coupon, and running OfferSelected again hides the get-coupon panel now that the coupon
		/// is in the list.
		/// </summary>
		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
		{
			if(resultCode == Result.Ok && data != null)
			{
				var bytes = SendMessageActivity.GetMessageDataFromIntent(data);
				var response = PB.ResponseCoupon.ParseFrom(bytes);
				if(response.HasCoupon)
				{
					CabMedia.CouponAdd (response.Coupon, ((OffersAdapter)galleryOffers.Adapter).ImageBuffers[prevPosition]);
					coupons = CabMedia.CouponList();
					OfferSelected(prevPosition);
					
					var intent = new Intent(this, typeof(CabMediaCouponActivity));
					intent.PutExtra("Coupon", response.Coupon.ToByteArray());
					this.StartActivity(intent);
				}
			}
		}
		
		#region private methods
		
		private void ReadInputData()
		{
			category = Category.ParseFrom(Intent.GetByteArrayExtra("Category"));
			bookingId = Intent.GetStringExtra("BookingId");
			zaltelioBookingId = Intent.GetStringExtra("ZaltelioBookingId");
			// Defaults to 0 when the extra is missing.
			outletId = Intent.GetIntExtra("OutletId",0);
			coupons = CabMedia.CouponList();
		}
		
		private void BindCouponButton()
		{
			btnGetCoupon = FindViewById<Button>(Resource.Id.btnGetCoupon);
			
			// Requests the coupon of whichever offer the gallery has selected at click time.
			btnGetCoupon.Click += (sender, e) => GetCoupon(galleryOffers.SelectedItemPosition);
		}
		
		private void FillOffers()
		{
			galleryOffers = new OffersGallery(this);
			galleryOffers.Adapter = new OffersAdapter(this, category.OffersList);
			galleryOffers.ItemSelected += (object obj, AdapterView.ItemSelectedEventArgs args) => OfferSelected (args.Position);
			// prevPosition is set to 0 first, so the first OfferSelected call resets bullet 0
			// correctly.
			galleryOffers.SetSelection(prevPosition = 0);
			
			var offersContainer = FindViewById<LinearLayout>(Resource.Id.layoutGalleryContainer);

			offersContainer.AddView(galleryOffers);
		}
		
		private void AddBullets()
		{
			layoutPagination = FindViewById<LinearLayout>(Resource.Id.layoutPagination);
			for(int i = 0; i < category.OffersCount; i++)
			{
				var bullet = new ImageView(this);
				var size = Utils.DpiToPx(this, 8);
				bullet.LayoutParameters = new LinearLayout.LayoutParams(size, size) 
					{ LeftMargin = i > 0? Utils.DpiToPx(this, 8) : 0 };
				bullet.SetImageResource(i > 0? Resource.Drawable.bullet_offer_normal : Resource.Drawable.bullet_offer_active);
				bullet.SetScaleType(ImageView.ScaleType.FitXy);
				
				layoutPagination.AddView(bullet);
			}
		}
		
		private void OfferSelected (int position)
		{
			var offer = category.OffersList[position];
			
			// The get-coupon panel shows only for an offer with a non-empty coupon id that is not
			// already among the stored coupons. Invisible keeps its space in the layout.
			bool offerHasCoupon = offer.HasCouponId && !String.IsNullOrEmpty (offer.CouponId);
			bool isAlreadySelected = coupons.Where(c => c.CouponId == offer.CouponId).Count() > 0;
			FindViewById<LinearLayout>(Resource.Id.layoutGetCoupon).Visibility 
				= offerHasCoupon && !isAlreadySelected ? ViewStates.Visible : ViewStates.Invisible;

			// layoutPagination is set only by AddBullets, which runs after FillOffers, so this
			// skips the bullets if a selection arrives before then.
			if(layoutPagination != null)
			{
				((ImageView)layoutPagination.GetChildAt(prevPosition)).SetImageResource(Resource.Drawable.bullet_offer_normal);
				((ImageView)layoutPagination.GetChildAt(position)).SetImageResource(Resource.Drawable.bullet_offer_active);
			}
			
			prevPosition = position;
		}
		
		/// <summary>
		/// Sends both booking ids and the outlet id with the offer's coupon id; the reply arrives
		/// in OnActivityResult.
		/// </summary>
		private void GetCoupon (int position)
		{
			var offer = category.OffersList[position];
			var request = PB.RequestCoupon.CreateBuilder()
					.SetZaltelioBookingId(zaltelioBookingId)
					.SetCouponId(offer.CouponId)
					.SetOutletId(outletId)
					.SetUniqueBookingId(bookingId)
					.Build();
			this.StartActivityForResult( SendMessageActivity.CreateSendMessageIntent(this, Messaging.CreateMessage<PB.RequestCoupon>(request, (message) => message.SetRequestCoupon (request))), 0);
		}
		
		#endregion
	}
}
