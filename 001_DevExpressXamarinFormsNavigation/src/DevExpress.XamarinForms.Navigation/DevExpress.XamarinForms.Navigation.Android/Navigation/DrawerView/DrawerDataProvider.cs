using System;
using Android.Content;
using Com.Devexpress.Navigation.Navigationdrawer;
using DevExpress.XamarinForms.Navigation.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Navigation.XF.Droid.DrawerView {
    class DrawerDataProvider : IDisposable {
        readonly Context context;
        readonly DrawerViewAdapter adapter = new DrawerViewAdapter();
        public DrawerDataProvider(Context context) {
            this.context = context;
        }
        public object DataProvider {
            get {
                return adapter;
            }
        }
        public void SetContent(View view) {
            adapter.SetMainContent(WrapInContainer(view));
        }
        public void SetDrawerContent(View view) {
            adapter.SetDrawerContent(WrapInContainer(view));
        }
        public void SetDrawerHeaderContent(View view) {
            adapter.SetDrawerHeaderContent(WrapInContainer(view));
        }
        public void SetDrawerFooterContent(View view) {
            adapter.SetDrawerFooterContent(WrapInContainer(view));
        }
        Android.Views.View WrapInContainer(View view) {
            if(view == null)
                return null;
            return new RendererContainer(context, Platform.CreateRendererWithContext(view, context));
        }
        public void Dispose() {
            adapter.Dispose();
        }
    }
}
