/*
 * Keeps playlists and coupons as serialized protocol-buffer blobs in their own SQLite tables on
 * the shared connection. Each method first ensures its table exists, so no separate setup is
 * needed. A playlist is returned only while its booking is still active; coupons are stored with
 * an optional image and looked up or removed by id.
 */
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;

namespace Zaltelio.Model
{
    public static class CabMedia
    {
        private class SerializedPlaylist
        {
            /// <summary>
            /// Read as Base64 text, whereas the Booking table keys rows by the id as UTF-8 text.
            /// </summary>
            public string BookingId { get; set; }
            public byte[] Data { get; set; }
        }

        public static void PlaylistAdd(PB.PlayList playlist)
        {
            ApplicationDatabase.Connection.CreateTable<SerializedPlaylist>();

            // Each call adds a row; when a booking has several, PlaylistGet takes whichever the
            // query returns first.
            ApplicationDatabase.Connection.Insert(new SerializedPlaylist()
            {
                BookingId = playlist.BookingId,
                Data = playlist.ToByteArray(),
            });
        }

        public static PB.PlayList PlaylistGet(string bookingId=null)
        {
            ApplicationDatabase.Connection.CreateTable<SerializedPlaylist>();

            SerializedPlaylist serializedPlaylist = null;
            // With no id given, the first booking from Bookings.GetActive supplies it,
            // Base64-encoded to match the stored form.
            if (string.IsNullOrEmpty(bookingId))
            {
                PB.Booking booking = Bookings.GetActive().FirstOrDefault();
                if (booking != null)
                {
                    bookingId = booking.BookingId.ToBase64();
                }
            }

            if (!string.IsNullOrEmpty(bookingId))
                serializedPlaylist = ApplicationDatabase.Connection.Query<SerializedPlaylist>("SELECT * FROM SerializedPlaylist WHERE BookingId = ?", bookingId).FirstOrDefault();

            int activeCount = 0;
            // The stored Base64 id is decoded and read as UTF-8 to match the Booking table's Id;
            // bookings with status 0, cancelled or completed do not count.
            if (serializedPlaylist != null)
                activeCount = ApplicationDatabase.Connection.Query<Booking>("SELECT * FROM Booking WHERE Id = ? AND Status NOT IN (?, ?, ?)",
                    ByteString.FromBase64(serializedPlaylist.BookingId).ToStringUtf8(), (int)PB.BookingStatus.JOB_CANCELLED, 0, (int)PB.BookingStatus.JOB_COMPLETED).Count;
            
            if(serializedPlaylist!=null && activeCount > 0)
                return PB.PlayList.ParseFrom(serializedPlaylist.Data);
            return null;
        }

        private class SerializedCoupon
        {
            public string CouponId { get; set; }
            public byte[] Image { get; set; }
            public byte[] Data { get; set; }
        }

        /// <summary>
        /// The image is stored exactly as given, so a coupon added without one has no image to
        /// return later.
        /// </summary>
        public static void CouponAdd(PB.Coupon coupon, byte[] image=null)
        {
            ApplicationDatabase.Connection.CreateTable<SerializedCoupon>();

            ApplicationDatabase.Connection.Insert(new SerializedCoupon()
            {
                CouponId = coupon.CouponId,
                Image = image,
                Data = coupon.ToByteArray(),
            });
        }


        public static void CouponRemove(string couponId)
        {
            ApplicationDatabase.Connection.CreateTable<SerializedCoupon>();

            ApplicationDatabase.Connection.Execute("DELETE FROM SerializedCoupon WHERE CouponId = ?", couponId);
        }


        /// <summary>
        /// Returns null both for an unknown id and for a coupon stored without an image.
        /// </summary>
        public static byte[] CouponImageGet(string couponId)
        {
            ApplicationDatabase.Connection.CreateTable<SerializedCoupon>();

            SerializedCoupon sc = ApplicationDatabase.Connection.Query<SerializedCoupon>("SELECT * FROM SerializedCoupon WHERE CouponId = ?", couponId).FirstOrDefault();

            if (sc!=null)
                return sc.Image;

            return null;
        }

        public static IList<PB.Coupon> CouponList()
        {
            ApplicationDatabase.Connection.CreateTable<SerializedCoupon>();

            List<SerializedCoupon> storedCoupons = ApplicationDatabase.Connection.Query<SerializedCoupon>("SELECT * FROM SerializedCoupon");
            if(storedCoupons!=null)
            {
                // Each stored blob is parsed back into a coupon; an empty table gives an empty
                // list.
                return storedCoupons.Select(sc => (PB.Coupon.ParseFrom(sc.Data))).ToList();
            }
            return null;
        }

    }
}
