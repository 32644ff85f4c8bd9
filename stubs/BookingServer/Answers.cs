// Stand-in for the dispatch server's message handling: answers each MessageToServer with a
// MessageToPhone carrying the company config, the update details for an outdated app, and the
// answer to the request as its body.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Google.ProtocolBuffers;
using Status = PB.BookingStatus;

namespace Dispatch
{
	public sealed partial class BookingServer
	{
		/// <summary>The states a booking passes through, one per notifications poll.</summary>
		static readonly Status[] Steps =
		{
			Status.BOOKED, Status.DUE, Status.JOBASSIGNED, Status.JOBASSIGNEDA,
			Status.STATUS_DRIVER_ARRIVED, Status.STATUS_PASSENGER_ONBOARD, Status.JOB_COMPLETED,
		};
		static readonly int Assigned = Array.IndexOf(Steps, Status.JOBASSIGNED), Arrived = Array.IndexOf(Steps, Status.STATUS_DRIVER_ARRIVED);

		/// <summary>A booking stays tracked this long after its last tracking request.</summary>
		static readonly TimeSpan TrackingLapse = TimeSpan.FromMinutes(1);

		/// <summary>Per device, the booking whose taxi it tracks and when it last asked.</summary>
		readonly Dictionary<string, (Trip Trip, DateTime At)> tracked = new Dictionary<string, (Trip Trip, DateTime At)>();

		PB.MessageToPhone Answer(PB.MessageToServer m, string baseUrl)
		{
			string device = m.DeviceInfo.DeviceId.ToBase64();
			byte[] body = null;
			string kind = "none";
			if (m.HasRequestSingleStepRegistration) { kind = "registration"; body = Register(m.RequestSingleStepRegistration).ToByteArray(); }
			else if (m.HasRequestFavouriteAddresses) { kind = "favourites"; body = Favourites(m.RequestFavouriteAddresses.TelephoneNumber).ToByteArray(); }
			else if (m.HasRequestAddressesWithSearchText)
			{
				var r = m.RequestAddressesWithSearchText;
				kind = "address search";
				body = AddressesByText(r.SearchText, r.House, r.Coordinate, r.HasAddressSearchRadius ? r.AddressSearchRadius : "", false).ToByteArray();
			}
			else if (m.HasRequestSummarisedAddressesWithSearchText)
			{
				var r = m.RequestSummarisedAddressesWithSearchText;
				kind = "summarised address search";
				body = AddressesByText(r.SearchText, "", r.Coordinate, r.HasAddressSearchRadius ? r.AddressSearchRadius : "", true).ToByteArray();
			}
			else if (m.HasRequestAddressesWithStreetid) { kind = "street"; body = AddressesByStreet(m.RequestAddressesWithStreetid.StreetId).ToByteArray(); }
			else if (m.HasRequestAddressesWithPostcode)
			{
				var r = m.RequestAddressesWithPostcode;
				kind = "postcode search";
				body = AddressesByPostcode(r.Postcode, r.House, r.Coordinate).ToByteArray();
			}
			else if (m.HasRequestNearestAddressForCoordinate) { kind = "nearest address"; body = NearestAddress(m.RequestNearestAddressForCoordinate.Coordinate).ToByteArray(); }
			else if (m.HasRequestMakeBooking) { kind = "make booking (" + m.RequestMakeBooking.BookingType + ")"; body = MakeBooking(m.RequestMakeBooking, device, baseUrl); }
			else if (m.HasRequestCancelBooking) { kind = "cancel booking"; body = Cancel(m.RequestCancelBooking.BookingId).ToByteArray(); }
			else if (m.HasRequestBookingStatus)
			{
				kind = "booking status";
				var answer = PB.ResponseBookingStatus.CreateBuilder();
				foreach (var trip in m.RequestBookingStatus.BookingIdList.Select(Find).Where(t => t != null))
					answer.AddStatusUpdate(Update(trip));
				body = answer.Build().ToByteArray();
			}
			else if (m.HasRequestNotifications) { kind = "notifications"; body = Notifications(device).ToByteArray(); }
			else if (m.HasRequestDriverTracking) { kind = "driver tracking"; body = Track(device, m.RequestDriverTracking.BookingId).ToByteArray(); }
			else if (m.HasRequestPlayList) { kind = "play list"; body = PlayList(m.RequestPlayList.BookingId, baseUrl).ToByteArray(); }
			else if (m.HasRequestCoupon) { kind = "coupon"; body = Coupon(m.RequestCoupon).ToByteArray(); }
			if (m.HasRequestMakeBooking || m.HasRequestCancelBooking || m.HasRequestNotifications || m.HasRequestDriverTracking) SaveTrips();
			Log?.WriteLine("[dispatch] " + kind + " from " + m.DeviceInfo.CvsVersion);

			var reply = PB.MessageToPhone.CreateBuilder().SetTaxiCompanyConfig(CompanyConfig());
			Version app = VersionIn(m.DeviceInfo.CvsVersion), minimum = VersionIn(Setting("MinimumAppVersion"));
			if (app != null && minimum != null && app < minimum)
				reply.SetAppUpdateDetails(PB.AppUpdateDetails.CreateBuilder().SetDownloadUrl(Setting("UpdateDownloadUrl"))
					.SetDisplayMessageTitle(Setting("UpdateTitle")).SetDisplayMessageBody(Setting("UpdateMessage")).Build());
			if (body != null) reply.SetMessageBody(ByteString.CopyFrom(body));
			return reply.Build();
		}

