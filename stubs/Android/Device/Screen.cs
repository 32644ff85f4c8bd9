// The simulated phone's screen and the user's hand: the layout pass after each batch of UI work,
// the screen read as text, and taps, typing, list and dialog actions on the foreground activity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Phone
{
    public partial class Device
    {
        int intentsShown;

        /// <summary>Lays out the foreground activity and its dialogs, making list rows (as Android does after each message).</summary>
        void LayoutScreen()
        {
            var top = TopActivity;
            if (top == null) return;
            top.Content.Layout(0, 0, ScreenWidth, ScreenHeight);
            foreach (var d in top.Dialogs.ToList()) d.Root.Layout(0, 0, ScreenWidth, Math.Min(ScreenHeight, d.Root.WrapHeight(ScreenWidth)));
        }

        internal static IEnumerable<View> Descendants(View view, bool shownOnly = false)
        {
            if (shownOnly && view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            var group = view as ViewGroup;
            if (group != null)
                foreach (var child in group.Children.ToList())
                    foreach (var v in Descendants(child, shownOnly)) yield return v;
        }

        /// <summary>The id name of a view ("btnBook", or "button1" for android:id/button1), or null.</summary>
        public string IdName(View view)
        {
            var name = view.Id > 0 ? Resources.NameOf(view.Id) : null;
            return name == null ? null : name.Substring(name.IndexOf('/') + 1);
        }

        /// <summary>"kind/name" of a resource id, e.g. "drawable/map_marker_taxi"; null when unknown.</summary>
        public string ResourceName(int id) { return Resources.NameOf(id); }

        /// <summary>What takes the user's touch: the foreground activity's last open dialog, else its content.</summary>
        View Surface()
        {
            var top = TopActivity;
            if (top == null) throw new DeviceException("The app is not on the screen");
            var dialog = top.Dialogs.LastOrDefault();
            return dialog != null ? dialog.Root : top.Content;
        }

        /// <summary>
        /// Finds a shown view by id name, else by its text, else by its hint, else by its class (or a base class) name;
        /// "name[n]" takes the n-th (from 0) of several.
        /// </summary>
        View Find(string target)
        {
            int n = 0;
            var m = Regex.Match(target, @"^(.*)\[(\d+)\]$");
            if (m.Success) { target = m.Groups[1].Value; n = int.Parse(m.Groups[2].Value); }
            var views = Descendants(Surface(), true).ToList();
            var hits = views.Where(v => IdName(v) == target).ToList();
            if (hits.Count == 0) hits = views.Where(v => v is TextView && ((TextView)v).Text == target).ToList();
            if (hits.Count == 0) hits = views.Where(v => v is TextView && ((TextView)v).Text == "" && ((TextView)v).Hint == target).ToList();
            if (hits.Count == 0) hits = views.Where(v => { for (var t = v.GetType(); t != null; t = t.BaseType) if (t.Name == target) return true; return false; }).ToList();
            if (n >= hits.Count) throw new DeviceException("No view \"" + target + "\" on the screen");
            return hits[n];
        }

        T Find<T>(string target) where T : View
        {
            var view = Find(target) as T;
            if (view == null) throw new DeviceException("\"" + target + "\" is not a " + typeof(T).Name);
            return view;
        }

        // ---- reading the screen ----

        /// <summary>The foreground activity's class name, or null when the app is not on the screen.</summary>
        public string ActivityName { get { return Get(() => TopActivity == null ? null : TopActivity.GetType().Name); } }

        public string Title { get { return Get(() => TopActivity == null ? null : TopActivity.Title); } }

        public bool DialogOpen { get { return Get(() => TopActivity != null && TopActivity.Dialogs.Count > 0); } }

        /// <summary>The text of a shown text view (label, field, button).</summary>
        public string TextOf(string target) { return Get(() => Find<TextView>(target).Text); }

        /// <summary>Whether the view is on the screen (shown, in the activity or its open dialog).</summary>
        public bool Shows(string target) { return Get(() => { try { Find(target); return true; } catch (DeviceException) { return false; } }); }

        /// <summary>The URL of the (first, or named) web view on the screen.</summary>
        public string WebUrl(string target = null) { return Get(() => WebViewOf(target).Url); }

        /// <summary>
        /// The screen as text: activity and title, shown views in tree order (type, #id, "text",
        /// hint, [x] checked, list rows), the open dialog, the map, new toasts, notifications and new
        /// intents for other apps.
        /// </summary>
        public string Screen()
        {
            var map = DescribeMap();
            return Get(() =>
            {
                var sb = new StringBuilder();
                var top = TopActivity;
                if (top == null) sb.AppendLine("(home screen: the app is not shown)");
                else
                {
                    sb.AppendLine("== " + top.GetType().Name + " \"" + top.Title + "\"");
                    Write(sb, top.Content, 1);
                    foreach (var d in top.Dialogs) { sb.AppendLine("-- dialog"); Write(sb, d.Root, 1); }
                }
                foreach (var line in map) sb.AppendLine("map: " + line);
                foreach (var t in NewToasts()) sb.AppendLine("toast: " + t);
                var notes = Notifications;
                for (int i = 0; i < notes.Count; i++) sb.AppendLine("notification " + i + ": " + notes[i]);
                lock (ExternalIntents)
                {
                    foreach (var i in ExternalIntents.Skip(intentsShown)) sb.AppendLine("intent: " + i);
                    intentsShown = ExternalIntents.Count;
                }
                return sb.ToString();
            });
        }

        void Write(StringBuilder sb, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible) return;
            var id = IdName(view);
            var info = view.Info();
            bool show = id != null && view.Id != Android.Resource.Id.Content || info.Length > 0;
            if (show)
                sb.Append(' ', depth * 2).Append(view.GetType().Name).Append(id != null ? " #" + id : "").Append(info)
                    .AppendLine(view.Enabled ? "" : " (disabled)");
            var list = view as AdapterView;
            var group = view as ViewGroup;
            if (group == null) return;
            for (int i = 0; i < group.ChildCount; i++)
            {
                if (list != null) sb.Append(' ', depth * 2 + 2).AppendLine("row " + (list.FirstVisiblePosition + i) + ":");
                Write(sb, group.GetChildAt(i), depth + (show ? 1 : 0) + (list != null ? 1 : 0));
            }
        }

        // ---- the user's actions (each waits until the device settles) ----

        /// <summary>
        /// Taps a view: its touch and click handlers run (a check box toggles); a tap on a list row's
        /// plain content clicks that row; a tap on a plain view goes to its clickable parent.
        /// </summary>
        public void Tap(string target) { Run(() => TapView(Find(target))); }

        void TapView(View view)
        {
            if (!view.Enabled) return;
            if (view.Focusable) view.RequestFocus();
            if (!view.HandlesClick && !view.Clickable && TouchChild(view, view.Width / 2, view.Height / 2)) return;
            for (var v = view; v != null; v = v.Parent)
            {
                var list = v.Parent as AdapterView;
                if (list != null) { list.PerformItemClick(list.FirstVisiblePosition + list.IndexOfChild(v)); return; }
                if (v.HandlesClick || v.Clickable)
                {
                    v.DispatchTouch(MotionEventActions.Down);
                    if (!v.DispatchTouch(MotionEventActions.Up)) v.PerformClick();
                    return;
                }
            }
        }

        /// <summary>A touch at (x, y) in a plain group goes to the clickable child under it, topmost first.</summary>
        bool TouchChild(View view, int x, int y)
        {
            var group = view as ViewGroup;
            if (group == null || group is AdapterView) return false;
            for (int i = group.ChildCount - 1; i >= 0; i--)
            {
                var c = group.GetChildAt(i);
                if (c.Visibility != ViewStates.Visible || !c.Enabled || x < c.Left || x >= c.Right || y < c.Top || y >= c.Bottom) continue;
                if (c.HandlesClick || c.Clickable) { TapView(c); return true; }
                if (TouchChild(c, x - c.Left, y - c.Top)) return true;
            }
            return false;
        }

        /// <summary>Presses a view long: its long-click handlers run, or its list row's long click.</summary>
        public void LongTap(string target)
        {
            Run(() =>
            {
                for (var v = Find(target); v != null; v = v.Parent)
                {
                    var list = v.Parent as AdapterView;
                    if (list != null) { list.PerformItemLongClick(list.FirstVisiblePosition + list.IndexOfChild(v)); return; }
                    if (v.HandlesLongClick) { v.PerformLongClick(); return; }
                }
            });
        }

        /// <summary>Types into a text field, replacing its text.</summary>
        public void Type(string target, string text)
        {
            Run(() =>
            {
                var field = Find<TextView>(target);
                if (!field.Enabled) throw new DeviceException("\"" + target + "\" is disabled");
                field.RequestFocus();
                field.Text = text;
            });
        }

        /// <summary>Clicks the row at a position of a list (or other adapter view); nothing happens on a disabled row.</summary>
        public void ClickItem(string list, int position) { Run(() => Find<AdapterView>(list).PerformItemClick(Row(list, position))); }

        public void LongClickItem(string list, int position) { Run(() => Find<AdapterView>(list).PerformItemLongClick(Row(list, position))); }

        int Row(string list, int position)
        {
            if (position < 0 || position >= Find<AdapterView>(list).Count) throw new DeviceException("\"" + list + "\" has no row " + position);
            return position;
        }

        /// <summary>Selects an item of a gallery (the app hears of it through ItemSelected).</summary>
        public void Select(string gallery, int position) { Run(() => Find<AdapterView>(gallery).SetSelection(Row(gallery, position))); }

        /// <summary>Drags a list so that the given row is the first shown, and lets go.</summary>
        public void Scroll(string list, int firstPosition) { Run(() => Find<AbsListView>(list).UserScroll(Row(list, firstPosition))); }

        /// <summary>Presses a button of the open dialog: "positive", "negative", "neutral" or its text.</summary>
        public void DialogButton(string button)
        {
            Run(() =>
            {
                if (TopActivity == null || TopActivity.Dialogs.Count == 0) throw new DeviceException("No dialog is open");
                TapView(Find(button == "positive" ? "button1" : button == "negative" ? "button2" : button == "neutral" ? "button3" : button));
            });
        }

        /// <summary>The back key: closes the open dialog, else goes to the activity's OnBackPressed.</summary>
        public void Back()
        {
            Run(() =>
            {
                var top = TopActivity;
                if (top == null) throw new DeviceException("The app is not on the screen");
                var dialog = top.Dialogs.LastOrDefault();
                if (dialog != null) { if (dialog.Cancelable) dialog.Dismiss(); }
                else top.OnBackPressed();
            });
        }

        /// <summary>The user follows a link in the (first, or named) web view to url.</summary>
        public void WebNavigate(string url, string target = null) { Run(() => WebViewOf(target).Navigate(url)); }

        WebView WebViewOf(string target)
        {
            if (target != null) return Find<WebView>(target);
            var web = Descendants(Surface(), true).OfType<WebView>().FirstOrDefault();
            if (web == null) throw new DeviceException("No web view on the screen");
            return web;
        }
    }
}
