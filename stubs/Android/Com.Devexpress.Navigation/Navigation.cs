// Stand-in for the DevExpress Android navigation binding (Com.Devexpress.Navigation.*): the native tab control and drawer as
// plain objects holding what their renderers set; the tab control takes its headers and views from its adapter. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Com.Devexpress.Navigation.Common;
using Com.Devexpress.Navigation.Navigationdrawer;
using Com.Devexpress.Navigation.Tabcontrol;
using Com.Devexpress.Navigation.Tabs.Models;
using View = Android.Views.View;

namespace Com.Devexpress.Navigation
{
    public class TabControl : ViewGroup
    {
        public TabControl(Context context) : base(context) { }

        public ITabControlAdapter Adapter { get; set; }
        public TabControlHeaderSettings HeaderSettings { get; } = new TabControlHeaderSettings();
        public TabControlAppearance Appearance { get; } = new TabControlAppearance();
        public int SelectedItemIndex { get; set; }
        public int IndicatorScrollAlignment { get; set; }
        public Position HeaderPanelPosition { get; set; }
        public int HeaderPanelContentAlignment { get; set; }
        public float HeaderPanelHeight { get; set; } = -1;
        public float HeaderPanelMinHeight { get; set; }
        public float HeaderPanelMaxHeight { get; set; }
        public float HeaderPanelWidth { get; set; } = -1;
        public float HeaderPanelMinWidth { get; set; }
        public float HeaderPanelMaxWidth { get; set; }
        public bool ScrollAnimationEnabled { get; set; }
        public bool SwipeEnabled { get; set; }

        public event EventHandler<TabItemSelectedEventArgs> TabItemSelected;
        public event EventHandler<TabItemTappedEventArgs> TabItemTapped;

        /// <summary>Stub-only: the user taps the header of a tab: TabItemTapped, then, unless cancelled, the tab is selected (TabItemSelected).</summary>
        public void SendTabTapped(int index)
        {
            var tapped = new TabItemTappedEventArgs(index, new CancelEventArgs());
            TabItemTapped?.Invoke(this, tapped);
            if (tapped.P1.Cancel) return;
            int old = SelectedItemIndex;
            SelectedItemIndex = index;
            TabItemSelected?.Invoke(this, new TabItemSelectedEventArgs(old, index));
        }

        public class TabItemSelectedEventArgs : EventArgs
        {
            public TabItemSelectedEventArgs(int p0, int p1) { P0 = p0; P1 = p1; }
            public int P0 { get; }
            public int P1 { get; }
        }

        public class TabItemTappedEventArgs : EventArgs
        {
            public TabItemTappedEventArgs(int p0, CancelEventArgs p1) { P0 = p0; P1 = p1; }
            public int P0 { get; }
            public CancelEventArgs P1 { get; }
        }
    }

    public class DrawerView : ViewGroup
    {
        public DrawerView(Context context) : base(context) { }

        public IDrawerViewAdapter Adapter { get; set; }
        public bool IsOpened { get; set; }
        public Transition DrawerTransition { get; set; }
        public Position DrawerPosition { get; set; }
        public int DrawerBackgroundColor { get; set; }
        public int ScrimColor { get; set; }
        public bool IsScrimEnabled { get; set; }
        public bool AreGesturesEnabled { get; set; }
        public TabSize DrawerHeight { get; set; }
        public TabSize DrawerWidth { get; set; }
        public TabSize DrawerHeaderContentHeight { get; set; }
        public TabSize DrawerContentHeight { get; set; }
        public TabSize DrawerFooterContentHeight { get; set; }
        public int DrawerShadowColor { get; set; }
        public float DrawerShadowRadius { get; set; }
        public float DrawerShadowHeight { get; set; }
        public bool IsDrawerShadowVisible { get; set; }

        public event EventHandler<DrawerStateChangedEventArgs> DrawerStateChanged;

        /// <summary>Stub-only: the user opens or closes the drawer (a swipe, a tap on the scrim): DrawerStateChanged.</summary>
        public void SendDrawerStateChanged(bool opened)
        {
            IsOpened = opened;
            DrawerStateChanged?.Invoke(this, new DrawerStateChangedEventArgs(opened));
        }

        public class DrawerStateChangedEventArgs : EventArgs
        {
            public DrawerStateChangedEventArgs(bool p0) { P0 = p0; }
            public bool P0 { get; }
        }
    }
}

namespace Com.Devexpress.Navigation.Common
{
    public enum Position { Default, Top, Bottom, Left, Right }
    public enum HeaderElements { Default, Text, Icon, TextAndIcon }
}

namespace Com.Devexpress.Navigation.Tabcontrol
{
    public interface ITabControlAdapter
    {
        int ItemsCount { get; }
        bool IsFragmentAdapter { get; set; }
        Java.Lang.Object FragmentManager { get; set; }
        void AddItemsSetChangedListener(ITabControlAdapterItemsChangedListener listener);
        void ClearItemsSetChangedListener();
        Java.Lang.Object GetFragment(int index);
        HeaderItemModel GetHeaderView(ViewGroup container, int index);
        IList<HeaderItemModel> GetHeaderViews(ViewGroup container);
        View GetView(ViewGroup container, int index);
    }

