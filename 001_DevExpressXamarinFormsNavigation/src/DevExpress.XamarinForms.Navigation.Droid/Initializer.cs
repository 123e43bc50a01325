using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Navigation.Droid;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(TabView), typeof(TabViewRenderer))]
[assembly: ExportRenderer(typeof(TabPage), typeof(TabPageRenderer))]
[assembly: ExportRenderer(typeof(DrawerView), typeof(DrawerViewRenderer))]

namespace DevExpress.XamarinForms.Navigation.Droid
{
    // Called before Forms.Init so that this assembly is loaded when Forms registers the renderers it exports.
    public static class Initializer
    {
        /// <summary>
        /// The body is empty on purpose; calling it is only what makes the runtime load this
        /// assembly.
        /// </summary>
        public static void Init()
        {
        }
    }
}
