// Stand-in for Android.App.Activity (Mono.Android): an activity the phone stand-in starts as Android would.
using System;
using Android.OS;

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        /// <summary>
        /// This does nothing here. Android throws if an override skips base.OnCreate.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>Stub-only: what Android does to start an activity: create it, then OnCreate(null).</summary>
        public static Activity Launch(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.OnCreate(null);
            return activity;
        }
    }
}
