// Stand-in for DevExpress.XamarinForms.Navigation (DevExpress's tab control, tab page and drawer): plain lists of tabs with
// a selected index and the settings their Android renderers (part 001) read; drawn by nothing but those renderers.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Navigation
{
    /// <summary>
    /// Models tab controls and a drawer. TabView and TabPage keep their tabs in an ElementList
    /// together with a selected index. Selection turns that index into the tab, or into the tab's
    /// BindingContext when ItemsSource is set. It finds an index by scanning with Equals, and gives
    /// null or -1 when an index is out of range or an item is not found. A tab's Actual header
    /// sizes fall back to its parent tab control's ItemHeader values while its own value is unset
    /// (a default length or NaN), and RaiseItemHeaderTapped lets a handler cancel a tap through
    /// Cancel.
    /// </summary>
    public enum Position { Default, Top, Bottom, Left, Right }
    public enum HeaderElements { Default, Text, Icon, TextAndIcon }
    public enum ItemHeaderPlacement { Auto, Start, Center, End }
    public enum ContentAlignment { Start, Center, End, Fill }
    public enum DrawerBehavior { SlideOnTop, Push, Reveal, SplitButton }

    /// <summary>A tab or drawer size: a value, star or auto; the default one means "not set".</summary>
    public struct TabItemLength
    {
        readonly bool _set;
        public TabItemLength(double value, GridUnitType type = GridUnitType.Absolute) { Value = value; IsStar = type == GridUnitType.Star; IsAuto = type == GridUnitType.Auto; _set = true; }
        public double Value { get; }
        public bool IsStar { get; }
        public bool IsAuto { get; }
        public bool IsDefault => !_set;
    }

    /// <summary>The header panel's size: a value, or auto (the default).</summary>
    public struct TabHeaderLength
    {
        readonly bool _set;
        public TabHeaderLength(double value) { Value = value; _set = true; }
        public double Value { get; }
        public bool IsAuto => !_set;
    }

    public class ItemHeaderTappedEventArgs : EventArgs
    {
        public ItemHeaderTappedEventArgs(int index) { Index = index; }
        public int Index { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>A tab: its content and header settings; unset values (Default colour, NaN, -1) are left to the tab control.</summary>
    public abstract class TabItem : Element
    {
        VisualElement _content; View _headerContent; string _headerText; ImageSource _headerIcon;
        HeaderElements _visible; Position _iconPosition; double _iconSpacing = double.NaN; Thickness _padding = new Thickness(double.NaN);
        TabItemLength _height, _width; double _minHeight = double.NaN, _maxHeight = double.NaN, _minWidth = double.NaN, _maxWidth = double.NaN;
        Color _textColor, _iconColor, _selTextColor, _selIconColor, _selBackground;
        FontAttributes _fontAttributes; string _fontFamily; double _fontSize = -1;

        public VisualElement Content { get => _content; set { if (_content != null) _content.Parent = null; _content = value; if (value != null) value.Parent = this; OnPropertyChanged(); } }
        public View HeaderContent { get => _headerContent; set => Change(ref _headerContent, value); }
        public string HeaderText { get => _headerText; set => Change(ref _headerText, value); }
        public ImageSource HeaderIcon { get => _headerIcon; set => Change(ref _headerIcon, value); }
        public HeaderElements HeaderVisibleElements { get => _visible; set => Change(ref _visible, value); }
        public Position HeaderIconPosition { get => _iconPosition; set => Change(ref _iconPosition, value); }
        public double HeaderIconSpacing { get => _iconSpacing; set => Change(ref _iconSpacing, value); }
        public Thickness HeaderPadding { get => _padding; set => Change(ref _padding, value); }
        public TabItemLength HeaderHeight { get => _height; set => Change(ref _height, value); }
        public TabItemLength HeaderWidth { get => _width; set => Change(ref _width, value); }
        public double HeaderMinHeight { get => _minHeight; set => Change(ref _minHeight, value); }
        public double HeaderMaxHeight { get => _maxHeight; set => Change(ref _maxHeight, value); }
        public double HeaderMinWidth { get => _minWidth; set => Change(ref _minWidth, value); }
        public double HeaderMaxWidth { get => _maxWidth; set => Change(ref _maxWidth, value); }
        public Color HeaderTextColor { get => _textColor; set => Change(ref _textColor, value); }
        public Color HeaderIconColor { get => _iconColor; set => Change(ref _iconColor, value); }
        public Color SelectedHeaderTextColor { get => _selTextColor; set => Change(ref _selTextColor, value); }
        public Color SelectedHeaderIconColor { get => _selIconColor; set => Change(ref _selIconColor, value); }
        public Color SelectedHeaderBackgroundColor { get => _selBackground; set => Change(ref _selBackground, value); }
        public FontAttributes HeaderFontAttributes { get => _fontAttributes; set => Change(ref _fontAttributes, value); }
        public string HeaderFontFamily { get => _fontFamily; set => Change(ref _fontFamily, value); }
        public double HeaderFontSize { get => _fontSize; set => Change(ref _fontSize, value); }

        // What is in effect: the tab's own size, else its tab control's item header size.
        ITabControl Owner => Parent as ITabControl;
        public TabItemLength ActualHeaderHeight => HeaderHeight.IsDefault && Owner != null ? Owner.ItemHeaderHeight : HeaderHeight;
        public TabItemLength ActualHeaderWidth => HeaderWidth.IsDefault && Owner != null ? Owner.ItemHeaderWidth : HeaderWidth;
        public double ActualHeaderMinHeight => double.IsNaN(HeaderMinHeight) && Owner != null ? Owner.ItemHeaderMinHeight : HeaderMinHeight;
        public double ActualHeaderMaxHeight => double.IsNaN(HeaderMaxHeight) && Owner != null ? Owner.ItemHeaderMaxHeight : HeaderMaxHeight;
        public double ActualHeaderMinWidth => double.IsNaN(HeaderMinWidth) && Owner != null ? Owner.ItemHeaderMinWidth : HeaderMinWidth;
        public double ActualHeaderMaxWidth => double.IsNaN(HeaderMaxWidth) && Owner != null ? Owner.ItemHeaderMaxWidth : HeaderMaxWidth;

        public string GetHeaderText() => HeaderText;
        public ImageSource GetHeaderIcon() => HeaderIcon;
        public override IEnumerable<Element> LogicalChildren => One(Content);

        /// <summary>The tab's property that follows a tab control's item header property (ItemHeaderHeight: ActualHeaderHeight).</summary>
        public static string GetItemParentPropertyName(string propertyName) =>
            propertyName.StartsWith("ItemHeader") ? "ActualHeader" + propertyName.Substring("ItemHeader".Length) : null;
        public void RaisePropertyChanged(string propertyName) => OnPropertyChanged(propertyName);
    }

    [ContentProperty("Content")]
    public class TabViewItem : TabItem
    {
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(TabViewItem));
        public static readonly BindableProperty HeaderIconProperty = BindableProperty.Create(nameof(HeaderIcon), typeof(ImageSource), typeof(TabViewItem));
    }

    [ContentProperty("Items")]
    public class TabView : View, ITabControl
    {
        readonly ElementList<TabViewItem> _items;
        int _selected;
        public TabView() { _items = new ElementList<TabViewItem>(this); }

        public IList<TabViewItem> Items => _items;
        public override IEnumerable<Element> LogicalChildren => _items;
        public event EventHandler SelectedItemIndexChanged;
        public event EventHandler<ItemHeaderTappedEventArgs> ItemHeaderTapped;

        /// <summary>The shown tab; changing it changes SelectedItem too and raises SelectedItemIndexChanged.</summary>
        public int SelectedItemIndex
        {
            get => _selected;
            set { if (Change(ref _selected, value)) { OnPropertyChanged(nameof(SelectedItem)); SelectedItemIndexChanged?.Invoke(this, EventArgs.Empty); } }
        }
        public object SelectedItem { get => Selection.ItemAt(this, _selected); set => SelectedItemIndex = Selection.IndexOf(this, value); }
        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }
        public string ItemHeaderTextDataMember { get => Get<string>(); set => Set(value); }
        public string ItemHeaderIconDataMember { get => Get<string>(); set => Set(value); }

        public TabItemLength ItemHeaderHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double ItemHeaderMinHeight { get => Get(double.NaN); set => Set(value); }
        public double ItemHeaderMaxHeight { get => Get(double.NaN); set => Set(value); }
        public TabItemLength ItemHeaderWidth { get => Get<TabItemLength>(); set => Set(value); }
        public double ItemHeaderMinWidth { get => Get(double.NaN); set => Set(value); }
        public double ItemHeaderMaxWidth { get => Get(double.NaN); set => Set(value); }
        public TabHeaderLength HeaderPanelHeight { get => Get<TabHeaderLength>(); set => Set(value); }
        public double HeaderPanelMinHeight { get => Get<double>(); set => Set(value); }
        public double HeaderPanelMaxHeight { get => Get<double>(); set => Set(value); }
        public TabHeaderLength HeaderPanelWidth { get => Get<TabHeaderLength>(); set => Set(value); }
        public double HeaderPanelMinWidth { get => Get<double>(); set => Set(value); }
        public double HeaderPanelMaxWidth { get => Get<double>(); set => Set(value); }
        public double HeaderPanelShadowHeight { get => Get<double>(); set => Set(value); }
        public Color HeaderPanelShadowColor { get => Get<Color>(); set => Set(value); }
        public double HeaderPanelShadowRadius { get => Get<double>(); set => Set(value); }
        public bool IsHeaderPanelShadowVisible { get => Get<bool>(); set => Set(value); }
        public Color SelectedItemHeaderIconColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemHeaderTextColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemHeaderBackgroundColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemIndicatorColor { get => Get<Color>(); set => Set(value); }
        public double SelectedItemIndicatorHeight { get => Get<double>(); set => Set(value); }
        public bool IsSelectedItemIndicatorVisible { get => Get(true); set => Set(value); }
        public HeaderElements ItemHeaderVisibleElements { get => Get<HeaderElements>(); set => Set(value); }
        public Position ItemHeaderIconPosition { get => Get<Position>(); set => Set(value); }
        public ItemHeaderPlacement ItemHeaderPlacementOnSelection { get => Get<ItemHeaderPlacement>(); set => Set(value); }
        public Color ItemHeaderTextColor { get => Get<Color>(); set => Set(value); }
        public Color ItemHeaderIconColor { get => Get<Color>(); set => Set(value); }
        public FontAttributes ItemHeaderFontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public string ItemHeaderFontFamily { get => Get<string>(); set => Set(value); }
        public double ItemHeaderFontSize { get => Get(double.NaN); set => Set(value); }
        public Thickness ItemHeaderPadding { get => Get<Thickness>(); set => Set(value); }
        public double ItemHeaderIconSpacing { get => Get<double>(); set => Set(value); }
        public Position HeaderPanelPosition { get => Get<Position>(); set => Set(value); }
        public ContentAlignment HeaderPanelContentAlignment { get => Get<ContentAlignment>(); set => Set(value); }
        public double HeaderPanelItemSpacing { get => Get<double>(); set => Set(value); }
        public double HeaderPanelIndent { get => Get<double>(); set => Set(value); }
        public Color HeaderPanelBackgroundColor { get => Get<Color>(); set => Set(value); }
        public bool ScrollAnimationEnabled { get => Get(true); set => Set(value); }
        public bool SwipeEnabled { get => Get(true); set => Set(value); }
        public ITabControl ActualStyle => this;

        public int ItemsCount => _items.Count;
        public TabItem GetTab(int index) => _items[index];
        public int GetIndex(TabItem item) => _items.IndexOf(item as TabViewItem);

        /// <summary>Raises ItemHeaderTapped; true when a handler cancelled the tap.</summary>
        public bool RaiseItemHeaderTapped(int index)
        {
            var e = new ItemHeaderTappedEventArgs(index);
            ItemHeaderTapped?.Invoke(this, e);
            return e.Cancel;
        }
    }

    public class TabPageItem : TabItem { }

    /// <summary>A page of tabs whose contents are pages.</summary>
    [ContentProperty("Items")]
    public class TabPage : Page, ITabControl
    {
        readonly ElementList<TabPageItem> _items;
        int _selected;
        public TabPage() { _items = new ElementList<TabPageItem>(this); }

        public IList<TabPageItem> Items => _items;
        public override IEnumerable<Element> LogicalChildren => _items;
        public event EventHandler<ItemHeaderTappedEventArgs> ItemHeaderTapped;
        public int SelectedItemIndex { get => _selected; set { if (Change(ref _selected, value)) OnPropertyChanged(nameof(SelectedItem)); } }
        public object SelectedItem { get => Selection.ItemAt(this, _selected); set => SelectedItemIndex = Selection.IndexOf(this, value); }
        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }

        public TabItemLength ItemHeaderHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double ItemHeaderMinHeight { get => Get(double.NaN); set => Set(value); }
        public double ItemHeaderMaxHeight { get => Get(double.NaN); set => Set(value); }
        public TabItemLength ItemHeaderWidth { get => Get<TabItemLength>(); set => Set(value); }
        public double ItemHeaderMinWidth { get => Get(double.NaN); set => Set(value); }
        public double ItemHeaderMaxWidth { get => Get(double.NaN); set => Set(value); }
        public TabHeaderLength HeaderPanelHeight { get => Get<TabHeaderLength>(); set => Set(value); }
        public double HeaderPanelMinHeight { get => Get<double>(); set => Set(value); }
        public double HeaderPanelMaxHeight { get => Get<double>(); set => Set(value); }
        public TabHeaderLength HeaderPanelWidth { get => Get<TabHeaderLength>(); set => Set(value); }
        public double HeaderPanelMinWidth { get => Get<double>(); set => Set(value); }
        public double HeaderPanelMaxWidth { get => Get<double>(); set => Set(value); }
        public double HeaderPanelShadowHeight { get => Get<double>(); set => Set(value); }
        public Color HeaderPanelShadowColor { get => Get<Color>(); set => Set(value); }
        public double HeaderPanelShadowRadius { get => Get<double>(); set => Set(value); }
        public bool IsHeaderPanelShadowVisible { get => Get<bool>(); set => Set(value); }
        public Color SelectedItemHeaderIconColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemHeaderTextColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemHeaderBackgroundColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedItemIndicatorColor { get => Get<Color>(); set => Set(value); }
        public double SelectedItemIndicatorHeight { get => Get<double>(); set => Set(value); }
        public bool IsSelectedItemIndicatorVisible { get => Get(true); set => Set(value); }
        public HeaderElements ItemHeaderVisibleElements { get => Get<HeaderElements>(); set => Set(value); }
        public Position ItemHeaderIconPosition { get => Get<Position>(); set => Set(value); }
        public ItemHeaderPlacement ItemHeaderPlacementOnSelection { get => Get<ItemHeaderPlacement>(); set => Set(value); }
        public Color ItemHeaderTextColor { get => Get<Color>(); set => Set(value); }
        public Color ItemHeaderIconColor { get => Get<Color>(); set => Set(value); }
        public FontAttributes ItemHeaderFontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public string ItemHeaderFontFamily { get => Get<string>(); set => Set(value); }
        public double ItemHeaderFontSize { get => Get(double.NaN); set => Set(value); }
        public Thickness ItemHeaderPadding { get => Get<Thickness>(); set => Set(value); }
        public double ItemHeaderIconSpacing { get => Get<double>(); set => Set(value); }
        public Position HeaderPanelPosition { get => Get<Position>(); set => Set(value); }
        public ContentAlignment HeaderPanelContentAlignment { get => Get<ContentAlignment>(); set => Set(value); }
        public double HeaderPanelItemSpacing { get => Get<double>(); set => Set(value); }
        public double HeaderPanelIndent { get => Get<double>(); set => Set(value); }
        public Color HeaderPanelBackgroundColor { get => Get<Color>(); set => Set(value); }
        public bool ScrollAnimationEnabled { get => Get(true); set => Set(value); }
        public bool SwipeEnabled { get => Get(true); set => Set(value); }
        public ITabControl ActualStyle => this;

        public int ItemsCount => _items.Count;
        public TabItem GetTab(int index) => _items[index];
        public int GetIndex(TabItem item) => _items.IndexOf(item as TabPageItem);

        public bool RaiseItemHeaderTapped(int index)
        {
            var e = new ItemHeaderTappedEventArgs(index);
            ItemHeaderTapped?.Invoke(this, e);
            return e.Cancel;
        }
    }

    /// <summary>A tab control's selected item: the tab at the selected index, or its data item when the control has an ItemsSource.</summary>
    static class Selection
    {
        internal static object ItemAt(ITabControl c, int index) => index < 0 || index >= c.ItemsCount ? null : c.ItemsSource != null ? c.GetTab(index).BindingContext : c.GetTab(index);
        internal static int IndexOf(ITabControl c, object item)
        {
            for (int i = 0; i < c.ItemsCount; i++) if (Equals(ItemAt(c, i), item)) return i;
            return -1;
        }
    }

    /// <summary>What a drawer (DrawerView) gives its Android renderer; the renderer reads these properties by name.</summary>
    public interface IDrawerControl
    {
        View MainContent { get; }
        View DrawerContent { get; }
        View DrawerHeaderContent { get; }
        View DrawerFooterContent { get; }
        bool IsDrawerOpened { get; set; }
        DrawerBehavior DrawerBehavior { get; }
        Position DrawerPosition { get; }
        bool IsScrimEnabled { get; }
        bool AreGesturesEnabled { get; }
        bool IsDrawerShadowVisible { get; }
        TabItemLength DrawerHeight { get; }
        double DrawerMinHeight { get; }
        double DrawerMaxHeight { get; }
        TabItemLength DrawerWidth { get; }
        double DrawerMinWidth { get; }
        double DrawerMaxWidth { get; }
        TabItemLength DrawerHeaderHeight { get; }
        double DrawerHeaderMinHeight { get; }
        double DrawerHeaderMaxHeight { get; }
        TabItemLength DrawerContentHeight { get; }
        double DrawerContentMinHeight { get; }
        double DrawerContentMaxHeight { get; }
        TabItemLength DrawerFooterHeight { get; }
        double DrawerFooterMinHeight { get; }
        double DrawerFooterMaxHeight { get; }
        Color DrawerBackgroundColor { get; }
        Color ScrimColor { get; }
        Color BackgroundColor { get; }
        Color DrawerShadowColor { get; }
        double DrawerShadowRadius { get; }
        double DrawerShadowHeight { get; }
        DrawerView ActualStyle { get; }
    }

    /// <summary>A main content with a drawer (content, header, footer) that opens over it.</summary>
    [ContentProperty("MainContent")]
    public class DrawerView : View, IDrawerControl
    {
        View _main, _drawer, _header, _footer;
        bool _opened;
        View Own(ref View field, View value, string name) { field = value; if (value != null) value.Parent = this; OnPropertyChanged(name); return value; }

        public View MainContent { get => _main; set => Own(ref _main, value, nameof(MainContent)); }
        public View DrawerContent { get => _drawer; set => Own(ref _drawer, value, nameof(DrawerContent)); }
        public View DrawerHeaderContent { get => _header; set => Own(ref _header, value, nameof(DrawerHeaderContent)); }
        public View DrawerFooterContent { get => _footer; set => Own(ref _footer, value, nameof(DrawerFooterContent)); }
        public bool IsDrawerOpened { get => _opened; set => Change(ref _opened, value); }
        public DrawerBehavior DrawerBehavior { get => Get<DrawerBehavior>(); set => Set(value); }
        public Position DrawerPosition { get => Get<Position>(); set => Set(value); }
        public bool IsScrimEnabled { get => Get(true); set => Set(value); }
        public bool AreGesturesEnabled { get => Get(true); set => Set(value); }
        public bool IsDrawerShadowVisible { get => Get<bool>(); set => Set(value); }
        public TabItemLength DrawerHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double DrawerMinHeight { get => Get(double.NaN); set => Set(value); }
        public double DrawerMaxHeight { get => Get(double.NaN); set => Set(value); }
        public TabItemLength DrawerWidth { get => Get<TabItemLength>(); set => Set(value); }
        public double DrawerMinWidth { get => Get(double.NaN); set => Set(value); }
        public double DrawerMaxWidth { get => Get(double.NaN); set => Set(value); }
        public TabItemLength DrawerHeaderHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double DrawerHeaderMinHeight { get => Get(double.NaN); set => Set(value); }
        public double DrawerHeaderMaxHeight { get => Get(double.NaN); set => Set(value); }
        public TabItemLength DrawerContentHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double DrawerContentMinHeight { get => Get(double.NaN); set => Set(value); }
        public double DrawerContentMaxHeight { get => Get(double.NaN); set => Set(value); }
        public TabItemLength DrawerFooterHeight { get => Get<TabItemLength>(); set => Set(value); }
        public double DrawerFooterMinHeight { get => Get(double.NaN); set => Set(value); }
        public double DrawerFooterMaxHeight { get => Get(double.NaN); set => Set(value); }
        public Color DrawerBackgroundColor { get => Get<Color>(); set => Set(value); }
        public Color ScrimColor { get => Get<Color>(); set => Set(value); }
        public Color DrawerShadowColor { get => Get<Color>(); set => Set(value); }
        public double DrawerShadowRadius { get => Get<double>(); set => Set(value); }
        public double DrawerShadowHeight { get => Get<double>(); set => Set(value); }
        public DrawerView ActualStyle => this;
        public override IEnumerable<Element> LogicalChildren { get { foreach (var v in new[] { _main, _drawer, _header, _footer }) if (v != null) yield return v; } }
    }
}

