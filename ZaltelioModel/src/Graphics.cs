/*
 * Holds five shared Android drawables for rounded top, bottom or both corners; each stays null
 * until other code assigns it.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Zaltelio.Model
{
	public static class Graphics
	{
		public static Drawable ROUNDED_TOP { get; set; }

		public static Drawable ROUNDED_TOP_S { get; set; }

		public static Drawable ROUNDED_BOTTOM { get; set; }

		public static Drawable ROUNDED_BOTTOM_S { get; set; }

		public static Drawable ROUNDED_BOTH { get; set; }
	}
}
