/*
 * Immutable text plus background and text colours for showing a booking status; ToString returns
 * only the text, so printing the item shows just that.
 */
using Android.Graphics;

namespace Zaltelio.Model
{
    public class BookingStatusDisplayItem
    {
        public readonly string Text;
        public readonly Color BackgroundColor;
        public readonly Color TextColor;

        public BookingStatusDisplayItem(Color aBackgroundColor, Color aTextColor, string aText)
        {
            this.BackgroundColor = aBackgroundColor;
            this.TextColor = aTextColor;
            this.Text = aText;
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
