// Stand-in for Mono.Android's Android.OS and Android.Runtime: bundles, the main looper and handlers
// (posting to the device's UI thread), and the runtime helpers the generated code calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }

        public bool ContainsKey(string key) { return Values.ContainsKey(key); }
        public ICollection<string> KeySet() { return Values.Keys.ToList(); }
        public int Size() { return Values.Count; }
        public bool IsEmpty { get { return Values.Count == 0; } }
        public void Remove(string key) { Values.Remove(key); }
        public object Get(string key) { object v; return Values.TryGetValue(key, out v) ? v : null; }
        internal T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }

        public void PutString(string key, string value) { Values[key] = value; }
        public void PutBoolean(string key, bool value) { Values[key] = value; }
        public void PutInt(string key, int value) { Values[key] = value; }
        public void PutLong(string key, long value) { Values[key] = value; }
        public void PutByteArray(string key, byte[] value) { Values[key] = value; }
        public string GetString(string key) { return Get<string>(key, null); }
        public bool GetBoolean(string key, bool def = false) { return Get(key, def); }
        public int GetInt(string key, int def = 0) { return Get(key, def); }
        public long GetLong(string key, long def = 0) { return Get(key, def); }
        public byte[] GetByteArray(string key) { return Get<byte[]>(key, null); }
    }

    public interface IBinder { }

    /// <summary>The device's one UI thread.</summary>
    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper() { return Phone.Device.Current != null && Phone.Device.Current.OnUiThread ? MainLooper : null; }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored: posts always go to the device's UI thread, while Android runs
        /// them on the given looper's thread.
        /// </summary>
        public Handler(Looper looper) { }

        public bool Post(Action action) { Phone.Device.Current.Ui(action); return true; }

        public bool Post(Java.Lang.IRunnable runnable) { return Post(runnable.Run); }

        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(t => Phone.Device.Current.Ui(action));
            return true;
        }
    }

    public static class Build
    {
        /// <summary>
        /// A fixed level here, whereas on Android it is the API level of the running system.
        /// </summary>
        public static class VERSION { public const int SdkInt = 19; }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values)
        {
            return values == null ? null : values.Select(s => (Java.Lang.ICharSequence)new Java.Lang.CharSequenceText(s)).ToArray();
        }
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids (android.R).</summary>
    public static class Resource
    {
        public static class Attribute
        {
            public const int StatePressed = 16842919;
            public const int StateFocused = 16842908;
            public const int StateSelected = 16842913;
        }

        public static class Color
        {
            public const int Transparent = 17170445;
            public const int White = 17170443;
            public const int Black = 17170444;
        }

        public static class Id
        {
            public const int Content = 16908290;
            public const int List = 16908298;
            public const int Message = 16908299;
            public const int Title = 16908310;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
        }

        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}
