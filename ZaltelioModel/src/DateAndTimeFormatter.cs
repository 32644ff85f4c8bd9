/*
 * Formats a date and minute as 24-hour time, short day name, day, short month, full year.
 */
using System;

namespace Zaltelio.Model
{
    public class DateAndTimeFormatter
    {
        public static string Format(PB.DateAndTime aDt)
        {
            DateTime time = new DateTime(aDt.Year, aDt.Month, aDt.Day, aDt.Hour, aDt.Minute, 0);
            return time.ToString("HH:mm ddd d MMM yyyy");
        }
    }
}
