/*
 * Serves as the native drawer's adapter. The Set methods take Xamarin.Forms views for the main
 * content and for the drawer's content, header and footer. The Get methods hand back the Android
 * views made from them. Each Forms view gets a renderer created with the stored context and is
 * wrapped in a RendererContainer at set time. The getters only return what was last set, and they
 * ignore the container passed in.
 */
using Android.Content;
using Android.Views;
using Com.Devexpress.Navigation.Navigationdrawer;
using DevExpress.XamarinForms.Navigation.Droid;
using Xamarin.Forms.Platform.Android;
using View = Xamarin.Forms.View;

namespace Navigation.XF.Droid.DrawerView {
    class DrawerDataProvider : Java.Lang.Object, IDrawerViewAdapter {
        readonly Context context;
        Android.Views.View content, drawerContent, drawerHeaderContent, drawerFooterContent;
        public DrawerDataProvider(Context context) {
            this.context = context;
        }
        public object DataProvider {
            get {
                return this;
            }
        }
        public void SetContent(View view) {
            content = WrapInContainer(view);
        }
        public void SetDrawerContent(View view) {
            drawerContent = WrapInContainer(view);
        }
        public void SetDrawerHeaderContent(View view) {
            drawerHeaderContent = WrapInContainer(view);
        }
        public void SetDrawerFooterContent(View view) {
            drawerFooterContent = WrapInContainer(view);
        }
        public Android.Views.View GetContent(ViewGroup container) {
            return content;
        }
        public Android.Views.View GetDrawerContent(ViewGroup container) {
            return drawerContent;
        }
        public Android.Views.View GetDrawerHeaderContent(ViewGroup container) {
            return drawerHeaderContent;
        }
        public Android.Views.View GetDrawerFooterContent(ViewGroup container) {
            return drawerFooterContent;
        }
        Android.Views.View WrapInContainer(View view) {
            // A null view clears that slot, so the matching getter then returns null.
            if(view == null)
                return null;
            return new RendererContainer(context, Platform.CreateRendererWithContext(view, context));
        }
    }
}