    public interface ITabControlAdapterItemsChangedListener
    {
        void OnAddItem(int index);
        void OnClearItems();
        void OnContentChanged(int index);
        void OnContentTemplateChanged();
        void OnHeaderContentChanged(int index);
        void OnHeaderTemplateChanged();
        void OnRemoveItem(int index);
        void OnSetItem(int index);
    }

    public class TabControlHeaderSettings : Java.Lang.Object
    {
        public TabSize ItemHeaderHeight { get; set; }
        public TabSize ItemHeaderWidth { get; set; }
        public HeaderElements ItemHeaderVisibleElements { get; set; }
        public Position ItemHeaderIconPosition { get; set; }
    }

    public class TabControlAppearance : Java.Lang.Object
    {
        public float HeaderPanelShadowHeight { get; set; }
        public int HeaderPanelShadowColorStart { get; set; }
        public int HeaderPanelShadowRadius { get; set; }
        public bool HeaderPanelShadowVisibility { get; set; }
        public int HeaderIndicatorColor { get; set; }
        public float HeaderIndicatorHeight { get; set; }
        public bool HeaderIndicatorVisibility { get; set; }
        public float HeaderPanelItemSpacing { get; set; }
        public float HeaderPanelIndent { get; set; }
        public int HeaderPanelBackgroundColor { get; set; }
        public HeaderItemAppearance HeaderItemAppearance { get; } = new HeaderItemAppearance();
    }
}

namespace Com.Devexpress.Navigation.Tabs.Models
{
    public class Padding : Java.Lang.Object
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public class TabSize : Java.Lang.Object
    {
        public TabSize(float value, float minValue, float maxValue, bool isStar, bool isAuto) { Value = value; MinValue = minValue; MaxValue = maxValue; IsStar = isStar; IsAuto = isAuto; }
        public float Value { get; }
        public float MinValue { get; }
        public float MaxValue { get; }
        public bool IsStar { get; }
        public bool IsAuto { get; }
    }

    public class CancelEventArgs : Java.Lang.Object
    {
        public bool Cancel { get; set; }
    }

    /// <summary>A header's own look; a reset value (0, null, -1) leaves it to the tab control's appearance.</summary>
    public class HeaderItemAppearance : Java.Lang.Object
    {
        public int ItemHeaderColor { get; set; }
        public int IconColor { get; set; }
        public int SelectedItemHeaderColor { get; set; }
        public int SelectedIconColor { get; set; }
        public int SelectedItemHeaderBackgroundColor { get; set; }
        public Typeface ItemHeaderFont { get; set; }
        public float ItemHeaderFontSize { get; set; } = -1;
        public Padding ItemHeaderPadding { get; set; }
        public float ItemHeaderIconSpacing { get; set; } = -1;
        public void ResetItemHeaderColor() => ItemHeaderColor = 0;
        public void ResetIconColor() => IconColor = 0;
        public void ResetSelectedItemHeaderColor() => SelectedItemHeaderColor = 0;
        public void ResetSelectedIconColor() => SelectedIconColor = 0;
        public void ResetSelectedItemHeaderBackgroundColor() => SelectedItemHeaderBackgroundColor = 0;
        public void ResetItemHeaderFont() => ItemHeaderFont = null;
        public void ResetItemHeaderFontSize() => ItemHeaderFontSize = -1;
        public void ResetItemHeaderIconSpacing() => ItemHeaderIconSpacing = -1;
    }

    public class HeaderItemModel : Java.Lang.Object
    {
        public HeaderItemModel(string text, Drawable icon) { Text = text; Icon = icon; }
        public string Text { get; set; }
        public Drawable Icon { get; set; }
        public View View { get; set; }
        public HeaderElements HeaderVisibleElements { get; set; }
        public Position HeaderIconPosition { get; set; }
        public HeaderItemAppearance HeaderItemAppearance { get; } = new HeaderItemAppearance();
        public TabSize HeaderHeight { get; private set; }
        public TabSize HeaderWidth { get; private set; }
        public void SetHeaderHeight(TabSize size) => HeaderHeight = size;
        public void SetHeaderWidth(TabSize size) => HeaderWidth = size;
    }
}

namespace Com.Devexpress.Navigation.Navigationdrawer
{
    public enum Transition { SlideOnTop, Push, Reveal, Split }

    /// <summary>What the drawer shows, handed out by its adapter (001's DrawerDataProvider): the main content and the drawer's content, header and footer.</summary>
    public interface IDrawerViewAdapter
    {
        View GetContent(ViewGroup container);
        View GetDrawerContent(ViewGroup container);
        View GetDrawerHeaderContent(ViewGroup container);
        View GetDrawerFooterContent(ViewGroup container);
    }
}
