// Stand-in for Mono.Android's Android.Views: views and view groups (a real tree with events, focus,
// layout parameters and a simple layout pass), the layout inflater that reads the app's
// Resources/layout/*.axml, windows and the display.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17,
        Top = 48, Bottom = 80, FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4,
        StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public enum Keycode { Back = 4, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23, Enter = 66 }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        public MotionEvent(MotionEventActions action, float x = 0, float y = 0) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; private set; }
        public float GetX() { return x; }
        public float GetY() { return y; }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode keyCode) { KeyCode = keyCode; }
        public Keycode KeyCode { get; private set; }
    }

    public class View : Java.Lang.Object
    {
        /// <summary>
        /// One static focus holder is shared by every view in every window, unlike Android, where
        /// each window tracks its own focused view.
        /// </summary>
        static View focused;
        ViewStates visibility;
        internal int left, top, right, bottom;
        internal int BackgroundResource;

        public View(Context context) { Context = context; Id = -1; Enabled = true; }
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var a = attrs as Attrs;
            if (a == null) return;
            if (a.Get("id") != null) Id = a.Ref("id");
            var vis = a.Get("visibility");
            Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            Enabled = a.Get("enabled") != "false";
            if (a.Get("tag") != null) Tag = a.Text("tag");
            if (a.Get("background") != null) BackgroundResource = a.Ref("background");
            int pad = a.Dim("padding", 0);
            SetPadding(a.Dim("paddingLeft", pad), a.Dim("paddingTop", pad), a.Dim("paddingRight", pad), a.Dim("paddingBottom", pad));
        }
        public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

        public Context Context { get; private set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public ViewStates Visibility { get { return visibility; } set { visibility = value; } }
        public bool Enabled { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public bool IsFocused { get { return focused == this; } }
        public bool IsShown { get { return visibility == ViewStates.Visible && (Parent == null || Parent.IsShown); } }
        public View RootView { get { return Parent == null ? this : Parent.RootView; } }

        public int Left { get { return left; } }
        public int Top { get { return top; } }
        public int Right { get { return right; } }
        public int Bottom { get { return bottom; } }
        public int Width { get { return right - left; } }
        public int Height { get { return bottom - top; } }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal bool HandlesClick { get { return Click != null || Touch != null; } }
        internal bool HandlesLongClick { get { return LongClick != null; } }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetBackgroundResource(int resid) { BackgroundResource = resid; Background = null; }
        public void SetBackgroundDrawable(Drawable background) { Background = background; }
        public void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool PerformLongClick()
        {
            if (LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        /// <summary>Gives the touch to the Touch handlers; true when they consumed it.</summary>
        internal bool DispatchTouch(MotionEventActions action)
        {
            if (Touch == null) return false;
            var e = new TouchEventArgs(true, new MotionEvent(action, Width / 2f, Height / 2f));
            Touch(this, e);
            return e.Handled;
        }

        /// <summary>
        /// Focusable, Enabled and visibility are not checked and true is always returned, unlike
        /// Android, which refuses focus to a view that cannot take it and returns false.
        /// </summary>
        public bool RequestFocus()
        {
            if (focused == this) return true;
            var old = focused;
            focused = this;
            if (old != null && old.FocusChange != null) old.FocusChange(old, new FocusChangeEventArgs(false));
            if (FocusChange != null) FocusChange(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (focused != this) return;
            // Focus is left empty, unlike Android, which then tries to give focus to the first
            // focusable view of the window.
            focused = null;
            if (FocusChange != null) FocusChange(this, new FocusChangeEventArgs(false));
        }

        public bool Post(Action action) { Phone.Device.Current.Ui(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { return new Android.OS.Handler().PostDelayed(action, delayMillis); }
        /// <summary>
        /// Both do nothing here: positions change only when Layout is called, whereas Android
        /// schedules a new measure and layout pass or a redraw.
        /// </summary>
        public void RequestLayout() { }
        public void Invalidate() { }
        public void StartAnimation(Animation animation) { animation.Start(this); }
        public void ClearAnimation() { }

        public bool GetLocalVisibleRect(Rect r)
        {
            // The rectangle is the whole view; unlike Android, clipping by parents and the screen
            // is not applied.
            r.Set(0, 0, Width, Height);
            return IsShown && Width > 0 && Height > 0;
        }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != left || t != top || r != right || b != bottom;
            left = l; top = t; right = r; bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>The height the view takes when its layout asks for wrap_content.</summary>
        internal virtual int WrapHeight(int width) { return Phone.Device.Current.Px(48); }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { return false; }

        public View FindViewById(int id) { return Find(id); }
        public T FindViewById<T>(int id) where T : View { return (T)Find(id); }
        internal virtual View Find(int id) { return Id == id ? this : null; }

        /// <summary>What the screen shows of the view besides its type and id.</summary>
        internal virtual string Info() { return ""; }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; private set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; private set; }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public int ChildCount { get { return Children.Count; } }
        public View GetChildAt(int index) { return index >= 0 && index < Children.Count ? Children[index] : null; }
        public int IndexOfChild(View child) { return Children.IndexOf(child); }

        public void AddView(View child) { AddView(child, -1); }
        public void AddView(View child, LayoutParams lp) { child.LayoutParameters = lp; AddView(child, -1); }
        public void AddView(View child, int width, int height) { AddView(child, new LayoutParams(width, height)); }
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            child.Parent = this;
            if (child.LayoutParameters == null) child.LayoutParameters = GenerateDefaultLayoutParams();
            Children.Insert(index < 0 ? Children.Count : index, child);
        }

        public void RemoveView(View view) { if (Children.Remove(view)) view.Parent = null; }
        public void RemoveViewAt(int index) { RemoveView(Children[index]); }
        public void RemoveAllViews() { foreach (var c in Children.ToList()) RemoveView(c); }

        protected virtual LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(-2, -2); }
        internal virtual LayoutParams GenerateLayoutParams(Attrs a) { return new MarginLayoutParams(a); }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var c in Children)
            {
                var found = c.Find(id);
                if (found != null) return found;
            }
            return null;
        }

        internal virtual bool Horizontal { get { return false; } }
        internal virtual bool Stacks { get { return false; } }

        internal override int WrapHeight(int width)
        {
            var shown = Children.Where(c => c.Visibility != ViewStates.Gone).Select(c => SizeOf(c.LayoutParameters == null ? -2 : c.LayoutParameters.Height, 0, c.WrapHeight(width)) + Margins(c).Item2);
            return PaddingTop + PaddingBottom + (!shown.Any() ? 0 : Stacks && !Horizontal ? shown.Sum() : shown.Max());
        }

        static int SizeOf(int spec, int available, int wrap) { return spec >= 0 ? spec : spec == LayoutParams.MatchParent && available > 0 ? available : wrap; }

        static Tuple<int, int> Margins(View c)
        {
            var m = c.LayoutParameters as MarginLayoutParams;
            return m == null ? Tuple.Create(0, 0) : Tuple.Create(m.LeftMargin + m.RightMargin, m.TopMargin + m.BottomMargin);
        }

        /// <summary>Places the children: one after another in a LinearLayout or list, else over each other.</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int x = PaddingLeft, y = PaddingTop, w = r - l - PaddingLeft - PaddingRight, h = b - t - PaddingTop - PaddingBottom;
            foreach (var c in Children.ToList())
            {
                if (c.Visibility == ViewStates.Gone) continue;
                var lp = c.LayoutParameters ?? GenerateDefaultLayoutParams();
                var m = lp as MarginLayoutParams ?? new MarginLayoutParams(-2, -2);
                bool along = Stacks && Horizontal;
                // There is no measure pass: a wrap_content width is 96 dp in a horizontal row and
                // the full inner width elsewhere, and gravity and layout_weight are never read,
                // unlike Android, which measures every child before placing it.
                int cw = Math.Max(0, SizeOf(lp.Width, along ? w - (x - PaddingLeft) : w, along ? Phone.Device.Current.Px(96) : w) - m.LeftMargin - m.RightMargin);
                int ch = Math.Max(0, SizeOf(lp.Height, Stacks && !Horizontal ? h - (y - PaddingTop) : h, c.WrapHeight(cw)));
                int cx = (along ? x : PaddingLeft) + m.LeftMargin, cy = (Stacks && !Horizontal ? y : PaddingTop) + m.TopMargin;
                c.Layout(cx, cy, cx + cw, cy + ch);
                if (along) x = cx + cw + m.RightMargin; else if (Stacks) y = cy + ch + m.BottomMargin;
            }
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            internal LayoutParams(Attrs a) : this(a.Dim("layout_width", -2), a.Dim("layout_height", -2)) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            internal MarginLayoutParams(Attrs a) : base(a)
            {
                int m = a.Dim("layout_margin", 0);
                SetMargins(a.Dim("layout_marginLeft", m), a.Dim("layout_marginTop", m), a.Dim("layout_marginRight", m), a.Dim("layout_marginBottom", m));
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>The attributes of one layout element (android:, app: or none), read by the views' constructors.</summary>
    internal class Attrs : Java.Lang.Object, IAttributeSet
    {
        readonly XElement element;
        readonly Content.Res.Resources res;

        public Attrs(XElement element, Content.Res.Resources res) { this.element = element; this.res = res; }

        public string Get(string name)
        {
            var a = element.Attributes().FirstOrDefault(x => x.Name.LocalName == name);
            return a == null ? null : a.Value;
        }

        public string Text(string name) { return res.Text(Get(name)); }
        public int Ref(string name) { return res.RefId(Get(name)); }

        /// <summary>A size in pixels: match_parent/fill_parent -1, wrap_content -2, or a number of dp, sp or px.</summary>
        public int Dim(string name, int def)
        {
            var v = Get(name);
            if (v == null) return def;
            if (v == "match_parent" || v == "fill_parent") return -1;
            if (v == "wrap_content") return -2;
            var num = new string(v.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float f;
            if (!float.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return def;
            // Every unit other than px is scaled by Density, so sp, pt, in and mm are all treated
            // as dp, unlike Android, which converts each unit on its own; for example 10sp at
            // density 1.5 gives (int)(15 + 0.5) = 15.
            return v.EndsWith("px") ? (int)f : (int)(f * Phone.Device.Current.Density + 0.5f);
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = context.Resources.Layout(resource);
            // A merge layout is added into root whatever attachToRoot says, whereas Android throws
            // an InflateException unless root is given and attachToRoot is true.
            if (xml.Name.LocalName == "merge")
            {
                foreach (var e in xml.Elements()) Add(root, Create(e, root));
                return root;
            }
            var view = Create(xml, root);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        void Add(ViewGroup parent, View child) { if (child != null) parent.AddView(child); }

        View Create(XElement e, ViewGroup parent)
        {
            var tag = e.Name.LocalName;
            // The element is dropped, so its parent does not take focus as it would on Android.
            if (tag == "requestFocus") return null;
            var attrs = new Attrs(e, context.Resources);
            if (tag == "include")
            {
                var included = Inflate(attrs.Ref("layout"), parent, false);
                if (attrs.Get("id") != null) included.Id = attrs.Ref("id");
                if (attrs.Get("layout_width") != null && parent != null) included.LayoutParameters = parent.GenerateLayoutParams(attrs);
                return included;
            }
            if (tag == "view") tag = attrs.Get("class");
            var type = ViewType(tag, e.HasElements);
            View view;
            try { view = (View)Activator.CreateInstance(type, context, attrs); }
            catch (TargetInvocationException x) { throw x.InnerException; }
            view.LayoutParameters = parent != null ? parent.GenerateLayoutParams(attrs) : new ViewGroup.LayoutParams(attrs);
            var group = view as ViewGroup;
            if (group != null)
                foreach (var child in e.Elements()) Add(group, Create(child, group));
            return view;
        }

        /// <summary>
        /// Short tags are Android.Widget, Android.Views or Android.Webkit classes; dotted tags are full
        /// class names (any letter case) in the loaded assemblies, else the class of that simple name.
        /// </summary>
        static Type ViewType(string tag, bool hasChildren)
        {
            lock (types)
            {
                Type t;
                if (types.TryGetValue(tag, out t)) return t;
                var mine = typeof(View).Assembly;
                if (!tag.Contains('.'))
                    t = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => mine.GetType(ns + tag)).FirstOrDefault(x => x != null);
                else
                {
                    var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null).ToArray(); } })
                        .Where(x => typeof(View).IsAssignableFrom(x)).ToList();
                    var simple = tag.Substring(tag.LastIndexOf('.') + 1);
                    t = all.FirstOrDefault(x => string.Equals(x.FullName, tag, StringComparison.OrdinalIgnoreCase))
                        ?? all.FirstOrDefault(x => x.Name == simple);
                }
                // An unknown class becomes a FrameLayout when the element has children and a plain
                // View otherwise, unlike Android, which throws an InflateException.
                if (t == null) t = hasChildren ? typeof(Android.Widget.FrameLayout) : typeof(View);
                types[tag] = t;
                return t;
            }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { }

        public SoftInput SoftInputMode { get; private set; }
        /// <summary>
        /// The mode is only stored; no soft keyboard is shown, hidden or resized here.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public int Width { get { return Phone.Device.Current.ScreenWidth; } }
        public int Height { get { return Phone.Device.Current.ScreenHeight; } }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
    }
}
