/*
 * Holds the user's contact and account fields in a UserDetails table. Save always inserts a new
 * row, and Load returns the newest by rowid, or a blank object when there is none, so older saves
 * stay but are never read here.
 */
using Zaltelio.ProtoBufMessages;
using Google.ProtocolBuffers;
using System.Security.Cryptography;
using System.Linq;

namespace Zaltelio.Model
{
	public class UserDetails
	{
		public string Name { get; set; }

		public string EmailAddress { get; set; }

		public string PhoneNumber { get; set; }

		public string AccountCode { get; set; }

		public string AccountPassword { get; set; }

		public bool IsValid()
		{
			// Only Name and PhoneNumber are required; email and account fields may be blank.
			foreach (var str in new[] { this.Name, this.PhoneNumber }) {
				if (string.IsNullOrWhiteSpace (str)) {
					return false;
				}
			}

			return true;
		}

		public override string ToString()
		{
			// string.Join turns a null email into an empty entry, giving "name, , phone".
			return string.Join (", ", new[] { this.Name, this.EmailAddress, this.PhoneNumber });
		}

		public void Save()
		{
			ApplicationDatabase.Connection.Insert (this);
		}

		public static UserDetails Load()
		{
			var sql = "SELECT * FROM UserDetails ORDER BY rowid DESC LIMIT 1";
			return ApplicationDatabase.Connection.Query<UserDetails> (sql).FirstOrDefault () ?? new UserDetails();
		}
	}
}
