// Stand-in for Mono.Android's Android.App dialogs and notifications: AlertDialog (a real view tree
// that the simulated phone shows over its activity), notifications and pending intents.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; private set; }
    }

    public class Dialog : Java.Lang.Object
    {
        View content;

        public Dialog(Context context) { Context = context; Window = new Window(context); }

        public Context Context { get; private set; }
        public Window Window { get; private set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; set; } = true;
        /// <summary>The dialog's view tree, made when it is first shown.</summary>
        internal View Root { get { return content ?? (content = CreateView()); } }
        internal Activity Owner { get { return Context as Activity ?? Phone.Device.Current.TopActivity; } }

        public void SetContentView(View view) { content = view; }
        protected virtual View CreateView() { return new FrameLayout(Context); }
        public void SetCancelable(bool flag) { Cancelable = flag; }

        public void Show()
        {
            var root = Root;
            var owner = Owner;
            if (IsShowing || owner == null) return;
            IsShowing = true;
            owner.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Owner.Dialogs.Remove(this);
        }

        /// <summary>
        /// Cancel and Hide both just dismiss the dialog here; Android's Hide only makes the window
        /// invisible without dismissing the dialog.
        /// </summary>
        public void Cancel() { Dismiss(); }
        public void Hide() { Dismiss(); }
    }

    /// <summary>
    /// Shows its title (android:id/title), message (android:id/message), custom view, items list and
    /// buttons (android:id/button1 positive, button2 negative, button3 neutral); a button runs its
    /// handler and closes the dialog.
    /// </summary>
    public class AlertDialog : Dialog
    {
        string title, message;
        View view;
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;
        readonly SortedDictionary<int, Tuple<int, string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, Tuple<int, string, EventHandler<DialogClickEventArgs>>>();

        protected AlertDialog(Context context) : base(context) { }

        /// <summary>
        /// SetTitle and SetMessage only take effect before Show first builds the view tree, which
        /// is then kept; Android's AlertDialog also updates the title and message of a dialog
        /// already on screen.
        /// </summary>
        public void SetTitle(string text) { title = text; }
        public void SetMessage(string text) { message = text; }

        protected override View CreateView()
        {
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (title != null) root.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = title });
            if (message != null) root.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, Text = message });
            if (view != null) root.AddView(view);
            if (items != null)
            {
                var list = new ListView(Context) { Adapter = new ArrayAdapter<string>(Context, 0, items) };
                list.ItemClick += (s, e) => { if (itemsHandler != null) itemsHandler(this, new DialogClickEventArgs(e.Position)); Dismiss(); };
                root.AddView(list);
            }
            foreach (var b in buttons)
            {
                var which = b.Value.Item1;
                var handler = b.Value.Item3;
                var button = new Button(Context) { Text = b.Value.Item2 };
                button.Id = which == -1 ? Android.Resource.Id.Button1 : which == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;
                button.Click += (s, e) => { if (handler != null) handler(this, new DialogClickEventArgs(which)); Dismiss(); };
                root.AddView(button);
            }
            return root;
        }

        public class Builder
        {
            readonly Context context;
            readonly AlertDialog dialog;

            public Builder(Context context) { this.context = context; dialog = new AlertDialog(context); }

            public Builder SetTitle(int titleId) { return SetTitle(context.GetString(titleId)); }
            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public Builder SetMessage(int messageId) { return SetMessage(context.GetString(messageId)); }
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetView(View view) { dialog.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[which == -1 ? 3 : which == -3 ? 2 : 1] = Tuple.Create(which, text, handler);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-1, text, handler); }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-1, context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-2, text, handler); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-2, context.GetString(textId), handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Button(-3, text, handler); }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return Button(-3, context.GetString(textId), handler); }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.items = items; dialog.itemsHandler = handler; return this; }

            /// <summary>
            /// Returns the one dialog that the builder made in its constructor, so two Create calls
            /// give the same object; Android's builder makes a new AlertDialog on each Create.
            /// </summary>
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    [Flags]
    public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32 }

    public class Notification : Java.Lang.Object
    {
        public Notification() { }
        public Notification(int icon, string tickerText, long when)
        {
            Icon = icon; TickerText = Android.Runtime.CharSequence.ArrayFromStringArray(new[] { tickerText })[0]; When = when;
        }

        public int Icon { get; set; }
        public Java.Lang.ICharSequence TickerText { get; set; }
        public RemoteViews ContentView { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public NotificationFlags Flags { get; set; }
        public long When { get; set; }

        /// <summary>The ticker and the texts of the notification's views, as the status bar shows them.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            if (ContentView != null) parts.AddRange(ContentView.Texts.Values);
            else if (TickerText != null) parts.Add(TickerText.ToString());
            return string.Join(" | ", parts);
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }

        public void Notify(int id, Notification notification) { Phone.Device.Current.Notify(id, notification); }
        public void Cancel(int id) { Phone.Device.Current.Notify(id, null); }
        public void CancelAll() { Phone.Device.Current.CancelNotifications(); }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000 }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Intent intent;
        readonly PendingIntentFlags flags;
        bool sent;

        PendingIntent(Intent intent, PendingIntentFlags flags) { this.intent = new Intent(intent); this.flags = flags; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The context and requestCode are ignored and each call makes a new pending intent.
            // Android returns the existing one for an equal intent and request code, and with
            // NoCreate gives null when none exists.
            return new PendingIntent(intent, flags);
        }

        /// <summary>Starts the intent's activity in a new task; a one-shot intent only once (later sends do nothing).</summary>
        public void Send()
        {
            // A later send of a one-shot intent is silently dropped here; Android throws
            // PendingIntent.CanceledException.
            if (sent && (flags & PendingIntentFlags.OneShot) != 0) return;
            sent = true;
            Phone.Device.Current.StartActivity(null, new Intent(intent).AddFlags(ActivityFlags.NewTask), -1);
        }
    }
}
