/*
 * OffersGallery is a Gallery that pads itself and turns any fling into a single DPAD step, so one
 * swipe moves by one item. OffersAdapter shows each offer as a full-width image, using a
 * placeholder until the image arrives. Its constructor starts a thread that downloads the offers'
 * ImageUrl one after another, trying each up to three times with one-second pauses after failures.
 * The thread decodes each image into images and keeps the raw bytes in buffers. After the last
 * offer, it posts NotifyDataSetChanged to the main looper, so all downloaded images appear
 * together. ImageBuffers exposes the raw bytes.
 */
using System;
using System.Timers;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using Zaltelio.Model;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

using Java.Lang;

namespace AndroidBookingApp.Activities
{
	internal class OffersGallery : Gallery
	{
		public OffersGallery (Context ctxt) : base (ctxt)
		{
			this.LayoutParameters = new ViewGroup.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			int padding = Utils.DpiToPx (Context, 10);

			this.SetPadding (padding, padding, padding, padding);
		}

		public override bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
		{
			Keycode keyCode;

			// A finger moving right goes to the previous item with DpadLeft; any other fling goes
			// to the next. Returning true consumes the fling, so no momentum scroll follows.
			if (e2.GetX() > e1.GetX())
			{
				keyCode = Keycode.DpadLeft;
			} else
			{
				keyCode = Keycode.DpadRight;
			}

			OnKeyDown(keyCode, null);
			return true;
		}
	}
	internal class OffersAdapter: BaseAdapter <PB.Offer>
	{
		private Context context;
		private IList <PB.Offer> offers;
		private IList <Bitmap> images;
		private IList <byte[]> buffers;

		public OffersAdapter (Context ctxt, IList <PB.Offer> list)
		{
			context = ctxt;
			offers = list;
			// Both arrays match the offers count at construction, and their slots stay null until
			// a download succeeds.
			images = new Bitmap [list.Count];
			buffers = new byte [list.Count][];

			// Attempt to download images on a thread
			new Java.Lang.Thread (new Action (delegate {

				WebClient wc = new WebClient ();

				// try three times
				int maxAttempts = 3;
				int wait = 1000;

				for (int i = 0; i < offers.Count; i++)
				{
					maxAttempts = 3;
					byte[] data = null;

					// Each offer gets up to three attempts. For example, two failed attempts sleep
					// 1 s each before the third try; three failures leave the offer's slots null
					// after about 3 s.
					while (data == null && maxAttempts > 0)
					{
						maxAttempts--;

						try
						{
							data = wc.DownloadData(offers [i].ImageUrl);
							// Each image and buffer keeps its offer's position; a failed offer stays null.
							images [i] = BitmapFactory.DecodeByteArray (data, 0, data.Length);
							buffers [i] = data;
						}
						catch
						{
							Java.Lang.Thread.Sleep (wait);
						}
					}
				}
				wc.Dispose ();

				// The refresh runs once, after every offer has been tried, and on the main looper
				// because adapters must notify from the UI thread.
				new Handler (Looper.MainLooper).Post (new Action (delegate {
					NotifyDataSetChanged ();
				}));

			})).Start();
		}

		public override PB.Offer this [int position]
		{
			get 
			{
				return offers [position];
			}
		}

		public override int Count
		{
			get 
			{
				return offers.Count;
			}
		}

		public override long GetItemId (int position)
		{
			// The position doubles as the item id.
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ImageView img = (convertView as ImageView) ?? new ImageView (context);
			PB.Offer offer = offers [position];
		
			img.SetScaleType (ImageView.ScaleType.FitXy);
			// Each image is as wide as the gallery and as tall as the display width minus twice
			// the pixel value of 10 dp.
			img.LayoutParameters = new Gallery.LayoutParams (ViewGroup.LayoutParams.MatchParent, 
				((Activity)context).WindowManager.DefaultDisplay.Width - Utils.DpiToPx (context, 10) * 2);

			// Offers whose image hasn't arrived, or never will, show the placeholder drawable.
			if (images != null && images.Count > position && images [position] != null)
			{
				img.SetImageBitmap (images [position]);
			} else
			{
				img.SetImageResource (Resource.Drawable.coupon_placeholder);
			}

			return img;			
		}

		/// <summary>
		/// This returns the adapter's own array, indexed like offers, with a null entry for each
		/// image not downloaded.
		/// </summary>
		public IList <byte[]> ImageBuffers
		{
			get 
			{
				return buffers;
			}
		}
	}
}
