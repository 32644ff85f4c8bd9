// Stand-in for the phone's GPS receiver and the user's hand on a map: the device API's map and location part.
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Support.V4.App;

namespace Phone
{
    public partial class Device
    {
        private LocationManager locationManager;

        /// <summary>The device's one location service (Context.LocationService).</summary>
        public LocationManager LocationManager
        {
            get { lock (this) return locationManager ?? (locationManager = new LocationManager(this)); }
        }

        /// <summary>GPS on with a fix at (latitude, longitude); listeners hear of it on the UI thread.</summary>
        public void GpsFix(double latitude, double longitude)
        {
            Run(() => LocationManager.Fix(latitude, longitude));
        }

        /// <summary>The user switches GPS off; the last fix stays known.</summary>
        public void GpsOff()
        {
            Run(() => LocationManager.Off());
        }

        /// <summary>The user drags the shown map so it centres (latitude, longitude), keeping the zoom.</summary>
        public void MapPan(double latitude, double longitude)
        {
            Run(() =>
            {
                var map = ShownMap();
                map.MoveTo(new CameraPosition(new LatLng(latitude, longitude), map.CameraPosition.Zoom));
            });
        }

        /// <summary>The user taps a marker of the shown map, named by title, icon resource name or id (e.g. "m0").</summary>
        public void MarkerTap(string name)
        {
            Run(() =>
            {
                var map = ShownMap();
                var marker = map.FindMarker(name);
                if (marker == null)
                    throw new DeviceException("No marker \"" + name + "\" on the map");
                map.Tap(marker);
            });
        }

        /// <summary>The foreground activity's map (camera target, zoom, markers) as screen lines; none without a map.</summary>
        public IList<string> DescribeMap()
        {
            return Get(() =>
            {
                var map = Maps().FirstOrDefault();
                return map == null ? new List<string>() : map.Describe().ToList();
            });
        }

        private IEnumerable<GoogleMap> Maps()
        {
            var activity = TopActivity as FragmentActivity;
            if (activity == null)
                return Enumerable.Empty<GoogleMap>();
            return activity.SupportFragmentManager.Fragments.OfType<SupportMapFragment>().Select(f => f.Map).ToList();
        }

        private GoogleMap ShownMap()
        {
            var map = Maps().FirstOrDefault();
            if (map == null)
                throw new DeviceException("No map on the screen");
            return map;
        }
    }
}
