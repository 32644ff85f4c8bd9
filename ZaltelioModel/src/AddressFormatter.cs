/*
 * Turns an address into one line, its lines joined by commas and then the postcode; a null or
 * uninitialized address gives the fallback text instead.
 */
using System;
using System.Linq;

namespace Zaltelio.Model
{
    public class AddressFormatter
    {
        public static string Format(PB.Address aAddress, string aDefaultText = "")
        {
            if ((aAddress == null) || (!aAddress.IsInitialized))
                return aDefaultText;
            else
                return String.Join(", ", aAddress.LinesList) + ", " + aAddress.Postcode;
        }

        public static string FormatDestination(PB.Address aAddress)
        {
            return Format(aAddress, "AS DIRECTED");
        }
    }
}
