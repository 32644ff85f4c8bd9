/*
 * Holds the taxi company's vehicle types, booking requirements and settings in one shared
 * instance, Current, and mirrors them in three SQLite tables. On first use the static constructor
 * reads any rows left from an earlier run, recreates the tables, fills empty defaults and writes
 * the values back. Messaging replaces the in-memory values from server replies and then calls
 * Update, which rewrites all three tables in one transaction at most once every ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaltelio.Model
{
	/// <summary>
	/// One booking option; Name comes from the server's display name, and the properties map by
	/// name onto the BookingRequirement table columns.
	/// </summary>
	public class BookingRequirement
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string CabXName { get; set; }
	}

	/// <summary>
	/// One vehicle class; CabXType is copied from the server's Cabxvehicletype field, and the
	/// properties map by name onto the VehicleType table columns.
	/// </summary>
	public class VehicleType
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public int MaxPassengers { get; set; }

		public string CabXType { get; set; }
	}

	/// <summary>
	/// Flat copy of the server's company settings; Update stores each bool as INT 1 or 0, and
	/// LocationPollingInSeconds arrives from Messaging with 0 already replaced by 30.
	/// </summary>
	public class TaxiSettings
	{
        public bool DestinationIsNotRequired { get; set; }

        public bool AllowCardPayments { get; set; }

        public bool DontAllowCashPayments { get; set; }

		public bool RequestFareEstimatesForCashPayments { get; set; }

		public bool AllowCabmedia { get; set; }

		public int LocationPollingInSeconds { get; set; }

		public bool CabExchangeEnabled { get; set; }

		public string PrivacyPolicyURL { get; set; }

		public string AddressSearchRadius { get; set; }

		public bool AddressNumberAfterStreet { get; set; }

		public bool HideAddressNumber { get; set; }

		public bool UseGoogleAddressSearch { get; set; }

		public bool DisableAddressSearch { get; set; }

		public bool DisablePostcodeSearch { get; set; }

		public bool HideMapAddressNumber { get; set; }

		public bool ForceMapAddressNumber { get; set; }

		public bool AllowAccountBookings { get; set; }

		public bool ShowMapStreetOnly { get; set; }

		public bool HideMapRedefineButton { get; set; }

		public bool AlternateAddressSearch { get; set; }

		public bool MapRefineFullAddress { get; set; }

		public string CurrencySymbol { get; set; }

		public bool ForceAsDirected { get; set; }
	}

	public class TaxiCompanyConfig
	{
		/// <summary>
		/// Ticks of the last completed write; 0 makes the elapsed time huge, so the next Update
		/// always writes.
		/// </summary>
		long lastUpdate = 0;

		/// <summary>
		/// Static field initializers run before the static constructor body, so Current exists by
		/// the time the constructor fills it from the database.
		/// </summary>
		public static TaxiCompanyConfig Current = new TaxiCompanyConfig();

		static TaxiCompanyConfig()
		{
			// Check if the table actually exists in the database
			if (ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'VehicleType'") > 0) {
				// (if so) try to load the settings from it (it might, or might not be there).
				Current.VehicleTypes = ApplicationDatabase.Connection.Query<VehicleType>("SELECT * FROM VehicleType");
			}

			// Each table is queried only when sqlite_master lists it, since selecting from a
			// missing table would raise an error on a first run.
			if (ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'BookingRequirement'") > 0) {
				Current.BookingRequirement = ApplicationDatabase.Connection.Query<BookingRequirement>("SELECT * FROM BookingRequirement");
			}

			if (ApplicationDatabase.Connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'TaxiSettings'") > 0) {
				Current.TaxiSettings = ApplicationDatabase.Connection.Query<TaxiSettings>("SELECT * FROM TaxiSettings").FirstOrDefault();
			}

			// Delete all the configuration settings in the database and replace them with the new one
			ApplicationDatabase.Connection.Execute("DROP TABLE IF EXISTS VehicleType");
			// Recreating drops the old rows and any older column layout, which is why the values
			// were read above first; these columns must match the INSERT statements in Update.
			ApplicationDatabase.Connection.Execute("CREATE TABLE VehicleType (Id INT, Name TEXT, CabXType TEXT, MaxPassengers INT)");

			ApplicationDatabase.Connection.Execute("DROP TABLE IF EXISTS BookingRequirement");
			ApplicationDatabase.Connection.Execute("CREATE TABLE BookingRequirement (Id INT, Name TEXT, CabXName TEXT)");

			ApplicationDatabase.Connection.Execute("DROP TABLE IF EXISTS TaxiSettings");
			ApplicationDatabase.Connection.Execute("CREATE TABLE TaxiSettings (DestinationIsNotRequired INT, AllowCardPayments INT, DontAllowCashPayments INT, RequestFareEstimatesForCashPayments INT, AllowCabmedia INT, LocationPollingInSeconds INT, CabExchangeEnabled INT, PrivacyPolicyURL TEXT, AddressSearchRadius TEXT,  AddressNumberAfterStreet INT, HideAddressNumber INT, UseGoogleAddressSearch INT, DisableAddressSearch INT, DisablePostcodeSearch INT, HideMapAddressNumber INT, ForceMapAddressNumber INT, AllowAccountBookings INT, ShowMapStreetOnly INT,HideMapRedefineButton INT, AlternateAddressSearch INT, MapRefineFullAddress INT, CurrencySymbol TEXT, ForceAsDirected INT)");

			// Check that the variables have been initialised to something, if not do it with default values
			if (Current.VehicleTypes == null) {
				// The table has just been recreated, so this yields an empty list rather than
				// null, which Update's loops and Messaging's Clear calls need.
				Current.VehicleTypes = ApplicationDatabase.Connection.Query<VehicleType>("SELECT * FROM VehicleType");
			}

			if (Current.BookingRequirement == null) {
				Current.BookingRequirement = ApplicationDatabase.Connection.Query<BookingRequirement>("SELECT * FROM BookingRequirement");
			}

			if (Current.TaxiSettings == null) {
				// A new TaxiSettings has every flag false, polling at 0 seconds and null strings
				// until a server reply replaces it.
				Current.TaxiSettings = new TaxiSettings ();
			}

			// Write the loaded values back into the recreated tables, and leave the ten-second
			// window open for the first server answer of the run.
			Current.Update ();
			Current.lastUpdate = 0;

		}

		/// <summary>
		/// Whether the taxi company requires a destination address for a booking
		/// </summary>
		public bool DestinationRequired {
			get {
                // True unless the server marked the destination as not required; with no settings
                // object it reads false.
                return TaxiSettings != null && !TaxiSettings.DestinationIsNotRequired;
			}
		}

		public IList<VehicleType> VehicleTypes { get; set; }

		public IList<BookingRequirement> BookingRequirement { get; set; }

		public TaxiSettings TaxiSettings { get; set; }

		/// <summary>
		/// Elapsed time is counted in whole seconds by integer division: with lastUpdate at 12.0 s,
		/// a call at 21.9 s gives 9 and writes nothing, while one at 22.0 s gives 10 and rewrites
		/// the tables.
		/// </summary>
		public void Update()
		{
			DateTime now = DateTime.Now;
			//We want to limit the updates to one every ten seconds, as often the server returns them
			if ((now.Ticks - this.lastUpdate) / TimeSpan.TicksPerSecond >= 10) {
				// The deletes and inserts for all three tables sit in one transaction and are
				// committed together by Commit below.
				ApplicationDatabase.Connection.BeginTransaction ();

				//VehicleType
				ApplicationDatabase.Connection.Execute ("DELETE FROM VehicleType");

				// Both lists and TaxiSettings must be non-null here; the static constructor sets
				// all three before its own Update call.
				foreach (VehicleType vehicleType in this.VehicleTypes) {
					ApplicationDatabase.Connection.Execute ("INSERT INTO VehicleType (Id, Name, CabXType, MaxPassengers) VALUES (?, ?, ?, ?)", vehicleType.Id, vehicleType.Name, vehicleType.CabXType, vehicleType.MaxPassengers);
				}

				//BookingRequirement
				ApplicationDatabase.Connection.Execute ("DELETE FROM BookingRequirement");

				foreach (BookingRequirement bookingRequirement in this.BookingRequirement) {
					ApplicationDatabase.Connection.Execute ("INSERT INTO BookingRequirement (Id, Name, CabXName) VALUES (?, ?, ?)", bookingRequirement.Id, bookingRequirement.Name, bookingRequirement.CabXName);
				}

				//TaxiSettings
				ApplicationDatabase.Connection.Execute ("DELETE FROM TaxiSettings");

				// Values follow the order of the column list, and bools are turned into 1 or 0 for
				// the INT columns.
				ApplicationDatabase.Connection.Execute ("INSERT INTO TaxiSettings (DestinationIsNotRequired, AllowCardPayments, DontAllowCashPayments, RequestFareEstimatesForCashPayments, AllowCabmedia, LocationPollingInSeconds, CabExchangeEnabled, PrivacyPolicyURL, AddressSearchRadius, AddressNumberAfterStreet, HideAddressNumber, UseGoogleAddressSearch, DisableAddressSearch, DisablePostcodeSearch, HideMapAddressNumber, ForceMapAddressNumber, AllowAccountBookings, ShowMapStreetOnly, HideMapRedefineButton, AlternateAddressSearch, MapRefineFullAddress, CurrencySymbol, ForceAsDirected ) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    TaxiSettings.DestinationIsNotRequired ? 1 : 0,
                    TaxiSettings.AllowCardPayments ? 1 : 0,
                    TaxiSettings.DontAllowCashPayments ? 1 : 0,
                    TaxiSettings.RequestFareEstimatesForCashPayments ? 1 : 0,
                    TaxiSettings.AllowCabmedia ? 1 : 0,
                    TaxiSettings.LocationPollingInSeconds,
                    TaxiSettings.CabExchangeEnabled ? 1 : 0,
                    TaxiSettings.PrivacyPolicyURL,
                    TaxiSettings.AddressSearchRadius,
                    TaxiSettings.AddressNumberAfterStreet ? 1 : 0,
                    TaxiSettings.HideAddressNumber ? 1 : 0,
                    TaxiSettings.UseGoogleAddressSearch ? 1 : 0,
					TaxiSettings.DisableAddressSearch ? 1 : 0,
					TaxiSettings.DisablePostcodeSearch ? 1 : 0,
					TaxiSettings.HideMapAddressNumber ? 1 : 0,
					TaxiSettings.ForceMapAddressNumber ? 1 : 0,
                    TaxiSettings.AllowAccountBookings ? 1 : 0,
                    TaxiSettings.ShowMapStreetOnly ? 1 : 0,
					TaxiSettings.HideMapRedefineButton ? 1 : 0,
					TaxiSettings.AlternateAddressSearch ? 1 : 0,
                    TaxiSettings.MapRefineFullAddress ? 1 : 0,
                    TaxiSettings.CurrencySymbol,
                    TaxiSettings.ForceAsDirected ? 1 : 0);

				ApplicationDatabase.Connection.Commit ();

				// The timestamp is taken after the commit, so the ten-second window starts when
				// the write finishes.
				this.lastUpdate = DateTime.Now.Ticks;
			}
		}
	}
}
