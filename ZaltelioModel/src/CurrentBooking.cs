/*
 * Holds the fields of a booking being put together and turns them into protobuf messages. Each new
 * instance gets a fresh id. IsValid checks the pickup and, where the company config asks for it,
 * the destination. The Booking property combines these fields with the user details, which are
 * loaded again on every read, and with TaxiCompanyConfig.Current for vehicle type and cab-exchange
 * options. Request wraps that booking with customer and pricing info into a message. Booking
 * always reads TaxiCompanyConfig.Current.TaxiSettings, so that config must be set before either
 * property is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;

namespace Zaltelio.Model
{
    /// <summary>
    /// The booking being put together in the UI, before it is sent or stored.
    /// </summary>
    public class CurrentBooking
    {
        /// <summary>
        /// IsValid returns false while this is null, and Booking passes it to the builder without a
        /// null check.
        /// </summary>
        public PB.Address Pickup = null;
        /// <summary>
        /// Optional: Booking sets a destination only when this is non-null.
        /// </summary>
        public PB.Address Destination = null;
        public string FurtherRequirements;
        public int VehicleType;
        public int Passengers;
        public string Cost;
        public string Fare;
        /// <summary>
        /// The constructor replaces this null, so every built booking carries an id.
        /// </summary>
        public ByteString BookingId = null;
        public PB.BookingStatusInfo StatusInfo;
        public string Reference;

        public PB.BookingType BookingType;

        /// <summary>
        /// Readonly, so callers change the contents of this object rather than the reference;
        /// Booking converts it with ToProtocolBuffers on each read.
        /// </summary>
        public readonly PickupTime PickupTime = new PickupTime();
        /// <summary>
        /// These ids go into the booking options as they are, and with cab exchange on they are
        /// also looked up for their CabXName.
        /// </summary>
        public IList<int> Requirements = new List<int>();
    
        public CurrentBooking()
        {
            Console.WriteLine("CurrentBooking() created");
            // Every new instance gets a random 16-byte GUID as its booking id.
            this.BookingId = ByteString.CopyFrom(Guid.NewGuid().ToByteArray());
        }

        public bool IsValid()
        {
            if (this.Pickup == null)
                return false;

            // A destination is needed only when the current company config demands one.
            if (TaxiCompanyConfig.Current != null && TaxiCompanyConfig.Current.DestinationRequired && this.Destination == null)
                return false;

            return true;
        }

        public PB.Booking Booking
        {
            get
            {
                UserDetails userDetails = UserDetails.Load();

                // Null Reference, Fare, FurtherRequirements and account fields are sent as empty
                // strings.
                var builder = PB.Booking.CreateBuilder()
                    .SetBookingId(this.BookingId)
                    .SetBookingReference(this.Reference ?? "")
                    .SetPickupTime(this.PickupTime.ToProtocolBuffers())
                    .SetPickup(this.Pickup)
                    .SetQuotedFare(this.Fare ?? "")
                    .SetNote(this.FurtherRequirements ?? "")
                    .SetAccountCode(userDetails.AccountCode ?? "")
                    .SetAccountPassword(userDetails.AccountPassword ?? "");

                if (this.Destination != null)
                    builder.SetDestination(this.Destination);

                // A VehicleType of 0 or less falls back to the first configured vehicle type's id,
                // and passenger counts below 1 are raised to 1, so 0 passengers is sent as 1.
                PB.BookingOptions.Builder bob = PB.BookingOptions.CreateBuilder()
                    .SetVehicleTypeId((this.VehicleType > 0) ? this.VehicleType : TaxiCompanyConfig.Current.VehicleTypes.First().Id)
                    .SetNumberOfPassengers(Math.Max(this.Passengers, 1))
                    .AddRangeBookingRequirementIds(this.Requirements.ToArray());

                // With cab exchange on, each known requirement's CabXName is joined with spaces;
                // requirement ids that are not found are skipped.
                if (TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled)
                {
                    VehicleType aVehicleType = TaxiCompanyConfig.Current.VehicleTypes.FindById(bob.VehicleTypeId);
                    if (aVehicleType != null)
                        bob.SetCabxvehicletype(aVehicleType.CabXType);

                    // Example: requirements whose CabXName values are "A" and "B" build "A B ",
                    // which is trimmed to "A B"; if none match, the field stays unset.
                    string facilities = "";

                    foreach (int id in this.Requirements)
                    {
                        BookingRequirement requirement = TaxiCompanyConfig.Current.BookingRequirement.FindById(id);
                        if (requirement != null)
                            facilities += requirement.CabXName + " ";
                    }

                    if (!String.IsNullOrEmpty(facilities))
                        bob.SetCabxfacilities(facilities.TrimEnd());
                }

                builder.SetBookingOptions(bob.Build());

                // Status info is added only when it is known, so a booking that has not been sent
                // goes out without one.
                if (this.StatusInfo != null)
                    builder.SetBookingStatusInfo(this.StatusInfo);

                return builder.Build();
            }
        }

        /// <summary>
        /// Each read builds a new message and loads the user details again.
        /// </summary>
        public byte[] Request
        {
            get
            {
                UserDetails userDetails = UserDetails.Load();

                // Name, email and phone are passed as loaded, with no empty-string fallback,
                // unlike the account fields.
                PB.Customer customer = PB.Customer.CreateBuilder()
                    .SetName(userDetails.Name)
                    .SetEmailAddress(userDetails.EmailAddress)
                    .SetPhoneNumber(userDetails.PhoneNumber)
                    .SetAccountCode(userDetails.AccountCode ?? "")
                    .SetAccountPassword(userDetails.AccountPassword ?? "")
                    .Build();

                PB.PricingInfo pricingInfo = PB.PricingInfo.CreateBuilder()
                    .SetCost(Cost ?? "")
                    .SetPrice(Fare ?? "")
                    .Build();

                PB.RequestMakeBooking request = PB.RequestMakeBooking.CreateBuilder()
                    .SetBooking(Booking)
                    .SetCustomer(customer)
                    .SetBookingType(BookingType)
                    .SetPricingInfo(pricingInfo)
                    .Build();

                // Built through Messaging.CreateMessage, the same way Bookings builds its cancel
                // message.
                return Messaging.CreateMessage<PB.RequestMakeBooking>(request, m => m.SetRequestMakeBooking(request));
            }
        }
    }
}
