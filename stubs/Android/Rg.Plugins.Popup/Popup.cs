// Stand-in for Rg.Plugins.Popup.Popup (Rg.Plugins.Popup, Android part): the plugin's start; nothing to set up here.
using Android.Content;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static bool IsInitialized { get; private set; }
        public static void Init(Context context) { IsInitialized = true; }
    }
}
