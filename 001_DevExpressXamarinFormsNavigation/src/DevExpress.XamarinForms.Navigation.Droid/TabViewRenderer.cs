/*
 * Android renderer for TabView. It creates the native TabControl, builds a data provider and a
 * TabController for each element, forwards TabView property changes by name, and tears both down
 * when the element changes or the renderer is disposed. TabViewTemplatedViewProvider turns
 * templated Forms elements into native views by creating platform renderers and wrapping each in a
 * RendererContainer.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Com.Devexpress.Navigation;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

namespace DevExpress.XamarinForms.Navigation.Droid
{
    public class TabViewRenderer : ViewRenderer<TabView, TabControl>
    {
        global::Navigation.XF.Droid.TabViewDataProvider dataProvider;
        TabController tabController;

        public TabViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabView> e)
        {
            base.OnElementChanged(e);

            // The old element's provider and controller are disposed before new ones are made, so
            // two controllers never drive the same control.
            if (e.OldElement != null)
            {
                if(dataProvider != null)
                {
                    dataProvider.Dispose();
                    dataProvider = null;
                }

                tabController?.Dispose();
                tabController = null;
            }

            if (e.NewElement != null)
            {
                // The native control is created once and reused across element changes; only the
                // provider and the controller are rebuilt.
                if (Control == null)
                {
                    var control = new TabControl(Context);
                    SetNativeControl(control);
                }
                dataProvider = new global::Navigation.XF.Droid.TabViewDataProvider(Context, e.NewElement);
                tabController = new TabController(Control, e.NewElement, dataProvider);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (sender is TabView)
            {
                // Changes raised by anything other than the TabView itself are not forwarded.
                tabController?.UpdateControl(e.PropertyName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Teardown runs only on explicit disposal and only once, because the provider is set
            // to null. The adapter is cleared after the provider is disposed.
            if(disposing && dataProvider != null)
            {
                dataProvider.Dispose();
                dataProvider = null;

                tabController?.Dispose();

                if (Control != null)
                {
                    Control.Adapter = null;
                }
            }
            base.Dispose(disposing);
        }
    }

    class TabViewTemplatedViewProvider : TabViewTemplatedViewProviderBase<View, IVisualElementRenderer>
    {
        readonly Context context;
        public TabViewTemplatedViewProvider(Xamarin.Forms.Element parent, Xamarin.Forms.DataTemplate template, bool isContent, Context context) : base(parent, template, isContent)
        {
            this.context = context;
        }

        /// <summary>
        /// Renderers are created with the stored Android context.
        /// </summary>
        protected override IVisualElementRenderer CreateRenderer(Xamarin.Forms.VisualElement element)
        {
            return Platform.CreateRendererWithContext(element, context);
        }

        protected override View GetRendererContainer(IVisualElementRenderer renderer)
        {
            // Each renderer is wrapped in a RendererContainer, so its Forms layout is driven by
            // Android measure and layout.
            return new RendererContainer(context, renderer);
        }
    }
}
