// Stand-in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): fragments, their manager and the activity that has one.
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager : Java.Lang.Object { }

    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }
}
