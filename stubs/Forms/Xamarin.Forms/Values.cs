// Stand-in for Xamarin.Forms (the app's UI toolkit): value types, enums and named values the XAML and code use.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public struct Color
    {
        /// <summary>
        /// Color.Default is told apart only by this flag, and its R, G, B and A all read 0. In
        /// Xamarin.Forms the components of Color.Default are all -1.
        /// </summary>
        readonly bool _set;
        public Color(double r, double g, double b, double a = 1) { R = r; G = g; B = b; A = a; _set = true; }
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }
        public bool IsDefault => !_set;

        public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0);
        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        public static Color FromHex(string hex)
        {
            // Xamarin.Forms returns Color.Default for any digit count other than 3, 4, 6 or 8.
            // Here other counts go straight to uint.Parse: "#ABCDE" becomes 0x000ABCDE, giving
            // alpha 0, R 10, G 188 and B 222, and an empty string throws FormatException.
            var h = hex.TrimStart('#');
            if (h.Length == 3 || h.Length == 4) { var x = ""; foreach (var c in h) x += new string(c, 2); h = x; }
            if (h.Length == 6) h = "FF" + h;
            var v = uint.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return FromRgba((int)(v >> 16 & 255), (int)(v >> 8 & 255), (int)(v & 255), (int)(v >> 24));
        }
        public string ToHex() => IsDefault ? "Default" : $"#{B2(A):X2}{B2(R):X2}{B2(G):X2}{B2(B):X2}";
        static int B2(double d) => (int)Math.Round(d * 255);
        /// <summary>
        /// Xamarin.Forms' Color.ToString lists A, R, G, B, hue, saturation and luminosity in
        /// brackets. This stub returns the ToHex text instead.
        /// </summary>
        public override string ToString() => ToHex();

        public static readonly Color Default = default(Color);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color Blue = FromRgb(0, 0, 255);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color LightGray = FromRgb(211, 211, 211);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color WhiteSmoke = FromRgb(245, 245, 245);
        public static readonly Color Crimson = FromRgb(220, 20, 60);
        public static readonly Color Purple = FromRgb(128, 0, 128);
        public static readonly Color SteelBlue = FromRgb(70, 130, 180);
        public static readonly Color Turquoise = FromRgb(64, 224, 208);
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);
        public override string ToString() => $"{Left},{Top},{Right},{Bottom}";
        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);
        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
        public override string ToString() => IsAuto ? "Auto" : IsStar ? Value.ToString(CultureInfo.InvariantCulture) + "*" : Value.ToString(CultureInfo.InvariantCulture);
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
        public override string ToString() => Alignment + (Expands ? "AndExpand" : "");
    }

    [Flags] public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum ScrollBarVisibility { Default, Always, Never }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum SelectionMode { None, Single, Multiple }
    public enum StackOrientation { Vertical, Horizontal }
    public enum ListViewCachingStrategy { RetainElement = 0, RecycleElement = 1, RecycleElementAndDataTemplate = 3 }

    public sealed class Keyboard
    {
        readonly string _name;
        Keyboard(string name) { _name = name; }
        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Text { get; } = new Keyboard("Text");
        public static Keyboard Numeric { get; } = new Keyboard("Numeric");
        public static Keyboard Email { get; } = new Keyboard("Email");
        public override string ToString() => _name;
    }

    public abstract class ImageSource
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromStream(Func<System.IO.Stream> stream) => new StreamImageSource { Stream = stream };
        /// <summary>
        /// Every string becomes a FileImageSource here. Xamarin.Forms turns an absolute non-file
        /// URI into a UriImageSource and only other strings into a FileImageSource.
        /// </summary>
        public static implicit operator ImageSource(string source) => FromFile(source);
    }

    public sealed class StreamImageSource : ImageSource
    {
        public Func<System.IO.Stream> Stream { get; set; }
        public override string ToString() => "(image)";
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }
        public override string ToString() => File;
    }

    /// <summary>
    /// This Easing holds only a name, so nothing can evaluate it. Xamarin.Forms' Easing wraps the
    /// function that maps animation progress from 0 to 1.
    /// </summary>
    public sealed class Easing
    {
        readonly string _name;
        Easing(string name) { _name = name; }
        public static readonly Easing Linear = new Easing("Linear");
        public static readonly Easing SinIn = new Easing("SinIn");
        public static readonly Easing SinOut = new Easing("SinOut");
        public override string ToString() => _name;
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; }
        public double Height { get; }
    }

    public struct SizeRequest
    {
        public SizeRequest(Size request) { Request = request; }
        public Size Request { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
    }

    [Flags] public enum MeasureFlags { None = 0, IncludeMargins = 1 }

    public struct Font
    {
        public string FontFamily { get; private set; }
        public double FontSize { get; private set; }
        public FontAttributes FontAttributes { get; private set; }
        public static Font OfSize(string name, double size) => new Font { FontFamily = name, FontSize = size };
        public Font WithAttributes(FontAttributes attributes) => new Font { FontFamily = FontFamily, FontSize = FontSize, FontAttributes = attributes };
    }
}