		/// <summary>The first number in the text ("Version 1.2"), with missing parts as 0; null when there is none.</summary>
		static Version VersionIn(string text)
		{
			Match m = Regex.Match(text ?? "", @"\d+(\.\d+){0,3}");
			if (!m.Success) return null;
			int[] parts = m.Value.Split('.').Select(int.Parse).Concat(new int[4]).Take(4).ToArray();
			return new Version(parts[0], parts[1], parts[2], parts[3]);
		}

		/// <summary>
		/// The config from the settings: each setting named like a TaxiCompanySettings or
		/// PaymentOptions field fills that field.
		/// </summary>
		PB.CompanyConfig CompanyConfig()
		{
			var settings = PB.TaxiCompanySettings.CreateBuilder();
			var payment = PB.PaymentOptions.CreateBuilder();
			foreach (var setting in Settings)
				foreach (object builder in new object[] { settings, payment })
				{
					var field = builder.GetType().GetProperty(setting.Key);
					if (field == null || !field.CanWrite) continue;
					if (field.PropertyType == typeof(bool)) field.SetValue(builder, Flag(setting.Key));
					else if (field.PropertyType == typeof(int)) field.SetValue(builder, (int)Number(setting.Value));
					else if (field.PropertyType == typeof(string)) field.SetValue(builder, setting.Value);
				}
			settings.SetPaymentOptions(payment.Build());
			var vehicles = PB.VehicleTypeList.CreateBuilder();
			foreach (string[] v in List(Setting("VehicleTypes")))
				vehicles.AddVehicleTypes(PB.VehicleTypeInfo.CreateBuilder().SetId(int.Parse(v[0])).SetName(v[1]).SetCabxvehicletype(v[2]).SetMaxPassengers(int.Parse(v[3])).Build());
			var requirements = PB.BookingRequirementList.CreateBuilder();
			foreach (string[] r in List(Setting("BookingRequirements")))
				requirements.AddBookingRequirements(PB.BookingRequirementInfo.CreateBuilder().SetId(int.Parse(r[0])).SetDisplayName(r[1]).SetCabxName(r[2]).Build());
			return PB.CompanyConfig.CreateBuilder().SetVehicleTypeList(vehicles.Build()).SetBookingRequirementsList(requirements.Build())
				.SetTaxiCompanySettings(settings.Build()).Build();
		}

