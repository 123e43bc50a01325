// Stand-in for Xamarin.Essentials.Platform (Xamarin.Essentials, Android part): Essentials' start; nothing to set up here.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }
        /// <summary>
        /// Fixed here; Xamarin.Essentials follows the last created or resumed activity.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) { CurrentActivity = activity; }
    }
}
