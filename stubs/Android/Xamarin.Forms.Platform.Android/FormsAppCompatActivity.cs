// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity (Xamarin.Forms.Platform.Android): hosts the Forms app; an AppCompat (fragment) activity.
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::AndroidX.Fragment.App.FragmentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState) => base.OnCreate(savedInstanceState);

        /// <summary>Makes the app current and starts it: OnStart, and its current page appears.</summary>
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            // Starts at once; Xamarin.Forms sends start from the activity's OnStart.
            application.SendStart();
        }
    }
}
