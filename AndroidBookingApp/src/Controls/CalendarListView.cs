/*
 * A ListView exactly one row wide and three rows tall, used as a snapping wheel. selection holds
 * the index of the top visible row, and the entity in the middle row (selection + 1) is the
 * selected value. When scrolling stops, the list snaps to whole rows and raises CalendarChanged
 * with the new middle entity.
 */
using System;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Zaltelio.Model;

namespace AndroidBookingApp.Controls
{
    class CalendarListView : ListView
    {
        public event CalendarChanged CalendarChanged;
        /// <summary>
        /// Index of the row shown at the top of the wheel, not of the selected row.
        /// </summary>
        int selection = 0;

        public CalendarListView(Context context) : base(context)
        {
            LayoutParameters = new AbsListView.LayoutParams(Utils.DpiToPx(context, Calendar.CONTAINER_DPI_SIZE), Utils.DpiToPx(context, Calendar.CONTAINER_DPI_SIZE) * 3);
            VerticalScrollBarEnabled = false;
            SmoothScrollbarEnabled = true;
            DividerHeight = 0;
            SetBackgroundResource(Resource.Drawable.text_background);
            // A transparent selector keeps touches from drawing a highlight; the selection is
            // shown by the overlays instead.
            SetSelector(Android.Resource.Color.Transparent);
            ScrollStateChanged += new EventHandler<ScrollStateChangedEventArgs>(delegate(object obj, ScrollStateChangedEventArgs args)
            {
                // Snapping happens only once the fling has fully stopped.
                if (args.ScrollState == ScrollState.Idle)
                {
                    selection = FirstVisiblePosition;

                    Rect r = new Rect();
                    var topRow = GetChildAt(0);
                    if (topRow != null)
                    {
                        topRow.GetLocalVisibleRect(r);

                        // GetLocalVisibleRect gives how far the top child is cut off at its top
                        // edge. If more than half a row is hidden, the next row becomes the top
                        // row. Example: with 96px rows and the top child visible from y = 60, 60 >
                        // 48, so selection = first visible + 1.
                        if (r.Top > Utils.DpiToPx(Context, Calendar.CONTAINER_DPI_SIZE) / 2)
                        {
                            selection++;
                        }

                        SetSelection(selection);

                        // Raised only after a snap that had a visible top row.
                        if (CalendarChanged != null)
                            CalendarChanged(SelectedEntity);
                    }
                }
            });
        }

        /// <summary>
        /// Keeps the current scroll index across an adapter swap, clamping it when the new list is
        /// shorter so the middle row stays on its last real entry.
        /// </summary>
        public void Reload(CalendarAdapter adapter)
        {
            Adapter = adapter;

            // Example: a new list of 10 entries with selection 9 is clamped to 7, so rows 7–9 are
            // shown and the middle row is 8.
            if (adapter.Count - 3 < selection)
                selection = adapter.Count - 3;

            SetSelection(selection);
        }

        public override int SelectedItemPosition
        {
            get
            {
                // The selected item is the middle row, one below the top row.
                return selection + 1;
            }
        }

        public CalendarEntity SelectedEntity
        {
            get
            {
                return CustomAdapter[SelectedItemPosition];
            }

            set
            {
                var found = CustomAdapter.List.Where(ent => ent.Equals(value)).FirstOrDefault();

                if (found != null)
                {
                    // One less than the match's index, so the matched entity lands in the middle
                    // row. If nothing matches, the wheel does not move.
                    selection = CustomAdapter.List.IndexOf(found) - 1;
                    SetSelection(selection);
                }
            }
        }

        public CalendarAdapter CustomAdapter
        {
            get
            {
                // Returns null when the adapter is not a CalendarAdapter.
                return Adapter as CalendarAdapter;
            }
        }
    }
}
