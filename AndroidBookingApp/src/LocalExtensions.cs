/*
 * Converts PB coordinates to map LatLng values and rescales bitmaps into map marker icons.
 */
using Android.Gms.Maps.Model;
using PB;
using Android.Graphics;
using Android.Provider;

namespace AndroidBookingApp
{
	public static class LocalExtensions
	{
		public static LatLng ToLatLng(this PB.Coordinate coord)
		{
			return new LatLng(coord.Latitude, coord.Longitude);
		}

		public static BitmapDescriptor ToScaledMarker (this Bitmap bmp, float scale)
		{
			// Sizes truncate toward zero: a 30x45 bitmap at scale 0.5 becomes 15x22.
			return BitmapDescriptorFactory.FromBitmap(Bitmap.CreateScaledBitmap(bmp, (int)(bmp.Width * scale), (int)(bmp.Height * scale), true));
		}
	}
}
