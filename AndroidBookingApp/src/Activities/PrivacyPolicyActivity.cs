/*
 * Shows the company's privacy policy page by loading TaxiSettings.PrivacyPolicyURL into the
 * layout's WebView.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidBookingApp.Services;
using Zaltelio.Model;
using Android.OS;
using Android.Webkit;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/ApplicationName", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class PrivacyPolicyActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the privacy policy layout resource
            SetContentView(Resource.Layout.PrivacyPolicy);

            // TaxiCompanyConfig.Current and its settings must be loaded before this screen opens,
            // or this line dereferences null.
            this.FindViewById<WebView>(Resource.Id.card_pay_web).LoadUrl(TaxiCompanyConfig.Current.TaxiSettings.PrivacyPolicyURL);
        }
    }
}