		/// <summary>Texts a fresh four-digit code to the phone and returns it with the registration details.</summary>
		PB.ResponseSingleStepRegistration Register(PB.RequestSingleStepRegistration r)
		{
			string code = random.Next(10000).ToString("D4");
			string name = r.Name.Trim();
			int space = name.IndexOf(' ');
			string text = string.Format("SMS to {0}: {1} is your {2} verification code.", r.PhoneNumber, code, Setting("CompanyName"));
			TextMessages.Add(text);
			Log?.WriteLine("[dispatch] " + text);
			return PB.ResponseSingleStepRegistration.CreateBuilder().SetVerificationCode(code)
				.SetRegistrationDetails(PB.RegistrationDetails.CreateBuilder().SetPhoneNumber(r.PhoneNumber).SetEmailAddress(r.EmailAddress)
					.SetFirstName(space < 0 ? name : name.Substring(0, space)).SetLastName(space < 0 ? "" : name.Substring(space + 1).Trim()).Build())
				.Build();
		}

		byte[] MakeBooking(PB.RequestMakeBooking r, string device, string baseUrl)
		{
			PB.Booking b = r.Booking;
			string vendor, fare, cost;
			string quoteError = Quote(b, out vendor, out fare, out cost);
			if (r.BookingType == PB.BookingType.BOOKING_TYPE_ESTIMATE_ONLY)
			{
				var estimate = PB.ResponseMakeBookingEstimateOnly.CreateBuilder().SetAppVendorId(Setting("VendorId")).SetSelectedVendorId(vendor);
				return (quoteError != null ? estimate.SetErrorMessage(quoteError) : estimate.SetEstimatedFare(fare).SetEstimatedCost(cost)).Build().ToByteArray();
			}
			var answer = PB.ResponseMakeBooking.CreateBuilder();
			string failure = Refusal(r, quoteError);
			if (failure != null) return answer.SetSuccess(false).SetFailureReason(failure).Build().ToByteArray();
			// The app's Retry resends the same booking id: answer it with the booking already taken.
			Trip trip = Find(b.BookingId);
			if (trip == null)
			{
				trip = new Trip
				{
					Device = device, Id = b.BookingId, Booking = b, Reference = Setting("ReferencePrefix") + (10001 + trips.Count),
					Phone = new string(r.Customer.PhoneNumber.Where(char.IsDigit).ToArray()),
					Fare = r.PricingInfo.Price.Length > 0 ? r.PricingInfo.Price : fare ?? "",
				};
				trips.Add(trip);
				Log?.WriteLine("[dispatch] booked " + trip.Reference + " for " + r.Customer.Name);
			}
			answer.SetSuccess(true).SetBookingReference(trip.Reference).SetBookingStatus(Update(trip));
			if (r.BookingType == PB.BookingType.BOOKING_TYPE_CARD)
				answer.SetCardPaymentInfo(PB.CardPaymentInfo.CreateBuilder().SetCardPaymentUrl(baseUrl + "/pay/" + Uri.EscapeDataString(trip.Reference)).Build());
			return answer.Build().ToByteArray();
		}

