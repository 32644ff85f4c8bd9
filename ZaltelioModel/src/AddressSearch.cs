/*
 * Builds encoded address-lookup requests for either the pickup or the destination of a booking,
 * and applies the address the user picks. Two shared instances exist, one per field, and
 * ActivatePickup or ActivateDestination chooses which one Active points to. A caller starts a
 * request with one of the Begin methods, which stores the encoded message on the instance, then
 * reads it back with GetActiveRequestMessage. Pattern, HouseNo and Coordinate persist on the
 * instance between calls, so later searches can reuse them. When a result is chosen,
 * AddressSelected records it as a favourite and writes it into the matching slot of the current
 * booking.
 */
using System;

namespace Zaltelio.Model
{
    public abstract class AddressSearch
    {
        private static readonly AddressSearch Pickup = new PickupAddressSearch();
        private static readonly AddressSearch Destination = new DestinationAddressSearch();
        public readonly string Name;


        /// <summary>
        /// Encoded request from the last Begin call; null before any call and after
        /// BeginRequestForMapSearch.
        /// </summary>
        private byte[] iRequestData = null;

        /// <summary>
        /// Null until ActivatePickup or ActivateDestination has run.
        /// </summary>
        public static AddressSearch Active { get; private set; }
        public string Pattern { get; set; }
        public string HouseNo { get; set; }
        public PB.Coordinate Coordinate { get; set; }

        protected AddressSearch(string aName)
        {
            this.Name = aName;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Unlike the address search, an empty houseNo here clears any earlier HouseNo, while a
        /// null coord keeps the coordinate from a previous call.
        /// </summary>
        public void BeginRequestForPostcodeSearch(PB.Coordinate coord, string aPostcode, string houseNo="")
        {
            if (!String.IsNullOrEmpty(houseNo))
                this.HouseNo = houseNo;
            else
                this.HouseNo = "";

            if (coord != null)
                this.Coordinate = coord;

            PB.RequestAddressesWithPostcode request = PB.RequestAddressesWithPostcode.CreateBuilder().SetPostcode(aPostcode).SetHouse(HouseNo ?? "").SetCoordinate(this.Coordinate).Build();
            this.iRequestData = Messaging.CreateMessage<PB.RequestAddressesWithPostcode>(request, m => m.SetRequestAddressesWithPostcode(request));

        }

        /// <summary>
        /// The request type follows a fixed priority: summarized wins over streetId, which wins
        /// over the plain text search. Null or empty arguments leave the stored Pattern, HouseNo
        /// and Coordinate unchanged, so a follow-up search can pass only what changed.
        /// </summary>
        public void BeginRequestForAddressSearch(PB.Coordinate coord, string aSearchTerms = null, bool summarized = false, string streetId = null, string houseNo = "", bool nationwide = false)
        {
            if (!String.IsNullOrEmpty(houseNo))
                this.HouseNo = houseNo;

            if (coord != null)
                this.Coordinate = coord;

            if (aSearchTerms != null)
                this.Pattern = aSearchTerms;


            if (summarized)
            {
                PB.RequestSummarisedAddressesWithSearchText.Builder b = PB.RequestSummarisedAddressesWithSearchText.CreateBuilder().SetSearchText(this.Pattern ?? "").SetCoordinate(this.Coordinate);
                // The configured radius limits the search unless nationwide is set or no radius is
                // configured; the plain text search below applies the same rule.
                if (!nationwide && !String.IsNullOrEmpty(TaxiCompanyConfig.Current.TaxiSettings.AddressSearchRadius))
                    b.SetAddressSearchRadius(TaxiCompanyConfig.Current.TaxiSettings.AddressSearchRadius);

                PB.RequestSummarisedAddressesWithSearchText request = b.Build();

                this.iRequestData = Messaging.CreateMessage<PB.RequestSummarisedAddressesWithSearchText>(request, m => m.SetRequestSummarisedAddressesWithSearchText(request));
            }
            
            else if (!String.IsNullOrEmpty(streetId))
            {
                // A street-id lookup carries only the id; pattern, house number and coordinate are
                // not sent.
                PB.RequestAddressesWithStreetId.Builder request = PB.RequestAddressesWithStreetId.CreateBuilder().SetStreetId(streetId);
                this.iRequestData = Messaging.CreateMessage<PB.RequestAddressesWithStreetId.Builder>(request, m => m.SetRequestAddressesWithStreetid(request));
            }
            else
            {
                PB.RequestAddressesWithSearchText.Builder b = PB.RequestAddressesWithSearchText.CreateBuilder().SetSearchText(this.Pattern ?? "").SetCoordinate(this.Coordinate).SetHouse(HouseNo ?? "").SetAlternateAddressSearch(TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch);
                if (!nationwide && !String.IsNullOrEmpty(TaxiCompanyConfig.Current.TaxiSettings.AddressSearchRadius))
                    b.SetAddressSearchRadius(TaxiCompanyConfig.Current.TaxiSettings.AddressSearchRadius);

                PB.RequestAddressesWithSearchText request = b.Build();
                this.iRequestData = Messaging.CreateMessage<PB.RequestAddressesWithSearchText>(request, m => m.SetRequestAddressesWithSearchText(request));
            }
        }

        public void BeginRequestForMapSearch(double aLatitude, double aLongitude)
        {
            this.iRequestData = null;
        }

        public byte[] GetActiveRequestMessage()
        {
            return this.iRequestData;
        }

        public virtual void AddressSelected(PB.Address aAddress, CurrentBooking aCurrentBooking)
        {
            FavouriteAddresses.Add(aAddress);
        }

        /// <summary>
        /// Compares by reference with the shared instances, so a separately constructed
        /// PickupAddressSearch would not report true.
        /// </summary>
        public bool IsPickup { get { return this == Pickup; } }
        public bool IsDestination { get { return this == Destination; } }

        public static void ActivatePickup()
        {
            Active = Pickup;
        }

        public static void ActivateDestination()
        {
            Active = Destination;
        }
    }

    internal class PickupAddressSearch : AddressSearch
    {
        public PickupAddressSearch()
            : base("Pickup")
        {
        }

        /// <summary>
        /// The base call runs first, so the address is saved as a favourite before it becomes the
        /// booking's pickup.
        /// </summary>
        public override void AddressSelected(PB.Address aAddress, CurrentBooking aCurrentBooking)
        {
            base.AddressSelected(aAddress, aCurrentBooking);

            aCurrentBooking.Pickup = aAddress;
        }
    }

    internal class DestinationAddressSearch : AddressSearch
    {
        public DestinationAddressSearch()
            : base("Destination")
        {
        }

        public override void AddressSelected(PB.Address aAddress, CurrentBooking aCurrentBooking)
        {
            base.AddressSelected(aAddress, aCurrentBooking);

            aCurrentBooking.Destination = aAddress;
        }
    }
}
