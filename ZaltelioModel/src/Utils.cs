/*
 * Static extension helpers for Android views, map coordinates, strings, protocol-buffer messages
 * and taxi addresses. The address formatters read flags from
 * TaxiCompanyConfig.Current.TaxiSettings each time they run, so their output follows whatever
 * configuration is current when they are called. GetTitleText and GetFullAddress both pass the
 * street through addHashToStreet when AlternateAddressSearch is on. The one piece of shared state
 * is the app version, which stays null until setAppVersion stores a value for getAppVersion to
 * return.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.GoogleMaps;
using Android.Util;
using Android.Graphics;
using PB;
using Android.Locations;
using Android.Widget;
using Android.Text;
using Android.Text.Style;
using Address = PB.Address;

namespace Zaltelio.Model {
	public static class Utils {

        /// <summary>
        /// Process-wide value written by setAppVersion and read by getAppVersion; it is null until
        /// the first set.
        /// </summary>
        static String appVersion;

        public static String getAppVersion(){
            return appVersion;
        }

        public static void setAppVersion(String iappVersion){
            appVersion = iappVersion;
        }

		/// <summary>
		/// Only null and "" are invalid, so a string of spaces counts as valid.
		/// </summary>
		public static bool IsValid(this string s) {
			return !String.IsNullOrEmpty(s);
		}

		/// <summary>
		/// Scales dp by the screen density and truncates toward zero; at density 1.5, 10 dp gives
		/// 15 px and 3 dp gives 4 (4.5 truncated).
		/// </summary>
		public static int DpiToPx(Context ctxt, int dpi) {
			return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dpi, ctxt.Resources.DisplayMetrics);
		}

		public static int DpiToPx(this View view, int dpi) {
			return DpiToPx(view.Context, dpi);
		}

		/// <summary>
		/// GeoPoint stores microdegrees, so 52500000 becomes 52.5; a float keeps only about seven
		/// significant digits.
		/// </summary>
		public static float Latitude(this GeoPoint pt) {
			return  pt.LatitudeE6 / 1E6f;
		}

		public static float Longitude(this GeoPoint pt) {
			return  pt.LongitudeE6 / 1E6f;
		}

		/// <summary>
		/// The E6 span is divided by 1e6. Example: 25000 gives 0.025.
		/// </summary>
		public static float LatitudeRangeInDegrees(this MapView map) {
			return map.LatitudeSpan/1E6f;
		}

		public static float LongitudeRangeInDegrees(this MapView map) {
			return map.LongitudeSpan/ 1E6f;
		}

		/// <summary>
		/// Builds the list 1..iVal, so 3 gives [1, 2, 3]; zero or a negative value gives an empty
		/// list.
		/// </summary>
		public static IList<int> Split(this int iVal) {
			var list = new List<int>();
			for (int idx = 1; idx <= iVal; idx++) {
				list.Add(idx);
			}
			return list;
		}

		/// <summary>
		/// Each item is trimmed, items that are empty after trimming are skipped, and the rest are
		/// joined with ", "; [" a ", " ", "b"] gives "a, b".
		/// </summary>
		public static string Merge(this IList<string> list) {
			var result = "";
			foreach (var s in list) {
				if (s.Trim().Length > 0) {
					result += (result.Length > 0 ? ", " : "") + s.Trim();
				}
			}
			return result;
		}

		/// <summary>
		/// Paints the input through a shader into a new ARGB bitmap of the same size, so pixels
		/// outside the rounded rectangle stay transparent.
		/// </summary>
		public static Bitmap Round(this Bitmap input, int roundedMode) {
			Bitmap output = Bitmap.CreateBitmap(input.Width, input.Height, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(output);

			Paint paint = new Paint();
			Path path = new Path();
			float[] rad;

			// The eight values are x/y radius pairs, clockwise from top-left; mode 0 rounds only
			// the bottom corners, mode 1 only the top corners, and any other value rounds all
			// four, each by 10 px.
			switch (roundedMode) {
				case 0:
					rad = new float[] { 0, 0, 0, 0, 10, 10, 10, 10 };
					break;
				case 1:
					rad = new float[] { 10, 10, 10, 10, 0, 0, 0, 0 };
					break;
				default:
					rad = new float[] { 10, 10, 10, 10, 10, 10, 10, 10 };
					break;
			}

			paint.AntiAlias = true;
			// With no shader matrix the input maps one to one onto the output, so the image is
			// clipped rather than scaled.
			paint.SetShader(new BitmapShader(input, Shader.TileMode.Clamp, Shader.TileMode.Clamp));
			paint.SetStyle(Paint.Style.Fill);
			path.AddRoundRect(new RectF(0, 0, input.Width, input.Height), rad, Path.Direction.Cw);
			canvas.DrawPath(path, paint);
			return output;
		}

		/// <summary>
		/// The view must already have LayoutParameters; assigning them back makes the view request
		/// a new layout, so the changed width takes effect.
		/// </summary>
		public static void Width(this View view, int width) {
			var parms = view.LayoutParameters;
			parms.Width = width;
			view.LayoutParameters = parms;
		}

		/// <summary>
		/// Swaps zero for a fallback and returns other values unchanged: 0.IsZero(5) is 5 and
		/// 3.IsZero(5) is 3.
		/// </summary>
		public static int IsZero(this int val, int replace) {
			return val == 0 ? replace : val;
		}

		public static Google.ProtocolBuffers.ByteString ToByteString(this string str) {
			return Google.ProtocolBuffers.ByteString.CopyFromUtf8(str);
		}

		/// <summary>
		/// Every non-empty extra is prefixed with ", " whether or not str is empty, so "A".Add("B",
		/// null, "C") gives "A, B, C".
		/// </summary>
		public static string Add(this string str, params string[] strs) {
			foreach (var s in strs) {
                if (!String.IsNullOrEmpty(s)) {
                    str += ", " + s;
                }
			}
			return str;
		}

        /// <summary>
        /// Splits on single spaces and replaces the first token that parses as an int, then rejoins
        /// with single spaces. For example, "Main St 12 B" with "7" gives "Main St 7 B". If no
        /// token is numeric, nr is put in front, so "Main St" gives "7 Main St". Null or empty
        /// input is returned unchanged.
        /// </summary>
        public static string ReplaceFirstNumber(this string str, string nr)
        {
            if (!String.IsNullOrEmpty(str))
            {
                string[] strList = str.Split(' ');
                int mnr;
                bool replaced = false;
                str = "";
                for (int i = 0; i < strList.Length; i++)
                {
                    // The replaced flag limits the change to the first numeric token; "12a" does
                    // not parse, but "-3" does.
                    if (!replaced && int.TryParse(strList[i], out mnr))
                    {
                        strList[i] = nr;
                        replaced = true;
                    }
                    str += (i > 0 ? " " : "") + strList[i];
                }
                if (!replaced)
                {
                    str = String.Format("{0} {1}", nr, str).Trim();
                }
            }
            return str;

		}

		/// <summary>
		/// Location holds doubles; narrowing them to float drops precision past about seven
		/// significant digits.
		/// </summary>
		public static Coordinate ToCoordinate(this Location location) {
			return Coordinate.CreateBuilder()
				.SetLatitude((float)location.Latitude)
				.SetLongitude((float)location.Longitude)
				.Build();
		}

		/// <summary>
		/// Compares exact microdegree integers, so points one microdegree apart do not match.
		/// </summary>
		public static bool Matches(this GeoPoint pt, GeoPoint coord) {
			return pt.LongitudeE6 == coord.LongitudeE6 && pt.LatitudeE6 == coord.LatitudeE6;
		}

		/// <summary>
		/// Wraps the whole current text in a single underline span and sets it back on the view as
		/// spannable text.
		/// </summary>
		public static void Underline(this TextView txt) {
			var ss = new SpannableString(txt.Text);
			ss.SetSpan(new UnderlineSpan(), 0, ss.Length(), SpanTypes.User);
			txt.SetText(ss, TextView.BufferType.Spannable);
		}

        public static VehicleType FindById(this IList<VehicleType> list, int id)
        {
            // Returns the first item with the given Id, or the type's default value when none
            // matches.
            return list.Where(v => v.Id == id).FirstOrDefault();
        }

		public static BookingRequirement FindById(this IList<BookingRequirement> list, int id) {
			return list.Where(r => r.Id == id).FirstOrDefault();
		}

        /// <summary>
        /// True when no address has MultipleStreetNumbers, including for an empty list.
        /// </summary>
        public static bool IsRefinedSearch(this IList<Address> list) {
            foreach (var address in list) {
                if (address.MultipleStreetNumbers) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Any parse exception gives false, so null, "", "1.5" and values outside the int range are
        /// all non-numeric.
        /// </summary>
        public static bool IsNumeric(this string s) {
            try {
                int.Parse(s);
                return true;
            } catch {
                return false;
            }
        }
            

        /// <summary>
        /// Puts Name first, then street and house in the order set by AddressNumberAfterStreet,
        /// then Town. With the number after the street, no alternate search, Name "Station", Street
        /// "Main St", House "12" and Town "Leeds", the result is "Station, Main St, 12, Leeds".
        /// </summary>
        public static string GetTitleText(this Address aAddress)
        {
            string sDisplayText = "";

            if (aAddress.Name.Length > 0)
            {
                sDisplayText += aAddress.Name;
            }


            // Under AlternateAddressSearch the hashed street ends in "- " and House is appended
            // with no separator, so "Main St" plus "12" gives "Main#St- 12".
            if (TaxiCompanyConfig.Current.TaxiSettings.AddressNumberAfterStreet)
            {
                if (aAddress.Street.Length > 0)
                {
                    if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                    {
                        sDisplayText += addHashToStreet(aAddress.Street);
                    }
                    else
                    {
                        if (sDisplayText.Length > 0)
                        {
                            sDisplayText += ", ";
                        }
                        sDisplayText += aAddress.Street;
                    }

                }
                if (aAddress.House.Length > 0)
                {
                    if (!TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                    {
                        if (sDisplayText.Length > 0)
                        {
                            sDisplayText += ", ";
                        }
                    }
                    sDisplayText += aAddress.House;
                }
            }
            else
            {
                if (aAddress.House.Length > 0)
                {
                    sDisplayText += aAddress.House;
                    sDisplayText += " ";
                }

                if (aAddress.Street.Length > 0)
                {
                    if (sDisplayText.Length > 0)
                    {
                        sDisplayText += ", ";
                    }
                    sDisplayText += aAddress.Street;
                }
            }


            // Town is always prefixed with ", ", even when nothing has been written before it.
            if (aAddress.Town.Length > 0)
            {
                sDisplayText += ", ";
                sDisplayText += aAddress.Town;

            }

            return sDisplayText;
        }

        /// <summary>
        /// Builds the full address from the TaxiCompanyConfig.Current.TaxiSettings flags.
        /// </summary>
        public static string GetFullAddress(this PB.Address aAddress)
        {
            string sRequiredAddressFormat = "";

            // Number-after-street layout: a Name-led form or a street-led form, each followed by
            // Town and Postcode unless ShowMapStreetOnly is set.
            if (TaxiCompanyConfig.Current.TaxiSettings.AddressNumberAfterStreet)
            {

                if (aAddress.Name.Length > 0)
                {
                    // The alternate search puts the hashed street before Name, and the plain
                    // Street is then added again after Name.
                    if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                    {
                        sRequiredAddressFormat += addHashToStreet(aAddress.Street);
                        sRequiredAddressFormat += aAddress.Name;
                    }
                    else
                    {
                        sRequiredAddressFormat += aAddress.Name;
                    }

                    if (aAddress.Street.Length > 0)
                    {
                        sRequiredAddressFormat += ", ";
                        sRequiredAddressFormat += aAddress.Street;
                    }

                    // HideMapAddressNumber removes House from the output in both the Name-led form
                    // and the street-led form.
                    if (aAddress.House.Length > 0 && !TaxiCompanyConfig.Current.TaxiSettings.HideMapAddressNumber)
                    {
                        sRequiredAddressFormat += ", ";
                        sRequiredAddressFormat += aAddress.House;
                    }

                }
                else
                {
                    if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                        sRequiredAddressFormat += addHashToStreet(aAddress.Street);
                    else
                        sRequiredAddressFormat += aAddress.Street;
                }

                // The alternate search appends House directly after the "...#- " produced by
                // addHashToStreet, filling the slot it leaves for the number. With a Name, House
                // was added after Street above.
                if (aAddress.Name.Length == 0 && aAddress.House.Length > 0 && !TaxiCompanyConfig.Current.TaxiSettings.HideMapAddressNumber)
                {
                    if (TaxiCompanyConfig.Current.TaxiSettings.AlternateAddressSearch)
                        sRequiredAddressFormat += aAddress.House;
                    else
                    {
                        sRequiredAddressFormat += ", ";
                        sRequiredAddressFormat += aAddress.House;
                    }
                }


                // ShowMapStreetOnly keeps Town and Postcode out of the result.
                if (!TaxiCompanyConfig.Current.TaxiSettings.ShowMapStreetOnly)
                {
                    if (aAddress.Town.Length > 0)
                    {
                        sRequiredAddressFormat += ", ";
                        sRequiredAddressFormat += aAddress.Town;
                    }

                    if (aAddress.Postcode.Length > 0)
                    {
                        sRequiredAddressFormat += ", ";
                        sRequiredAddressFormat += aAddress.Postcode;
                    }
                }
            }
            else
            {
                // With the number before the street and numbers hidden, Name is shown, or House
                // only when Name is empty, and then Street.
                if (TaxiCompanyConfig.Current.TaxiSettings.HideMapAddressNumber)
                {
                    if (aAddress.Name.Length > 0)
                    {
                        sRequiredAddressFormat += aAddress.Name;
                        sRequiredAddressFormat += ", ";
                    }
                    else if (aAddress.House.Length > 0)
                    {
                        sRequiredAddressFormat += aAddress.House;
                        sRequiredAddressFormat += ", ";
                    }

                    sRequiredAddressFormat += aAddress.Street;


                    if (!TaxiCompanyConfig.Current.TaxiSettings.ShowMapStreetOnly)
                    {
                        if (aAddress.Town.Length > 0)
                        {
                            sRequiredAddressFormat += ", ";
                            sRequiredAddressFormat += aAddress.Town;
                        }

                        if (aAddress.Postcode.Length > 0)
                        {
                            sRequiredAddressFormat += ", ";
                            sRequiredAddressFormat += aAddress.Postcode;
                        }
                    }
                }
                else
                {
                    // When both the full address and numbers are wanted, the items of the
                    // ready-made DisplayText are joined with ", " instead of building the result
                    // from the separate fields.
                    if(!TaxiCompanyConfig.Current.TaxiSettings.ShowMapStreetOnly){
                        sRequiredAddressFormat = String.Join(", ", aAddress.DisplayText);
                    }else{
                        if (aAddress.Name.Length > 0)
                        {
                            sRequiredAddressFormat += aAddress.Name;
                            sRequiredAddressFormat += ", ";
                        }
                        else if (aAddress.House.Length > 0)
                        {
                            sRequiredAddressFormat += aAddress.House;
                            sRequiredAddressFormat += ", ";
                        }
                        sRequiredAddressFormat += aAddress.Street;
                    }
                }

            }
            return sRequiredAddressFormat;
        }


        /// <summary>
        /// Replaces the last space with '#' and appends "- " as a slot for the house number: "Main
        /// St" gives "Main#St- " and "Main" gives "Main- ". A street that already contains '#' is
        /// returned unchanged.
        /// </summary>
        public static string addHashToStreet(string street)
        {
            string newtitleText = street;
            int lastPos = street.LastIndexOf(" ");
            int index = street.LastIndexOf("#");

            if (index == -1)     //No hash detected, make it
            {
                if (lastPos != -1)
                {
                    newtitleText = street.Substring(0, lastPos);
                    newtitleText += "#";
                    // For a street that ends in a space, the substring after it is empty, so "Main
                    // " gives "Main#- ".
                    if (lastPos < street.Length)
                    {
                        newtitleText += street.Substring(lastPos + 1);
                    }
                }

                newtitleText += "- ";    //Empty return number expected
            }

            return newtitleText;
        }
	}
}