		/// <summary>
		/// The fare of the cheapest vendor (this company, plus the cab exchange vendors when the
		/// exchange is on) for the straight-line distance; an error text when none can be quoted.
		/// </summary>
		string Quote(PB.Booking b, out string vendor, out string fare, out string cost)
		{
			vendor = Setting("VendorId");
			fare = cost = null;
			if (!b.HasPickup || !Known(b.Pickup.Coordinate)) return "A FARE CAN'T BE QUOTED WITHOUT A PICKUP ADDRESS";
			if (!b.HasDestination || !Known(b.Destination.Coordinate)) return "A FARE CAN'T BE QUOTED WITHOUT A DESTINATION";
			double km = Km(b.Pickup.Coordinate.Latitude, b.Pickup.Coordinate.Longitude, b.Destination.Coordinate.Latitude, b.Destination.Coordinate.Longitude);
			if (km < 0.05) return "THE PICKUP AND THE DESTINATION ARE THE SAME PLACE";
			if (km > Number(Setting("MaxQuoteKm"))) return "THE JOURNEY IS TOO LONG TO QUOTE";
			var vendors = new List<string[]> { new[] { vendor, Setting("FareBase"), Setting("FarePerKm") } };
			if (Flag("CabExchangeEnabled")) vendors.AddRange(List(Setting("ExchangeVendors")));
			var best = vendors.Select(v => new { Id = v[0], Cost = Number(v[1]) + Number(v[2]) * km }).OrderBy(v => v.Cost).First();
			vendor = best.Id;
			cost = Money(best.Cost);
			fare = Money(best.Cost + Number(Setting("BookingFee")));
			return null;
		}

		string Refusal(PB.RequestMakeBooking r, string quoteError)
		{
			PB.Booking b = r.Booking;
			if (b.BookingId.Length == 0) return "THE BOOKING HAS NO ID";
			if (!b.HasPickup || !Known(b.Pickup.Coordinate)) return "THE PICKUP ADDRESS IS MISSING";
			if (!b.HasDestination && !Flag("DestinationIsNotRequired")) return "A DESTINATION IS REQUIRED";
			string[] vehicle = List(Setting("VehicleTypes")).FirstOrDefault(v => int.Parse(v[0]) == b.BookingOptions.VehicleTypeId);
			if (vehicle == null) return "THE VEHICLE TYPE IS NOT AVAILABLE";
			if (b.BookingOptions.NumberOfPassengers > int.Parse(vehicle[3]))
				return string.Format("A {0} TAKES AT MOST {1} PASSENGERS", vehicle[1].ToUpperInvariant(), vehicle[3]);
			switch (r.BookingType)
			{
				case PB.BookingType.BOOKING_TYPE_CASH:
					return Flag("DontAllowCashPayments") ? "CASH PAYMENTS ARE NOT ACCEPTED" : null;
				case PB.BookingType.BOOKING_TYPE_CARD:
					return !Flag("AllowCardPayments") ? "CARD PAYMENTS ARE NOT ACCEPTED" : quoteError;
				case PB.BookingType.BOOKING_TYPE_ACCOUNT:
					if (!Flag("AllowAccountBookings")) return "ACCOUNT BOOKINGS ARE NOT ACCEPTED";
					string code = b.AccountCode.Length > 0 ? b.AccountCode : r.Customer.AccountCode;
					string password = b.AccountPassword.Length > 0 ? b.AccountPassword : r.Customer.AccountPassword;
					return accounts.Any(a => a.Code.Equals(code.Trim(), StringComparison.OrdinalIgnoreCase) && a.Password == password) ? null : "ACCOUNT DETAILS ARE INVALID";
			}
			return "THE PAYMENT TYPE IS NOT KNOWN";
		}

		Trip Find(ByteString bookingId)
		{
			return trips.Find(t => t.Id.Equals(bookingId));
		}

		static bool Active(Trip trip)
		{
			return !trip.Cancelled && trip.Step < Steps.Length - 1;
		}

