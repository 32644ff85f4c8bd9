// Stand-in for the smaller Mono.Android namespaces the app names: Android.Webkit (a web view that
// records its URL), Android.Preferences (shared preferences kept in a file in the device's data
// folder), Android.Util, Android.Text, Android.Net.Uri, Android.Views.Animations, and placeholders
// for namespaces that only a using line names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    /// <summary>Shows a page: its URL is what the screen tells; no page is fetched.</summary>
    public class WebView : ViewGroup
    {
        WebViewClient client;

        public WebView(Context context) : base(context) { Settings = new WebSettings(); }
        public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { Settings = new WebSettings(); }

        public string Url { get; private set; }
        public WebSettings Settings { get; private set; }

        public void SetWebViewClient(WebViewClient client) { this.client = client; }

        public void LoadUrl(string url)
        {
            // Only the URL is recorded. Unlike Android's WebView, nothing is fetched or drawn, and
            // both client callbacks run back to back in one UI post with a null favicon.
            Url = url;
            Post(() =>
            {
                if (client != null) client.OnPageStarted(this, url, null);
                if (client != null) client.OnPageFinished(this, url);
            });
        }

        /// <summary>A link followed in the page: the client may take it over, else the page loads.</summary>
        internal void Navigate(string url)
        {
            if (client != null && client.ShouldOverrideUrlLoading(this, url)) return;
            LoadUrl(url);
        }

        internal override string Info() { return " url=" + (Url ?? ""); }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return SharedPreferences.Open(Phone.Device.Current.PackageName + "_preferences");
        }
    }

    /// <summary>Preferences kept in data/shared_prefs/NAME.xml, written on each commit, one instance per file.</summary>
    class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static SharedPreferences Open(string name)
        {
            var file = Path.Combine(Phone.Device.Current.DataFolder, "shared_prefs", name + ".xml");
            lock (open)
            {
                SharedPreferences prefs;
                if (!open.TryGetValue(file, out prefs)) open[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                var v = (string)e.Attribute("value");
                var inv = CultureInfo.InvariantCulture;
                var t = e.Name.LocalName;
                values[(string)e.Attribute("name")] = t == "string" ? e.Value : t == "boolean" ? (object)bool.Parse(v)
                    : t == "int" ? int.Parse(v, inv) : t == "long" ? long.Parse(v, inv) : (object)float.Parse(v, inv);
            }
        }

        T Get<T>(string key, T def)
        {
            // A stored value of another type gives the default here, unlike Android, which throws
            // a ClassCastException.
            lock (values) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : def; }
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
        public float GetFloat(string key, float defValue) { return Get(key, defValue); }
        public int GetInt(string key, int defValue) { return Get(key, defValue); }
        public long GetLong(string key, long defValue) { return Get(key, defValue); }
        public string GetString(string key, string defValue) { return Get(key, defValue); }
        public ISharedPreferencesEditor Edit() { return new Editor(this); }

        void Save(Dictionary<string, object> changes, bool clear)
        {
            lock (values)
            {
                if (clear) values.Clear();
                foreach (var c in changes) { if (c.Value == null) values.Remove(c.Key); else values[c.Key] = c.Value; }
                var map = new XElement("map", values.Select(kv =>
                    kv.Value is string ? new XElement("string", new XAttribute("name", kv.Key), kv.Value)
                    : new XElement(kv.Value is bool ? "boolean" : kv.Value is int ? "int" : kv.Value is long ? "long" : "float",
                        new XAttribute("name", kv.Key), new XAttribute("value", Convert.ToString(kv.Value, CultureInfo.InvariantCulture).ToLowerInvariant()))));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                new XDocument(map).Save(file);
            }
        }

        class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;

            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
            public ISharedPreferencesEditor PutFloat(string key, float value) { return Put(key, value); }
            public ISharedPreferencesEditor PutInt(string key, int value) { return Put(key, value); }
            public ISharedPreferencesEditor PutLong(string key, long value) { return Put(key, value); }
            public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
            public ISharedPreferencesEditor Remove(string key) { return Put(key, null); }
            public bool Commit() { prefs.Save(changes, clear); return true; }
            /// <summary>
            /// Writes the file at once, as Commit does, unlike Android, where Apply returns before
            /// the disk write runs in the background.
            /// </summary>
            public void Apply() { Commit(); }
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int DensityDpi { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                // Points, inches and millimetres use DensityDpi here, while Android uses the
                // screen's xdpi, so results differ wherever the physical and bucket densities
                // differ.
                case ComplexUnitType.Pt: return value * metrics.DensityDpi / 72f;
                case ComplexUnitType.In: return value * metrics.DensityDpi;
                case ComplexUnitType.Mm: return value * metrics.DensityDpi / 25.4f;
                default: return value;
            }
        }
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) { return Write("D", tag, msg); }
        public static int Info(string tag, string msg) { return Write("I", tag, msg); }
        public static int Error(string tag, string msg) { return Write("E", tag, msg); }
        /// <summary>
        /// Lines go to standard error and 0 is returned, unlike Android, which writes to logcat and
        /// returns the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextVariationPassword = 128 }

    public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34, User = 0x00ff0000 }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; private set; }
        public int Start { get; private set; }
        public int BeforeCount { get; private set; }
        public int AfterCount { get; private set; }
    }

    /// <summary>Text with style spans (kept, but the screen shows the plain text).</summary>
    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        readonly List<object> spans = new List<object>();

        public SpannableString(string source) { text = source ?? ""; }
        public SpannableString(Java.Lang.ICharSequence source) : this(source == null ? null : source.ToString()) { }

        public int Length() { return text.Length; }
        public char CharAt(int index) { return text[index]; }
        /// <summary>
        /// Only the span object is kept: start, end and flags are neither stored nor checked,
        /// unlike Android, which keeps the range and throws for one outside the text.
        /// </summary>
        public void SetSpan(object what, int start, int end, SpanTypes flags) { spans.Add(what); }
        public override string ToString() { return text; }
    }
}

namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) { return new Uri(uriString); }
        public string Scheme { get { int i = text.IndexOf(':'); return i < 0 ? null : text.Substring(0, i); } }
        public override string ToString() { return text; }
    }
}

namespace Android.Views.Animations
{
    public class Transformation : Java.Lang.Object { }

    /// <summary>Runs its first and last frame on the UI thread once started.</summary>
    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        internal void Start(View view)
        {
            // Duration, StartOffset and FillAfter are ignored: both frames run in one post, unlike
            // Android, which spreads frames over the duration after the offset.
            view.Post(() => { ApplyTransformation(0f, new Transformation()); ApplyTransformation(1f, new Transformation()); });
        }
    }
}

namespace Android.Provider { public static class ContactsContract { } }

namespace Android.Telephony { public class TelephonyManager : Java.Lang.Object { } }

namespace Android.Database { public interface ICursor { } }
