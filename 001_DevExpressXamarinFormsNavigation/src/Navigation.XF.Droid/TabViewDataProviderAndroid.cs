/*
 * Provides headers for a TabView on Android. On top of the base handling, a change to
 * ItemHeaderTextDataMember or ItemHeaderIconDataMember refreshes the headers. Headers for data
 * items are built by binding each item's header text and icon to those member names.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Tabcontrol;
using Com.Devexpress.Navigation.Tabs.Models;
using DevExpress.XamarinForms.Core;
using DevExpress.XamarinForms.Core.Android;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Navigation.Droid;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Navigation.XF.Droid {
	class TabViewDataProviderAndroid : TabsDataProviderAndroid<View> {
		public TabViewDataProviderAndroid(TabView tabView, Context nativeContext) : base(tabView, tabView, nativeContext) { }
		protected override void TabControlChanged(object sender, PropertyChangedEventArgs e) {
			// The base handling runs first, so shared properties are processed before the
			// data-member refresh.
			base.TabControlChanged(sender, e);
			var tabView = (TabView)sender;
			switch(e.PropertyName) {
				case nameof(TabView.ItemHeaderTextDataMember):
				case nameof(TabView.ItemHeaderIconDataMember):
					UpdateItemHeader(tabView.ItemHeaderTextDataMember, tabView.ItemHeaderIconDataMember);
					break;
			}
		}
		protected override HeaderItemModel GetHeaderFromItemsSourceWithoutTemplate(int index) {
			var tabView = TabControl as TabView;
			// Binding happens only when at least one member name is set and the item has a
			// BindingContext; otherwise null is returned. Each non-empty name is bound separately,
			// so with text member Name and no icon member only HeaderText is bound. The header is
			// then read back through GetHeaderFromItems.
			if ((!string.IsNullOrEmpty(tabView.ItemHeaderTextDataMember)||!string.IsNullOrEmpty(tabView.ItemHeaderIconDataMember)) && tabView.Items[index].BindingContext != null) {
				if (!string.IsNullOrEmpty(tabView.ItemHeaderTextDataMember))
					tabView.Items[index].SetBinding(TabViewItem.HeaderTextProperty, tabView.ItemHeaderTextDataMember);
				if (!string.IsNullOrEmpty(tabView.ItemHeaderIconDataMember))
					tabView.Items[index].SetBinding(TabViewItem.HeaderIconProperty, tabView.ItemHeaderIconDataMember);
				return GetHeaderFromItems(index);
			}
			return null;
		}
	}
}
