using System;
using System.IO;
using System.Net;
using Zaltelio.Model;

namespace AndroidBookingApp.Activities
{
	internal class CommsConfig
	{
		/// <summary>
		/// Create a connection to the server so can send message
		/// </summary>
		public static HttpWebRequest CreateRequest(int iAppType = 0x5397fb1, int iPlatform = 0x5397fb1, int iVersion = 0x5397fb1, int iThisAppID = 0x5397fb1)
		{
String strURL, strServerURL;

			strServerURL = "";
			strServerURL = "booking-server.example";
			// can put the server url in this place holder to use a different
			// server

			strURL = string.Format("http://{0}/message/{1}-{2}-{3}-{4}",
				strServerURL, iAppType, iPlatform, iVersion, iThisAppID);
			// The four IDs form one path segment joined by dashes, so values 1, 2, 3 and 4 give
			// "/message/1-2-3-4".
			var request = (HttpWebRequest)WebRequest.Create(strURL);
			request.Method = "POST";

			// Timeout is in milliseconds: 40000 allows 40 seconds.
			request.Timeout = 40000;
			return request;
		}
	}
}
