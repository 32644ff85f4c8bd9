// Stand-in for the dispatch server's data store: the company settings, gazetteer, accounts, taxis
// and cab media offers it reads from the small files in Data/ (copied to BookingServerData/), and
// the bookings it takes, kept in a plain text file when it is given one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Google.ProtocolBuffers;

namespace Dispatch
{
	/// <summary>One row of the gazetteer; rows sharing a street id are one address with several numbers.</summary>
	class Place
	{
		public long Id, StreetId;
		public string Name, House, Street, Town, Postcode;
		public double Latitude, Longitude;
		public string[] Words;
	}

	class Account
	{
		public string Code, Password, Phone;
		public long[] Favourites;
	}

	class Taxi
	{
		public string CallSign, Colour, Make, Model, Registration;
		public double Latitude, Longitude;
	}

	class Offer
	{
		public string Id, Category, Title, CouponId, CouponTitle, CodePrefix, HelpText, Colour, Area;
	}

	/// <summary>A booking the server has taken, with its progress.</summary>
	class Trip
	{
		public string Device, Reference, Phone, Fare;
		public ByteString Id;
		public PB.Booking Booking;
		public int Step;
		public bool Cancelled, MediaSent;
		public Taxi Taxi;
		public double TaxiLatitude, TaxiLongitude;
		public readonly Dictionary<string, string> Coupons = new Dictionary<string, string>();
	}

	public sealed partial class BookingServer
	{
		/// <summary>The company settings (settings.txt); tests may change them while the server runs.</summary>
		public IDictionary<string, string> Settings { get; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The text messages it would have sent, newest last.</summary>
		public IList<string> TextMessages { get; } = new List<string>();

		readonly List<Place> places = new List<Place>();
		readonly List<Account> accounts = new List<Account>();
		readonly List<Taxi> fleet = new List<Taxi>();
		readonly List<Offer> offers = new List<Offer>();
		readonly List<Trip> trips = new List<Trip>();
		readonly Random random = new Random();

		/// <summary>Where the trips are kept from one run to the next; null keeps them only in memory.</summary>
		readonly string tripsFile;

		BookingServer(string folder, string tripsFile)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(folder, "settings.txt")))
			{
				int equals = line.IndexOf('=');
				if (!line.TrimStart().StartsWith("#") && equals > 0)
					Settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
			foreach (string[] r in Rows(folder, "addresses.txt"))
				places.Add(new Place
				{
					Id = long.Parse(r[0]), StreetId = long.Parse(r[1]), Name = r[2], House = r[3], Street = r[4], Town = r[5], Postcode = r[6],
					Latitude = Number(r[7]), Longitude = Number(r[8]),
					Words = Words(string.Join(" ", r[2], r[3], r[4], r[5], r[6], r[6].Replace(" ", ""))),
				});
			foreach (string[] r in Rows(folder, "accounts.txt"))
				accounts.Add(new Account { Code = r[0], Password = r[1], Phone = r[3], Favourites = r[4].Split(',').Select(long.Parse).ToArray() });
			foreach (string[] r in Rows(folder, "fleet.txt"))
				fleet.Add(new Taxi { CallSign = r[0], Colour = r[1], Make = r[2], Model = r[3], Registration = r[4], Latitude = Number(r[5]), Longitude = Number(r[6]) });
			foreach (string[] r in Rows(folder, "offers.txt"))
				offers.Add(new Offer { Id = r[0], Category = r[1], Title = r[2], CouponId = r[3], CouponTitle = r[4], CodePrefix = r[5], HelpText = r[6], Colour = r[7], Area = r[8] });
			this.tripsFile = tripsFile;
			if (tripsFile != null && File.Exists(tripsFile))
				foreach (string[] r in Rows("", tripsFile))
					trips.Add(new Trip
					{
						Device = r[0], Id = ByteString.FromBase64(r[1]), Reference = r[2], Phone = r[3], Fare = r[4], Step = int.Parse(r[5]),
						Cancelled = bool.Parse(r[6]), MediaSent = bool.Parse(r[7]), Taxi = fleet.Find(taxi => taxi.CallSign == r[8]),
						TaxiLatitude = Number(r[9]), TaxiLongitude = Number(r[10]), Booking = PB.Booking.ParseFrom(Convert.FromBase64String(r[11])),
					});
		}

		/// <summary>Writes every trip to the trips file, one line each (the booking as its message bytes in base64).</summary>
		void SaveTrips()
		{
			if (tripsFile == null) return;
			File.WriteAllLines(tripsFile, new[] { "# Trips of the dispatch stand-in: device | id | reference | phone | fare | step | cancelled | offers announced | taxi | latitude | longitude | booking" }
				.Concat(trips.Select(t => string.Join(" | ", t.Device, t.Id.ToBase64(), t.Reference, t.Phone, t.Fare, t.Step, t.Cancelled, t.MediaSent, t.Taxi?.CallSign,
					t.TaxiLatitude.ToString("R", CultureInfo.InvariantCulture), t.TaxiLongitude.ToString("R", CultureInfo.InvariantCulture), Convert.ToBase64String(t.Booking.ToByteArray())))));
		}

		/// <summary>The '|'-separated, trimmed fields of each line that is not blank or a comment.</summary>
		static IEnumerable<string[]> Rows(string folder, string file)
		{
			return File.ReadAllLines(Path.Combine(folder, file))
				.Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
				.Select(line => line.Split('|').Select(field => field.Trim()).ToArray());
		}

		static IEnumerable<string[]> List(string setting)
		{
			return setting.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(entry => entry.Split('|').Select(f => f.Trim()).ToArray());
		}

		static string[] Words(string text)
		{
			return Regex.Split(text.ToLowerInvariant(), "[^a-z0-9]+").Where(w => w.Length > 0).ToArray();
		}

		static double Number(string text)
		{
			double value;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		string Setting(string key)
		{
			string value;
			return Settings.TryGetValue(key, out value) ? value : "";
		}

		bool Flag(string key)
		{
			string value = Setting(key);
			return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1";
		}

		static string Money(double amount)
		{
			return amount.ToString("0.00", CultureInfo.InvariantCulture);
		}

		/// <summary>Straight-line distance in kilometres.</summary>
		static double Km(double latitude1, double longitude1, double latitude2, double longitude2)
		{
			double rad = Math.PI / 180, dLat = (latitude2 - latitude1) * rad, dLon = (longitude2 - longitude1) * rad;
			double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(latitude1 * rad) * Math.Cos(latitude2 * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		}
	}
}
