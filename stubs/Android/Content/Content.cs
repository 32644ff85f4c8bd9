// Stand-in for Mono.Android's Android.Content: contexts (all backed by the simulated phone in
// Phone.Device), intents and their extras, broadcast receivers, and shared preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2 }

    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string WindowService = "window";
        public const string TelephonyService = "phone";
        public const string ConnectivityService = "connectivity";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        static Phone.Device D { get { return Phone.Device.Current; } }

        public virtual Resources Resources { get { return D.Resources; } }
        public AssetManager Assets { get { return D.Resources.Assets; } }
        public string PackageName { get { return D.PackageName; } }
        public PackageManager PackageManager { get { return D.PackageManager; } }
        public Context ApplicationContext { get { return D.App; } }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params object[] formatArgs) { return Resources.GetString(resId, formatArgs); }

        public virtual object GetSystemService(string name) { return D.SystemService(name, this); }

        public virtual void StartActivity(Intent intent) { D.StartActivity(this, intent, -1); }
        public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }

        public void StartService(Intent service) { D.StartService(service); }
        public bool StopService(Intent service) { return D.StopService(service.Component); }

        public void SendBroadcast(Intent intent) { D.SendBroadcast(intent); }
        /// <summary>
        /// Always returns null here; Android returns the current sticky broadcast that matches the
        /// filter, if there is one.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { D.RegisterReceiver(this, receiver, filter); return null; }
        public void UnregisterReceiver(BroadcastReceiver receiver) { D.UnregisterReceiver(receiver); }

        /// <summary>A private folder "app_name" in the device's data folder, as on a phone.</summary>
        public Java.IO.File GetDir(string name, FileCreationMode mode)
        {
            var path = Path.Combine(D.DataFolder, "app_" + name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        /// <summary>
        /// Gives the app_files folder made by GetDir; Android's files folder is named files,
        /// without the app_ prefix.
        /// </summary>
        public Java.IO.File FilesDir { get { return GetDir("files", FileCreationMode.Private); } }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return Android.Preferences.SharedPreferences.Open(name); }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x04000000,
        ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearTask = 0x00008000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Component = other.Component; Flags = other.Flags; Package = other.Package;
            if (other.extras != null) extras = new Bundle(other.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        /// <summary>The class the intent names explicitly (an activity or service), or null.</summary>
        public Type Component { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>The only package the intent may reach, or null for any.</summary>
        public string Package { get; set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }

        /// <summary>A copy of the extras, or null when none were put.</summary>
        public Bundle Extras { get { return extras == null ? null : new Bundle(extras); } }

        Intent Put(string name, object value)
        {
            if (extras == null) extras = new Bundle();
            extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, bool value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, long value) { return Put(name, value); }
        public Intent PutExtra(string name, float value) { return Put(name, value); }
        public Intent PutExtra(string name, double value) { return Put(name, value); }
        public Intent PutExtra(string name, byte[] value) { return Put(name, value); }
        public Intent PutExtra(string name, string[] value) { return Put(name, value); }
        public Intent PutExtras(Bundle bundle) { foreach (var kv in bundle.Values) Put(kv.Key, kv.Value); return this; }

        public bool HasExtra(string name) { return extras != null && extras.ContainsKey(name); }
        T Get<T>(string name, T def) { return extras == null ? def : extras.Get(name, def); }
        public string GetStringExtra(string name) { return Get<string>(name, null); }
        public bool GetBooleanExtra(string name, bool defaultValue) { return Get(name, defaultValue); }
        public int GetIntExtra(string name, int defaultValue) { return Get(name, defaultValue); }
        public long GetLongExtra(string name, long defaultValue) { return Get(name, defaultValue); }
        public float GetFloatExtra(string name, float defaultValue) { return Get(name, defaultValue); }
        public double GetDoubleExtra(string name, double defaultValue) { return Get(name, defaultValue); }
        public byte[] GetByteArrayExtra(string name) { return Get<byte[]>(name, null); }
        public string[] GetStringArrayExtra(string name) { return Get<string[]>(name, null); }

        /// <summary>
        /// Joins action, data and component name with spaces; Android's Intent.toString gives a
        /// form such as Intent { act=… dat=… cmp=… }.
        /// </summary>
        public override string ToString()
        {
            return ((Action ?? "") + " " + (Data != null ? Data.ToString() : "") + " " + (Component != null ? Component.Name : "")).Trim();
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }

        public void AddAction(string action) { actions.Add(action); }
        public bool HasAction(string action) { return actions.Contains(action); }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor Clear();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>Knows the one installed app, from its AndroidManifest.xml.</summary>
    public class PackageManager : Java.Lang.Object
    {
        readonly PackageInfo info;

        internal PackageManager(PackageInfo info) { this.info = info; }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Android throws PackageManager.NameNotFoundException here; this stub throws
            // InvalidOperationException, with that name only in the message. The flags are
            // ignored.
            if (packageName != info.PackageName) throw new InvalidOperationException("NameNotFoundException: " + packageName);
            return new PackageInfo { PackageName = info.PackageName, VersionCode = info.VersionCode, VersionName = info.VersionName };
        }
    }
}
