/*
 * Builds outgoing server messages and unpacks incoming ones. CreateMessage puts device info, plus
 * whatever the caller's callback sets, into a MessageToServer and serializes it.
 * ProcessHeadersAndExtractMessageBody parses a MessageToPhone, copies any company configuration
 * into TaxiCompanyConfig.Current and stores it, records app-update details in the default shared
 * preferences, and returns the inner body bytes.
 */
using Google.ProtocolBuffers;
using System;
using Android.Content;
using Android.Preferences;
using Zaltelio.ProtoBufMessages;
using PB;

namespace Zaltelio.Model
{
	public class Messaging
	{
		public static byte[] CreateMessage<T>(T aMessageBody, System.Action<MessageToServer.Builder> SetMessageBody)
		{
			var message = MessageToServer.CreateBuilder();

			// Device info is rebuilt for every message, so each one carries the stored device Id
			// and the current bundle identifier, with the company Id appended when a company is
			// selected.
			message.SetDeviceInfo(DeviceInfo.ToProtocolBuffers());

			// The callback receives this same builder after device info is set, and whatever it
			// sets is serialized by Build below.
			SetMessageBody.Invoke(message);

			return message.Build().ToByteArray();
		}

		/// <summary>Remove the headers from the response messages and output the extracted message body.</summary>
		public static byte[] ProcessHeadersAndExtractMessageBody(Context context, byte[] aResponseMessage)
		{
			var headers = MessageToPhone.ParseFrom(aResponseMessage);

			Console.WriteLine(headers);

			// If the response carries the configuration of the taxi company, update anything that changes with this company
			if (headers.HasTaxiCompanyConfig)
			{
				// Both lists are emptied and then refilled, so afterwards they hold only what this
				// response listed; this relies on the TaxiCompanyConfig static constructor having
				// made them non-null.
				TaxiCompanyConfig.Current.VehicleTypes.Clear();

				foreach (var vehicleType in headers.TaxiCompanyConfig.VehicleTypeList.VehicleTypesList)
				{
					TaxiCompanyConfig.Current.VehicleTypes.Add(new VehicleType
					{
						Id = vehicleType.Id,
						Name = vehicleType.Name,
						CabXType = vehicleType.Cabxvehicletype,
						MaxPassengers = vehicleType.MaxPassengers
					});
				}

				TaxiCompanyConfig.Current.BookingRequirement.Clear();

				foreach (var bookingRequirement in headers.TaxiCompanyConfig.BookingRequirementsList.BookingRequirementsList)
				{
					TaxiCompanyConfig.Current.BookingRequirement.Add(new BookingRequirement
					{
						Id = bookingRequirement.Id,
						Name = bookingRequirement.DisplayName,
						CabXName = bookingRequirement.CabxName
					});
				}

				// The server gives seconds and 0 becomes 30.
				TaxiCompanyConfig.Current.TaxiSettings = new TaxiSettings
				{
					DestinationIsNotRequired = headers.TaxiCompanyConfig.TaxiCompanySettings.DestinationIsNotRequired,
					AllowCardPayments = headers.TaxiCompanyConfig.TaxiCompanySettings.PaymentOptions.AllowCardPayments,
					DontAllowCashPayments = headers.TaxiCompanyConfig.TaxiCompanySettings.PaymentOptions.DontAllowCashPayments,
					RequestFareEstimatesForCashPayments = headers.TaxiCompanyConfig.TaxiCompanySettings.PaymentOptions.RequestFareEstimatesForCashPayments,
					AllowCabmedia = headers.TaxiCompanyConfig.TaxiCompanySettings.AllowCabmedia,
					LocationPollingInSeconds = (headers.TaxiCompanyConfig.TaxiCompanySettings.DriverTrackingFrequencyInSeconds.IsZero(30)),
					CabExchangeEnabled = headers.TaxiCompanyConfig.TaxiCompanySettings.CabExchangeEnabled,
					PrivacyPolicyURL = headers.TaxiCompanyConfig.TaxiCompanySettings.PrivacyPolicyUrl,
					AddressSearchRadius = headers.TaxiCompanyConfig.TaxiCompanySettings.AddressSearchRadius,
					AddressNumberAfterStreet = headers.TaxiCompanyConfig.TaxiCompanySettings.AddressNumberAfterStreet,
					HideAddressNumber = headers.TaxiCompanyConfig.TaxiCompanySettings.HideAddressNumber,
					UseGoogleAddressSearch = headers.TaxiCompanyConfig.TaxiCompanySettings.UseGoogleAddressSearch,
					DisableAddressSearch = headers.TaxiCompanyConfig.TaxiCompanySettings.DisableAddressSearch,
					DisablePostcodeSearch = headers.TaxiCompanyConfig.TaxiCompanySettings.DisablePostcodeSearch,
					HideMapAddressNumber = headers.TaxiCompanyConfig.TaxiCompanySettings.HideMapAddressNumber,
					ForceMapAddressNumber = headers.TaxiCompanyConfig.TaxiCompanySettings.ForceMapAddressNumber,
					AllowAccountBookings = headers.TaxiCompanyConfig.TaxiCompanySettings.AllowAccountBookings,
					ShowMapStreetOnly = headers.TaxiCompanyConfig.TaxiCompanySettings.ShowMapStreetOnly,
					HideMapRedefineButton = headers.TaxiCompanyConfig.TaxiCompanySettings.HideMapRedefineButton,
					AlternateAddressSearch = headers.TaxiCompanyConfig.TaxiCompanySettings.AlternateAddressSearch,
					MapRefineFullAddress = headers.TaxiCompanyConfig.TaxiCompanySettings.MapRefineFullAddress,
					CurrencySymbol = headers.TaxiCompanyConfig.TaxiCompanySettings.CurrencySymbol,
					ForceAsDirected = headers.TaxiCompanyConfig.TaxiCompanySettings.ForceAsDirected
				};

				// Update writes to the database at most once every ten seconds: a second
				// configuration arriving eight seconds after the first changes the in-memory
				// values but leaves the tables unchanged until a later Update gets through.
				TaxiCompanyConfig.Current.Update();
			}

			// Check whether we must update the app and set access to settings
			var sharedPref = PreferenceManager.GetDefaultSharedPreferences(context);

			// When the response has no update details, the else branch resets the flag and clears
			// the three texts, so a prompt from an earlier response does not persist.
			if (headers.HasAppUpdateDetails)
			{
				sharedPref.Edit().PutBoolean("update_required", true).Commit();
				sharedPref.Edit().PutString("upgrade_url", headers.AppUpdateDetails.DownloadUrl).Commit();
				sharedPref.Edit().PutString("upgrade_title", headers.AppUpdateDetails.DisplayMessageTitle).Commit();
				sharedPref.Edit().PutString("upgrade_body", headers.AppUpdateDetails.DisplayMessageBody).Commit();
			}
			else
			{
				sharedPref.Edit().PutBoolean("update_required", false).Commit();
				sharedPref.Edit().PutString("upgrade_url", "").Commit();
				sharedPref.Edit().PutString("upgrade_title", "").Commit();
				sharedPref.Edit().PutString("upgrade_body", "").Commit();
			}

			// Callers get null when the response has no body and must check for it before parsing.
			return headers.HasMessageBody ? headers.MessageBody.ToByteArray() : null;
		}
	}
}
