/*
 * Shows an information screen whose text is the cab_exchange_msg resource with a hard-coded list
 * of city names put into its placeholder.
 */
using System;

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
	[Activity(Label="@string/ApplicationName", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class CabExchangeInfoActivity: Activity
	{
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			this.SetContentView (Resource.Layout.ExchangeInformation);
			FindViewById<TextView>(Resource.Id.lblAvailableCities).Text = String.Format(GetString(Resource.String.cab_exchange_msg), AvailableCities());
		}

		/// <summary>
		/// Returns a constant string that comes from no configuration or server.
		/// </summary>
		private string AvailableCities()
		{
			return "London, Manchester, Birmingham, Leeds, Liverpool...";
		}

	}
}
