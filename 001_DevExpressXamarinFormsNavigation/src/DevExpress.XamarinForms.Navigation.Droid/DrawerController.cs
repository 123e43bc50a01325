/*
 * Mirrors the settings of a cross-platform drawer control onto a native Android drawer view and
 * reports the native open state back to the control. The constructor attaches the data provider's
 * adapter. It then feeds each public instance property name that reflection returns for
 * IDrawerControl through ApplySettings once. After that, UpdateElement pushes one changed property
 * at a time through the same path. ApplySettings asks the content, shadow, size and common groups
 * in turn until one recognizes the name. Dispose detaches the state handler, disposes the data
 * provider and clears the native adapter.
 */
using System;
using System.Reflection;
using Android.Graphics;
using Android.Views;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Common;
using Com.Devexpress.Navigation.Navigationdrawer;
using DevExpress.XamarinForms.Navigation;
using Navigation.XF.Droid.DrawerView;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.Navigation.Droid;

class DrawerController : IDisposable
{
    /// <summary>
    /// Native view that receives every setting; within this class its DrawerStateChanged event is
    /// the only path that writes back to the control.
    /// </summary>
    readonly Com.Devexpress.Navigation.DrawerView nativeDrawerView;
    readonly IDrawerControl drawerControl;
    /// <summary>
    /// Supplies the native adapter and receives the content values; Dispose disposes it, so this
    /// class treats it as owned.
    /// </summary>
    readonly DrawerDataProvider dataProvider;

    /// <summary>
    /// Maps the cross-platform behavior to a native transition; SplitButton and any value not
    /// listed fall back to Split.
    /// </summary>
    Transition ConvertBehaviorToTransition(DevExpress.XamarinForms.Navigation.DrawerBehavior mode)
    {
        switch (mode)
        {
            case DevExpress.XamarinForms.Navigation.DrawerBehavior.SlideOnTop:
                return Transition.SlideOnTop;
            case DrawerBehavior.Push:
                return Transition.Push;
            case DrawerBehavior.Reveal:
                return Transition.Reveal;
            case DrawerBehavior.SplitButton:
            default:
                return Transition.Split;
        }
    }

    /// <summary>
    /// Left has no case of its own; like Default or any unlisted value, it reaches the native Left
    /// through the default branch.
    /// </summary>
    Com.Devexpress.Navigation.Common.Position ConvertToNativePosition(DevExpress.XamarinForms.Navigation.Position position)
    {
        switch (position)
        {
            case DevExpress.XamarinForms.Navigation.Position.Top:
                return Com.Devexpress.Navigation.Common.Position.Top;
            case DevExpress.XamarinForms.Navigation.Position.Bottom:
                return Com.Devexpress.Navigation.Common.Position.Bottom;
            case DevExpress.XamarinForms.Navigation.Position.Right:
                return Com.Devexpress.Navigation.Common.Position.Right;
            case DevExpress.XamarinForms.Navigation.Position.Default:
            default:
                return Com.Devexpress.Navigation.Common.Position.Left;
        }
    }

    internal DrawerController(Com.Devexpress.Navigation.DrawerView nativeDrawerView, IDrawerControl drawerControl, DrawerDataProvider dataProvider)
    {
        this.nativeDrawerView = nativeDrawerView;
        this.dataProvider = dataProvider;
        this.drawerControl = drawerControl;

        // The provider's DataProvider is cast to the native adapter interface; an object of
        // another type makes this cast throw before any setting is applied.
        this.nativeDrawerView.Adapter = (IDrawerViewAdapter)this.dataProvider.DataProvider;

        // Initial sync: each property name is handled as if it had just changed, so the native
        // view starts with the control's current values. Names that no group recognizes are
        // ignored.
        var props = typeof(IDrawerControl).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (var item in props)
        {
            ApplySettings(drawerControl, item.Name);
        }

        // Subscribed only after the initial sync, so the native view is already configured before
        // its state changes are written back.
        nativeDrawerView.DrawerStateChanged += NativeDrawerView_DrawerStateChanged;
    }

