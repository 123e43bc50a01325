// Stand-in for Android.Content.Context (Mono.Android): the app's private files folder and its packaged assets.
using System;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        /// <summary>The folder in the environment variable RENVOBEX_DATA (the phone's storage).</summary>
        public Java.IO.File FilesDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("RENVOBEX_DATA");
                if (string.IsNullOrEmpty(dir)) throw new InvalidOperationException("RENVOBEX_DATA is not set");
                System.IO.Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public AssetManager Assets { get; } = new AssetManager();
    }
}
