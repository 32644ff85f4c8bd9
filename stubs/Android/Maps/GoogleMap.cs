// Stand-in for Google Play services' maps (Android.Gms.Maps, Android.Gms.Maps.Model) and Android.Gms.Common: the map
// is plain state — a camera (target, zoom), markers and listeners — with no tiles drawn. Camera moves take effect at
// once and raise CameraChange on the UI thread, as does the map's first layout; the device pans the map and taps
// markers (Device.Maps.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Gms.Maps.Model;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    /// <summary>The simulated phone always has Google Play services.</summary>
    public static class GooglePlayServicesUtil
    {
        public static int IsGooglePlayServicesAvailable(Context context) { return ConnectionResult.Success; }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0:0.00000},{1:0.00000}", Latitude, Longitude); }
    }

    public class LatLngBounds
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }

        public LatLng Southwest { get; private set; }
        public LatLng Northeast { get; private set; }

        public class Builder
        {
            private readonly List<LatLng> points = new List<LatLng>();

            public Builder Include(LatLng point) { points.Add(point); return this; }

            /// <summary>The smallest box holding every included point; at least one is needed.</summary>
            public LatLngBounds Build()
            {
                if (points.Count == 0)
                    throw new InvalidOperationException("no included points");
                return new LatLngBounds(new LatLng(points.Min(p => p.Latitude), points.Min(p => p.Longitude)),
                                        new LatLng(points.Max(p => p.Latitude), points.Max(p => p.Longitude)));
            }
        }
    }

    public class CameraPosition
    {
        public CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }

        public LatLng Target { get; private set; }
        public float Zoom { get; private set; }
    }

    /// <summary>A marker image: a drawable resource or a bitmap.</summary>
    public class BitmapDescriptor
    {
        internal int ResourceId { get; set; }
        internal Bitmap Bitmap { get; set; }

        /// <summary>The drawable's resource name (e.g. "map_marker_taxi"), or the bitmap's size.</summary>
        internal string Name
        {
            get { return Bitmap != null ? string.Format("bitmap {0}x{1}", Bitmap.Width, Bitmap.Height) : ResourceName(); }
        }

        private string ResourceName()
        {
            string name = Phone.Device.Current.ResourceName(ResourceId);
            return name == null ? "#" + ResourceId : name.Substring(name.IndexOf('/') + 1);
        }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) { return new BitmapDescriptor { ResourceId = resourceId }; }
        public static BitmapDescriptor FromBitmap(Bitmap image) { return new BitmapDescriptor { Bitmap = image }; }
    }

    public class MarkerOptions
    {
        internal LatLng Position { get; private set; }
        internal string Title { get; private set; }
        internal string Snippet { get; private set; }
        internal BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public class Marker
    {
        internal Marker(string id, MarkerOptions options)
        {
            Id = id;
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
            Icon = options.Icon;
        }

        public string Id { get; private set; }
        public LatLng Position { get; set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        internal BitmapDescriptor Icon { get; private set; }
    }
}

namespace Android.Gms.Maps
{
    public class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; } = true;
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool CompassEnabled { get; set; } = true;
    }

    /// <summary>Computes the camera a move ends at, from the map's current camera.</summary>
    public class CameraUpdate
    {
        internal CameraUpdate(Func<GoogleMap, CameraPosition> apply) { Apply = apply; }

        internal Func<GoogleMap, CameraPosition> Apply { get; private set; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
        {
            return new CameraUpdate(map => new CameraPosition(latLng, Math.Clamp(zoom, GoogleMap.MinZoom, map.MaxZoomLevel)));
        }

        /// <summary>
        /// Centres the bounds and takes the largest zoom at which they fit a width x height pixel view less the padding
        /// on each side (256 pixel tiles, Mercator latitudes).
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding)
        {
            return new CameraUpdate(map =>
            {
                double south = MercatorY(bounds.Southwest.Latitude), north = MercatorY(bounds.Northeast.Latitude);
                double center = Math.Atan(Math.Sinh((south + north) / 2)) * 180 / Math.PI;
                var target = new LatLng(center, (bounds.Southwest.Longitude + bounds.Northeast.Longitude) / 2);
                double zoomX = Math.Log2((width - 2.0 * padding) / 256 * 360 / (bounds.Northeast.Longitude - bounds.Southwest.Longitude));
                double zoomY = Math.Log2((height - 2.0 * padding) / 256 * 2 * Math.PI / (north - south));
                double zoom = Math.Min(zoomX, zoomY);
                return new CameraPosition(target, (float)Math.Clamp(double.IsNaN(zoom) ? GoogleMap.MinZoom : zoom, GoogleMap.MinZoom, map.MaxZoomLevel));
            });
        }

        private static double MercatorY(double latitude)
        {
            double rad = Math.Clamp(latitude, -85.05113, 85.05113) * Math.PI / 180;
            return Math.Log(Math.Tan(Math.PI / 4 + rad / 2));
        }
    }

    public class GoogleMap
    {
        internal const float MinZoom = 2f;

        public class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition p0) { P0 = p0; }
            public CameraPosition P0 { get; private set; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker p0) { P0 = p0; }
            public Marker P0 { get; private set; }
        }

        private readonly List<Marker> markers = new List<Marker>();
        private int nextMarkerId;

        internal GoogleMap() { CameraPosition = new CameraPosition(new LatLng(0, 0), MinZoom); }

        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        public float MaxZoomLevel { get { return 21f; } }
        public CameraPosition CameraPosition { get; private set; }

        public event EventHandler<CameraChangeEventArgs> CameraChange;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker("m" + nextMarkerId++, options);
            markers.Add(marker);
            return marker;
        }

        /// <summary>The camera is at its end position at once; CameraChange follows on the UI thread.</summary>
        public void AnimateCamera(CameraUpdate update)
        {
            MoveTo(update.Apply(this));
        }

        internal void MoveTo(CameraPosition position)
        {
            CameraPosition = position;
            CameraChanged();
        }

        /// <summary>Posts CameraChange with the camera as it then is; the map also raises it once when first laid out.</summary>
        internal void CameraChanged()
        {
            Phone.Device.Current.Ui(() => { var handler = CameraChange; if (handler != null) handler(this, new CameraChangeEventArgs(CameraPosition)); });
        }

        /// <summary>A marker by title, else by icon resource name, else by id.</summary>
        internal Marker FindMarker(string name)
        {
            return markers.FirstOrDefault(m => m.Title == name)
                ?? markers.FirstOrDefault(m => m.Icon != null && m.Icon.Name == name)
                ?? markers.FirstOrDefault(m => m.Id == name);
        }

        internal void Tap(Marker marker)
        {
            var handler = MarkerClick;
            if (handler != null)
                handler(this, new MarkerClickEventArgs(marker));
        }

        internal IEnumerable<string> Describe()
        {
            yield return string.Format(CultureInfo.InvariantCulture, "camera {0} zoom {1:0.#}{2}", CameraPosition.Target, CameraPosition.Zoom, MyLocationEnabled ? " (my location shown)" : "");
            foreach (var m in markers)
                yield return string.Format("marker {0} at {1}{2}{3}{4}", m.Id, m.Position,
                    m.Icon != null ? " icon " + m.Icon.Name : "", m.Title != null ? " \"" + m.Title + "\"" : "", m.Snippet != null ? " - " + m.Snippet : "");
        }
    }

    /// <summary>A fragment that shows a map; the map exists once the fragment is added to its activity.</summary>
    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        private GoogleMap map;

        public static SupportMapFragment NewInstance() { return new SupportMapFragment(); }

        public GoogleMap Map { get { return Activity == null ? null : map ?? (map = new GoogleMap()); } }

        internal override void OnAttached() { Map.CameraChanged(); }
    }
}

// Namespaces the app imports that hold nothing it uses.
namespace Com.Google.Android.Gms.Common { public static class NamespacePlaceholder { } }
namespace Com.Google.Android.Gms.Maps { public static class NamespacePlaceholder { } }
namespace Com.Google.Android.Gms.Maps.Model { public static class NamespacePlaceholder { } }