    /// <summary>
    /// Pushes one changed property to the native view. A null or unrecognized name matches no case
    /// in any group and changes nothing.
    /// </summary>
    public void UpdateElement(string changedProperty = null)
    {
        ApplySettings(drawerControl, changedProperty);
    }

    /// <summary>
    /// Writes the native open or closed state back into the control, so the cross-platform side
    /// sees changes made on the native side.
    /// </summary>
    void NativeDrawerView_DrawerStateChanged(object sender, Com.Devexpress.Navigation.DrawerView.DrawerStateChangedEventArgs e)
    {
        drawerControl.IsDrawerOpened = e.P0;
    }

    /// <summary>
    /// The groups are tried in order with short-circuit ||, so the first group whose switch knows
    /// the name applies it and the later groups are skipped. Returns false when no group matches.
    /// </summary>
    bool ApplySettings(IDrawerControl drawer, string propertyName)
    {
        if (ApplyContentProperties(drawer, propertyName) || ApplyShadowProperties(drawer, propertyName) || ApplySizeProperties(drawer, propertyName) || ApplyCommonSettings(drawer, propertyName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Content values are forwarded to the data provider rather than set on the native view
    /// directly.
    /// </summary>
    bool ApplyContentProperties(IDrawerControl drawerControl, string propertyName)
    {
        switch (propertyName)
        {
            case nameof(IDrawerControl.DrawerContent):
                dataProvider.SetDrawerContent(drawerControl.DrawerContent);
                return true;
            case nameof(IDrawerControl.MainContent):
                dataProvider.SetContent(drawerControl.MainContent);
                return true;
            case nameof(IDrawerControl.DrawerHeaderContent):
                dataProvider.SetDrawerHeaderContent(drawerControl.DrawerHeaderContent);
                return true;
            case nameof(IDrawerControl.DrawerFooterContent):
                dataProvider.SetDrawerFooterContent(drawerControl.DrawerFooterContent);
                return true;
            default:
                break;
        }
        return false;
    }

    bool ApplyCommonSettings(IDrawerControl drawerControl, string propertyName)
    {
        switch (propertyName)
        {
            // Open state, behavior and position come straight from the control's properties;
            // behavior and position pass through the converters above.
            case nameof(IDrawerControl.IsDrawerOpened):
                this.nativeDrawerView.IsOpened = drawerControl.IsDrawerOpened;
                return true;
            case nameof(IDrawerControl.DrawerBehavior):
                this.nativeDrawerView.DrawerTransition = this.ConvertBehaviorToTransition(drawerControl.DrawerBehavior);
                return true;
            case nameof(IDrawerControl.DrawerPosition):
                this.nativeDrawerView.DrawerPosition = this.ConvertToNativePosition(drawerControl.DrawerPosition);
                return true;
            // These colors are matched by literal name and read from ActualStyle, not from a
            // same-named property on the control. The ToAndroid result is cast to int, the packed
            // ARGB value the native setter takes.
            case "DrawerBackgroundColor":
                this.nativeDrawerView.DrawerBackgroundColor = (int)drawerControl.ActualStyle.DrawerBackgroundColor.ToAndroid();
                return true;
            case "ScrimColor":
                nativeDrawerView.ScrimColor = (int)drawerControl.ActualStyle.ScrimColor.ToAndroid();
                return true;
            case nameof(IDrawerControl.IsScrimEnabled):
                nativeDrawerView.IsScrimEnabled = drawerControl.IsScrimEnabled;
                return true;
            case nameof(IDrawerControl.AreGesturesEnabled):
                nativeDrawerView.AreGesturesEnabled = drawerControl.AreGesturesEnabled;
                return true;
            // Unlike the other colors, this one goes through SetBackgroundColor, which takes the
            // Android color directly.
            case "BackgroundColor":
                nativeDrawerView.SetBackgroundColor(drawerControl.ActualStyle.BackgroundColor.ToAndroid());
                return true;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Each size group recomputes from all three of its values (size, minimum and maximum), so a
    /// change to any one of them re-sends the combined result. For example, changing only
    /// DrawerMinWidth still converts DrawerWidth, DrawerMinWidth and DrawerMaxWidth together into
    /// DrawerWidth.
    /// </summary>
    bool ApplySizeProperties(IDrawerControl drawerControl, string propertyName)
    {
        switch (propertyName)
        {
            case nameof(IDrawerControl.DrawerHeight):
            case nameof(IDrawerControl.DrawerMinHeight):
            case nameof(IDrawerControl.DrawerMaxHeight):
                nativeDrawerView.DrawerHeight = TabController.ConvertGridLengthToTabSize(drawerControl.DrawerHeight, drawerControl.DrawerMinHeight, drawerControl.DrawerMaxHeight);
                return true;
            case nameof(IDrawerControl.DrawerWidth):
            case nameof(IDrawerControl.DrawerMinWidth):
            case nameof(IDrawerControl.DrawerMaxWidth):
                nativeDrawerView.DrawerWidth = TabController.ConvertGridLengthToTabSize(drawerControl.DrawerWidth, drawerControl.DrawerMinWidth, drawerControl.DrawerMaxWidth);
                return true;

            case nameof(IDrawerControl.DrawerHeaderHeight):
            case nameof(IDrawerControl.DrawerHeaderMinHeight):
            case nameof(IDrawerControl.DrawerHeaderMaxHeight):
                nativeDrawerView.DrawerHeaderContentHeight = TabController.ConvertGridLengthToTabSize(drawerControl.DrawerHeaderHeight, drawerControl.DrawerHeaderMinHeight, drawerControl.DrawerHeaderMaxHeight);
                return true;
            case nameof(IDrawerControl.DrawerContentHeight):
            case nameof(IDrawerControl.DrawerContentMinHeight):
            case nameof(IDrawerControl.DrawerContentMaxHeight):
                nativeDrawerView.DrawerContentHeight = TabController.ConvertGridLengthToTabSize(drawerControl.DrawerContentHeight, drawerControl.DrawerContentMinHeight, drawerControl.DrawerContentMaxHeight);
                return true;
            case nameof(IDrawerControl.DrawerFooterHeight):
            case nameof(IDrawerControl.DrawerFooterMinHeight):
            case nameof(IDrawerControl.DrawerFooterMaxHeight):
                nativeDrawerView.DrawerFooterContentHeight = TabController.ConvertGridLengthToTabSize(drawerControl.DrawerFooterHeight, drawerControl.DrawerFooterMinHeight, drawerControl.DrawerFooterMaxHeight);
                return true;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Shadow color, radius and height come from ActualStyle by literal name, and radius and height
    /// are narrowed from double to float. Visibility comes straight from the control.
    /// </summary>
    bool ApplyShadowProperties(IDrawerControl drawerControl, string propertyName)
    {
        switch (propertyName)
        {
            case "DrawerShadowColor":
                nativeDrawerView.DrawerShadowColor = (int)drawerControl.ActualStyle.DrawerShadowColor.ToAndroid();
                return true;
            case "DrawerShadowRadius":
                nativeDrawerView.DrawerShadowRadius = (float)drawerControl.ActualStyle.DrawerShadowRadius;
                return true;
            case "DrawerShadowHeight":
                nativeDrawerView.DrawerShadowHeight = (float)drawerControl.ActualStyle.DrawerShadowHeight;
                return true;
            case nameof(IDrawerControl.IsDrawerShadowVisible):
                nativeDrawerView.IsDrawerShadowVisible = drawerControl.IsDrawerShadowVisible;
                return true;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Unsubscribes first, so no native state change reaches the control during teardown. The data
    /// provider is then disposed and the native adapter cleared.
    /// </summary>
    public void Dispose()
    {
        if (nativeDrawerView != null)
        {
            nativeDrawerView.DrawerStateChanged -= this.NativeDrawerView_DrawerStateChanged;
        }
        
        if (dataProvider != null)
        {
            dataProvider.Dispose();
            if (nativeDrawerView != null)
            {
                nativeDrawerView.Adapter = null;
            }
        }
    }
}
