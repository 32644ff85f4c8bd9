// The simulated phone that stands in for an Android device: one UI thread with a work queue, the
// installed app (its Application, activity back stack, services, broadcast receivers), and what
// the phone records (toasts, notifications, intents for other apps). Screen reading and user
// actions are in Screen.cs; the map and GPS part is in ../Maps/Device.Maps.cs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;

namespace Phone
{
    public partial class Device
    {
        static int busyThreads;
        [ThreadStatic] static bool appThread;

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly System.Threading.Thread ui;
        int pending;
        Type mainActivity;
        readonly List<Activity> stack = new List<Activity>();
        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        readonly List<Tuple<Context, BroadcastReceiver, IntentFilter>> receivers = new List<Tuple<Context, BroadcastReceiver, IntentFilter>>();
        readonly List<KeyValuePair<int, Notification>> notifications = new List<KeyValuePair<int, Notification>>();
        readonly List<string> toasts = new List<string>();
        int toastsRead, serviceStarts;

        /// <summary>The running device (one per process).</summary>
        public static Device Current { get; private set; }

        /// <summary>A phone whose app data (databases, preferences) lives in dataFolder and lasts across runs.</summary>
        public Device(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            Current = this;
            ui = new System.Threading.Thread(Loop) { IsBackground = true, Name = "main" };
            ui.Start();
        }

        public string DataFolder { get; private set; }
        /// <summary>When set, the app reads this file as its asset AppConfig.txt.</summary>
        public string AppConfigFile { get; set; }
        public int ScreenWidth { get; set; } = 480;
        public int ScreenHeight { get; set; } = 800;
        public float Density { get; set; } = 1.5f;
        public int Px(int dp) { return (int)(dp * Density + 0.5f); }

        public Application App { get; private set; }
        public Resources Resources { get; private set; }
        public string PackageName { get; private set; }
        public PackageManager PackageManager { get; private set; }
        internal IWindowManager WindowManager { get; } = new WindowManagerImpl();
        readonly NotificationManager notificationManager = new NotificationManager();

        /// <summary>Exceptions the app did not catch (on a phone, each would end the app).</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();
        /// <summary>Intents for other apps (dialer, browser ...), as "action data".</summary>
        public List<string> ExternalIntents { get; } = new List<string>();

        // ---- UI thread ----

        public bool OnUiThread { get { return System.Threading.Thread.CurrentThread == ui; } }

        /// <summary>Posts work to the UI thread; returns at once.</summary>
        public void Ui(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        void Loop()
        {
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Crash(e); }
                if (queue.Count == 0)
                {
                    try { LayoutScreen(); }
                    catch (Exception e) { Crash(e); }
                }
                Interlocked.Decrement(ref pending);
            }
        }

        internal static bool IsAppThread { get { return appThread; } set { appThread = value; } }

        internal static void ThreadBusy(int change) { Interlocked.Add(ref busyThreads, change); }

        internal static void Crash(Exception e)
        {
            var d = Current;
            if (d != null) lock (d.Crashes) d.Crashes.Add(e);
            Console.Error.WriteLine("App crash: " + e);
        }

        /// <summary>
        /// Waits until the UI queue is empty and the app's threads are idle (asleep for 2 s or more);
        /// false when that did not happen within the timeout.
        /// </summary>
        public bool Settle(int timeoutMs = 30000)
        {
            if (OnUiThread) return false;
            var watch = Stopwatch.StartNew();
            int calm = 0;
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                if (Volatile.Read(ref pending) == 0 && Volatile.Read(ref busyThreads) <= 0) { if (++calm >= 3) return true; }
                else calm = 0;
                System.Threading.Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>Runs the action on the UI thread and waits until the device settles. A DeviceException it throws is rethrown here.</summary>
        public void Run(Action action)
        {
            Exception error = null;
            Ui(() => { try { action(); } catch (DeviceException e) { error = e; } });
            Settle();
            if (error != null) throw new DeviceException(error.Message);
        }

        T Get<T>(Func<T> read)
        {
            T result = default(T);
            Run(() => result = read());
            return result;
        }

        /// <summary>Waits (up to timeoutMs) until the condition, checked on the UI thread, holds.</summary>
        public bool WaitFor(Func<bool> condition, int timeoutMs = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                if (Get(condition)) return true;
                System.Threading.Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>Lets time pass, then waits until the device settles.</summary>
        public void Wait(int millis) { System.Threading.Thread.Sleep(millis); Settle(); }

        // ---- installing and starting the app ----

        /// <summary>
        /// Installs the app from its assembly (Resources/, Assets/ and AndroidManifest.xml beside it),
        /// creates its [Application] class and calls OnCreate, then launches the main activity.
        /// </summary>
        public void Install(Assembly app)
        {
            var dir = Path.GetDirectoryName(app.Location);
            var types = app.GetTypes();
            Resources = new Resources(dir, types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null));
            var manifest = Path.Combine(dir, "AndroidManifest.xml");
            if (!File.Exists(manifest)) manifest = Path.Combine(dir, "Properties", "AndroidManifest.xml");
            var root = File.Exists(manifest) ? XDocument.Load(manifest).Root : new XElement("manifest");
            Func<string, string> attr = name => root.Attributes().Where(a => a.Name.LocalName == name).Select(a => a.Value).FirstOrDefault();
            int code;
            PackageName = attr("package") ?? app.GetName().Name.ToLowerInvariant();
            PackageManager = new PackageManager(new PackageInfo { PackageName = PackageName, VersionCode = int.TryParse(attr("versionCode"), out code) ? code : 1, VersionName = attr("versionName") ?? "1.0" });
            mainActivity = types.FirstOrDefault(t => t.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher));
            var appType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttributes<ApplicationAttribute>().Any());
            Run(() =>
            {
                App = appType == null ? new Application() : (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                App.OnCreate();
            });
            Launch();
        }

