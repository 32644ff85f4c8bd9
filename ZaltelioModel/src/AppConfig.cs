/*
 * Loads app-wide settings from the AppConfig.txt asset into static properties. LoadAppConfig reads
 * the file line by line as key = value pairs; known keys set the matching property and other keys
 * are ignored. When multi-company support is on, keys starting with MultiCompany hand control to
 * AddMultiCompany, which reads consecutive lines into MultiCompany entries appended to
 * MultiCompanies and returns the line it stopped on, so the main loop processes that line next.
 * The enabling key has to come before the company lines, because the flag is checked as each line
 * is read.
 */
using System.Collections.Generic;
using Android.Content.Res;
using System.IO;
using System;
using System.Globalization;

namespace Zaltelio.Model
{
    public static class AppConfig
    {
        /// <summary>
        /// Keys as they appear left of the equals sign; the switch in LoadAppConfig matches them
        /// case-sensitively.
        /// </summary>
        private const string TAXI_COMPANY_NAME = "CFBundleName";
        private const string TAXI_COMPANY_PHONE_NUMBER = "TaxiCompany-PhoneNumber";
        private const string TAXI_COMPANY_WEBSITE = "TaxiCompany-WebAddress";
        private const string DEFAULT_LATITUDE = "DefaultCoordinateLatitude";
        private const string DEFAULT_LONGITUDE = "DefaultCoordinateLongitude";
        private const string STYLE_NAME = "StyleName";
        private const string BUNDLE_IDENTIFIER = "CFBundleIdentifier";
        private const string EMAIL_ADDRESS_REQUIRED = "EmailAddressRequired";
        private const string DISABLE_TEXT_BACK = "DisableTextBack";
        private const string DISABLE_MOBILE_NUMBER_VALIDATION = "DisableMobileNumberValidation";
        private const string MULTICOMPANY_ENABLED = "MultiCompany-Enabled";

        public static string TaxiCompanyName { get; private set; }
        public static string TaxiCompanyPhoneNumber { get; private set; }
        public static string TaxiCompanyWebsite { get; private set; }
        public static float DefaultLatitude { get; private set; }
        public static float DefaultLongitude { get; private set; }
        public static string StyleName { get; private set; }
        public static string BundleIdentifier { get; private set; }
        public static bool EmailAddressRequired { get; private set; }
        public static bool DisableTextBack { get; private set; }
        public static bool DisableMobileNumberValidation { get; private set; }
        /// <summary>
        /// Publicly settable; if already true before LoadAppConfig runs, company lines are read
        /// even when the file has no enabling key.
        /// </summary>
        public static bool MultiCompanyEnabled { get; set; }
        /// <summary>
        /// Created when the first company is read, so it stays null if none are.
        /// </summary>
        public static IList<MultiCompany> MultiCompanies { get; set; }
        

        /// <summary>
        /// Parses with en-US number rules so a dot is the decimal separator whatever the device
        /// culture; any failure, including a null string, yields 0. Example: " 51.5 " gives 51.5f
        /// and "abc" gives 0.
        /// </summary>
        private static float ToFloat(this string s)
        {
            try
            {
                return float.Parse(s.Trim(), NumberFormatInfo.GetInstance(CultureInfo.GetCultureInfo("en-us")));
            }
            catch { return 0.0f; }
        }
        
