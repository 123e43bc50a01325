/*
 * Converts a double to float for native setters, turning NaN into -1f.
 */
namespace DevExpress.XamarinForms.Navigation.Droid
{
    static class SettingsExtensions
    {
        public static float ToFloat(this double value)
        {
            if (double.IsNaN(value))
            {
                return -1f;
            }
            return (float)value;
        }
    }
}
