/*
 * Sends one encrypted byte message to the server over HTTP and returns the processed reply to the
 * caller. A caller builds the intent with CreateSendMessageIntent, starts it for a result and
 * reads the reply back with GetMessageDataFromIntent. OnStart copies and encrypts the data, then
 * OnSendingMessage runs the exchange on a worker thread that either finishes with Result.Ok or
 * switches the screen to its error-and-retry state. Cancel and Back both go through
 * OnCancelMessage, which aborts the current request and finishes with Result.Canceled. The worker
 * and the UI thread share currentRequest and currentRequestThread, while MakeStaticRequest does
 * the same exchange synchronously with no screen.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Zaltelio.Model;
using Java.Lang;
using Exception = System.Exception;
using Thread = Java.Lang.Thread;
using WebException = System.Net.WebException;

namespace AndroidBookingApp.Activities
{
    /// <summary>
    /// Sends one message to the dispatch server on a background thread, with cancel and retry,
    /// returning the reply body as the activity result.
    /// </summary>
    [Activity(Label = "@string/send_message_title", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance)]
    public class SendMessageActivity : Activity
    {
        /// <summary>
        /// The same key carries the outgoing bytes in the starting intent and the reply bytes in
        /// the result intent, so GetMessageDataFromIntent reads the reply under it.
        /// </summary>
        private const string EXTRA_MESSAGE_DATA = "MESSAGE_DATA";

        private Button iCancelButton;
        private Button iRetryButton;
        private ProgressBar iActivityIndicator;
        private TextView iProgressMessage;

        /// <summary>
        /// Private clone of the intent's bytes, written as the request body on every attempt,
        /// including retries.
        /// </summary>
        private byte[] iMessageData;
        /// <summary>
        /// Values from encrypting iMessageData, passed to CommsConfig.CreateRequest on each
        /// attempt.
        /// </summary>
        private EncryptionExtras extras;

        /// <summary>
        /// The thread is set on the UI thread and the request by the worker; OnCancelMessage reads
        /// both so it can abort the request and wait for the thread.
        /// </summary>
        private Thread currentRequestThread;
        private WebRequest currentRequest;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SendMessageLayout);

            FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, e) => OnCancelMessage();
            // Retry starts a new thread with the same data and the same encryption values.
            FindViewById<Button>(Resource.Id.btnRetry).Click += (sender, e) => OnSendingMessage();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Read in OnStart so each start resends; without data the screen closes at once.
            iMessageData = (byte[])Intent.GetByteArrayExtra(EXTRA_MESSAGE_DATA)?.Clone();
            if (iMessageData == null) { Finish(); return; }

            // Only the values from this call go into the request settings; the bytes written below
            // are iMessageData, which this call changes in place.
            extras = Encryption.Encrypt(iMessageData);

            // OnSendingMessage uses these views at once, so they must be looked up before the call
            // below.
            iActivityIndicator = FindViewById<ProgressBar>(Resource.Id.progress);
            iCancelButton = FindViewById<Button>(Resource.Id.btnCancel);
            iRetryButton = FindViewById<Button>(Resource.Id.btnRetry);
            iProgressMessage = FindViewById<TextView>(Resource.Id.txtProgress);

            OnSendingMessage();
        }

        public override void OnBackPressed()
        {
            // Aborts the request and sets Result.Canceled before the default Back handling runs.
            OnCancelMessage();
            base.OnBackPressed();
        }

        private void OnSendingMessage()
        {
            // Resets the screen from any earlier error state to sending: white text, spinner and
            // Cancel shown, Retry hidden.
            iProgressMessage.Text = "";
            iProgressMessage.SetTextColor(Color.White);
            iActivityIndicator.Visibility = ViewStates.Visible;
            iCancelButton.Visibility = ViewStates.Visible;
            iRetryButton.Visibility = ViewStates.Gone;
            // Network work must stay off the UI thread; UI changes go back through RunOnUiThread.
            currentRequestThread = new Thread(
                    () =>
                    {
                        // Kept in a local so the finally block can tell whether currentRequest
                        // still holds this attempt's request and not a newer one started by Retry.
                        WebRequest request = null;
                        try
                        {
                            // Published to currentRequest before any network call, so a cancel
                            // during connect or upload can abort it.
                            currentRequest = request = CommsConfig.CreateRequest(extras.RandomNumber0, extras.RandomNumber1, extras.KeyIndex, extras.RandomNumber2);
						
                            using (Stream requestStream = request.GetRequestStream())
                            {
                                requestStream.Write(iMessageData, 0, iMessageData.Length);
                                requestStream.Flush();
                                requestStream.Close();
                            }

                            using (WebResponse response = request.GetResponse())
                            {
                                // A non-OK status or an empty body shows the error text and Retry.
                                if (((HttpWebResponse)response).StatusCode == HttpStatusCode.OK && response.ContentLength > 0)
                                {
                                    // Fills exactly ContentLength bytes, copying each Read chunk
                                    // of up to 4096 bytes at the running offset.
                                    byte[] messageData = new byte[response.ContentLength];
                                    using (Stream responseStream = response.GetResponseStream())
                                    {
                                        byte[] buffer = new byte[4096];
                                        int bytesRead = 0;
                                        // With ContentLength 10000 and full reads, chunks of 4096,
                                        // 4096 and 1808 land at offsets 0, 4096 and 8192. A read
                                        // of 0 before the total is reached throws, which ends in
                                        // the general catch and the error state.
                                        for (int totalBytesRead = 0; totalBytesRead < messageData.Length; totalBytesRead += bytesRead)
                                        {
                                            bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                                            if (bytesRead == 0) throw new EndOfStreamException();
                                            System.Array.Copy(buffer, 0, messageData, totalBytesRead, bytesRead);
                                        }
                                    }

                                    Intent data = new Intent();
                                    // The result carries what ProcessHeadersAndExtractMessageBody
                                    // returns, not the raw reply bytes.
                                    data.PutExtra(EXTRA_MESSAGE_DATA, Messaging.ProcessHeadersAndExtractMessageBody(MainActivity.Instance, messageData));
                                    // SetResult and Finish are called from the worker thread, and
                                    // the result holds the body after the headers are processed.
                                    SetResult(Result.Ok, data);
                                    var preferences = PreferenceManager.GetDefaultSharedPreferences(this);
                                    // Checked after the headers are processed; when set, the
                                    // upgrade screen is started through MainActivity.Instance, and
                                    // this screen still finishes with its result.
                                    if (preferences.GetBoolean("update_required", false))
                                    {
                                        MainActivity.Instance.StartActivity(typeof(AppUpgradeActivity));
                                    }
                                    Finish();
                                }
                                else
                                    RunOnUiThread(() => OnConnectionError());
                                response.Close();
                            }
                        }
                        catch (WebException webException)
                        {
                            // Abort from OnCancelMessage lands here; it is logged only because the
                            // screen is already closing.
                            if (webException.Status == WebExceptionStatus.RequestCanceled)
                                System.Console.WriteLine("REQUEST CANCELLED");
                            else
                            {
                                System.Console.Write(webException);
                                RunOnUiThread(() => OnConnectionError());
                            }
                        }
                        catch (Exception exception)
                        {
                            // Any other failure, such as the EndOfStreamException from a short
                            // body, shows the error state with Retry.
                            System.Console.Write(exception);
                            RunOnUiThread(() => OnConnectionError());
                        }
                        finally
                        {
                            // Cleared so a later cancel does not abort a finished request.
                            if (currentRequest == request) currentRequest = null;
                        }
                    }
                );
            currentRequestThread.Start();
        }

        private void OnConnectionError()
        {
            iProgressMessage.Text = GetString(Resource.String.send_message_error);
            iProgressMessage.SetTextColor(Color.Red);
            iActivityIndicator.Visibility = ViewStates.Gone;
            iCancelButton.Visibility = ViewStates.Gone;
            iRetryButton.Visibility = ViewStates.Visible;
        }

        private void OnCancelMessage()
        {
            // Read once into a local because the worker's finally block may set currentRequest to
            // null at the same moment.
            WebRequest request = currentRequest;
            if (request != null)
            {
                request.Abort();
                currentRequest = null;
            }
            if (currentRequestThread != null)
            {
                // Waits at most 100 ms for the worker; it may still be running when the screen
                // finishes.
                currentRequestThread.Join(100);
                currentRequestThread = null;
            }

            // Callers such as CancelBookingActivity handle a reply only on Result.Ok, so a cancel
            // skips reply processing there.
            SetResult(Result.Canceled);
            Finish();
        }

        /// <summary>
        /// Blocking version without UI for callers that already run off the UI thread; returns null
        /// on any failure or empty reply.
        /// </summary>
        public static byte[] MakeStaticRequest(byte[] input)
        {
            // Stays null unless an OK response with a body is read and processed; every exception
            // is caught and logged, which also leaves it null.
            byte[] response = null;
            try
            {
                // Unlike OnStart, no copy is made here: the caller's own array is passed to
                // Encrypt and then written as the body.
                EncryptionExtras extras = Encryption.Encrypt(input);

                HttpWebRequest request = CommsConfig.CreateRequest(extras.RandomNumber0, extras.RandomNumber1, extras.KeyIndex, extras.RandomNumber2);
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(input, 0, input.Length);

                using (HttpWebResponse wresponse = (HttpWebResponse)request.GetResponse())
                {
                    // Same acceptance rule as the activity path; a non-OK status or an empty body
                    // simply returns null.
                    if (wresponse.StatusCode == HttpStatusCode.OK && wresponse.ContentLength > 0)
                    {
                        byte[] messageData = new byte[wresponse.ContentLength];
                        using (Stream responseStream = wresponse.GetResponseStream())
                        {
                            byte[] buffer = new byte[4096];
                            int bytesRead = 0;
                            for (int totalBytesRead = 0; totalBytesRead < messageData.Length; totalBytesRead += bytesRead)
                            {
                                bytesRead = responseStream.Read(buffer, 0, buffer.Length);
                                if (bytesRead == 0) throw new EndOfStreamException();
                                System.Array.Copy(buffer, 0, messageData, totalBytesRead, bytesRead);
                            }
                        }
                        response = Messaging.ProcessHeadersAndExtractMessageBody(MainActivity.Instance, messageData);
                        var preferences = PreferenceManager.GetDefaultSharedPreferences(MainActivity.Instance);
                        if (preferences.GetBoolean("update_required", false))
                        {
                            MainActivity.Instance.StartActivity(typeof(AppUpgradeActivity));
                        }

                    }
                    wresponse.Close();
                }
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
            return response;
        }

        /// <summary>
        /// The caller starts this intent with StartActivityForResult and reads the reply in
        /// OnActivityResult, as CancelBookingActivity does.
        /// </summary>
        public static Intent CreateSendMessageIntent(Context aContext, byte[] aMessageData)
        {
            Intent intent = new Intent(aContext, typeof(SendMessageActivity));
            intent.PutExtra(EXTRA_MESSAGE_DATA, aMessageData);
            return intent;
        }

        public static byte[] GetMessageDataFromIntent(Intent intent)
        {
            // A null intent, as when the screen finishes with no result data, gives null instead
            // of throwing.
            return intent != null ? intent.GetByteArrayExtra(EXTRA_MESSAGE_DATA) : null;
        }
    }
}