        /// <summary>
        /// Reads lines of the form MultiCompany-N-Field = value until a blank line or end of file.
        /// When a line carries a different N, it starts the next company through recursion. The
        /// line that ended the blocks (null at end of file) is handed back to be read as a setting.
        /// </summary>
        private static string AddMultiCompany(string firstLine, StreamReader reader, int index)
        {
            MultiCompany company = new MultiCompany();
            string fl = firstLine;

            bool moveToNextCompany = false;
            int nextCompanyIndex = -1;

            do
            {
                // The first pass uses firstLine; later passes use the lines read by the loop
                // condition. A line without an equals sign is skipped but does not end the block.
                string[] split = fl.Trim().Split('=');
                if (split.Length > 1)
                {
                    // A key such as MultiCompany-2-Name splits into MultiCompany, 2 and Name: the
                    // second part is the company index and the last part, lower-cased, picks the
                    // field.
                    string[] multiCompany = split[0].Split('-');
                    string value = split[1].Trim();

                    // A key without a numeric second part ends this company, and that line goes
                    // back to the caller to be read as a setting.
                    if (multiCompany.Length < 2 || !Utils.IsNumeric(multiCompany[1]))
                        break;

                    // A different index ends this company without consuming the line; it becomes
                    // the first line of the next company.
                    if (int.Parse(multiCompany[1]) != index)
                    {
                        moveToNextCompany = true;
                        nextCompanyIndex = int.Parse(multiCompany[1]);
                        break;
                    }

                    switch (multiCompany[multiCompany.Length - 1].Trim().ToLower())
                    {
                        case "zaltelioid":
                            company.Id = value;
                            break;
                        case "name":
                            company.Name = value;
                            break;
                        case "info":
                            company.Info = value;
                            break;
                        case "phonenumber":
                            // Spaces are stripped, so a value of 01 23 is stored as 0123.
                            company.Phone = value.Replace(" ", "");
                            break;
                        case "defaultcoordinatelatitude":
                            company.Latitude = value.ToFloat();
                            break;
                        case "defaultcoordinatelongitude":
                            company.Longitude = value.ToFloat();
                            break;
                    }
                }
            }
            while ((fl = reader.ReadLine()) != null && fl.Trim().Length > 0);
                            
            if (MultiCompanies == null)
                MultiCompanies = new List<MultiCompany>();

            MultiCompanies.Add(company);

            // Each change of index in an unbroken run of company lines goes one recursion level
            // deeper.
            if (moveToNextCompany)
                return AddMultiCompany(fl, reader, nextCompanyIndex);
            return fl;
        }

        public static void LoadAppConfig(this AssetManager manager)
        {
            try
            {
                using (StreamReader reader = new StreamReader(manager.Open("AppConfig.txt")))
                {
                    // next holds a line returned by AddMultiCompany so it is handled before
                    // anything more is read.
                    string line, next = null;
                    while ((line = next ?? reader.ReadLine()) != null)
                    {
                        next = null;
                        if (!String.IsNullOrEmpty(line))
                        {
                            // Only the text between the first and any second equals sign becomes
                            // the value.
                            string[] split = line.Trim().Split('=');

                            if (split == null || split.Length < 2)
                                continue;

                            string key = split[0].Trim();
                            string value = split[1].Trim();

                            // The MultiCompany-Enabled key itself starts with MultiCompany; it
                            // reaches the switch because the flag is still false when it is read,
                            // and once the flag is true its non-numeric second part makes it do
                            // nothing.
                            if (key.StartsWith("MultiCompany") && MultiCompanyEnabled == true)
                            {
                                string index = key.Split('-')[1].Trim();
                                if (Utils.IsNumeric(index))
                                    next = AddMultiCompany(line, reader, int.Parse(index));
                            }
                            else
                            {
                                switch (key)
                                {
                                    case TAXI_COMPANY_NAME:
                                        TaxiCompanyName = value;
                                        break;
                                    case TAXI_COMPANY_PHONE_NUMBER:
                                        TaxiCompanyPhoneNumber = value;
                                        break;
                                    case TAXI_COMPANY_WEBSITE:
                                        TaxiCompanyWebsite = value;
                                        break;
                                    case STYLE_NAME:
                                        StyleName = value;
                                        break;
                                    case DEFAULT_LATITUDE:
                                        DefaultLatitude = value.ToFloat();
                                        break;
                                    case DEFAULT_LONGITUDE:
                                        DefaultLongitude = value.ToFloat();
                                        break;
                                    case BUNDLE_IDENTIFIER:
                                        BundleIdentifier = value;
                                        break;
                                    case EMAIL_ADDRESS_REQUIRED:
                                        // Only the exact text 1 turns this on, whereas the two YES
                                        // flags below ignore letter case.
                                        EmailAddressRequired = value == "1";
                                        break;
                                    case DISABLE_TEXT_BACK:
                                        DisableTextBack = value.ToUpper() == "YES";
                                        break;
                                    case DISABLE_MOBILE_NUMBER_VALIDATION:
                                        DisableMobileNumberValidation = value.ToUpper() == "YES";
                                        break;
                                    case MULTICOMPANY_ENABLED:
                                        MultiCompanyEnabled = value == "1";
                                        break;
                                }
                            }
                        }
                    }

                    reader.Close();
                }
            }
            catch { }
        }
    }
}
