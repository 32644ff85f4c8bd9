// Stand-in for Mono.Android's Android.Graphics: colours, bitmaps kept as plain ARGB int[] pixels, and a canvas
// that fills paths with a paint's colour or bitmap shader. Nothing is shown on a screen.
using System;
using System.IO;

namespace Android.Graphics
{
    /// <summary>An ARGB colour.</summary>
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }

        public byte A { get { return (byte)(argb >> 24); } }
        public byte R { get { return (byte)(argb >> 16); } }
        public byte G { get { return (byte)(argb >> 8); } }
        public byte B { get { return (byte)argb; } }
        public int ToArgb() { return argb; }

        public static Color Transparent { get { return new Color(0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Gray { get { return new Color(0x88, 0x88, 0x88); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }

        public override string ToString() { return "#" + argb.ToString("X8"); }
    }

    /// <summary>A font family; the screen keeps only its style.</summary>
    public class Typeface
    {
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }

    public class Rect
    {
        public int Left, Top, Right, Bottom;

        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }

        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() { return Right - Left; }
        public int Height() { return Bottom - Top; }
        public override string ToString() { return string.Format("Rect({0}, {1} - {2}, {3})", Left, Top, Right, Bottom); }
    }

    public class RectF
    {
        public float Left, Top, Right, Bottom;

        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    /// <summary>Width, height and ARGB pixels, row after row.</summary>
    public class Bitmap
    {
        public class Config
        {
            public static readonly Config Argb8888 = new Config();
        }

        private readonly int[] pixels;

        private Bitmap(int width, int height)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            pixels = new int[width * height];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public int GetPixel(int x, int y) { return pixels[y * Width + x]; }
        public void SetPixel(int x, int y, int color) { pixels[y * Width + x] = color; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height);
        }

        /// <summary>Nearest-neighbour scaling (the filter flag makes no difference here).</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var dst = new Bitmap(dstWidth, dstHeight);
            for (int y = 0; y < dstHeight; y++)
                for (int x = 0; x < dstWidth; x++)
                    dst.pixels[y * dstWidth + x] = src.GetPixel(x * src.Width / dstWidth, y * src.Height / dstHeight);
            return dst;
        }
    }

    /// <summary>Reads an image's size from its header (PNG or JPEG); the pixels are not decoded and stay clear.</summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            using (var stream = res.OpenRawResource(id))
            using (var mem = new MemoryStream())
            {
                stream.CopyTo(mem);
                var data = mem.ToArray();
                return DecodeByteArray(data, 0, data.Length);
            }
        }

        /// <summary>Returns null when the bytes are not an image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            int width = 0, height = 0;
            if (length >= 24 && data[offset] == 0x89 && data[offset + 1] == 'P' && data[offset + 2] == 'N' && data[offset + 3] == 'G')
            {
                // The IHDR chunk comes first: width and height are big-endian at bytes 16 and 20.
                width = BigEndian(data, offset + 16, 4);
                height = BigEndian(data, offset + 20, 4);
            }
            else if (length >= 4 && data[offset] == 0xFF && data[offset + 1] == 0xD8)
            {
                // JPEG: walk the segments to a start-of-frame marker (C0..CF except C4, C8, CC).
                int pos = offset + 2, end = offset + length;
                while (pos + 9 < end && data[pos] == 0xFF)
                {
                    int marker = data[pos + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(data, pos + 5, 2);
                        width = BigEndian(data, pos + 7, 2);
                        break;
                    }
                    pos += 2 + BigEndian(data, pos + 2, 2);
                }
            }
            return width > 0 && height > 0 ? Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888) : null;
        }

        private static int BigEndian(byte[] data, int pos, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
                value = value << 8 | data[pos + i];
            return value;
        }
    }

    public class Shader
    {
        public class TileMode
        {
            public static readonly TileMode Clamp = new TileMode();
        }

        internal virtual int ColorAt(int x, int y, int paintColor) { return paintColor; }
    }

    /// <summary>Paints a bitmap; with Clamp, points outside it take the nearest edge pixel.</summary>
    public class BitmapShader : Shader
    {
        private readonly Bitmap bitmap;

        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { this.bitmap = bitmap; }

        internal override int ColorAt(int x, int y, int paintColor)
        {
            return bitmap.GetPixel(Math.Clamp(x, 0, bitmap.Width - 1), Math.Clamp(y, 0, bitmap.Height - 1));
        }
    }

    public class Paint
    {
        public class Style
        {
            public static readonly Style Fill = new Style();
        }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; } = Color.Black;
        internal Shader Shader { get; private set; }
        internal Style PaintStyle { get; private set; } = Style.Fill;

        public Shader SetShader(Shader shader) { Shader = shader; return shader; }
        public void SetStyle(Style style) { PaintStyle = style; }
    }

    /// <summary>Rounded rectangles, each with a corner radius pair per corner.</summary>
    public class Path
    {
        public class Direction
        {
            public static readonly Direction Cw = new Direction();
        }

        private readonly System.Collections.Generic.List<Tuple<RectF, float[]>> shapes = new System.Collections.Generic.List<Tuple<RectF, float[]>>();

        /// <summary>radii: x/y pairs for top-left, top-right, bottom-right, bottom-left.</summary>
        public void AddRoundRect(RectF rect, float[] radii, Direction dir)
        {
            // Radii that do not fit a side (adjacent corners overlapping) are all scaled down by the same factor.
            float w = rect.Right - rect.Left, h = rect.Bottom - rect.Top;
            float scale = Math.Min(Math.Min(Fit(w, radii[0] + radii[2]), Fit(w, radii[4] + radii[6])),
                                   Math.Min(Fit(h, radii[1] + radii[7]), Fit(h, radii[3] + radii[5])));
            shapes.Add(Tuple.Create(rect, Array.ConvertAll(radii, r => r * scale)));
        }

        private static float Fit(float side, float sum) { return sum > side ? side / sum : 1; }

        internal bool Contains(float x, float y)
        {
            foreach (var shape in shapes)
            {
                RectF r = shape.Item1;
                float[] rad = shape.Item2;
                if (x < r.Left || x >= r.Right || y < r.Top || y >= r.Bottom)
                    continue;
                // Centre of the corner's ellipse, and its radii, for the corner the point lies in.
                bool left = x < (r.Left + r.Right) / 2, top = y < (r.Top + r.Bottom) / 2;
                int corner = top ? (left ? 0 : 1) : (left ? 3 : 2);
                float rx = rad[corner * 2], ry = rad[corner * 2 + 1];
                float cx = left ? r.Left + rx : r.Right - rx, cy = top ? r.Top + ry : r.Bottom - ry;
                bool outsideX = left ? x < cx : x > cx, outsideY = top ? y < cy : y > cy;
                if (rx <= 0 || ry <= 0 || !outsideX || !outsideY)
                    return true;
                float dx = (x - cx) / rx, dy = (y - cy) / ry;
                if (dx * dx + dy * dy <= 1)
                    return true;
            }
            return false;
        }
    }

    /// <summary>Draws into a bitmap's pixels.</summary>
    public class Canvas
    {
        private readonly Bitmap bitmap;

        public Canvas(Bitmap bitmap) { this.bitmap = bitmap; }

        /// <summary>Fills every pixel whose centre lies in the path.</summary>
        public void DrawPath(Path path, Paint paint)
        {
            int color = paint.Color.ToArgb();
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (path.Contains(x + 0.5f, y + 0.5f))
                        bitmap.SetPixel(x, y, paint.Shader == null ? color : paint.Shader.ColorAt(x, y, color));
        }
    }
}
