// Stand-in for the Android Support library's fragments (Android.Support.V4.App): an activity keeps its fragments in
// a manager; a committed transaction runs on the UI thread, and at the latest when the activity starts.
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.App
{
    /// <summary>
    /// The manager sets each added fragment's activity, appends it and calls OnAttached; it empties
    /// the queue first, so whichever of the posted run and OnStart comes second finds nothing and
    /// returns false.
    /// </summary>
    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager fragments;

        public FragmentManager SupportFragmentManager { get { return fragments ?? (fragments = new FragmentManager(this)); } }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.ExecutePendingTransactions();
        }
    }

    public class Fragment
    {
        public FragmentActivity Activity { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }

        internal virtual void OnAttached() { }
    }

    public class FragmentManager
    {
        private readonly FragmentActivity activity;
        private readonly List<Fragment> added = new List<Fragment>();
        private readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        internal IList<Fragment> Fragments { get { return added; } }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }

        public Fragment FindFragmentByTag(string tag) { return added.LastOrDefault(f => f.Tag == tag); }

        /// <summary>Runs the committed transactions now; true when there were any.</summary>
        public bool ExecutePendingTransactions()
        {
            var run = pending.ToList();
            pending.Clear();
            foreach (var transaction in run)
                foreach (var fragment in transaction.Adds)
                {
                    fragment.Activity = activity;
                    added.Add(fragment);
                    fragment.OnAttached();
                }
            return run.Count > 0;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            Phone.Device.Current.Ui(() => ExecutePendingTransactions());
        }
    }

    public class FragmentTransaction
    {
        private readonly FragmentManager manager;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal List<Fragment> Adds { get; } = new List<Fragment>();

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.Id = containerViewId;
            fragment.Tag = tag;
            Adds.Add(fragment);
            return this;
        }

        public int Commit()
        {
            manager.Enqueue(this);
            // Android gives a negative number here unless the transaction joined the back stack.
            return 0;
        }
    }
}
