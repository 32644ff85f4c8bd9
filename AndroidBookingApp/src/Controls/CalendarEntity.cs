/*
 * Builds option lists of Id and Name pairs for dates, months, hours, minutes and AM/PM. Every list
 * is bracketed by empty-named entries with Ids -1 and -100, so real entries always have an Id of 0
 * or more. Dates from Dates and CurrentDayMonth encode year, month and day in one Id with Pack,
 * and Unpack reverses it. NormalizeHour turns an hour Id and an AM/PM Id into a 24-hour value.
 */
using System;
using System.Collections.Generic;

namespace AndroidBookingApp.Controls
{
    class CalendarEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }

        static void Begin(IList<CalendarEntity> list)
        {
            list.Add(new CalendarEntity() { Id = -1, Name = "" });
        }

        static void End(IList<CalendarEntity> list)
        {
            list.Add(new CalendarEntity() { Id = -100, Name = "" });
        }

        public static int Pack(int year, int month, int day)
        {
            // The year sits above bit 16, the month in bits 8 to 15 and the day in the low byte;
            // Pack(1, 2, 3) is 65536 + 512 + 3 = 66051.
            return (year << 16) | (month << 8) | day;
        }

        public static void Unpack(int value, out int year, out int month, out int day)
        {
            // The year is masked to 16 bits and the month and day to 8 bits each, matching the
            // shifts in Pack.
            year = (value >> 16) & ushort.MaxValue;
            month = (value >> 8) & byte.MaxValue;
            day = value & byte.MaxValue;
        }

        public static IList<CalendarEntity> Dates
        {
            get
            {
                List<CalendarEntity> list = new List<CalendarEntity>();
                Begin(list);

                int nowYear = System.DateTime.Now.Year;
                int nowMonth = System.DateTime.Now.Month;

                // Covers today through the end of next year; only the current month starts at
                // today's day, and every other month starts at day 1.
                for (int year = nowYear; year <= nowYear + 1; year++)
                {
                    for (int month = (year > nowYear ? 1 : nowMonth); month <= 12; month++)
                    {
                        for (int day = (year == nowYear && month == nowMonth ? System.DateTime.Now.Day : 1); day <= DateTime.DaysInMonth(year, month); day++)
                        {
                            list.Add(new CalendarEntity() { Id = Pack(year, month, day), Name = string.Format("{0:ddd MMM dd}", new DateTime(year, month, day)) });
                        }
                    }
                }

                End(list);
                return list;
            }
        }

        public static CalendarEntity CurrentDayMonth
        {
            get
            {
                var now = System.DateTime.Now;
                return new CalendarEntity() { Id = Pack(now.Year, now.Month, now.Day), Name = string.Format("{0:ddd MMM dd}", now) };
            }
        }

        public static IList<CalendarEntity> Months
        {
            get
            {
                var list = new List<CalendarEntity>();
                Begin(list);

                for (int i = 1; i <= 12; i++)
                {
                    // Year 1 only supplies a valid date; the name is the current culture's short
                    // month name.
                    list.Add(new CalendarEntity() { Id = i, Name = new DateTime(1, i, 1).ToString("MMM") });
                }

                End(list);
                return list;
            }
        }

        public static IList<CalendarEntity> Hours
        {
            get
            {
                var list = new List<CalendarEntity>();
                Begin(list);

                for (int i = 1; i <= 12; i++)
                {
                    list.Add(new CalendarEntity() { Id = i, Name = i.ToString("00") });
                }

                End(list);
                return list;
            }
        }

        public static IList<CalendarEntity> Minutes
        {
            get
            {
                var list = new List<CalendarEntity>();
                Begin(list);

                for (int i = 0; i < 60; i++)
                {
                    list.Add(new CalendarEntity() { Id = i, Name = i.ToString("00") });
                }

                End(list);
                return list;
            }
        }

        public static IList<CalendarEntity> Daylight
        {
            get
            {
                var list = new List<CalendarEntity>();
                Begin(list);
                list.Add(new CalendarEntity() { Id = 1, Name = "AM" });
                list.Add(new CalendarEntity() { Id = 2, Name = "PM" });
                End(list);
                return list;
            }
        }

        public static int NormalizeHour(int hour, int daylight)
        {
            // Hour Ids run 1 to 12 and AM/PM Ids 1 and 2, so 12 AM gives 0, 12 PM gives 12 and 3
            // PM gives 15.
            return (hour % 12) + (daylight == 2 ? 12 : 0);
        }

        public override bool Equals(object obj)
        {
            if (obj is CalendarEntity)
            {
                // Two entries match only when both Id and Name are equal.
                return this.Id == (obj as CalendarEntity).Id && this.Name == (obj as CalendarEntity).Name;
            }

            // Anything that is not a CalendarEntity, including null, falls back to reference
            // equality.
            return base.Equals(obj);
        }
    }
}
