/*
 * Shows an upgrade notice whose title, body and link come from the default shared preferences,
 * then replaces it with an in-page web view of that link when the button is pressed. OnCreate
 * reads the three values into fields before wiring the button, so showWebView uses the stored url.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Preferences;

namespace AndroidBookingApp.Activities
{
    [Activity(Label = "@string/update", ScreenOrientation=ScreenOrientation.Portrait, LaunchMode=Android.Content.PM.LaunchMode.SingleTop)]
    public class AppUpgradeActivity : Activity
    {
        String url = "";
        String title = "";
        String body = "";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.upgradepage);

            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            // Missing keys fall back to empty strings.
            url = prefs.GetString("upgrade_url", "");
            title = prefs.GetString("upgrade_title", "");
            body = prefs.GetString("upgrade_body", "");

            this.FindViewById<TextView>(Resource.Id.upgrade_title).SetText(title, TextView.BufferType.Normal);
            this.FindViewById<TextView>(Resource.Id.upgrade_text).SetText(body, TextView.BufferType.Normal);

            var button = this.FindViewById<Button>(Resource.Id.upgrade_button);

            button.Click += delegate
            {
                showWebView();
            };

        }

        private void showWebView()
        {
            LinearLayout layout = this.FindViewById<LinearLayout>(Resource.Id.upgradelayout);
            // Hiding the notice layout and showing the web view swaps the screen in place, without
            // starting another activity.
            layout.Visibility = ViewStates.Gone;

            WebView webview = this.FindViewById<WebView>(Resource.Id.updatewebview);
            webview.Visibility = ViewStates.Visible;

            // Loads the url read in OnCreate.
            this.FindViewById<WebView>(Resource.Id.updatewebview).LoadUrl(url);
        }

    }
}
