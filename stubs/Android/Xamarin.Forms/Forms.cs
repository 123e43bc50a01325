// Stand-in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Forms' start on Android; nothing to set up here.
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        public static void Init(Context activity, Bundle bundle) { IsInitialized = true; }
    }
}
