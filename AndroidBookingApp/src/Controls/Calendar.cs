/*
 * A date-and-time picker built from four scrolling wheels side by side: day/month, hour, minute
 * and AM/PM, with 2dp spacers between them. Two image overlays come after the wheel row and are
 * pulled upward by negative top margins so they draw over it: one marks the middle row and one
 * frames the three-row window. The middle row of each wheel is its selected value. CurrentDateTime
 * converts between a DateTime and the four selected entities using the CalendarEntity helpers.
 */
using System;

using AndroidBookingApp;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Widget;

using Zaltelio.Model;

namespace AndroidBookingApp.Controls
{
    public class Calendar : LinearLayout
    {
        /// <summary>
        /// Row height in dp, shared by CalendarListView and CalendarAdapter so that the overlays and
        /// the snapping line up with the rows.
        /// </summary>
        public const int CONTAINER_DPI_SIZE = 48;
        /// <summary>
        /// Used by CalendarAdapter as the text size of each wheel row.
        /// </summary>
        public const int TEXT_DPI_SIZE = 10;

        LinearLayout row1;
        ImageView middleRowOutline;
        ImageView windowOutline;

        CalendarListView dayMonth;
        CalendarListView hour;
        CalendarListView minute;
        CalendarListView daylight;

        public Calendar(Context context) : base(context, null)
        {
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Orientation = Orientation.Vertical;
            SetGravity(GravityFlags.Center);

            row1 = new LinearLayout(context);
            row1.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            row1.Orientation = Orientation.Horizontal;
            row1.SetGravity(GravityFlags.Center);

            // DAYMONTH
            dayMonth = new CalendarListView(Context);
            dayMonth.Adapter = new CalendarAdapter(CalendarEntity.Dates, true);
            // The adapter draws this entity in blue, so the current day stands out.
            dayMonth.CustomAdapter.Current = CalendarEntity.CurrentDayMonth;
            dayMonth.SetBackgroundResource(Resource.Drawable.box_gray_border);
            dayMonth.SetPadding(0, 0, dayMonth.DpiToPx(5), 0);

            row1.AddView(dayMonth);

            View div = new View(Context);
            div.LayoutParameters = new ViewGroup.LayoutParams(div.DpiToPx(2), ViewGroup.LayoutParams.MatchParent);

            row1.AddView(div);

            // HOUR
            hour = new CalendarListView(Context);
            hour.Adapter = new CalendarAdapter(CalendarEntity.Hours, false);
            row1.AddView(hour);

            View div2 = new View(Context);
            div2.LayoutParameters = new ViewGroup.LayoutParams(div2.DpiToPx(2), ViewGroup.LayoutParams.MatchParent);

            row1.AddView(div2);

            // MINUTE
            minute = new CalendarListView(Context);
            minute.Adapter = new CalendarAdapter(CalendarEntity.Minutes, false);
            row1.AddView(minute);

            View div3 = new View(Context);
            div3.LayoutParameters = new ViewGroup.LayoutParams(div3.DpiToPx(2), ViewGroup.LayoutParams.MatchParent);

            row1.AddView(div3);

            // DAYLIGHT
            daylight = new CalendarListView(Context);
            daylight.Adapter = new CalendarAdapter(CalendarEntity.Daylight, false);
            row1.AddView(daylight);

            AddView(row1);

            // OUTLINE 1
            middleRowOutline = new ImageView(context);
            // The overlay is one row tall and pulled up by 1.92 rows from the bottom of the
            // three-row wheels. It therefore spans from about 1.08 to 2.08 rows, over the middle
            // row. At density 2 a row is 96px and the margin is (int)(96 * -1.92) = -184.
            middleRowOutline.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, middleRowOutline.DpiToPx(Calendar.CONTAINER_DPI_SIZE)) { TopMargin = (int)(middleRowOutline.DpiToPx(Calendar.CONTAINER_DPI_SIZE) * -1.92) };
            middleRowOutline.SetScaleType(ImageView.ScaleType.FitXy);
            middleRowOutline.SetImageResource(Resource.Drawable.box_white_y);

            AddView(middleRowOutline);

            // OUTLINE 2
            windowOutline = new ImageView(context);
            // The frame is 3.1 rows tall with a margin of -2.12 rows, measured from the bottom of
            // the first overlay at 2.08 rows. It therefore spans from about -0.04 to 3.06 rows,
            // just enclosing the whole window.
            windowOutline.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, (int)(windowOutline.DpiToPx(Calendar.CONTAINER_DPI_SIZE) * 3.1)) { TopMargin = (int)(windowOutline.DpiToPx(Calendar.CONTAINER_DPI_SIZE) * -2.12) };
            windowOutline.SetScaleType(ImageView.ScaleType.FitXy);
            windowOutline.SetImageResource(Resource.Drawable.box_black_y);

            AddView(windowOutline);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Recomputed on every layout pass, before the children are placed. The day/month wheel
            // gets whatever width is left after three one-row-wide wheels and 18 × 2dp. Example:
            // 720px wide at density 2 gives 720 - 288 - 72 = 360px.
            dayMonth.Width(Width - dayMonth.DpiToPx(Calendar.CONTAINER_DPI_SIZE) * 3 - dayMonth.DpiToPx(2) * 18);

            base.OnLayout(changed, l, t, r, b);
        }

        /// <summary>
        /// Built from the middle entity of each wheel. The hour wheel's 1–12 value and the AM/PM id
        /// are combined into a 24-hour hour, and seconds are always 0.
        /// </summary>
        public DateTime CurrentDateTime
        {
            get
            {
                int year, month, day;
                CalendarEntity.Unpack(dayMonth.SelectedEntity.Id, out year, out month, out day);

                return new DateTime(year, month, day, CalendarEntity.NormalizeHour(hour.SelectedEntity.Id, daylight.SelectedEntity.Id), minute.SelectedEntity.Id, 0);
            }

            set
            {
                dayMonth.SelectedEntity = new CalendarEntity() { Id = CalendarEntity.Pack(value.Year, value.Month, value.Day), Name = value.ToString("ddd MMM dd") };
                // Hours 0 and 12 both show as 12, and other hours use hour % 12. AM/PM id 1 means
                // AM and id 2 means PM, so 00:xx becomes 12 AM, 12:xx becomes 12 PM and 13:xx
                // becomes 1 PM. Any wheel whose list holds no equal entity keeps its current
                // position.
                hour.SelectedEntity = new CalendarEntity() { Id = value.Hour == 12 || value.Hour == 0 ? 12 : value.Hour % 12, Name = (value.Hour == 12 || value.Hour == 0 ? 12 : value.Hour % 12).ToString("00") };
                minute.SelectedEntity = new CalendarEntity() { Id = value.Minute, Name = value.Minute.ToString("00") };
                daylight.SelectedEntity = new CalendarEntity() { Id = value.Hour >= 12 ? 2 : 1, Name = value.Hour >= 12 ? "PM" : "AM" };
            }
        }
    }
}
