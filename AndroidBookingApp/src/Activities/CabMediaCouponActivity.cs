/*
 * Shows one coupon that arrives as serialized bytes in the "Coupon" intent extra. It parses the
 * coupon, fetches its stored image from CabMedia by coupon id, and fills the title, code, help
 * text and image views. OnCreate and OnNewIntent both run ReadInputData before FillCoupon, so the
 * coupon and image fields are replaced before any view is filled.
 */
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

namespace AndroidBookingApp.Activities
{
	[Activity (Label = "@string/cab_media_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class CabMediaCouponActivity : Activity
    {
        private PB.Coupon coupon;
        private byte[] image;
            
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView (Resource.Layout.cabmediacoupon);

            ReadInputData();
            FillCoupon();
        }

        // Opened again for another coupon while this single instance lives, it shows that coupon.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replacing Intent matters because ReadInputData reads the Intent property; without
            // this line it would parse the coupon the activity was first started with again.
            Intent = intent;
            ReadInputData();
            FillCoupon();
        }

        private void ReadInputData ()
        {
            coupon = PB.Coupon.ParseFrom(Intent.GetByteArrayExtra("Coupon"));
            image = CabMedia.CouponImageGet(coupon.CouponId);
        }

        private void FillCoupon ()
        {
            if (coupon != null)
            {
                FindViewById<TextView>(Resource.Id.coupon_title).Text = coupon.Title;
                FindViewById<TextView>(Resource.Id.coupon_code).Text = coupon.CodeText;
                FindViewById<TextView>(Resource.Id.coupon_help).Text = coupon.HelpText;

                var img = FindViewById<ImageView>(Resource.Id.cabmedia_coupon_image);
                if (image != null)
                {
                    Bitmap bmp = BitmapFactory.DecodeByteArray(image, 0, image.Length);

                    // The image height is the display width minus the pixel value of 10 dp on each
                    // side. For example, a 1080 px wide display where Utils.DpiToPx gives 30
                    // yields 1080 - 60 = 1020 px.
                    img.LayoutParameters.Height = WindowManager.DefaultDisplay.Width - Utils.DpiToPx(this, 10) * 2;
                    img.SetImageBitmap(bmp); 
                    img.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Gone also frees the image's space, so a coupon with no stored image shows
                    // only its texts.
                    img.Visibility = ViewStates.Gone;
                }
            }
        }
    }
}
