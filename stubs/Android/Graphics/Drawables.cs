// Stand-in for Mono.Android's Android.Graphics.Drawables: drawables as plain objects a view keeps as its
// background or image; a state list picks its drawable by the view's state.
using System.Collections.Generic;
using System.Linq;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
        private int[] state = new int[0];

        /// <summary>The drawable shown for the current state (itself, except for a state list).</summary>
        public virtual Drawable Current { get { return this; } }

        public int[] GetState() { return state; }

        /// <summary>Sets the view state (e.g. pressed); returns whether the shown drawable changed.</summary>
        public virtual bool SetState(int[] stateSet)
        {
            var before = Current;
            state = stateSet ?? new int[0];
            return before != Current;
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; private set; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; set; }
    }

    /// <summary>The first entry whose state set is all present in the current state is shown.</summary>
    public class StateListDrawable : Drawable
    {
        private readonly List<KeyValuePair<int[], Drawable>> states = new List<KeyValuePair<int[], Drawable>>();

        public void AddState(int[] stateSet, Drawable drawable)
        {
            states.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));
        }

        public override Drawable Current
        {
            get
            {
                var current = GetState();
                foreach (var entry in states)
                    if (entry.Key.All(s => current.Contains(s)))
                        return entry.Value;
                return this;
            }
        }
    }
}
