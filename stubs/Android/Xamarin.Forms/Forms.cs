// Stand-in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Forms' start on Android: keeps the activity and
// registers the renderers the loaded assemblies export ([assembly: ExportRenderer]).
using System;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            // Renderers only; Xamarin.Forms' Init also sets up Device's platform services.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (ExportRendererAttribute a in assembly.GetCustomAttributes(typeof(ExportRendererAttribute), false))
                    Platform.Android.Platform.Renderers[a.HandlerType] = a.TargetType;
            IsInitialized = true;
        }
    }

    /// <summary>Registers a renderer (target) for a Forms element type (handler).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target) { HandlerType = handler; TargetType = target; }
        public Type HandlerType { get; }
        public Type TargetType { get; }
    }
}
