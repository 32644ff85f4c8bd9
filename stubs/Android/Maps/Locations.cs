// Stand-in for Mono.Android's Android.Locations: the device's GPS as plain state. The device (Phone.Device.GpsFix /
// GpsOff) switches the provider and gives fixes; registered listeners hear of them on the UI thread.
using System.Collections.Generic;
using Android.OS;

namespace Android.Locations
{
    public class Location
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; private set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }

    public class Criteria
    {
        public Accuracy Accuracy { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    /// <summary>One provider, "gps". It is enabled while the device has GPS on; its last fix stays known.</summary>
    public class LocationManager
    {
        public const string GpsProvider = "gps";

        private readonly Phone.Device device;
        private readonly object sync = new object();
        private readonly List<ILocationListener> listeners = new List<ILocationListener>();
        private bool gpsOn;
        private Location lastFix;

        internal LocationManager(Phone.Device device) { this.device = device; }

        public bool IsProviderEnabled(string provider)
        {
            lock (sync) return provider == GpsProvider && gpsOn;
        }

        /// <summary>The GPS provider, or null when only enabled providers are wanted and it is off.</summary>
        public string GetBestProvider(Criteria criteria, bool enabledOnly)
        {
            return !enabledOnly || IsProviderEnabled(GpsProvider) ? GpsProvider : null;
        }

        public Location GetLastKnownLocation(string provider)
        {
            lock (sync) return provider == GpsProvider ? lastFix : null;
        }

        /// <summary>Updates come with each later fix, whatever the time and distance limits.</summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (sync)
            {
                if (provider == GpsProvider && !listeners.Contains(listener))
                    listeners.Add(listener);
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (sync) listeners.Remove(listener);
        }

        /// <summary>The device gives a fix: GPS is on, the fix is the last known, and listeners hear of it.</summary>
        internal void Fix(double latitude, double longitude)
        {
            var fix = new Location(GpsProvider) { Latitude = latitude, Longitude = longitude };
            bool enabled;
            lock (sync)
            {
                enabled = !gpsOn;
                gpsOn = true;
                lastFix = fix;
            }
            foreach (var listener in Listeners())
            {
                device.Ui(() =>
                {
                    if (!Listening(listener))
                        return;
                    if (enabled)
                        listener.OnProviderEnabled(GpsProvider);
                    if (Listening(listener))
                        listener.OnLocationChanged(fix);
                });
            }
        }

        /// <summary>The user switches GPS off.</summary>
        internal void Off()
        {
            lock (sync)
            {
                if (!gpsOn)
                    return;
                gpsOn = false;
            }
            foreach (var listener in Listeners())
                device.Ui(() => { if (Listening(listener)) listener.OnProviderDisabled(GpsProvider); });
        }

        private List<ILocationListener> Listeners() { lock (sync) return new List<ILocationListener>(listeners); }

        private bool Listening(ILocationListener listener) { lock (sync) return listeners.Contains(listener); }
    }
}
