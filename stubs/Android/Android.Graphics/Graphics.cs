// Stand-in for Android.Graphics (Mono.Android): colours as ARGB ints, typefaces and drawables as plain values; nothing is drawn.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha << 24 | red << 16 | green << 8 | blue);
        public static explicit operator int(Color color) => color._argb;
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    /// <summary>
    /// Create only stores the name and style here; Android resolves them to an installed font.
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface(string familyName, TypefaceStyle style) { FamilyName = familyName; Style = style; }
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
        public string FamilyName { get; }
        public TypefaceStyle Style { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}
