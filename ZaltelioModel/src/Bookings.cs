/*
 * Stores the app's bookings in the SQLite table Booking, one row per booking keyed by its id read
 * as UTF-8 text, with the status, a credit-card flag, an insertion order key and the whole
 * serialized booking. The static constructor rebuilds the table on first use of the class, so
 * ApplicationDatabase.Initialize has to run before Bookings is first touched. Add, Update and the
 * status-update methods keep the Status column and the serialized copy in step, and the read
 * methods parse the serialized data back while skipping rows with status 0. The class also holds
 * the current booking, the current company and the booking shown on the map as shared static
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;

namespace Zaltelio.Model
{
    /// <summary>
    /// Row shape of the Booking table as read by Query; property names have to match the column
    /// names.
    /// </summary>
    public class Booking
    {
        public string Id { get; set; }

        public int Status { get; set; }

        public bool PaidByCreditCard { get; set; }

        public int OrderKey { get; set; }

        public byte[] SerializedData { get; set; }

    }

    public class Bookings
    {
        public static CurrentBooking CurrentBooking { get; set; }

        public static PB.Booking BookingToDisplayOnMap { get; set; }

        public static MultiCompany CurrentCompany { get; set; }


        /// <summary>
        /// Copies any existing rows, drops the table, recreates it with a fixed five-column layout
        /// and reinserts the copies, so the layout is reset while the stored values of those
        /// columns are kept.
        /// </summary>
        static Bookings()
        {
            IList<Booking> oldData = null;

            if (ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'Booking'") > 0)
            {
                oldData = ApplicationDatabase.Connection.Query<Booking>("SELECT * FROM Booking");
            }

            ApplicationDatabase.Connection.Execute("DROP TABLE IF EXISTS Booking");
            ApplicationDatabase.Connection.Execute("CREATE TABLE Booking (Id TEXT, Status INT, PaidByCreditCard INT, OrderKey INT, SerializedData BLOB)");

            if (oldData != null)
            {
                foreach (Booking b in oldData)
                {
                    ApplicationDatabase.Connection.Execute(
                        "INSERT INTO Booking (Id, Status, PaidByCreditCard, OrderKey, SerializedData) VALUES (?, ?, ?, ?, ?)",
                        b.Id, b.Status, b.PaidByCreditCard ? 1 : 0, b.OrderKey, b.SerializedData);
                }
            }
        }


        public static void Add(PB.Booking aBooking, bool paidByCreditCard = false)
        {
            // OrderKey is one more than the largest stored key and 1 for an empty table; with keys
            // 1, 2 and 5 the next is 6. The count check covers the empty table, which has no
            // maximum.
            int nextOrderKey = 1;
            if (ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM Booking") > 0)
            {
                nextOrderKey = ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT MAX(OrderKey) FROM Booking") + 1;
            }

            ApplicationDatabase.Connection.Execute("INSERT INTO Booking (Id, Status, PaidByCreditCard, SerializedData, OrderKey) VALUES (?, ?, ?, ?, ?)",
                aBooking.BookingId.ToStringUtf8(), (int)aBooking.BookingStatusInfo.Status, paidByCreditCard ? 1 : 0, aBooking.ToByteArray(), nextOrderKey);
        }

        /// <summary>
        /// Only a row whose id already exists changes; its credit-card flag and order key stay as
        /// they were.
        /// </summary>
        public static void Update(PB.Booking aBooking)
        {
            ApplicationDatabase.Connection.Execute("UPDATE Booking SET Status = ?, SerializedData = ? WHERE Id = ?",
                (int)aBooking.BookingStatusInfo.Status, aBooking.ToByteArray(), aBooking.BookingId.ToStringUtf8());
        }

        public static void Remove(PB.Booking aBooking)
        {
            ApplicationDatabase.Connection.Execute("DELETE FROM Booking WHERE Id = ?", aBooking.BookingId.ToStringUtf8());
        }

        public static byte[] MakeCancelBookingMessage(byte[] aBookingId)
        {
            PB.RequestCancelBooking request = PB.RequestCancelBooking.CreateBuilder().SetBookingId(ByteString.CopyFrom(aBookingId)).Build();

            return Messaging.CreateMessage<PB.RequestCancelBooking>(request, m => m.SetRequestCancelBooking(request));
        }

        public static void Remove(string bookingId)
        {
            ApplicationDatabase.Connection.Execute("DELETE FROM Booking WHERE Id = ?", bookingId);
        }

        /// <summary>
        /// The status is written to storage only when the parsed response is initialized, but it is
        /// returned either way.
        /// </summary>
        public static PB.BookingStatusUpdate ProcessCancelBookingResponse(byte[] aResponseData)
        {
            PB.ResponseCancelBooking response = PB.ResponseCancelBooking.ParseFrom(aResponseData);
            if (response.IsInitialized)
            {
                Bookings.UpdateBookingStatus(response.BookingStatus);
            }
            
            return response.BookingStatus;
        }

        public static void UpdateBookingStatus(PB.BookingStatusUpdate aBookingStatusUpdate)
        {
            Bookings.UpdateBookingStatus(new PB.BookingStatusUpdate[] { aBookingStatusUpdate });
        }

        /// <summary>
        /// Updates for ids that are not stored are skipped. The stored booking is parsed, given the
        /// new status info and serialized again, so the Status column and the serialized booking
        /// agree.
        /// </summary>
        public static void UpdateBookingStatus(IEnumerable<PB.BookingStatusUpdate> aBookingStatusUpdateList)
        {
            foreach (PB.BookingStatusUpdate update in aBookingStatusUpdateList)
            {
                Booking booking = ApplicationDatabase.Connection.Query<Booking>("SELECT * FROM Booking WHERE Id = ?",
                    update.BookingId.ToStringUtf8()).FirstOrDefault();

                if (booking == null)
                    continue;

                booking.Status = (int)update.BookingStatusInfo.Status;
                booking.SerializedData = PB.Booking.CreateBuilder(PB.Booking.ParseFrom(booking.SerializedData))
                    .SetBookingStatusInfo(update.BookingStatusInfo).Build().ToByteArray();

                ApplicationDatabase.Connection.Execute("UPDATE Booking SET Status = ?, SerializedData = ? WHERE Id = ?",
                    booking.Status, booking.SerializedData, booking.Id);
            }
        }

        public static List<PB.Booking> GetAll()
        {
            // Rows with status 0 are left out. Sorting by status ascending and then OrderKey
            // descending lists lower status values first and, within one status, the most recently
            // added booking first.
            List<Booking> storedBookings = ApplicationDatabase.Connection.Query<Booking>("SELECT * FROM Booking WHERE Status != ? ORDER BY Status ASC, OrderKey DESC", 0);
            return storedBookings.Select(booking => (PB.Booking.ParseFrom(booking.SerializedData))).ToList();
        }

        public static List<PB.Booking> GetActive()
        {
            // Also leaves out cancelled and completed bookings; ExistActiveJobs counts the same
            // set of rows.
            List<Booking> storedBookings = ApplicationDatabase.Connection.Query<Booking>("SELECT * FROM Booking WHERE Status != ? AND Status != ? AND Status != ? ORDER BY Status ASC, OrderKey DESC", 0,
                (int)PB.BookingStatus.JOB_CANCELLED, (int)PB.BookingStatus.JOB_COMPLETED);
            return storedBookings.Select(booking => (PB.Booking.ParseFrom(booking.SerializedData))).ToList();
        }

        public static bool ExistActiveJobs()
        {
            return ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM Booking WHERE Status != ? and Status != ? and Status != ?",
                0, (int)PB.BookingStatus.JOB_CANCELLED, (int)PB.BookingStatus.JOB_COMPLETED) > 0;
        }

        /// <summary>
        /// True only when the stored flag for this id is positive.
        /// </summary>
        public static bool IsPaidByCreditCard(ByteString bookingId)
        {
            return ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT PaidByCreditCard FROM Booking WHERE Id = ?",
                bookingId.ToStringUtf8()) > 0;
        }
    }
}
