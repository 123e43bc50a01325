/*
 * Wraps a Xamarin.Forms Page in an AndroidX fragment. CreateInstance stores the page, and each
 * OnCreateView creates and registers a renderer for it with the inflater's context, then returns
 * it inside a PageContainer.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Navigation.XF.Droid {
    class FragmentContainer : Fragment {
        Page page;
        public static Fragment CreateInstance(Page page) {
            return new FragmentContainer { page = page };
        }
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var renderer = Platform.CreateRendererWithContext(page, inflater.Context);
            Platform.SetRenderer(page, renderer);
            return new PageContainer(inflater.Context, renderer, true);
        }
    }
}
