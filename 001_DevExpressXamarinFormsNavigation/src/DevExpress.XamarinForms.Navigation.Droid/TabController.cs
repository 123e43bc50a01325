/*
 * Keeps an Android native tab control in step with a cross-platform ITabControl. The constructor
 * pushes the current value of each public instance property declared on ITabControl to the native
 * control. It then subscribes to the native selection and tap events and installs the adapter.
 * After that, UpdateControl pushes one named property at a time through ApplySettings, which tries
 * grouped switch helpers in order and stops at the first that recognises the name. Native
 * selection is written back into the cross-platform control while updateFromNative is set, and
 * Dispose detaches both event handlers.
 */
using System;
using System.Reflection;
using Android.Graphics;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Tabcontrol;
using Com.Devexpress.Navigation.Tabs.Models;
using DevExpress.XamarinForms.Navigation.Internal;
using Navigation.XF.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ColorAndroid = Android.Graphics.Color;

namespace DevExpress.XamarinForms.Navigation.Droid {
    class TabController : IDisposable {
        readonly TabControl nativeTabControl;
        readonly ITabControl tabControl;
        /// <summary>
        /// Set only for the duration of NativeTabControlTabItemSelected; while it is true
        /// ApplySettings returns at once. This keeps the SelectedItemIndex and SelectedItem writes
        /// made from the native side from being pushed straight back to the native control if they
        /// trigger UpdateControl.
        /// </summary>
        bool updateFromNative = false;
        /// <summary>
        /// Copies each side, narrowing double to float; for example Thickness(8, 4, 8, 4) becomes
        /// Padding Left 8, Top 4, Right 8, Bottom 4.
        /// </summary>
        public static Padding ConvertThicknessToPadding(Thickness thickness) {
            return new Padding { Left = (float)thickness.Left, Top = (float)thickness.Top, Right = (float)thickness.Right, Bottom = (float)thickness.Bottom };
        }
        /// <summary>
        /// Carries the numeric value plus the IsStar and IsAuto flags, so the native side receives
        /// the kind of length as well as its number; min and max default to 0 when not given.
        /// </summary>
        static internal TabSize ConvertGridLengthToTabSize(TabItemLength gridLength, double minValue = 0, double maxValue = 0) {
            return new TabSize((float)gridLength.Value, minValue.ToFloat(), maxValue.ToFloat(), gridLength.IsStar, gridLength.IsAuto);
        }
        public TabController(TabControl nativeTabControl, ITabControl tabControl, TabViewDataProvider dataProvider) {
            this.nativeTabControl = nativeTabControl;
            this.tabControl = tabControl;
            // DeclaredOnly limits the loop to properties declared directly on ITabControl, and
            // each name is applied through the same path UpdateControl uses. The native handlers
            // and adapter are attached only after this initial pass.
            var properties = typeof(ITabControl).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach(var property in properties)
                ApplySettings(tabControl, property.Name);
            nativeTabControl.TabItemSelected += NativeTabControlTabItemSelected;
            nativeTabControl.TabItemTapped += NativeTabControlTabItemTapped;
            nativeTabControl.Adapter = dataProvider;
        }
        /// <summary>
        /// Entry point for later changes; it only applies the named property, so callers must pass
        /// the exact property name.
        /// </summary>
        public void UpdateControl(string propertyName) {
            ApplySettings(tabControl, propertyName);
        }
        /// <summary>
        /// e.P1 is written to SelectedItemIndex, and a negative value clears SelectedItem.
        /// Otherwise SelectedItem becomes the tab's BindingContext when ItemsSource is set, or the
        /// tab itself when it is not, matching how ApplySelectedItemProperties searches for it.
        /// </summary>
        void NativeTabControlTabItemSelected(object sender, TabControl.TabItemSelectedEventArgs e) {
            updateFromNative = true;
            tabControl.SelectedItemIndex = e.P1;
            if(e.P1 < 0)
                tabControl.SelectedItem = null;
            else {
                if(tabControl.ItemsSource != null)
                    tabControl.SelectedItem = tabControl.GetTab(e.P1).BindingContext;
                else
                    tabControl.SelectedItem = tabControl.GetTab(e.P1);
            }
            updateFromNative = false;
        }
        /// <summary>
        /// Passes e.P0 to RaiseItemHeaderTapped and stores the returned flag in e.P1.Cancel,
        /// letting the cross-platform handler cancel the native tap.
        /// </summary>
        void NativeTabControlTabItemTapped(object sender, TabControl.TabItemTappedEventArgs e) {
            if(tabControl != null)
                e.P1.Cancel = tabControl.RaiseItemHeaderTapped(e.P0);
        }
        /// <summary>
        /// Helpers are tried in a fixed order and each returns true once it has handled the name; a
        /// name that no helper recognises is ignored.
        /// </summary>
        void ApplySettings(ITabControl tabControl, string property) {
            if(updateFromNative)
                return;
            if(ApplySizeProperties(tabControl, property))
                return;
            if(ApplyShadowAppearanceProperties(tabControl, property))
                return;
            if(ApplySelectedItemProperties(tabControl, property))
                return;
            if(ApplyItemHeaderProperties(tabControl, property))
                return;
            if(ApplyHeaderPanelProperties(tabControl, property))
                return;
            if(ApplyTabControlProperties(tabControl, property))
                return;
        }
        /// <summary>
        /// The height, min height and max height names share one case, so changing any of them
        /// rebuilds the whole TabSize from all three current values. For example, changing
        /// ItemHeaderMinHeight to 40 produces TabSize(ItemHeaderHeight.Value, 40,
        /// ItemHeaderMaxHeight, IsStar, IsAuto). Width follows the same rule.
        /// </summary>
        bool ApplySizeProperties(ITabControl tabControl, string property) {
            switch(property) {
                case nameof(tabControl.ItemHeaderHeight):
                case nameof(tabControl.ItemHeaderMaxHeight):
                case nameof(tabControl.ItemHeaderMinHeight):
                    nativeTabControl.HeaderSettings.ItemHeaderHeight = ConvertGridLengthToTabSize(tabControl.ItemHeaderHeight, tabControl.ItemHeaderMinHeight, tabControl.ItemHeaderMaxHeight);
                    // After the native size is set, the tab items are told about the matching
                    // per-item property.
                    ApplyTabItemsParentProperties(tabControl, property);
                    return true;
                case nameof(tabControl.ItemHeaderWidth):
                case nameof(tabControl.ItemHeaderMaxWidth):
                case nameof(tabControl.ItemHeaderMinWidth):
                    nativeTabControl.HeaderSettings.ItemHeaderWidth = ConvertGridLengthToTabSize(tabControl.ItemHeaderWidth, tabControl.ItemHeaderMinWidth, tabControl.ItemHeaderMaxWidth);
                    ApplyTabItemsParentProperties(tabControl, property);
                    return true;
                case nameof(tabControl.HeaderPanelHeight):
                    // An Auto panel height is passed as -1; any other length passes its Value, so
                    // a length of 48 becomes 48f. Width below uses the same mapping.
                    nativeTabControl.HeaderPanelHeight = (tabControl.HeaderPanelHeight.IsAuto) ? -1 : (float)tabControl.HeaderPanelHeight.Value;
                    return true;
                case nameof(tabControl.HeaderPanelMinHeight):
                    nativeTabControl.HeaderPanelMinHeight = (float)tabControl.HeaderPanelMinHeight;
                    return true;
                case nameof(tabControl.HeaderPanelMaxHeight):
                    nativeTabControl.HeaderPanelMaxHeight = (float)tabControl.HeaderPanelMaxHeight;
                    return true;
                case nameof(tabControl.HeaderPanelWidth):
                    nativeTabControl.HeaderPanelWidth = (tabControl.HeaderPanelWidth.IsAuto) ? -1 : (float)tabControl.HeaderPanelWidth.Value;
                    return true;
                case nameof(tabControl.HeaderPanelMinWidth):
                    nativeTabControl.HeaderPanelMinWidth = (float)tabControl.HeaderPanelMinWidth;
                    return true;
                case nameof(tabControl.HeaderPanelMaxWidth):
                    nativeTabControl.HeaderPanelMaxWidth = (float)tabControl.HeaderPanelMaxWidth;
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Asks TabItem for the per-item property name that corresponds to the control-level one. A
        /// null or empty result means there is nothing to notify; otherwise PropertyChanged is
        /// raised with that name on every tab, and null tabs are skipped.
        /// </summary>
        void ApplyTabItemsParentProperties(ITabControl tabControl, string property) {
            var parentPropertyName = TabItem.GetItemParentPropertyName(property);
            if(string.IsNullOrEmpty(parentPropertyName))
                return;
            for(int i = 0; i < tabControl.ItemsCount; i++)
                tabControl.GetTab(i)?.RaisePropertyChanged(parentPropertyName);
        }
        /// <summary>
        /// The case labels are the control's property names, but height, color and radius are read
        /// from ActualStyle, while visibility is read from the control itself.
        /// </summary>
        bool ApplyShadowAppearanceProperties(ITabControl tabControl, string property) {
            switch(property) {
                case nameof(tabControl.HeaderPanelShadowHeight):
                    nativeTabControl.Appearance.HeaderPanelShadowHeight = (float)tabControl.ActualStyle.HeaderPanelShadowHeight;
                    return true;
                case nameof(tabControl.HeaderPanelShadowColor):
                    // Colors are converted with ToAndroid and cast to the int form the native
                    // appearance stores.
                    nativeTabControl.Appearance.HeaderPanelShadowColorStart = (int)tabControl.ActualStyle.HeaderPanelShadowColor.ToAndroid();
                    return true;
                case nameof(tabControl.HeaderPanelShadowRadius):
                    nativeTabControl.Appearance.HeaderPanelShadowRadius = (int)tabControl.ActualStyle.HeaderPanelShadowRadius;
                    return true;
                case nameof(tabControl.IsHeaderPanelShadowVisible):
                    nativeTabControl.Appearance.HeaderPanelShadowVisibility = tabControl.IsHeaderPanelShadowVisible;
                    return true;
            }
            return false;
        }
        bool ApplySelectedItemProperties(ITabControl tabControl, string property) {
            switch(property) {
                // With ItemsSource, the items are scanned with Equals and the index of the last
                // match is kept, or -1 if none match. For example, items [a, b, a] with
                // SelectedItem a give index 2. Without ItemsSource, only a TabItem is looked up
                // with GetIndex; anything else, including null, selects -1.
                case nameof(tabControl.SelectedItem):
                    if (tabControl.ItemsSource != null) {
                        int i = 0, index = -1;
                        foreach (object item in tabControl.ItemsSource) {
                            if (Equals(item, tabControl.SelectedItem))
                                index = i;
                            i++;
                        }
                        nativeTabControl.SelectedItemIndex = index;
                    } else if (tabControl.SelectedItem != null && tabControl.SelectedItem is TabItem)
                        nativeTabControl.SelectedItemIndex = tabControl.GetIndex((TabItem)tabControl.SelectedItem);
                    else
                        nativeTabControl.SelectedItemIndex = -1;
                    return true;
                case nameof(tabControl.SelectedItemIndex):
                    nativeTabControl.SelectedItemIndex = tabControl.SelectedItemIndex;
                    return true;
                case nameof(tabControl.SelectedItemHeaderIconColor):
                    nativeTabControl.Appearance.HeaderItemAppearance.SelectedIconColor = (int)tabControl.ActualStyle.SelectedItemHeaderIconColor.ToAndroid();
                    return true;
                case nameof(tabControl.SelectedItemHeaderTextColor):
                    nativeTabControl.Appearance.HeaderItemAppearance.SelectedItemHeaderColor = (int)tabControl.ActualStyle.SelectedItemHeaderTextColor.ToAndroid();
                    return true;
                case nameof(tabControl.SelectedItemHeaderBackgroundColor):
                    nativeTabControl.Appearance.HeaderItemAppearance.SelectedItemHeaderBackgroundColor = (int)tabControl.ActualStyle.SelectedItemHeaderBackgroundColor.ToAndroid();
                    return true;
                case nameof(tabControl.SelectedItemIndicatorColor):
                    nativeTabControl.Appearance.HeaderIndicatorColor = (int)tabControl.ActualStyle.SelectedItemIndicatorColor.ToAndroid();
                    return true;
                case nameof(tabControl.SelectedItemIndicatorHeight):
                    nativeTabControl.Appearance.HeaderIndicatorHeight = (float)tabControl.SelectedItemIndicatorHeight;
                    return true;
                case nameof(tabControl.IsSelectedItemIndicatorVisible):
                    nativeTabControl.Appearance.HeaderIndicatorVisibility = tabControl.IsSelectedItemIndicatorVisible;
                    return true;
            }
            return false;
        }
        bool ApplyItemHeaderProperties(ITabControl tabControl, string property) {
            switch(property) {
                // Enum conversions go through the static TabItemController helpers; the same
                // position converter also serves HeaderPanelPosition below.
                case nameof(tabControl.ItemHeaderVisibleElements):
                    nativeTabControl.HeaderSettings.ItemHeaderVisibleElements = TabItemController.ConvertToNativeHeaderElements(tabControl.ItemHeaderVisibleElements);
                    return true;
                case nameof(tabControl.ItemHeaderIconPosition):
                    nativeTabControl.HeaderSettings.ItemHeaderIconPosition = TabItemController.ConvertToNativePosition(tabControl.ItemHeaderIconPosition);
                    return true;
                case nameof(tabControl.ItemHeaderPlacementOnSelection):
                    // Passed to the native IndicatorScrollAlignment as the enum's integer value,
                    // so the two enums' numbering must stay aligned.
                    nativeTabControl.IndicatorScrollAlignment = (int)tabControl.ItemHeaderPlacementOnSelection;
                    return true;
                case nameof(tabControl.ItemHeaderTextColor):
                    nativeTabControl.Appearance.HeaderItemAppearance.ItemHeaderColor = (int)tabControl.ActualStyle.ItemHeaderTextColor.ToAndroid();
                    return true;
                case nameof(tabControl.ItemHeaderIconColor):
                    nativeTabControl.Appearance.HeaderItemAppearance.IconColor = (int)tabControl.ActualStyle.ItemHeaderIconColor.ToAndroid();
                    return true;
                // Any of the three font properties rebuilds the typeface from all three
                // ActualStyle values, and the size is also set on its own.
                case nameof(tabControl.ItemHeaderFontAttributes):
                case nameof(tabControl.ItemHeaderFontSize):
                case nameof(tabControl.ItemHeaderFontFamily):
                    nativeTabControl.Appearance.HeaderItemAppearance.ItemHeaderFont = FontBuilder.CreateFont(tabControl.ActualStyle.ItemHeaderFontAttributes, tabControl.ActualStyle.ItemHeaderFontFamily, tabControl.ActualStyle.ItemHeaderFontSize).ToTypeface();
                    nativeTabControl.Appearance.HeaderItemAppearance.ItemHeaderFontSize = tabControl.ActualStyle.ItemHeaderFontSize.ToFloat();
                    return true;
                case nameof(tabControl.ItemHeaderPadding):
                    nativeTabControl.Appearance.HeaderItemAppearance.ItemHeaderPadding = ConvertThicknessToPadding(tabControl.ActualStyle.ItemHeaderPadding);
                    return true;
                case nameof(tabControl.ItemHeaderIconSpacing):
                    nativeTabControl.Appearance.HeaderItemAppearance.ItemHeaderIconSpacing = (float)tabControl.ActualStyle.ItemHeaderIconSpacing;
                    return true;
            }
            return false;
        }
        bool ApplyHeaderPanelProperties(ITabControl tabControl, string property) {
            switch(property) {
                case nameof(tabControl.HeaderPanelPosition):
                    // Shares ConvertToNativePosition with ItemHeaderIconPosition.
                    nativeTabControl.HeaderPanelPosition = TabItemController.ConvertToNativePosition(tabControl.HeaderPanelPosition);
                    return true;
                case nameof(tabControl.HeaderPanelContentAlignment):
                    // Like IndicatorScrollAlignment, passed as the raw enum integer.
                    nativeTabControl.HeaderPanelContentAlignment = (int)tabControl.HeaderPanelContentAlignment;
                    return true;
                case nameof(tabControl.HeaderPanelItemSpacing):
                    nativeTabControl.Appearance.HeaderPanelItemSpacing = (float)tabControl.ActualStyle.HeaderPanelItemSpacing;
                    return true;
                case nameof(tabControl.HeaderPanelIndent):
                    nativeTabControl.Appearance.HeaderPanelIndent = (float)tabControl.ActualStyle.HeaderPanelIndent;
                    return true;
                case nameof(tabControl.HeaderPanelBackgroundColor):
                    nativeTabControl.Appearance.HeaderPanelBackgroundColor = (int)tabControl.ActualStyle.HeaderPanelBackgroundColor.ToAndroid();
                    return true;
            }
            return false;
        }
        bool ApplyTabControlProperties(ITabControl tabControl, string property) {
            switch(property) {
                case nameof(tabControl.ScrollAnimationEnabled):
                    nativeTabControl.ScrollAnimationEnabled = tabControl.ScrollAnimationEnabled;
                    return true;
                case nameof(tabControl.SwipeEnabled):
                    nativeTabControl.SwipeEnabled = tabControl.SwipeEnabled;
                    return true;
                // Background color is applied to the native view itself through SetBackgroundColor
                // rather than through Appearance.
                case nameof(tabControl.BackgroundColor):
                    nativeTabControl.SetBackgroundColor(tabControl.ActualStyle.BackgroundColor.ToAndroid());
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Only detaches the two event handlers; the native control and the adapter are not
        /// disposed here.
        /// </summary>
        public void Dispose() {
            if(nativeTabControl != null) {
                nativeTabControl.TabItemSelected -= NativeTabControlTabItemSelected;
                nativeTabControl.TabItemTapped -= NativeTabControlTabItemTapped;
            }
        }
    }
}
