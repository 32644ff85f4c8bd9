// Stand-in for the dispatch server's address searches: text (full and summarised), street id,
// postcode, nearest to a coordinate, and a customer's favourites, all over its gazetteer
// (Data/addresses.txt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dispatch
{
	public sealed partial class BookingServer
	{
		/// <summary>
		/// Rows whose words start with every word of the text, within the radius (km) of the
		/// coordinate unless the radius is empty (nationwide); with a house number, only that number.
		/// Summarised, rows of one street collapse into one entry that needs a house number.
		/// </summary>
		PB.ResponseAddressList AddressesByText(string text, string house, PB.Coordinate at, string radius, bool summarised)
		{
			string[] words = Words(text);
			double km = Number(radius);
			var found = places.Where(p => words.Length > 0 && words.All(w => p.Words.Any(pw => pw.StartsWith(w))))
				.Where(p => radius.Trim().Length == 0 || km <= 0 || !Known(at) || Km(at.Latitude, at.Longitude, p.Latitude, p.Longitude) <= km)
				.Where(p => house.Trim().Length == 0 || p.House.Equals(house.Trim(), StringComparison.OrdinalIgnoreCase));
			var sorted = Sorted(found, at);
			if (!summarised) return Found(sorted.Select(ToAddress));
			return Found(sorted.GroupBy(p => p.StreetId).Select(street => street.Count() > 1 ? Summary(street.ToList()) : ToAddress(street.First())));
		}

		/// <summary>The numbered rows of an address with several street numbers.</summary>
		PB.ResponseAddressList AddressesByStreet(string streetId)
		{
			long id;
			long.TryParse(streetId, out id);
			return Found(Sorted(places.Where(p => p.StreetId == id), null).Select(ToAddress));
		}

		/// <summary>Rows whose postcode starts with the one given (spaces and case ignored), and the house number if any.</summary>
		PB.ResponseAddressList AddressesByPostcode(string postcode, string house, PB.Coordinate at)
		{
			string wanted = postcode.Replace(" ", "").ToUpperInvariant();
			return Found(Sorted(places.Where(p => wanted.Length > 0 && p.Postcode.Replace(" ", "").ToUpperInvariant().StartsWith(wanted))
				.Where(p => house.Trim().Length == 0 || p.House.Equals(house.Trim(), StringComparison.OrdinalIgnoreCase)), at).Select(ToAddress));
		}

		/// <summary>The nearest row, if it lies within the company's search radius (when one is set).</summary>
		PB.ResponseAddressList NearestAddress(PB.Coordinate at)
		{
			double km = Number(Setting("AddressSearchRadius"));
			return Found(Sorted(places, at).Take(1)
				.Where(p => km <= 0 || Km(at.Latitude, at.Longitude, p.Latitude, p.Longitude) <= km).Select(ToAddress));
		}

		/// <summary>The favourites of the account with this phone number, then the addresses of its bookings here.</summary>
		PB.ResponseFavouriteAddresses Favourites(string phone)
		{
			string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
			var list = accounts.Where(a => digits.Length > 0 && a.Phone == digits)
				.SelectMany(a => a.Favourites).Select(id => places.Find(p => p.Id == id)).Where(p => p != null).Select(ToAddress)
				.Concat(trips.Where(t => digits.Length > 0 && t.Phone == digits)
					.SelectMany(t => t.Booking.HasDestination ? new[] { t.Booking.Pickup, t.Booking.Destination } : new[] { t.Booking.Pickup }));
			var result = PB.ResponseFavouriteAddresses.CreateBuilder();
			foreach (var address in list.GroupBy(a => a.Id).Select(g => g.First()))
				result.AddFavouriteAddresses(address);
			return result.Build();
		}

		static bool Known(PB.Coordinate at)
		{
			return at != null && (at.Latitude != 0 || at.Longitude != 0);
		}

		/// <summary>Nearest first when there is a coordinate, else by street and house number.</summary>
		static List<Place> Sorted(IEnumerable<Place> rows, PB.Coordinate at)
		{
			return rows.OrderBy(p => Known(at) ? Km(at.Latitude, at.Longitude, p.Latitude, p.Longitude) : 0)
				.ThenBy(p => p.StreetId).ThenBy(p => Number(p.House)).ToList();
		}

		static PB.ResponseAddressList Found(IEnumerable<PB.Address> addresses)
		{
			return PB.ResponseAddressList.CreateBuilder().AddRangeAddresses(addresses.ToList()).Build();
		}

		PB.Address ToAddress(Place p)
		{
			string street = p.House.Length == 0 ? p.Street : Flag("AddressNumberAfterStreet") ? p.Street + " " + p.House : p.House + " " + p.Street;
			var lines = new List<string>();
			if (p.Name.Length > 0 && p.House.Length == 0) lines.Add(p.Name);
			lines.Add(street);
			lines.Add(p.Town);
			return PB.Address.CreateBuilder()
				.SetId(p.Id).AddRangeLines(lines).SetPostcode(p.Postcode).SetName(p.Name).SetStreet(p.Street).SetHouse(p.House).SetTown(p.Town)
				.SetDisplayText(string.Join(", ", new[] { p.Name, street, p.Town, p.Postcode }.Where(s => s.Length > 0)))
				.SetStreetText(p.Street + ", " + p.Town)
				.SetMultipleStreetNumbers(false)
				.SetCoordinate(PB.Coordinate.CreateBuilder().SetLatitude((float)p.Latitude).SetLongitude((float)p.Longitude).Build())
				.Build();
		}

		/// <summary>One entry for a street's rows: its street id, shared postcode (or district) and middle point.</summary>
		static PB.Address Summary(List<Place> street)
		{
			Place first = street[0];
			string district = first.Postcode.Split(' ')[0];
			string postcode = street.All(p => p.Postcode == first.Postcode) ? first.Postcode : street.All(p => p.Postcode.Split(' ')[0] == district) ? district : "";
			return PB.Address.CreateBuilder()
				.SetId(first.StreetId).AddLines(first.Street).AddLines(first.Town).SetPostcode(postcode).SetName("").SetStreet(first.Street).SetHouse("").SetTown(first.Town)
				.SetDisplayText(string.Join(", ", new[] { first.Street, first.Town, postcode }.Where(s => s.Length > 0)))
				.SetStreetText(first.Street + ", " + first.Town)
				.SetMultipleStreetNumbers(true)
				.SetCoordinate(PB.Coordinate.CreateBuilder().SetLatitude((float)street.Average(p => p.Latitude)).SetLongitude((float)street.Average(p => p.Longitude)).Build())
				.Build();
		}
	}
}