		PB.BookingStatusUpdate Update(Trip trip)
		{
			var info = PB.BookingStatusInfo.CreateBuilder().SetStatus(trip.Cancelled ? Status.JOB_CANCELLED : Steps[trip.Step]);
			if (trip.Taxi != null && Active(trip))
			{
				var taxi = PB.TaxiInfo.CreateBuilder()
					.SetVehicle(PB.Vehicle.CreateBuilder().SetColor(trip.Taxi.Colour).SetMake(trip.Taxi.Make).SetModel(trip.Taxi.Model).SetReg(trip.Taxi.Registration).Build());
				// The taxi's position goes only into the updates of the booking its phone tracks.
				if (tracked.TryGetValue(trip.Device, out var t) && t.Trip == trip && DateTime.UtcNow - t.At < TrackingLapse)
					taxi.SetCoordinate(PB.Coordinate.CreateBuilder().SetLatitude((float)trip.TaxiLatitude).SetLongitude((float)trip.TaxiLongitude).Build());
				info.SetTaxiInfo(taxi.Build());
				if (trip.Step < Arrived)
				{
					var pickup = trip.Booking.Pickup.Coordinate;
					double km = Km(trip.TaxiLatitude, trip.TaxiLongitude, pickup.Latitude, pickup.Longitude);
					info.SetEta(Math.Max(1, (int)Math.Ceiling(km / Math.Max(1, Number(Setting("TaxiSpeedKmh"))) * 60)));
				}
			}
			return PB.BookingStatusUpdate.CreateBuilder().SetBookingId(trip.Id).SetBookingStatusInfo(info.Build()).Build();
		}

		PB.ResponseCancelBooking Cancel(ByteString bookingId)
		{
			Trip trip = Find(bookingId);
			if (trip == null) return PB.ResponseCancelBooking.DefaultInstance;
			if (Active(trip))
			{
				trip.Cancelled = true;
				Release(trip);
				Log?.WriteLine("[dispatch] cancelled " + trip.Reference);
			}
			return PB.ResponseCancelBooking.CreateBuilder().SetBookingStatus(Update(trip)).Build();
		}

		/// <summary>
		/// Moves each active booking of the device one state on (a taxi is assigned at
		/// JOBASSIGNED, reaches the pickup at STATUS_DRIVER_ARRIVED and the destination at the
		/// end), and tells of the first booking with offers not yet announced.
		/// </summary>
		PB.ResponseNotifications Notifications(string device)
		{
			var answer = PB.ResponseNotifications.CreateBuilder();
			foreach (Trip trip in trips.Where(t => t.Device == device && Active(t)))
				if (Advance(trip))
					answer.AddBookingStatusUpdates(Update(trip));
			Trip media = trips.FirstOrDefault(t => t.Device == device && Active(t) && !t.MediaSent && OffersFor(t).Any());
			if (media != null)
			{
				media.MediaSent = true;
				answer.SetCabMediaSummary(PB.CabMediaSummary.CreateBuilder().SetBookingId(media.Id.ToBase64()).SetNumberOfOffers(OffersFor(media).Count()).Build());
			}
			return answer.Build();
		}

		bool Advance(Trip trip)
		{
			if (trip.Step + 1 == Assigned)
			{
				// The nearest taxi that no active booking holds; without one the booking stays due.
				var pickup = trip.Booking.Pickup.Coordinate;
				trip.Taxi = fleet.Where(taxi => !trips.Any(t => t.Taxi == taxi && Active(t)))
					.OrderBy(taxi => Km(taxi.Latitude, taxi.Longitude, pickup.Latitude, pickup.Longitude)).FirstOrDefault();
				if (trip.Taxi == null) return false;
				trip.TaxiLatitude = trip.Taxi.Latitude;
				trip.TaxiLongitude = trip.Taxi.Longitude;
			}
			trip.Step++;
			if (trip.Taxi != null)
			{
				// Evenly along the way: to the pickup by STATUS_DRIVER_ARRIVED, then to the destination by the end.
				MoveTaxi(trip, 1.0 / ((trip.Step <= Arrived ? Arrived : Steps.Length - 1) - trip.Step + 1));
				if (!Active(trip)) Release(trip);
			}
			return true;
		}

		/// <summary>Moves the taxi the given part of the way to its next stop: the pickup, then the destination (if known).</summary>
		static void MoveTaxi(Trip trip, double part)
		{
			var destination = trip.Booking.Destination;
			var stop = trip.Step <= Arrived || !trip.Booking.HasDestination || !Known(destination.Coordinate) ? trip.Booking.Pickup.Coordinate : destination.Coordinate;
			trip.TaxiLatitude += (stop.Latitude - trip.TaxiLatitude) * part;
			trip.TaxiLongitude += (stop.Longitude - trip.TaxiLongitude) * part;
		}

