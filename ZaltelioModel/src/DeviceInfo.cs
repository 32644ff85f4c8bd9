using System;
using System.Linq;
using System.Text;
using Zaltelio.ProtoBufMessages;
using Zaltelio.ProtoBufMessages.IphoneMessaging;
using Google.ProtocolBuffers;
using SQLite;

// ReSharper disable once CheckNamespace
namespace Zaltelio.Model
{
	public class DeviceInfo
	{
		const int ApplicationIdentifierKey = 231782439;

		const string
			ApplicationIdentifier_Zaltelio = "Zaltelio @ www.studio.example";

		const string
			ApplicationIdentifier_GalbeRen = "GalbeRen @ www.studio.example";

		static readonly ApnsInfo EmptyApnsInfo;

		/// <summary>
		/// Runs on first use of DeviceInfo and needs ApplicationDatabase.Connection to be open by
		/// then.
		/// </summary>
		static DeviceInfo()
		{
			// Android has no push token, so every message carries this fixed placeholder in place
			// of one.
			EmptyApnsInfo = ApnsInfo.CreateBuilder()
				.SetTokenProduction("ANDROID".ToByteString())
				.SetUseProduction(1)
				.Build();

			// Check if the table actually exists in the database
			if (ApplicationDatabase.Connection.ExecuteScalar<int> ("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'DeviceSettings'") > 0) {
				// (if so) try to load the Id from the database (it might, or might not be there).
				Settings = ApplicationDatabase.Connection.Query<DeviceSettings> ("SELECT * FROM DeviceSettings").FirstOrDefault ();
			}

			// Delete all the device settings in the database and replace them with the new one
			ApplicationDatabase.Connection.Execute("DROP TABLE IF EXISTS DeviceSettings");
			// The table is recreated on every start, so the id read above must be held in Settings
			// before the drop, or a new id would be issued each launch.
			ApplicationDatabase.Connection.Execute("CREATE TABLE DeviceSettings (DeviceId BLOB)");

			// A missing table or an empty row gives a fresh random 16-byte id, which then stays
			// fixed through later starts.
			if (Settings == null) {
				// If it isn't generate a new UUID for this device 
				Settings = new DeviceSettings {DeviceId = ByteString.CopyFrom(Guid.NewGuid().ToByteArray()).ToByteArray()};
			}

			// And save it to the database
			ApplicationDatabase.Connection.Execute("INSERT INTO DeviceSettings (DeviceId) VALUES (?)", Settings.DeviceId);
		}

		static DeviceSettings Settings { get; set; }

		public static Zaltelio.ProtoBufMessages.DeviceInfo ToProtocolBuffers()
		{
			var cvsVersion = "Version " + Utils.getAppVersion();

			var bundleId = AppConfig.BundleIdentifier;

			// With a company chosen the identifier becomes "<bundle>-<companyId>", so the key
			// below changes with the company.
			if (Bookings.CurrentCompany != null)
			{
				bundleId = bundleId + "-" + Bookings.CurrentCompany.Id;
			}

			var bundleIdBytes = Encoding.UTF8.GetBytes(bundleId);

			// The native call works on the array in place, so it is handed a copy; the plain bytes
			// go into the message, and the key comes from the native output.
			var appKey = Encryption.EncryptLight((byte[])bundleIdBytes.Clone());

			var deviceInfo = Zaltelio.ProtoBufMessages.DeviceInfo.CreateBuilder()
				.SetDeviceId(ByteString.CopyFrom(Settings.DeviceId))
				.SetApplicationIdentifier(ByteString.CopyFrom(bundleIdBytes))
				.SetApplicationIdentifierKey(appKey)
				.SetCvsVersion(cvsVersion)
				.SetApnsInfo(EmptyApnsInfo)
				.Build();

			Console.WriteLine("" + deviceInfo);

			return deviceInfo;
		}
	}
}
