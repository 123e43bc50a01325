// Stand-in for Android.Content.PM.ConfigChanges (Mono.Android): the configuration changes an activity handles itself.
using System;

namespace Android.Content.PM
{
    /// <summary>
    /// Only five of Android's flags are here; their values match Android's.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
    }
}
