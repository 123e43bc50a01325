/*
 * Shows a Xamarin.Forms TabPage on Android through a native TabControl added as a child view of
 * this renderer. When the first element arrives, the renderer builds the control, a
 * TabViewDataProvider for that element and a TabController joining the two. Changed property names
 * are then handed to the controller's UpdateControl. Disposal releases the provider and then the
 * controller.
 */
using System.ComponentModel;
using Android.Content;
using Com.Devexpress.Navigation;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.Navigation.Droid
{
    public class TabPageRenderer : VisualElementRenderer<TabPage>
    {
        global::Navigation.XF.Droid.TabViewDataProvider dataProvider;
        TabController tabController;

        public TabPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabPage> e)
        {
            base.OnElementChanged(e);

            // dataProvider doubles as the built-once flag, so only the first element that arrives
            // sets up the control, provider and controller.
            if (e.NewElement != null && dataProvider == null)
            {
                var control = new TabControl(Context);
                AddView(control);
                dataProvider = new global::Navigation.XF.Droid.TabViewDataProvider(Context, e.NewElement);
                tabController = new TabController(control, e.NewElement, dataProvider);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            tabController?.UpdateControl(e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && dataProvider != null)
            {
                dataProvider.Dispose();
                dataProvider = null;
                tabController.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
