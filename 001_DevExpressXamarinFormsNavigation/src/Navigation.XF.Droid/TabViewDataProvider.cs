/*
 * Serves as the Java adapter given to the native tab control. It wraps either a TabView provider
 * or a TabPage provider, chosen by the constructor used, and forwards item count, header models,
 * views, fragments and listener registration to it. It also finds the AndroidX FragmentManager by
 * unwrapping the context down to a FragmentActivity.
 */
using Android.Content;
using Android.Views;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Tabcontrol;
using Com.Devexpress.Navigation.Tabs.Models;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using DevExpress.XamarinForms.Core;
using DevExpress.XamarinForms.Core.Android;
using DevExpress.XamarinForms.Navigation;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using View = Android.Views.View;

namespace Navigation.XF.Droid {
    public class TabViewDataProvider : Java.Lang.Object, ITabControlAdapter {
        readonly ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener> xfProvider;
        FragmentManager fm;
        public TabViewDataProvider(Context context, TabView tabControl) {
            xfProvider = new TabViewDataProviderAndroid(tabControl, context);
            fm = GetFragmentManager(context);
        }

        public TabViewDataProvider(Context context, TabPage tabControl) {
            xfProvider = new TabPageDataProviderAndroid(tabControl, context);
            fm = GetFragmentManager(context);
            
        }
        /// <summary>
        /// Returns null when the context is null or does not lead to a FragmentActivity, so fm can
        /// be null.
        /// </summary>
        FragmentManager GetFragmentManager(Context context) {
            if(context == null)
                return null;
            var activity = GetActivity(context);
            FragmentActivity fa = activity as FragmentActivity;
            if(fa != null) {
                return fa.SupportFragmentManager;
            }

            return null;
        }
        /// <summary>
        /// Walks ContextWrapper.BaseContext recursively until it reaches an Activity. A wrapper
        /// around a wrapper around an activity resolves after two recursive calls, and a chain that
        /// ends without one gives null.
        /// </summary>
        public Activity GetActivity(Context context) {
            if(context == null)
                return null;
            var activity = context as Activity;
            if (activity != null)
                return activity;

            var contextWrapper = context as ContextWrapper;
            if (contextWrapper != null)
            {
                return GetActivity(contextWrapper.BaseContext);
            }

            return null;
        }
        public int ItemsCount {
            get {
                return xfProvider.ItemsCount;
            }
        }
        public bool IsFragmentAdapter {
            get {
                // True only when there is at least one item and the first one's page is a Page; a
                // null page also gives false. The setter ignores its value.
                return xfProvider.ItemsCount > 0 && (xfProvider.GetPage(0)) is Page;
            }
            set { }
        }
        public Java.Lang.Object FragmentManager {
            get {
                return fm;
            }
            set {
                // A value that is not an AndroidX FragmentManager is stored as null.
                fm = value as FragmentManager;
            }
        }
        public void AddItemsSetChangedListener(ITabControlAdapterItemsChangedListener listener) {
            xfProvider.AddListener(listener);
        }
        public void ClearItemsSetChangedListener() {

        }
        public Java.Lang.Object GetFragment(int index) {
            // Expects the item at index to be a Page; the cast throws otherwise.
            var page = (Page)xfProvider.GetPage(index);
            return FragmentContainer.CreateInstance(page);
        }
        public HeaderItemModel GetHeaderView(ViewGroup container, int index) {
            return xfProvider.GetHeaderView(index);
        }

        public IList<HeaderItemModel> GetHeaderViews(ViewGroup container) {
            return xfProvider.GetHeaderViews();
        }
        public View GetView(ViewGroup container, int index) {
            return xfProvider.GetView(index);
        }
        /// <summary>
        /// The wrapped provider is disposed only on explicit disposal, before the Java base object
        /// is released.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                xfProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