        /// <summary>Taps the app's icon: starts the main activity unless the app is already on screen.</summary>
        public void Launch()
        {
            Run(() => { if (stack.Count == 0) DoStart(null, new Intent(App, mainActivity).AddFlags(ActivityFlags.NewTask), -1); });
        }

        /// <summary>The label of an activity: its [Activity] Label, else the application's, with "@string/x" resolved.</summary>
        internal string Label(Type activity)
        {
            var label = activity.GetCustomAttributes<ActivityAttribute>().Select(a => a.Label).FirstOrDefault()
                ?? (App == null ? null : App.GetType().GetCustomAttributes<ApplicationAttribute>().Select(a => a.Label).FirstOrDefault());
            return label == null ? "" : Resources.Text(label);
        }

        internal object SystemService(string name, Context context)
        {
            switch (name)
            {
                case Context.LayoutInflaterService: return new LayoutInflater(context);
                case Context.NotificationService: return notificationManager;
                case Context.WindowService: return WindowManager;
                case Context.LocationService: return LocationManager;
                default: return null;
            }
        }

        class WindowManagerImpl : IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }

        // ---- the activity back stack (all changes run on the UI thread, after the current work) ----

        /// <summary>The foreground activity (top of the back stack), or null when the app is not on screen.</summary>
        public Activity TopActivity { get { lock (stack) return stack.LastOrDefault(); } }

        internal void StartActivity(Context from, Intent intent, int requestCode)
        {
            Ui(() => DoStart(from as Activity, intent, requestCode));
        }

        internal void Finish(Activity activity)
        {
            activity.Finishing = true;
            Ui(() => DoFinish(activity, true));
        }

        /// <summary>
        /// Starts an activity the way Android does for the launch mode of its [Activity] attribute and
        /// the intent's flags (ClearTop, SingleTop). An activity started for a result always gets a new
        /// instance above its caller. Intents naming no class go to other apps and are recorded.
        /// </summary>
        void DoStart(Activity from, Intent intent, int requestCode)
        {
            var type = intent.Component;
            if (type == null) { lock (ExternalIntents) ExternalIntents.Add(intent.ToString()); return; }
            var mode = type.GetCustomAttributes<ActivityAttribute>().Select(a => a.LaunchMode).FirstOrDefault();
            bool forResult = requestCode >= 0 && from != null;
            var top = TopActivity;
            var existing = stack.LastOrDefault(a => a.GetType() == type && !a.Finishing);
            Activity reuse = null;
            if (existing != null && !forResult)
            {
                if ((intent.Flags & ActivityFlags.ClearTop) != 0 || mode == LaunchMode.SingleTask)
                {
                    if (top != null) top.PerformPause();
                    foreach (var above in stack.Skip(stack.IndexOf(existing) + 1).Reverse().ToList()) DoFinish(above, false);
                    if (mode != LaunchMode.Multiple || (intent.Flags & ActivityFlags.SingleTop) != 0) reuse = existing;
                    else DoFinish(existing, false);
                }
                else if (mode == LaunchMode.SingleInstance || (existing == top && (mode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0)))
                    reuse = existing;
            }
            top = TopActivity;
            if (reuse != null)
            {
                if (top != reuse && top != null) top.PerformPause();
                lock (stack) { stack.Remove(reuse); stack.Add(reuse); }
                reuse.PerformPause();
                reuse.PerformNewIntent(intent);
                if (!reuse.Started) reuse.PerformStart(true);
                reuse.PerformResume();
                if (top != reuse && top != null && !top.Finishing) top.PerformStop();
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            if (forResult) { activity.ResultTo = from; activity.RequestCode = requestCode; }
            if (top != null) top.PerformPause();
            lock (stack) stack.Add(activity);
            activity.PerformCreate();
            activity.PerformStart(false);
            activity.PerformResume();
            if (top != null && !top.Finishing) top.PerformStop();
        }

        /// <summary>Closes an activity: its result goes to its caller, the one below comes back when it was on top.</summary>
        void DoFinish(Activity activity, bool resumeNext)
        {
            if (activity.Destroyed || !stack.Contains(activity)) return;
            activity.Finishing = true;
            bool wasTop = activity == TopActivity;
            foreach (var d in activity.Dialogs.ToList()) d.Dismiss();
            var caller = activity.ResultTo;
            if (caller != null && !caller.Destroyed)
            {
                int code = activity.RequestCode;
                var result = activity.ResultCode;
                var data = activity.ResultData;
                caller.PendingResults.Add(() => caller.PerformResult(code, result, data));
            }
            activity.PerformPause();
            lock (stack) stack.Remove(activity);
            var next = TopActivity;
            if (wasTop && resumeNext && next != null)
            {
                if (!next.Started) next.PerformStart(true);
                next.PerformResume();
            }
            activity.PerformStop();
            lock (receivers) receivers.RemoveAll(r => r.Item1 == activity);
            activity.PerformDestroy();
        }

        // ---- services and broadcasts ----

        internal void StartService(Intent intent)
        {
            Ui(() =>
            {
                Service service;
                if (!services.TryGetValue(intent.Component, out service))
                {
                    services[intent.Component] = service = (Service)Activator.CreateInstance(intent.Component);
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, ++serviceStarts);
            });
        }

        internal bool StopService(Type type)
        {
            Ui(() =>
            {
                Service service;
                if (type == null || !services.TryGetValue(type, out service)) return;
                services.Remove(type);
                lock (receivers) receivers.RemoveAll(r => r.Item1 == service);
                service.OnDestroy();
            });
            return true;
        }

        /// <summary>Names of the running services.</summary>
        public IList<string> Services { get { return Get(() => services.Keys.Select(t => t.Name).ToList()); } }

        internal void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add(Tuple.Create(context, receiver, filter));
        }

        internal void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers) receivers.RemoveAll(r => r.Item2 == receiver);
        }

        internal void SendBroadcast(Intent intent)
        {
            Ui(() =>
            {
                List<Tuple<Context, BroadcastReceiver, IntentFilter>> matching;
                lock (receivers) matching = receivers.Where(r => r.Item3.HasAction(intent.Action) && (intent.Package == null || intent.Package == PackageName)).ToList();
                foreach (var r in matching) r.Item2.OnReceive(r.Item1, intent);
            });
        }

        // ---- what the phone records ----

        internal void ShowToast(string text) { lock (toasts) toasts.Add(text); }

        /// <summary>Every toast shown so far.</summary>
        public IList<string> Toasts { get { lock (toasts) return toasts.ToList(); } }

        /// <summary>The toasts shown since the last call.</summary>
        public IList<string> NewToasts()
        {
            lock (toasts)
            {
                var fresh = toasts.Skip(toastsRead).ToList();
                toastsRead = toasts.Count;
                return fresh;
            }
        }

        internal void Notify(int id, Notification notification)
        {
            lock (notifications)
            {
                int at = notifications.FindIndex(n => n.Key == id);
                if (at >= 0) notifications.RemoveAt(at);
                if (notification != null) notifications.Add(new KeyValuePair<int, Notification>(id, notification));
            }
        }

        internal void CancelNotifications() { lock (notifications) notifications.Clear(); }

        /// <summary>The notifications in the status bar, oldest first, as their texts.</summary>
        public IList<string> Notifications { get { lock (notifications) return notifications.Select(n => n.Value.ToString()).ToList(); } }

        /// <summary>The user opens a notification (index into Notifications): its intent starts.</summary>
        public void OpenNotification(int index)
        {
            Notification n;
            lock (notifications) n = index >= 0 && index < notifications.Count ? notifications[index].Value : null;
            if (n == null) throw new DeviceException("No notification " + index);
            Run(() => { if (n.ContentIntent != null) n.ContentIntent.Send(); });
        }
    }

    /// <summary>The device could not do what was asked (no such view, no dialog ...).</summary>
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message) { }
    }
}
