/*
 * Supplies a wheel's rows: each CalendarEntity becomes a bold TextView exactly one row high. The
 * Current entity is drawn in blue and all others in black. Item ids are the entities' own Id
 * values.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Zaltelio.Model;

namespace AndroidBookingApp.Controls
{
    class CalendarAdapter : BaseAdapter<CalendarEntity>
    {
        IList<CalendarEntity> list;
        /// <summary>
        /// Large rows are aligned right with 1dp of right padding; the others are centred.
        /// </summary>
        bool large;
        public CalendarEntity Current { get; set; }

        public CalendarAdapter(IList<CalendarEntity> list, bool large = false)
        {
            this.list = list;
            this.large = large;
        }

        public IList<CalendarEntity> List
        {
            get
            {
                return list;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view is reused only if it is a TextView; otherwise a new one is made and
            // styled once.
            TextView tv = convertView as TextView;

            if (tv == null)
            {
                tv = new TextView(parent.Context);
                tv.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.MatchParent, tv.DpiToPx(Calendar.CONTAINER_DPI_SIZE));

                if (large)
                {
                    tv.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                }
                else
                {
                    tv.Gravity = GravityFlags.Center;
                }
                
                // TextSize takes sp, so the 10 value is scaled by density only once.
                tv.TextSize = Calendar.TEXT_DPI_SIZE;
                tv.SetTextColor(Color.Black);
                tv.PaintFlags = PaintFlags.FakeBoldText;

                if (large)
                {
                    tv.SetPadding(0, 0, tv.DpiToPx(1), 0);
                }
            }
            
            // The colour is set on every call, because a recycled view may still be blue from the
            // position it last showed.
            if (Current != null && Current.Equals(list[position]))
            {
                tv.SetTextColor(Color.Blue);
            }
            else
            {
                tv.SetTextColor(Color.Black);
            }

            tv.Text = list[position].Name;
            
            return tv;
        }

        public override CalendarEntity this[int position]
        {
            get
            {
                return list[position];
            }
        }

        public override int Count
        {
            get
            {
                return list.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // Returns the entity's Id rather than its position.
            return list[position].Id;
        }
    }
}
