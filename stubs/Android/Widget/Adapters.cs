// Stand-in for Mono.Android's Android.Widget adapters and adapter views (ListView, Gallery): rows
// come from the adapter's GetView, as many as the list shows, recycled by position on refresh.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android adapters and adapter views. An adapter supplies rows through GetView, and
    /// an AdapterView rebuilds its children from it whenever its data, adapter or first position
    /// changed, passing old children back by index as convertView. Clicks, long clicks and Gallery
    /// selection are reported through events.
    /// </summary>
    public interface IListAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        bool IsEnabled(int position);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool IsEnabled(int position) { return true; }
        public virtual bool HasStableIds { get { return false; } }

        public void NotifyDataSetChanged() { if (Changed != null) Changed(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>Holds its own copy of the items; each row shows the item's text in a TextView.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly List<T> items;
        readonly int resource;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            Context = context;
            resource = textViewResourceId;
            items = new List<T>(objects);
        }

        public Context Context { get; private set; }
        public override int Count { get { return items.Count; } }
        public override T this[int position] { get { return items[position]; } }
        public T GetItem(int position) { return items[position]; }
        public int GetPosition(T item) { return items.IndexOf(item); }
        public override long GetItemId(int position) { return position; }

        public void Add(T item) { items.Add(item); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { items.Remove(item); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Where Android's ArrayAdapter throws, for a layout that isn't a TextView or for a
            // null item, this stub uses the first TextView inside the layout, or a plain TextView
            // when the resource file is unknown, and shows empty text for null.
            var view = convertView ?? (Context.Resources.FileOf(resource) != null ? LayoutInflater.From(Context).Inflate(resource, parent, false) : new TextView(Context));
            var text = view as TextView ?? Phone.Device.Descendants(view).OfType<TextView>().FirstOrDefault();
            if (text != null) text.Text = items[position] == null ? "" : items[position].ToString();
            return view;
        }
    }

    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        IListAdapter adapter;
        bool dirty = true;
        int first, selected = InvalidPosition, notified = InvalidPosition;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                var old = adapter as BaseAdapter;
                if (old != null) old.Changed -= OnChanged;
                adapter = value;
                var now = value as BaseAdapter;
                if (now != null) now.Changed += OnChanged;
                RemoveAllViews();
                first = 0;
                selected = NotifiesSelection && Count > 0 ? 0 : InvalidPosition;
                dirty = true;
            }
        }

        void OnChanged() { dirty = true; }

        public int Count { get { return adapter == null ? 0 : adapter.Count; } }
        public int FirstVisiblePosition { get { return first; } }
        public virtual int SelectedItemPosition { get { return selected; } }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>Gallery-like views tell their selection through ItemSelected; lists don't in touch mode.</summary>
        internal virtual bool NotifiesSelection { get { return false; } }

        public virtual void SetSelection(int position)
        {
            selected = position;
            first = Math.Max(0, NotifiesSelection ? 0 : position);
            dirty = true;
        }

        internal void ScrollTo(int position) { first = Math.Max(0, position); dirty = true; }

        /// <summary>How many rows show: those that fit a fixed height (48dp a row), else all (at most 100).</summary>
        int VisibleRows()
        {
            var lp = LayoutParameters;
            // Android lays out as many rows as fit by their measured heights. This stub estimates
            // the count from the first child's fixed height or 48dp, and without a fixed height
            // makes up to 100 rows.
            if (Horizontal || lp == null || lp.Height <= 0) return 100;
            var row = Children.Select(c => c.LayoutParameters == null ? -1 : c.LayoutParameters.Height).FirstOrDefault(h => h > 0);
            if (row <= 0) row = Phone.Device.Current.Px(48);
            return Math.Max(1, (lp.Height + row - 1) / row);
        }

        /// <summary>Makes the rows from the adapter when the data, adapter or position changed.</summary>
        internal void Populate()
        {
            if (!dirty) return;
            dirty = false;
            int count = Count;
            first = Math.Max(0, Math.Min(first, count - VisibleRows())); // a phone's list stops when its last row reaches its bottom edge
            var old = Children.ToList();
            RemoveAllViews();
            int rows = Math.Min(count - first, VisibleRows());
            for (int k = 0; k < rows; k++)
            {
                var row = adapter.GetView(first + k, k < old.Count ? old[k] : null, this);
                if (row.Parent != null) row.Parent.RemoveView(row);
                AddView(row);
            }
        }

        internal View RowView(int position)
        {
            Populate();
            return GetChildAt(position - first) ?? adapter.GetView(position, null, this);
        }

        internal bool PerformItemClick(int position)
        {
            // Android's PerformItemClick returns true only when a click listener is set. This one
            // returns true for any enabled position in range, even with no ItemClick handler.
            if (adapter == null || position < 0 || position >= Count || !adapter.IsEnabled(position)) return false;
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, RowView(position), position, adapter.GetItemId(position)));
            return true;
        }

        internal bool PerformItemLongClick(int position)
        {
            if (adapter == null || position < 0 || position >= Count || !adapter.IsEnabled(position) || ItemLongClick == null) return false;
            var e = new ItemLongClickEventArgs(true, this, RowView(position), position, adapter.GetItemId(position));
            ItemLongClick(this, e);
            return e.Handled;
        }

        internal override int WrapHeight(int width) { Populate(); return base.WrapHeight(width); }
        internal override bool Stacks { get { return true; } }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            Populate();
            base.OnLayout(changed, l, t, r, b);
            if (NotifiesSelection && selected != notified && selected < Count)
            {
                notified = selected;
                if (selected >= 0 && ItemSelected != null) ItemSelected(this, new ItemSelectedEventArgs(this, RowView(selected), selected, adapter.GetItemId(selected)));
            }
        }

        internal override string Info() { return " rows=" + Count + (first > 0 ? " first=" + first : "") + (NotifiesSelection ? " selected=" + selected : ""); }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        public bool SmoothScrollbarEnabled { get; set; }
        public Color CacheColorHint { get; set; }
        /// <summary>
        /// The resource is ignored here, while Android sets it as the list's selector drawable.
        /// </summary>
        public void SetSelector(int resID) { }

        /// <summary>The user drags the list so that the given row is the first shown, and lets go.</summary>
        internal void UserScroll(int firstPosition)
        {
            if (ScrollStateChanged != null) ScrollStateChanged(this, new ScrollStateChangedEventArgs(this, ScrollState.TouchScroll));
            ScrollTo(firstPosition);
            Populate();
            if (ScrollStateChanged != null) ScrollStateChanged(this, new ScrollStateChangedEventArgs(this, ScrollState.Idle));
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(-1, -2); }
        internal override ViewGroup.LayoutParams GenerateLayoutParams(Attrs a) { return new LayoutParams(a); }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            internal LayoutParams(Attrs a) : base(a) { }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; private set; }
            public ScrollState ScrollState { get; private set; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int DividerHeight { get; set; }
    }

    /// <summary>Shows its items side by side; the selected one is told through ItemSelected.</summary>
    public class Gallery : AdapterView
    {
        public Gallery(Context context) : base(context) { }
        public Gallery(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override bool NotifiesSelection { get { return true; } }
        internal override bool Horizontal { get { return true; } }

        /// <summary>
        /// Returns false and scrolls nothing here, whereas Android's Gallery starts a fling and
        /// returns true.
        /// </summary>
        public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) { return false; }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            int next = SelectedItemPosition + (keyCode == Keycode.DpadLeft ? -1 : keyCode == Keycode.DpadRight ? 1 : 0);
            if (next == SelectedItemPosition || next < 0 || next >= Count) return false;
            SetSelection(next);
            return true;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(-2, -2); }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
