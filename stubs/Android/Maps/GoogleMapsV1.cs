// Stand-in for the old Google Maps add-on (Android.GoogleMaps): a point in micro-degrees and a map view's visible
// span. The model's helpers read them; nothing in the app shows such a map.
namespace Android.GoogleMaps
{
    public class GeoPoint
    {
        public GeoPoint(int latitudeE6, int longitudeE6) { LatitudeE6 = latitudeE6; LongitudeE6 = longitudeE6; }

        public int LatitudeE6 { get; private set; }
        public int LongitudeE6 { get; private set; }
    }

    public class MapView
    {
        /// <summary>The visible latitude and longitude spans, in micro-degrees.</summary>
        public int LatitudeSpan { get; set; }
        public int LongitudeSpan { get; set; }
    }
}
