// Stands in for Android.Graphics and Android.Graphics.Drawables of Mono.Android: colours, typefaces, bitmaps and
// drawables as plain data holders (no pixels are drawn).
using System;
using System.Globalization;
using Android.StandIn;

namespace Android.Graphics
{
    /// <summary>An ARGB colour (converts to and from its int value).</summary>
    public partial struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;
        public static implicit operator int(Color c) => c.argb;
        public static implicit operator Color(int argb) => new Color(argb);
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => "#" + ((uint)argb).ToString(A == 255 ? "X8" : "X8").Substring(A == 255 ? 2 : 0);
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b);
        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
        public static int GetRedComponent(int c) => (c >> 16) & 255;
        public static int GetGreenComponent(int c) => (c >> 8) & 255;
        public static int GetBlueComponent(int c) => c & 255;
        public static int GetAlphaComponent(int c) => (c >> 24) & 255;

        /// <summary>Parses #RRGGBB, #AARRGGBB (also #RGB, #ARGB) or a colour name.</summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.Trim() ?? throw new ArgumentException("Unknown color");
            if (!s.StartsWith("#"))
            {
                // Names are matched against this struct's static colour properties, so "orange" is
                // accepted and "green" gives 0xFF008000, unlike Android's parseColor, which
                // rejects "orange" and gives 0xFF00FF00 for "green".
                var p = typeof(Color).GetProperty(s, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
                return p?.PropertyType == typeof(Color) ? (Color)p.GetValue(null) : throw new ArgumentException("Unknown color");
            }
            var hex = s.Substring(1);
            // Short forms such as #RGB and #ARGB are widened here by doubling each digit, so
            // "#F80" gives #FF8800, unlike Android's parseColor, which accepts only #RRGGBB and
            // #AARRGGBB and throws on other lengths.
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(System.Linq.Enumerable.Select(hex, c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) throw new ArgumentException("Unknown color");
            return new Color(unchecked((int)v));
        }

        static Color Of(uint v) => new Color(unchecked((int)v));
        public static Color Transparent => Of(0x00000000);
        public static Color Black => Of(0xFF000000);
        public static Color White => Of(0xFFFFFFFF);
        public static Color Red => Of(0xFFFF0000);
        public static Color Green => Of(0xFF008000);
        public static Color Blue => Of(0xFF0000FF);
        public static Color Gray => Of(0xFF808080);
        public static Color LightGray => Of(0xFFD3D3D3);
        public static Color DarkGray => Of(0xFFA9A9A9);
        public static Color WhiteSmoke => Of(0xFFF5F5F5);
        public static Color Yellow => Of(0xFFFFFF00);
        public static Color Orange => Of(0xFFFFA500);
        public static Color DarkGreen => Of(0xFF006400);
        public static Color DarkBlue => Of(0xFF00008B);
        public static Color DarkSlateGray => Of(0xFF2F4F4F);
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    [Flags] public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16 }

    public partial class Typeface : Java.Lang.Object
    {
        public string Family { get; private set; }
        public TypefaceStyle Style { get; private set; }
        public static Typeface Default { get; } = new Typeface { Family = "sans-serif" };
        public static Typeface DefaultBold { get; } = new Typeface { Family = "sans-serif", Style = TypefaceStyle.Bold };
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface { Family = family?.Family, Style = style };
        public static Typeface Create(string family, TypefaceStyle style) => new Typeface { Family = family, Style = style };
        /// <summary>
        /// The asset is never opened and the path becomes the family, so a missing font file does
        /// not fail, unlike Android, which throws.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager assets, string path) => new Typeface { Family = path };
    }

    /// <summary>A bitmap's size and encoded bytes (no pixels).</summary>
    public partial class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg = 0, Png = 1, Webp = 2 }
        public sealed partial class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config(), Rgb565 = new Config();
        }
        public int Width { get; set; }
        public int Height { get; set; }
        internal byte[] Data;
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
        /// <summary>
        /// The source's encoded bytes are shared rather than rescaled, so compressing the result
        /// writes the original image.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int width, int height, bool filter) => new Bitmap { Width = width, Height = height, Data = src.Data };
        internal int[] Pixels;
        /// <summary>Keeps the ARGB pixels of a rectangle (row by row, stride apart in the source).</summary>
        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            Pixels ??= new int[Width * Height];
            for (int row = 0; row < height; row++)
                Array.Copy(pixels, offset + row * stride, Pixels, (y + row) * Width + x, width);
        }
        /// <summary>
        /// Writes the stored encoded bytes, or nothing, whatever the format and quality, ignores
        /// pixels set through SetPixels, and returns true every time, unlike Android, which encodes
        /// the pixels.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            var bytes = Data ?? new byte[0];
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }
        public void Recycle() { }
    }

    public static partial class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0) return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            // Bytes that are not a PNG or JPEG still give a bitmap, sized 0 by 0, unlike Android,
            // which returns null when it cannot decode.
            var (w, h) = ImageSize(bytes);
            return new Bitmap { Data = bytes, Width = w, Height = h };
        }
        public static Bitmap DecodeFile(string path) => System.IO.File.Exists(path) ? DecodeByteArray(System.IO.File.ReadAllBytes(path), 0, (int)new System.IO.FileInfo(path).Length) : null;
        /// <summary>A picture read through the content resolver, as an address (file, document, ...) gives it.</summary>
        internal static Bitmap DecodeContent(Android.Content.ContentResolver cr, Android.Net.Uri uri)
        {
            using var stream = cr.OpenInputStream(uri);
            using var bytes = new System.IO.MemoryStream();
            stream.CopyTo(bytes);
            return DecodeByteArray(bytes.ToArray(), 0, (int)bytes.Length);
        }

        /// <summary>The size written in a PNG or JPEG header.</summary>
        static (int, int) ImageSize(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
                return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            for (int i = 2; b.Length > 1 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length;)
            {
                if (b[i] != 0xFF) break;
                int marker = b[i + 1], len = b[i + 2] << 8 | b[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3) return (b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                i += 2 + len;
            }
            return (0, 0);
        }
    }

    /// <summary>Decodes a picture that its address names, read through the content resolver.</summary>
    public sealed partial class ImageDecoder : Java.Lang.Object
    {
        public abstract partial class Source : Java.Lang.Object { internal Android.Content.ContentResolver Resolver; internal Android.Net.Uri Uri; }
        sealed class UriSource : Source { }
        public static Source CreateSource(Android.Content.ContentResolver cr, Android.Net.Uri uri) => new UriSource { Resolver = cr, Uri = uri };
        public static Bitmap DecodeBitmap(Source src) => BitmapFactory.DecodeContent(src.Resolver, src.Uri) ?? throw new System.IO.IOException("Unable to decode " + src.Uri);
    }

    public partial class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        /// <summary>
        /// Nothing is drawn, and the bitmap's data is unchanged.
        /// </summary>
        public void DrawColor(Color color) { }
    }

    public partial class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public float TextSize { get; set; }
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public enum Mode { Clear = 0, Src = 1, Dst = 2, SrcOver = 3, SrcIn = 5, SrcAtop = 9, Multiply = 13, Screen = 14 }
    }

    public partial class ColorFilter : Java.Lang.Object { }

    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }

    public partial class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left, Top, Right, Bottom;
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>A drawable: the resource it came from, its colour filter, tint and bounds.</summary>
    public partial class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        /// <summary>The address or file the image came from, when not a resource.</summary>
        public string Source { get; set; }
        public ColorFilter ColorFilter { get; private set; }
        public Color? Tint { get; private set; }
        public Rect Bounds { get; private set; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public int Alpha { get; set; } = 255;
        public Drawable Mutate() => this;
        public void SetColorFilter(ColorFilter filter) => ColorFilter = filter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetTint(int color) => Tint = color;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public virtual void Draw(Canvas canvas) { }
        public override string ToString() => ResourceId != 0 ? "@" + ResourceTable.IdName(ResourceId) : Source ?? GetType().Name;
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() => Color.ToString();
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public partial class AnimationDrawable : Drawable
    {
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
    }

    public partial class GradientDrawable : Drawable
    {
        public void SetColor(int color) => Color = color;
        public Color Color { get; private set; }
        /// <summary>
        /// Corner radius and stroke are ignored and not kept.
        /// </summary>
        public void SetCornerRadius(float radius) { }
        public void SetStroke(int width, Color color) { }
    }
}