namespace DevExpress.XamarinForms.Navigation.Internal
{
    /// <summary>What a tab control (TabView, TabPage) gives its Android renderer; the renderer reads these properties by name.</summary>
    public interface ITabControl
    {
        object SelectedItem { get; set; }
        int SelectedItemIndex { get; set; }
        IEnumerable ItemsSource { get; }
        int ItemsCount { get; }
        TabItemLength ItemHeaderHeight { get; }
        double ItemHeaderMinHeight { get; }
        double ItemHeaderMaxHeight { get; }
        TabItemLength ItemHeaderWidth { get; }
        double ItemHeaderMinWidth { get; }
        double ItemHeaderMaxWidth { get; }
        TabHeaderLength HeaderPanelHeight { get; }
        double HeaderPanelMinHeight { get; }
        double HeaderPanelMaxHeight { get; }
        TabHeaderLength HeaderPanelWidth { get; }
        double HeaderPanelMinWidth { get; }
        double HeaderPanelMaxWidth { get; }
        double HeaderPanelShadowHeight { get; }
        Color HeaderPanelShadowColor { get; }
        double HeaderPanelShadowRadius { get; }
        bool IsHeaderPanelShadowVisible { get; }
        Color SelectedItemHeaderIconColor { get; }
        Color SelectedItemHeaderTextColor { get; }
        Color SelectedItemHeaderBackgroundColor { get; }
        Color SelectedItemIndicatorColor { get; }
        double SelectedItemIndicatorHeight { get; }
        bool IsSelectedItemIndicatorVisible { get; }
        HeaderElements ItemHeaderVisibleElements { get; }
        Position ItemHeaderIconPosition { get; }
        ItemHeaderPlacement ItemHeaderPlacementOnSelection { get; }
        Color ItemHeaderTextColor { get; }
        Color ItemHeaderIconColor { get; }
        FontAttributes ItemHeaderFontAttributes { get; }
        string ItemHeaderFontFamily { get; }
        double ItemHeaderFontSize { get; }
        Thickness ItemHeaderPadding { get; }
        double ItemHeaderIconSpacing { get; }
        Position HeaderPanelPosition { get; }
        ContentAlignment HeaderPanelContentAlignment { get; }
        double HeaderPanelItemSpacing { get; }
        double HeaderPanelIndent { get; }
        Color HeaderPanelBackgroundColor { get; }
        bool ScrollAnimationEnabled { get; }
        bool SwipeEnabled { get; }
        Color BackgroundColor { get; }
        /// <summary>The settings in effect (here the control's own).</summary>
        ITabControl ActualStyle { get; }
        TabItem GetTab(int index);
        int GetIndex(TabItem item);
        /// <summary>A header was tapped; true cancels the tap.</summary>
        bool RaiseItemHeaderTapped(int index);
    }
}
