/*
 * Hosts the Xamarin.Forms DrawerView on Android by pairing it with a native
 * Com.Devexpress.Navigation.DrawerView. Whenever a new element is attached, a fresh
 * DrawerController is built from the native control, that element and a new DrawerDataProvider.
 * Detaching an element disposes the old controller first. The controller receives changed property
 * names, and disposing the renderer releases it.
 */
using System.ComponentModel;
using Android.Content;
using Navigation.XF.Droid.DrawerView;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.Navigation.Droid
{
    public class DrawerViewRenderer : ViewRenderer<DrawerView, Com.Devexpress.Navigation.DrawerView>
    {
        DrawerController drawerController;

        public DrawerViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DrawerView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                drawerController?.Dispose();
                drawerController = null;
            }

            if (e.NewElement != null)
            {
                // The native control is created only once and kept when the element is swapped, so
                // each later element and its new controller reuse the same native drawer.
                if (Control == null)
                {
                    var control = new Com.Devexpress.Navigation.DrawerView(Context);
                    SetNativeControl(control);
                }
                drawerController = new DrawerController(Control, e.NewElement, new DrawerDataProvider(Context));
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            drawerController?.UpdateElement(e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && drawerController != null)
            {
                drawerController.Dispose();
                drawerController = null;
            }
            base.Dispose(disposing);
        }
    }
}
