/*
 * Prepares app-wide state when the Android process starts. OnCreate sets the database folder and
 * loads configuration from assets, and neither step is guarded, so their exceptions propagate. It
 * then builds shared rounded drawables and pressed-state selectors on static Graphics fields,
 * starts PushNotificationService when Bookings reports active jobs, and finally gives Bookings a
 * fresh CurrentBooking.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidBookingApp.Services;
using Zaltelio.Model;
using System;

namespace AndroidBookingApp
{
    [Application(Debuggable = false, Icon = "@drawable/icon", Label = "@string/ApplicationName")]
    public class BookingApplication : Application
    {
        /// <summary>
        /// Xamarin.Android needs this JNI-handle constructor so the runtime can wrap the Java-side
        /// Application instance.
        /// </summary>
        public BookingApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            // The base Application setup must run before resources, assets or services are used.
            base.OnCreate();

            // Now set the extra folder where the databases are created
            ApplicationDatabase.Initialize(GetDir("Databases", FileCreationMode.Private).AbsolutePath);

            // Load the configuration data
            AppConfig.LoadAppConfig(Assets);

            try
            {
                // Create standard drawables
                Graphics.ROUNDED_TOP = new BitmapDrawable(Utils.Round(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Default), 1));
                Graphics.ROUNDED_BOTTOM = new BitmapDrawable(Utils.Round(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Default), 0));
                Graphics.ROUNDED_BOTH = new BitmapDrawable(Utils.Round(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Default), 2));

                // Create BackgroundSelectors
                StateListDrawable rounded_top = new StateListDrawable();
                rounded_top.AddState(new int[] { global::Android.Resource.Attribute.StatePressed }, new BitmapDrawable(Utils.Round(BitmapFactory.DecodeResource(Resources, Resource.Drawable.OrangeButton), 1)));
                // An empty state set matches every state, and StateListDrawable takes the first
                // match, so this fallback must follow the pressed entry.
                rounded_top.AddState(new int[] { }, Graphics.ROUNDED_TOP);
                Graphics.ROUNDED_TOP_S = rounded_top;

                StateListDrawable rounded_bottom = new StateListDrawable();
                rounded_bottom.AddState(new int[] { global::Android.Resource.Attribute.StatePressed }, new BitmapDrawable(Utils.Round(BitmapFactory.DecodeResource(Resources, Resource.Drawable.OrangeButton), 0)));
                rounded_bottom.AddState(new int[] { }, Graphics.ROUNDED_BOTTOM);
                Graphics.ROUNDED_BOTTOM_S = rounded_bottom;
            }
            catch
            {
                
            }            

            // Exceptions from the job check or service start are swallowed, so the service simply
            // stays stopped.
            try
            {
                // if there are any active jobs then star the push notification service            
                if (Bookings.ExistActiveJobs())
                {
                    StartService(new Intent(this, typeof(PushNotificationService)));
                }
            }
            catch { }
            // Runs whatever happened in the guarded blocks above.
            Bookings.CurrentBooking = new CurrentBooking();
        }
    }
}
