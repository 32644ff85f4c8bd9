// Stand-in for Mono.Android's Android.Widget views and layouts, toasts and remote views; each keeps
// its state (text, hint, checked, image ...) for the simulated phone to show and change.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Setters keep each widget's state and raise TextChanged or CheckedChange. Checking a radio
    /// button inside a RadioGroup unchecks its siblings, and XML attributes seed the text, hint,
    /// checked flag, image source, orientation and layout weight.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = attrs as Attrs;
            if (a == null) return;
            if (a.Get("text") != null) text = a.Text("text");
            Hint = a.Text("hint");
        }
        public TextView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                var old = text;
                text = value ?? "";
                TextFormatted = null;
                if (TextChanged != null) TextChanged(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
            }
        }

        public Java.Lang.ICharSequence TextFormatted { get; private set; }
        public string Hint { get; set; }
        public float TextSize { get; set; }
        public GravityFlags Gravity { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public InputTypes InputType { get; set; }
        public Color CurrentTextColor { get; private set; }

        public void SetText(string text, BufferType type) { Text = text; }
        public void SetText(Java.Lang.ICharSequence text, BufferType type) { Text = text == null ? "" : text.ToString(); TextFormatted = text; }
        public void SetText(int resid) { Text = Context.GetString(resid); }
        public void SetHint(int resid) { Hint = Context.GetString(resid); }
        public void SetTextColor(Color color) { CurrentTextColor = color; }
        /// <summary>
        /// The unit is ignored and the raw size is stored, where Android converts it to pixels for
        /// TextSize.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }
        /// <summary>
        /// Typeface and text appearance are ignored here, while Android applies them.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public void SetTextAppearance(Context context, int resid) { }

        internal override string Info()
        {
            return (text.Length > 0 ? " \"" + text + "\"" : "") + (text.Length == 0 && !string.IsNullOrEmpty(Hint) ? " hint=\"" + Hint + "\"" : "");
        }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = true; }

        public int SelectionStart { get; private set; }
        /// <summary>
        /// Any index is accepted here, while Android throws for one outside the text.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = index; }
        public void SelectAll() { SelectionStart = 0; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = attrs as Attrs;
            if (a != null) isChecked = a.Get("checked") == "true";
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup)
                    foreach (var other in Parent.Children.OfType<RadioButton>().Where(r => r != this)) other.Checked = false;
                if (CheckedChange != null) CheckedChange(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() { Checked = !Checked; }

        /// <summary>A click toggles the button before the click handlers run.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal override string Info() { return base.Info() + (isChecked ? " [x]" : " [ ]"); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>A checked radio button stays checked when clicked again.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = attrs as Attrs;
            if (a != null && a.Get("src") != null) ImageResource = a.Ref("src");
        }

        internal int ImageResource;
        public Drawable Drawable { get; private set; }
        public Bitmap ImageBitmap { get; private set; }

        /// <summary>
        /// Drawable becomes null here, while Android's ImageView returns the drawable loaded from
        /// the resource.
        /// </summary>
        public void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = null; }
        /// <summary>
        /// Drawable keeps its old value here, whereas Android's ImageView then returns a
        /// BitmapDrawable of the bitmap.
        /// </summary>
        public void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResource = 0; }
        /// <summary>
        /// Ignored here, while Android changes how the image is scaled.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        internal override string Info()
        {
            var name = ImageResource != 0 ? Context.Resources.NameOf(ImageResource) : null;
            return name != null ? " src=" + name : ImageBitmap != null ? " bitmap" : "";
        }

        public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Indeterminate { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = attrs as Attrs;
            if (a != null && a.Get("orientation") == "vertical") Orientation = Orientation.Vertical;
        }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }

        internal override bool Stacks { get { return true; } }
        internal override bool Horizontal { get { return Orientation == Orientation.Horizontal; } }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() { return new LayoutParams(-2, -2); }
        internal override ViewGroup.LayoutParams GenerateLayoutParams(Attrs a) { return new LayoutParams(a); }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            internal LayoutParams(Attrs a) : base(a)
            {
                float w;
                if (float.TryParse(a.Get("layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out w)) Weight = w;
            }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        /// <summary>
        /// An inflated RadioGroup with no orientation attribute is horizontal here but vertical in
        /// Android.
        /// </summary>
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(Attrs a) { return new LayoutParams(a); }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            internal LayoutParams(Attrs a) : base(a) { }
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast: shown means recorded by the device.</summary>
    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)); }
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) { return new Toast(text.ToString()); }

        /// <summary>
        /// The duration is ignored and nothing is drawn. The text is only handed to the device.
        /// </summary>
        public void Show() { Phone.Device.Current.ShowToast(text); }
    }

    /// <summary>The views of a notification: the texts set on them by id.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        internal readonly System.Collections.Generic.Dictionary<int, string> Texts = new System.Collections.Generic.Dictionary<int, string>();

        public RemoteViews(string packageName, int layoutId) { LayoutId = layoutId; }

        public int LayoutId { get; private set; }
        public void SetTextViewText(int viewId, string text) { Texts[viewId] = text; }
    }
}
