// Stand-in for Mono.Android's Android.App components: Application, Activity, ListActivity and
// Service. Their lifecycles are driven by the simulated phone (Phone.Device), in Android's order.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    public class Application : Context
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnCreate() { }

        public static Context Context { get { return Phone.Device.Current.App; } }
    }

    public class Activity : Context
    {
        static Phone.Device D { get { return Phone.Device.Current; } }

        internal bool Started, Resumed, Destroyed, Finishing;
        internal Activity ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal readonly List<Action> PendingResults = new List<Action>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal readonly FrameLayout Content;
        string title;

        public Activity()
        {
            Content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            Content.LayoutParameters = new ViewGroup.LayoutParams(-1, -1);
            Window = new Window(this);
        }

        public Intent Intent { get; set; }
        public bool IsFinishing { get { return Finishing; } }
        public Window Window { get; private set; }
        public IWindowManager WindowManager { get { return D.WindowManager; } }
        public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public Application Application { get { return D.App; } }

        /// <summary>The label of the [Activity] attribute (or the application's) until the app sets another.</summary>
        public string Title { get { return title ?? (title = D.Label(GetType())); } set { title = value; } }
        public void SetTitle(int titleId) { Title = GetString(titleId); }

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public View FindViewById(int id) { return Content.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

        public void RunOnUiThread(Action action) { if (D.OnUiThread) action(); else D.Ui(action); }

        public override void StartActivity(Intent intent) { D.StartActivity(this, intent, -1); }
        public void StartActivityForResult(Intent intent, int requestCode) { D.StartActivity(this, intent, requestCode); }
        public void StartActivityForResult(Type activityType, int requestCode) { StartActivityForResult(new Intent(this, activityType), requestCode); }

        public void SetResult(Result resultCode) { SetResult(resultCode, null); }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        /// <summary>Closes the activity; may be called from any thread, the work runs on the UI thread.</summary>
        public void Finish() { D.Finish(this); }

        public virtual void OnBackPressed() { Finish(); }

        /// <summary>
        /// Does nothing in this stub; Android sets the activity as the view's context-menu
        /// listener, so a long press on the view opens the activity's context menu.
        /// </summary>
        public void RegisterForContextMenu(View view) { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        /// <summary>
        /// OnCreate always gets a null bundle here; Android passes the state saved before an
        /// activity was destroyed when it re-creates that activity.
        /// </summary>
        internal void PerformCreate() { OnCreate(null); }
        internal void PerformStart(bool restart)
        {
            if (restart) OnRestart();
            OnStart();
            Started = true;
        }
        internal void PerformResume()
        {
            var results = PendingResults.ToArray();
            PendingResults.Clear();
            foreach (var deliver in results) deliver();
            OnResume();
            Resumed = true;
        }
        internal void PerformPause() { if (Resumed) { Resumed = false; OnPause(); } }
        internal void PerformStop() { if (Started) { Started = false; OnStop(); } }
        internal void PerformDestroy() { Destroyed = true; OnDestroy(); }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
    }

    public class ListActivity : Activity
    {
        ListView list;

        /// <summary>The list with id android:id/list in the content, or one made as the whole content.</summary>
        public ListView ListView
        {
            get
            {
                if (list == null)
                {
                    list = FindViewById<ListView>(Android.Resource.Id.List);
                    if (list == null)
                    {
                        list = new ListView(this) { Id = Android.Resource.Id.List };
                        list.LayoutParameters = new ViewGroup.LayoutParams(-1, -1);
                        SetContentView(list);
                    }
                    list.ItemClick += (sender, e) => OnListItemClick(list, e.View, e.Position, e.Id);
                }
                return list;
            }
        }

        public IListAdapter ListAdapter { get { return ListView.Adapter; } set { ListView.Adapter = value; } }

        protected virtual void OnListItemClick(ListView l, View v, int position, long id) { }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : Context
    {
        protected Service() { }

        public virtual void OnCreate() { }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnStart(intent, startId);
            return StartCommandResult.Sticky;
        }

        public virtual void OnStart(Intent intent, int startId) { }
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);

        public void StopSelf() { Phone.Device.Current.StopService(GetType()); }
    }
}
