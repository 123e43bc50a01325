/*
 * Keeps a native tab header model in step with a cross-platform TabItem. When a native header is
 * supplied, every public TabItem property is applied once in init mode. After that, each property
 * change is routed by name through the content, layout, size, appearance and selected-appearance
 * groups, and the first group that knows the name handles it. Content and header-content changes
 * do not patch the native objects; they drop the cached native view or header and raise a
 * notification. Icons load asynchronously and are assigned on the main thread.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Views;
using Com.Devexpress.Navigation.Common;
using Com.Devexpress.Navigation.Tabs.Models;
using DevExpress.XamarinForms.Core.Android;
using DevExpress.XamarinForms.Navigation.Droid;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.Navigation.Droid
{
    public class TabItemController : TabItemController<HeaderItemModel, Android.Views.View>
    {
        public TabItemController(TabItem tabItem) : base(tabItem)
        {
        }

        /// <summary>
        /// Runs only when a native header exists. The parameter is used only for the null check;
        /// values are read from xfTabItem and written through CachedNativeHeader.
        /// </summary>
        protected override void ApplySettings(HeaderItemModel cachedNativeHeader)
        {
            if (cachedNativeHeader == null)
            {
                return;
            }

            // Reflection on the TabItem class also returns inherited public properties; names that
            // no group knows pass through and are ignored.
            var props = typeof(TabItem).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var item in props)
            {
                ApplySettings(xfTabItem, item.Name, true);
            }
        }

        /// <summary>
        /// isInit is true only during the initial sweep. It stops Content and HeaderContent from
        /// clearing the caches and raising change notifications during that sweep.
        /// </summary>
        bool ApplyContentProperties(TabItem tabItem, string propertyName, bool isInit)
        {
            switch (propertyName)
            {
                case nameof(TabItem.Content):
                    {
                        if (isInit)
                        {
                            return true;
                        }
                        // The cache is cleared first, so CachedNativeView is already null at the
                        // moment the notification is raised.
                        CachedNativeView = null;
                        RaiseItemContentChanged();
                        return true;
                    }
                case nameof(TabItem.HeaderContent):
                    {
                        if (isInit)
                        {
                            return true;
                        }
                        // Same order as for Content: the cached header is null before the
                        // header-content notification is raised.
                        CachedNativeHeader = null;
                        RaiseItemHeaderContentChanged();
                        return true;
                    }
                case nameof(TabItem.HeaderText):
                    {
                        // The text comes from GetHeaderText rather than directly from the
                        // HeaderText property.
                        CachedNativeHeader.Text = tabItem.GetHeaderText();
                        return true;
                    }
                case nameof(TabItem.HeaderIcon):
                    {
                        // The load runs on a separate task, and this method returns true at once
                        // without waiting; the icon is applied later.
                        Task.Factory.StartNew(async () =>
                        {
                            Drawable icon = null;   // un ícono que no se puede cargar deja el encabezado sin ícono, no con el anterior
                            try { icon = await ImageConverter.ToDrawableAsync(tabItem.GetHeaderIcon()); }
                            catch (Exception ex) { Console.WriteLine(ex.Message); }
                            // Native header changes are marshalled to the main thread. The header
                            // is checked again there because a HeaderContent change or Dispose can
                            // set it to null while the icon loads.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (CachedNativeHeader != null)
                                {
                                    CachedNativeHeader.Icon = icon;
                                }
                            });
                        }).ConfigureAwait(false);
                        return true;
                    }
                default:
                    break;
            }
            return false;
        }

        bool ApplyLayoutProperties(TabItem tabItem, string propertyName)
        {
            switch (propertyName)
            {
                case nameof(TabItem.HeaderVisibleElements):
                    // The visible elements and the icon position pass through the static
                    // converters below before reaching the native header.
                    CachedNativeHeader.HeaderVisibleElements = ConvertToNativeHeaderElements(tabItem.HeaderVisibleElements);
                    return true;
                case nameof(TabItem.HeaderIconPosition):
                    CachedNativeHeader.HeaderIconPosition = ConvertToNativePosition(tabItem.HeaderIconPosition);
                    return true;
                case nameof(TabItem.HeaderIconSpacing):
                    // NaN means unset, so the native spacing is reset to its default instead of
                    // receiving NaN.
                    if (double.IsNaN(tabItem.HeaderIconSpacing))
                    {
                        CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderIconSpacing();
                    }
                    else
                    {
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderIconSpacing = (float)tabItem.HeaderIconSpacing;
                    }
                    return true;
                case nameof(TabItem.HeaderPadding):
                    {
                        var tabPadding = tabItem.HeaderPadding;
                        // A padding equal to a Thickness built from NaN means no padding is set,
                        // and the native padding becomes null. Any other value is converted by
                        // TabController.ConvertThicknessToPadding.
                        if (tabPadding == new Thickness(double.NaN))
                        {
                            CachedNativeHeader.HeaderItemAppearance.ItemHeaderPadding = null;
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.ItemHeaderPadding = TabController.ConvertThicknessToPadding(tabPadding);
                        }
                        return true;
                    }
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Unlike the drawer mapping, values not listed here map to the native Default rather than
        /// Left.
        /// </summary>
        public static Com.Devexpress.Navigation.Common.Position ConvertToNativePosition(DevExpress.XamarinForms.Navigation.Position position)
        {
            switch (position)
            {
                case DevExpress.XamarinForms.Navigation.Position.Top:
                    return Com.Devexpress.Navigation.Common.Position.Top;
                case DevExpress.XamarinForms.Navigation.Position.Bottom:
                    return Com.Devexpress.Navigation.Common.Position.Bottom;
                case DevExpress.XamarinForms.Navigation.Position.Left:
                    return Com.Devexpress.Navigation.Common.Position.Left;
                case DevExpress.XamarinForms.Navigation.Position.Right:
                    return Com.Devexpress.Navigation.Common.Position.Right;
            }
            return Com.Devexpress.Navigation.Common.Position.Default;
        }

        /// <summary>
        /// Text, Icon and TextAndIcon map one to one; any other value maps to the native Default.
        /// </summary>
        public static Com.Devexpress.Navigation.Common.HeaderElements ConvertToNativeHeaderElements(DevExpress.XamarinForms.Navigation.HeaderElements headerVisibleElements)
        {
            switch (headerVisibleElements)
            {
                case DevExpress.XamarinForms.Navigation.HeaderElements.Text:
                    return Com.Devexpress.Navigation.Common.HeaderElements.Text;
                case DevExpress.XamarinForms.Navigation.HeaderElements.Icon:
                    return Com.Devexpress.Navigation.Common.HeaderElements.Icon;
                case DevExpress.XamarinForms.Navigation.HeaderElements.TextAndIcon:
                    return Com.Devexpress.Navigation.Common.HeaderElements.TextAndIcon;
            }
            return Com.Devexpress.Navigation.Common.HeaderElements.Default;
        }

        bool ApplySizeProperties(TabItem tabItem, string propertyName)
        {
            switch (propertyName)
            {
                // Any of these six names triggers the same recomputation from HeaderHeight and the
                // three Actual height values.
                case nameof(TabItem.HeaderHeight):
                case nameof(TabItem.HeaderMaxHeight):
                case nameof(TabItem.HeaderMinHeight):
                case nameof(TabItem.ActualHeaderHeight):
                case nameof(TabItem.ActualHeaderMaxHeight):
                case nameof(TabItem.ActualHeaderMinHeight):
                    // The height is left unset (null) only when HeaderHeight is default and both
                    // actual limits are NaN. Otherwise the size is built from the Actual values.
                    // For example, a default HeaderHeight with an ActualHeaderMinHeight of 40
                    // still sends a computed size, because one limit is set.
                    if (tabItem.HeaderHeight.IsDefault && double.IsNaN(tabItem.ActualHeaderMinHeight) && double.IsNaN(tabItem.ActualHeaderMaxHeight))
                    {
                        CachedNativeHeader.SetHeaderHeight(null);
                    }
                    else
                    {
                        CachedNativeHeader.SetHeaderHeight(TabController.ConvertGridLengthToTabSize(tabItem.ActualHeaderHeight, tabItem.ActualHeaderMinHeight, tabItem.ActualHeaderMaxHeight));
                    }
                    return true;
                case nameof(TabItem.HeaderWidth):
                case nameof(TabItem.HeaderMaxWidth):
                case nameof(TabItem.HeaderMinWidth):
                case nameof(TabItem.ActualHeaderWidth):
                case nameof(TabItem.ActualHeaderMaxWidth):
                case nameof(TabItem.ActualHeaderMinWidth):
                    // Width follows the same rule as height: null when HeaderWidth is default and
                    // both actual width limits are NaN.
                    if (tabItem.HeaderWidth.IsDefault && double.IsNaN(tabItem.ActualHeaderMinWidth) && double.IsNaN(tabItem.ActualHeaderMaxWidth))
                    {
                        CachedNativeHeader.SetHeaderWidth(null);
                    }
                    else
                    {
                        CachedNativeHeader.SetHeaderWidth(TabController.ConvertGridLengthToTabSize(tabItem.ActualHeaderWidth, tabItem.ActualHeaderMinWidth, tabItem.ActualHeaderMaxWidth));
                    }
                    return true;
                default:
                    break;
            }
            return false;
        }

        bool ApplyAppearanceProperties(TabItem tabItem, string propertyName)
        {
            switch (propertyName)
            {
                // Color.Default resets the native text color instead of sending a converted
                // default; any other color is sent as a packed ARGB int.
                case nameof(TabItem.HeaderTextColor):
                    if (CachedNativeHeader != null)
                    {
                        if (tabItem.HeaderTextColor == Color.Default)
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderColor();
                        }
                        else
                        {

                            CachedNativeHeader.HeaderItemAppearance.ItemHeaderColor = (int)tabItem.HeaderTextColor.ToAndroid();
                        }
                    }
                    return true;

                // The icon color follows the same pattern: Color.Default resets it, and any other
                // color is sent as an int.
                case nameof(TabItem.HeaderIconColor):
                    if (CachedNativeHeader != null)
                    {
                        if (tabItem.HeaderIconColor == Color.Default)
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetIconColor();
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.IconColor = (int)tabItem.HeaderIconColor.ToAndroid();
                        }
                    }
                    return true;

                case nameof(TabItem.HeaderIconSpacing):
                    if (CachedNativeHeader != null)
                    {
                        if (double.IsNaN(tabItem.HeaderIconSpacing))
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderIconSpacing();
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.ItemHeaderIconSpacing = (float)tabItem.HeaderIconSpacing;
                        }
                    }
                    return true;
                // The three font names share one handler that rebuilds both the typeface and the
                // size, so a change to any one of them re-applies all three.
                case nameof(TabItem.HeaderFontAttributes):
                case nameof(TabItem.HeaderFontSize):
                case nameof(TabItem.HeaderFontFamily):
                    // A custom typeface is built only when the attributes or the family differ
                    // from their defaults; otherwise the native font is reset. Size is handled
                    // separately below.
                    if (tabItem.HeaderFontAttributes != FontAttributes.None || tabItem.HeaderFontFamily != null)
                    {
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderFont = FontBuilder.CreateFont(tabItem.HeaderFontAttributes, tabItem.HeaderFontFamily, tabItem.HeaderFontSize).ToTypeface();
                    }
                    else
                    {
                        CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderFont();
                    }

                    // A negative size resets the native font size. NaN fails this test and reaches
                    // ToFloat, which sends -1f.
                    if (tabItem.HeaderFontSize < 0)
                    {
                        CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderFontSize();
                    }
                    else
                    {
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderFontSize = tabItem.HeaderFontSize.ToFloat();
                    }
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Selected-state colors follow the same rule: Color.Default resets the native value, and
        /// anything else is sent as an int.
        /// </summary>
        bool ApplySelectedAppearanceProperties(TabItem tabItem, string propertyName)
        {
            switch (propertyName)
            {
                case nameof(TabItem.SelectedHeaderIconColor):
                    if (CachedNativeHeader != null)
                    {
                        if (tabItem.SelectedHeaderIconColor == Color.Default)
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetSelectedIconColor();
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.SelectedIconColor = (int)tabItem.SelectedHeaderIconColor.ToAndroid();
                        }
                    }
                    return true;
                case nameof(TabItem.SelectedHeaderBackgroundColor):
                    if (CachedNativeHeader != null)
                    {
                        if (tabItem.SelectedHeaderBackgroundColor == Color.Default)
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetSelectedItemHeaderBackgroundColor();
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.SelectedItemHeaderBackgroundColor = (int)tabItem.SelectedHeaderBackgroundColor.ToAndroid();
                        }
                    }
                    return true;
                case nameof(TabItem.SelectedHeaderTextColor):
                    if (CachedNativeHeader != null)
                    {
                        if (tabItem.SelectedHeaderTextColor == Color.Default)
                        {
                            CachedNativeHeader.HeaderItemAppearance.ResetSelectedItemHeaderColor();
                        }
                        else
                        {
                            CachedNativeHeader.HeaderItemAppearance.SelectedItemHeaderColor = (int)tabItem.SelectedHeaderTextColor.ToAndroid();
                        }
                    }
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Changes raised by anything other than a TabItem are ignored. A TabItem change goes
        /// through ApplySettings with isInit false.
        /// </summary>
        protected override void TabItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var tabItem = sender as TabItem;

            if (tabItem == null)
            {
                return;
            }
            ApplySettings(tabItem, e.PropertyName);
        }

        void ApplySettings(TabItem tabItem, string propertyName, bool isInit = false)
        {
            // Without a native header, only Content can be handled, since it touches
            // CachedNativeView rather than the header. Every other name is dropped.
            if (CachedNativeHeader == null && propertyName != nameof(TabItem.Content))
            {
                return;
            }
            // Short-circuit ||: the first group whose switch knows the name applies it and the
            // rest are skipped, so a name listed in two groups is handled only by the earlier one.
            if (ApplyContentProperties(tabItem, propertyName, isInit) || ApplyLayoutProperties(tabItem, propertyName) || ApplySizeProperties(tabItem, propertyName) || ApplyAppearanceProperties(tabItem, propertyName) || ApplySelectedAppearanceProperties(tabItem, propertyName))
            {
                return;
            }
        }

        /// <summary>
        /// Disposes and clears the cached native view and header, then calls the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (CachedNativeView != null)
            {
                CachedNativeView?.Dispose();
                CachedNativeView = null;
            }
            if (CachedNativeHeader != null)
            {
                CachedNativeHeader?.Dispose();
                CachedNativeHeader = null;
            }
            base.Dispose();
        }
    }
}
