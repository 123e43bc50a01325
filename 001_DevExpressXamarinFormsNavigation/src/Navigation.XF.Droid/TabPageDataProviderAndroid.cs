/*
 * Builds TabPage headers on Android by reading the indexed page item's HeaderText and HeaderIcon
 * and passing them to the shared GetItemHeaderModel, which loads the icon in the background.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Com.Devexpress.Navigation.Tabs.Models;
using DevExpress.XamarinForms.Core;
using DevExpress.XamarinForms.Core.Android;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Navigation.Droid;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;

namespace Navigation.XF.Droid {
	class TabPageDataProviderAndroid : TabsDataProviderAndroid<Page> {
		public TabPageDataProviderAndroid(TabPage tabPage, Context nativeContext) : base(tabPage, tabPage, nativeContext) { }
		protected override HeaderItemModel GetHeaderFromItemsSourceWithoutTemplate(int index) {
			var tabPage = TabControl as TabPage;
			var headerText = tabPage.Items[index].HeaderText;
			var headerIcon = tabPage.Items[index].HeaderIcon;
			return GetItemHeaderModel(headerText, headerIcon);
		}
	}
}