		/// <summary>The taxi waits where the booking left it.</summary>
		static void Release(Trip trip)
		{
			if (trip.Taxi == null) return;
			trip.Taxi.Latitude = trip.TaxiLatitude;
			trip.Taxi.Longitude = trip.TaxiLongitude;
		}

		/// <summary>
		/// Makes the booking the one its device tracks, and answers the taxi's position now: a
		/// tracked taxi on its way covers a fifth of what is left to its next stop.
		/// </summary>
		PB.ResponseBookingStatus Track(string device, ByteString bookingId)
		{
			var answer = PB.ResponseBookingStatus.CreateBuilder();
			Trip trip = Find(bookingId);
			if (trip == null) return answer.Build();
			tracked[device] = (trip, DateTime.UtcNow);
			if (trip.Taxi != null && Active(trip) && trip.Step != Arrived)
				MoveTaxi(trip, 0.2);
			return answer.AddStatusUpdate(Update(trip)).Build();
		}

		/// <summary>Offers whose area (postcode district prefix, or *) covers the booking's pickup or destination.</summary>
		IEnumerable<Offer> OffersFor(Trip trip)
		{
			var districts = new[] { trip.Booking.Pickup, trip.Booking.Destination }.Where(a => a != null && a.Postcode.Length > 0)
				.Select(a => a.Postcode.Split(' ')[0].ToUpperInvariant()).ToList();
			return offers.Where(o => o.Area == "*" || districts.Any(d => d.StartsWith(o.Area.ToUpperInvariant())));
		}

		PB.ResponsePlayList PlayList(string bookingId, string baseUrl)
		{
			Trip trip = trips.Find(t => t.Id.ToBase64() == bookingId);
			if (trip == null || !OffersFor(trip).Any()) return PB.ResponsePlayList.DefaultInstance;
			var list = PB.PlayList.CreateBuilder().SetBookingId(bookingId).SetZaltelioBookingId(trip.Reference).SetOutletId((int)Number(Setting("OutletId")));
			foreach (var category in OffersFor(trip).GroupBy(o => o.Category))
			{
				var c = PB.Category.CreateBuilder().SetName(category.Key);
				foreach (Offer o in category)
					c.AddOffers(PB.Offer.CreateBuilder().SetImageUrl(baseUrl + "/media/" + o.Id + ".png").SetCouponId(o.CouponId).Build());
				list.AddCategories(c.Build());
			}
			return PB.ResponsePlayList.CreateBuilder().SetPlayList(list.Build()).Build();
		}

		/// <summary>The coupon of an offer in the booking's play list, with a code kept per booking.</summary>
		PB.ResponseCoupon Coupon(PB.RequestCoupon r)
		{
			Trip trip = trips.Find(t => t.Reference == r.ZaltelioBookingId && t.Id.ToBase64() == r.UniqueBookingId);
			Offer offer = trip == null ? null : OffersFor(trip).FirstOrDefault(o => o.CouponId.Length > 0 && o.CouponId == r.CouponId);
			if (offer == null || r.OutletId != (int)Number(Setting("OutletId"))) return PB.ResponseCoupon.DefaultInstance;
			string code;
			if (!trip.Coupons.TryGetValue(offer.CouponId, out code))
				trip.Coupons[offer.CouponId] = code = offer.CodePrefix + "-" + random.Next(100000).ToString("D5", CultureInfo.InvariantCulture);
			return PB.ResponseCoupon.CreateBuilder().SetCoupon(PB.Coupon.CreateBuilder().SetCouponId(offer.CouponId)
				.SetTitle(offer.CouponTitle).SetCodeText(code).SetHelpText(offer.HelpText).Build()).Build();
		}
	}
}
