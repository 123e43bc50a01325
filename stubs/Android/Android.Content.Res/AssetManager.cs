// Stand-in for Android.Content.Res.AssetManager (Mono.Android): reads Assets/<name> beside the running program.
using System;
using System.IO;

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>
        /// Reads the file from disk. A missing file throws System.IO.FileNotFoundException here,
        /// where Android throws Java.IO.FileNotFoundException.
        /// </summary>
        public Stream Open(string fileName) =>
            File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}
