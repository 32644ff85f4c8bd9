/*
 * Keeps favourite addresses as protocol-buffer bytes in a SQLite FavouriteAddress table keyed by
 * the address Id. FavouriteAddress turns an Address into a row and back, and FavouriteAddresses
 * uses it to add or replace, list, remove and clear rows.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Address = PB.Address;

namespace Zaltelio.Model
{
	public class FavouriteAddress
	{
		[PrimaryKey]
		public long Id { get; set; }

		public byte[] SerializedData { get; set; }

		public Address Deserialize()
		{
			return Address.ParseFrom(SerializedData);
		}

		public static FavouriteAddress Serialize(Address aAddress)
		{
			return new FavouriteAddress
			{
				Id = aAddress.Id,
				SerializedData = aAddress.ToByteArray()
			};
		}
	}

	public class FavouriteAddresses
	{
		public static void Add(Address aAddress)
		{
			FavouriteAddress favourite = FavouriteAddress.Serialize(aAddress);

			// Checking first means adding the same Id twice replaces the stored bytes instead of
			// inserting a second row with a clashing primary key.
			if (IsAlreadyPresentInDatabase(aAddress.Id))
			{
				ApplicationDatabase.Connection.Update(favourite);
			}
			else
			{
				ApplicationDatabase.Connection.Insert(favourite);
			}
		}

		private static bool IsAlreadyPresentInDatabase(long aId)
		{
			string sql = "SELECT COUNT(*) FROM FavouriteAddress WHERE Id=?";
			long result = ApplicationDatabase.Connection.ExecuteScalar<long>(sql, aId);
			return result > 0;
		}

		public static List<Address> GetAll()
		{
			string sql = "SELECT * FROM FavouriteAddress";

			return ApplicationDatabase.Connection.Query<FavouriteAddress>(sql)
				.Select(serializedAddress => serializedAddress.Deserialize())
				.ToList();
		}

		public static void Remove(Address aAddress)
		{
			// Only the Id of the rebuilt row matters here, because the delete matches on the
			// [PrimaryKey] column.
			FavouriteAddress serializedAddress = FavouriteAddress.Serialize(aAddress);
			ApplicationDatabase.Connection.Delete(serializedAddress);
		}

		public static void ClearAll()
		{
			ApplicationDatabase.Connection.Execute("DELETE FROM FavouriteAddress");
		}
	}
}
