/*
 * Registration and profile screen. For a user without valid stored details it validates the form,
 * sends a single-step registration message through SendMessageActivity and, when the reply arrives
 * in OnActivityResult, either saves the details at once or shows a four-digit confirmation form
 * checked against the code in the reply. For an existing user the same form is prefilled and
 * Update saves edits locally without sending anything. The layout with account fields is chosen
 * only for an existing user when account bookings are allowed, and after registration a background
 * request adds favourite addresses when CabExchange is enabled.
 */
using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zaltelio.Model;
using Google.ProtocolBuffers;
using Java.Lang;
using Thread = System.Threading.Thread;

namespace AndroidBookingApp.Activities
{
	[Activity(Label = "@string/registration_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
	public class RegistrationActivity : Activity
	{
		/// <summary>
		/// Null until a registration reply is parsed in OnActivityResult; Confirm, SkipConfirmation
		/// and GetFavourites all read it, so they rely on that having happened.
		/// </summary>
		PB.ResponseSingleStepRegistration registration;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Window.SetSoftInputMode(SoftInput.StateVisible);

			BindRegistration();
		}

		/// <summary>
		/// The request code is not checked; the only result started here comes from Register with
		/// code 0. A cancelled result or missing data leaves the form unchanged.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (resultCode == Result.Ok)
			{
				byte[] registrationData = SendMessageActivity.GetMessageDataFromIntent(data);
				if (registrationData != null)
				{
					registration = PB.ResponseSingleStepRegistration.ParseFrom(registrationData);

					// Must run before BindConfirmation, which replaces the content view, so the
					// account fields are read while the registration layout is still shown.
					SetAccountValues();

					if (AppConfig.DisableTextBack)
						this.SkipConfirmation();
					else
						BindConfirmation();

					// Runs after SkipConfirmation may already have finished this activity; the
					// background thread only needs the registration field.
					this.GetFavourites();
				}
			}
		}

		/// <summary>
		/// Stay empty when account bookings are not allowed, so the saved user then has empty
		/// account values.
		/// </summary>
		string accCode = "", accPassword = "";

		private void SetAccountValues()
		{
			if (TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings)
			{
				var txtAccountCode = FindViewById<EditText>(Resource.Id.txtAccountCodeInputField);
				var txtAccountPassword = FindViewById<EditText>(Resource.Id.txtAccountPasswordInputField);
				// Either field may be absent from the current layout, so a missing field counts as
				// an empty value.
				if (txtAccountCode != null)
					accCode = txtAccountCode.Text;
				else
					accCode = "";
				if (txtAccountPassword != null)
					accPassword = txtAccountPassword.Text;
				else
					accPassword = "";
			}
		}

		/// <summary>
		/// Skip the confirmation step, and save all details in one go.
		/// </summary>
		private void SkipConfirmation()
		{
			try
			{
				// Details come from the server reply rather than the typed fields; the name joins
				// first and last name with one space, for example "Ann" and "Lee" become "Ann
				// Lee".
				var userDetails = new UserDetails
				{
					PhoneNumber = registration.RegistrationDetails.PhoneNumber,
					Name = string.Format("{0} {1}", registration.RegistrationDetails.FirstName, registration.RegistrationDetails.LastName),
					EmailAddress = registration.RegistrationDetails.EmailAddress,
					AccountCode = accCode ?? "",
					AccountPassword = accPassword ?? ""
				};
				userDetails.Save();
				StartActivity(typeof(MainActivity));
				this.Finish();
			}
			catch (System.Exception ex)
			{
				// On failure the user stays on this screen with a short message.
				Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
			}
		}

		void HideKeyboard()
		{
			Window.SetSoftInputMode(SoftInput.StateHidden);
		}

		void ShowKeyboardForView(View v)
		{
			v.RequestFocus();
			Window.SetSoftInputMode(SoftInput.StateVisible);
		}

		void Register()
		{
			var txtPhoneNum = FindViewById<EditText>(Resource.Id.txtPhoneNumInputField);
			var txtName = FindViewById<EditText>(Resource.Id.txtNameInputField);
			var txtEmail = FindViewById<EditText>(Resource.Id.txtEmailInputField);

			// Checks run in order and stop at the first failure, so only one message is shown per
			// tap.
			if (string.IsNullOrEmpty(txtPhoneNum.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_phonenumber_required, ToastLength.Short).Show();
				return;
			}

			if (!IsValidPhoneNumber(txtPhoneNum.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_phonenumber_invalid, ToastLength.Short).Show();
				return;
			}

			if (string.IsNullOrEmpty(txtName.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_name_required, ToastLength.Short).Show();
				return;
			}

			// When email is not required an empty address is still sent.
			if (AppConfig.EmailAddressRequired && string.IsNullOrEmpty(txtEmail.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_email_required, ToastLength.Short).Show();
				return;
			}

			byte[] message;

			try
			{
				var request = PB.RequestSingleStepRegistration.CreateBuilder();
				request.SetPhoneNumber(txtPhoneNum.Text);
				request.SetName(txtName.Text);
				request.SetEmailAddress(txtEmail.Text);
				var bSingleStepRegistrationRequest = request.Build();

				// Any failure while building the message shows its text and sends nothing.
				message = Zaltelio.Model.Messaging.CreateMessage<PB.RequestSingleStepRegistration>(bSingleStepRegistrationRequest, m => m.SetRequestSingleStepRegistration(bSingleStepRegistrationRequest));
			}
			catch (System.Exception ex)
			{
				Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
				return;
			}

			// The reply returns through OnActivityResult once SendMessageActivity finishes.
			StartActivityForResult(SendMessageActivity.CreateSendMessageIntent(this, message), 0);
		}

		void Confirm()
		{
			string no1 = FindViewById<EditText>(Resource.Id.txtVerificationDigit1).Text;
			string no2 = FindViewById<EditText>(Resource.Id.txtVerificationDigit2).Text;
			string no3 = FindViewById<EditText>(Resource.Id.txtVerificationDigit3).Text;
			string no4 = FindViewById<EditText>(Resource.Id.txtVerificationDigit4).Text;

			// If any digit box fails Utils.IsValid, the tap does nothing and shows no message.
			if (Utils.IsValid(no1) && Utils.IsValid(no2) && Utils.IsValid(no3) && Utils.IsValid(no4))
			{
				string number = string.Format("{0}{1}{2}{3}", no1, no2, no3, no4);

				// Exact string comparison of the four digits joined in order, for example 1, 2, 3,
				// 4 gives "1234".
				if (number == registration.VerificationCode)
				{
					try
					{
						var userDetails = new UserDetails
						{
							PhoneNumber = registration.RegistrationDetails.PhoneNumber,
							Name = string.Format("{0} {1}", registration.RegistrationDetails.FirstName, registration.RegistrationDetails.LastName),
							EmailAddress = registration.RegistrationDetails.EmailAddress,
							AccountCode = accCode ?? "",
							AccountPassword = accPassword ?? ""
						};
						// A save failure returns before navigation, keeping the user on the
						// confirmation form.
						userDetails.Save();
					}
					catch (System.Exception ex)
					{
						Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
						return;
					}
					StartActivity(typeof(MainActivity));
					this.Finish();
				}
				else
				{
					Toast.MakeText(this, Resource.String.registration_code_incorrect, ToastLength.Short).Show();
				}
			}
		}

		private void BindRegistration()
		{
			var user = UserDetails.Load();

			// The account layout needs both an existing valid user and account bookings allowed;
			// the same test below picks which field gets the rounded bottom.
			if (user.IsValid() && TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings)
				SetContentView(Resource.Layout.RegistrationRegistrationAccView);
			else
				SetContentView(Resource.Layout.RegistrationRegistrationView);

			var registrationView = FindViewById<LinearLayout>(Resource.Id.LayoutRegistration);
			registrationView.Click += (sender, e) => HideKeyboard();

			var btnRegister = FindViewById<Button>(Resource.Id.btnRegister);
			var txtPhoneNum = FindViewById<EditText>(Resource.Id.txtPhoneNumInputField);
			(txtPhoneNum.Parent as View).SetBackgroundDrawable(Graphics.ROUNDED_TOP);
			var txtName = FindViewById<EditText>(Resource.Id.txtNameInputField);
			var txtEmail = FindViewById<EditText>(Resource.Id.txtEmailInputField);
			var txtAccountCode = FindViewById<EditText>(Resource.Id.txtAccountCodeInputField);
			var txtAccountPassword = FindViewById<EditText>(Resource.Id.txtAccountPasswordInputField);
			// Account fields are touched only in branches where this same condition selected the
			// account layout.
			if (user.IsValid() && TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings)
				(txtAccountPassword.Parent as View).SetBackgroundDrawable(Graphics.ROUNDED_BOTTOM);
			else
				(txtEmail.Parent as View).SetBackgroundDrawable(Graphics.ROUNDED_BOTTOM);

			if (AppConfig.EmailAddressRequired)
				txtEmail.SetHint(Resource.String.registration_email_asterisk_hint);

			if (AppConfig.DisableTextBack)
				FindViewById<TextView>(Resource.Id.txtProvideInfo).Visibility = ViewStates.Invisible;

			// Existing users see the form prefilled, and the register button saves edits through
			// Update instead of registering again.
			if (user.IsValid())
			{
				FindViewById<TextView>(Resource.Id.txtProvideInfo).Visibility = ViewStates.Invisible;

				txtPhoneNum.SetText(user.PhoneNumber, TextView.BufferType.Normal);
				txtName.SetText(user.Name, TextView.BufferType.Normal);
				txtEmail.SetText(user.EmailAddress, TextView.BufferType.Normal);
				if (TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings)
				{
					txtAccountCode.SetText(user.AccountCode, TextView.BufferType.Normal);
					txtAccountPassword.SetText(user.AccountPassword, TextView.BufferType.Normal);
				}

				btnRegister.SetText(Resource.String.registration_btnContinue);
				btnRegister.Click += (sender, e) => Update();
			}
			else
			{
				btnRegister.Click += (sender, e) => Register();
				// Sent only for new users, before any registration message.
				this.DummyRequest();
			}

			var lblPrivacy = FindViewById<TextView>(Resource.Id.lblPrivacyPolicy);
			Utils.Underline(lblPrivacy);
			lblPrivacy.Touch += (obj, args) =>
			{
				// Acting on the Up event alone opens the policy once per tap rather than on every
				// touch event.
				if (args.Event.Action == MotionEventActions.Up)
				{
					if (TaxiCompanyConfig.Current != null && !string.IsNullOrEmpty(TaxiCompanyConfig.Current.TaxiSettings.PrivacyPolicyURL))
					{
						StartActivity(typeof(PrivacyPolicyActivity));
					}
					else
					{
						new AlertDialog.Builder(this)
								.SetMessage(Resource.String.registration_no_privacy_policy_message)
								.SetNegativeButton(Resource.String.OkayDialogMessage, (obj1, args1) => { })
								.Create().Show();
					}

				}
			};
		}

		private void BindConfirmation()
		{
			SetContentView(Resource.Layout.RegistrationConfirmationView);

			EditText txtNo1 = FindViewById<EditText>(Resource.Id.txtVerificationDigit1);
			EditText txtNo2 = FindViewById<EditText>(Resource.Id.txtVerificationDigit2);
			EditText txtNo3 = FindViewById<EditText>(Resource.Id.txtVerificationDigit3);
			EditText txtNo4 = FindViewById<EditText>(Resource.Id.txtVerificationDigit4);

			var confView = FindViewById<LinearLayout>(Resource.Id.LayoutRegistration);
			confView.Click += (sender, e) => HideKeyboard();

			var btnConfirm = FindViewById<Button>(Resource.Id.btnConfirm);
			btnConfirm.Click += (sender, e) => Confirm();

			// Each valid digit moves focus to the next box, and the last one moves it to the
			// confirm button.
			txtNo1.TextChanged += (sender, e) =>
			{
				if (Utils.IsValid(txtNo1.Text))
				{
					txtNo2.RequestFocus();
				}
			};

			txtNo2.TextChanged += (sender, e) =>
			{
				if (Utils.IsValid(txtNo2.Text))
				{
					txtNo3.RequestFocus();
				}
			};

			txtNo3.TextChanged += (sender, e) =>
			{
				if (Utils.IsValid(txtNo3.Text))
				{
					txtNo4.RequestFocus();
				}
			};

			txtNo4.TextChanged += (sender, e) =>
			{
				if (Utils.IsValid(txtNo4.Text))
				{
					btnConfirm.RequestFocus();
				}
			};

			// Focuses the first digit box and asks for the keyboard so typing can start at once.
			ShowKeyboardForView(txtNo1);
		}

		private void Update()
		{
			var txtPhoneNum = FindViewById<EditText>(Resource.Id.txtPhoneNumInputField);
			var txtName = FindViewById<EditText>(Resource.Id.txtNameInputField);
			var txtEmail = FindViewById<EditText>(Resource.Id.txtEmailInputField);

			if (string.IsNullOrEmpty(txtPhoneNum.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_phonenumber_required, ToastLength.Short).Show();
				return;
			}

			if (!IsValidPhoneNumber(txtPhoneNum.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_phonenumber_invalid, ToastLength.Short).Show();
				return;
			}

			if (string.IsNullOrEmpty(txtName.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_name_required, ToastLength.Short).Show();
				return;
			}

			if (AppConfig.EmailAddressRequired && string.IsNullOrEmpty(txtEmail.Text))
			{
				Toast.MakeText(this, Resource.String.registration_toast_email_required, ToastLength.Short).Show();
				return;
			}

			// Loads the stored user and overwrites only these fields, keeping anything else
			// already saved.
			UserDetails user = UserDetails.Load();
			user.PhoneNumber = txtPhoneNum.Text;
			user.Name = txtName.Text;
			user.EmailAddress = txtEmail.Text;

			if (TaxiCompanyConfig.Current.TaxiSettings.AllowAccountBookings)
			{
				var txtAccountCode = FindViewById<EditText>(Resource.Id.txtAccountCodeInputField);
				var txtAccountPassword = FindViewById<EditText>(Resource.Id.txtAccountPasswordInputField);
				// Null text is stored as an empty string.
				user.AccountCode = txtAccountCode.Text ?? "";
				user.AccountPassword = txtAccountPassword.Text ?? "";
			}
			else
			{
				user.AccountCode = "";
				user.AccountPassword = "";
			}

			// Saves locally and stays on this screen; no message goes to the server.
			user.Save();
			HideKeyboard();
			Toast.MakeText(this, Resource.String.registration_saved_toast, ToastLength.Short).Show();
		}

		bool IsValidPhoneNumber(string phoneNumber)
		{
			if (AppConfig.DisableMobileNumberValidation)
				return true;
			// A leading 0 followed by 9 to 13 digits, so 10 to 14 digits in all; "0123456789"
			// matches, while "123456789" and "0123-456789" do not.
			var r = new Regex(@"^0[0-9]{9,13}$");
			return r.IsMatch(phoneNumber);
		}

		/// <summary>
		/// Dummy request to test the server, because he needs time to wake up
		/// </summary>
		void DummyRequest()
		{
			// Runs on a Java thread, and the empty catch keeps any failure of the request from
			// reaching the app.
			new Java.Lang.Thread(() =>
			{
				try
				{
					var request = PB.RequestBookingStatus.CreateBuilder();
					request.AddBookingId(ByteString.CopyFrom(new byte[16]));

					var payload = Messaging.CreateMessage<PB.RequestBookingStatus.Builder>(request, message => message.SetRequestBookingStatus(request));
					SendMessageActivity.MakeStaticRequest(payload);
				}
				catch { }
			}).Start();
		}

		void GetFavourites()
		{
			// Checks TaxiCompanyConfig.Current for null before reading its settings.
			if (TaxiCompanyConfig.Current != null && TaxiCompanyConfig.Current.TaxiSettings.CabExchangeEnabled)
			{
				new Java.Lang.Thread(new Java.Lang.Runnable(() =>
				{
					try
					{
						// Uses the phone number from the registration reply, not the typed field.
						var request = PB.RequestFavouriteAddresses.CreateBuilder().SetTelephoneNumber(registration.RegistrationDetails.PhoneNumber).Build();
						var responseData = SendMessageActivity.MakeStaticRequest(Messaging.CreateMessage<PB.RequestFavouriteAddresses>(request, message => message.SetRequestFavouriteAddresses(request)));
						// A null or empty reply is skipped; otherwise each returned address is
						// added to the favourites in order.
						if (responseData != null && responseData.Length > 0)
						{
							var response = PB.ResponseFavouriteAddresses.ParseFrom(responseData);
							foreach (var address in response.FavouriteAddressesList)
							{
								FavouriteAddresses.Add(address);
							}
						}
					}
					catch { }

				})).Start();
			}
		}
	}
}
