// Stand-in for DevExpress.XamarinForms.Navigation (DevExpress's tab control, tab page and drawer): plain lists of tabs with
// a selected index and the settings their Android renderers (part 001) read; drawn by nothing but those renderers.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Navigation
{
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
        object _selectedItem;
        public TabView() { _items = new ElementList<TabViewItem>(this); }

        public IList<TabViewItem> Items => _items;
        public override IEnumerable<Element> LogicalChildren => _items;
        public event EventHandler SelectedItemIndexChanged;
        public event EventHandler<ItemHeaderTappedEventArgs> ItemHeaderTapped;

        /// <summary>The shown tab; changing it raises SelectedItemIndexChanged.</summary>
        public int SelectedItemIndex
        {
            get => _selected;
            set { if (Change(ref _selected, value)) SelectedItemIndexChanged?.Invoke(this, EventArgs.Empty); }
        }
        public object SelectedItem { get => _selectedItem; set => Change(ref _selectedItem, value); }
        public IEnumerable ItemsSource { get; set; }
        public string ItemHeaderTextDataMember { get; set; }
        public string ItemHeaderIconDataMember { get; set; }

        public TabItemLength ItemHeaderHeight { get; set; }
        public double ItemHeaderMinHeight { get; set; } = double.NaN;
        public double ItemHeaderMaxHeight { get; set; } = double.NaN;
        public TabItemLength ItemHeaderWidth { get; set; }
        public double ItemHeaderMinWidth { get; set; } = double.NaN;
        public double ItemHeaderMaxWidth { get; set; } = double.NaN;
        public TabHeaderLength HeaderPanelHeight { get; set; }
        public double HeaderPanelMinHeight { get; set; }
        public double HeaderPanelMaxHeight { get; set; }
        public TabHeaderLength HeaderPanelWidth { get; set; }
        public double HeaderPanelMinWidth { get; set; }
        public double HeaderPanelMaxWidth { get; set; }
        public double HeaderPanelShadowHeight { get; set; }
        public Color HeaderPanelShadowColor { get; set; }
        public double HeaderPanelShadowRadius { get; set; }
        public bool IsHeaderPanelShadowVisible { get; set; }
        public Color SelectedItemHeaderIconColor { get; set; }
        public Color SelectedItemHeaderTextColor { get; set; }
        public Color SelectedItemHeaderBackgroundColor { get; set; }
        public Color SelectedItemIndicatorColor { get; set; }
        public double SelectedItemIndicatorHeight { get; set; }
        public bool IsSelectedItemIndicatorVisible { get; set; } = true;
        public HeaderElements ItemHeaderVisibleElements { get; set; }
        public Position ItemHeaderIconPosition { get; set; }
        public ItemHeaderPlacement ItemHeaderPlacementOnSelection { get; set; }
        public Color ItemHeaderTextColor { get; set; }
        public Color ItemHeaderIconColor { get; set; }
        public FontAttributes ItemHeaderFontAttributes { get; set; }
        public string ItemHeaderFontFamily { get; set; }
        public double ItemHeaderFontSize { get; set; } = double.NaN;
        public Thickness ItemHeaderPadding { get; set; }
        public double ItemHeaderIconSpacing { get; set; }
        public Position HeaderPanelPosition { get; set; }
        public ContentAlignment HeaderPanelContentAlignment { get; set; }
        public double HeaderPanelItemSpacing { get; set; }
        public double HeaderPanelIndent { get; set; }
        public Color HeaderPanelBackgroundColor { get; set; }
        public bool ScrollAnimationEnabled { get; set; } = true;
        public bool SwipeEnabled { get; set; } = true;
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
        object _selectedItem;
        public TabPage() { _items = new ElementList<TabPageItem>(this); }

        public IList<TabPageItem> Items => _items;
        public override IEnumerable<Element> LogicalChildren => _items;
        public int SelectedItemIndex { get => _selected; set => Change(ref _selected, value); }
        public object SelectedItem { get => _selectedItem; set => Change(ref _selectedItem, value); }
        public IEnumerable ItemsSource { get; set; }

        public TabItemLength ItemHeaderHeight { get; set; }
        public double ItemHeaderMinHeight { get; set; } = double.NaN;
        public double ItemHeaderMaxHeight { get; set; } = double.NaN;
        public TabItemLength ItemHeaderWidth { get; set; }
        public double ItemHeaderMinWidth { get; set; } = double.NaN;
        public double ItemHeaderMaxWidth { get; set; } = double.NaN;
        public TabHeaderLength HeaderPanelHeight { get; set; }
        public double HeaderPanelMinHeight { get; set; }
        public double HeaderPanelMaxHeight { get; set; }
        public TabHeaderLength HeaderPanelWidth { get; set; }
        public double HeaderPanelMinWidth { get; set; }
        public double HeaderPanelMaxWidth { get; set; }
        public double HeaderPanelShadowHeight { get; set; }
        public Color HeaderPanelShadowColor { get; set; }
        public double HeaderPanelShadowRadius { get; set; }
        public bool IsHeaderPanelShadowVisible { get; set; }
        public Color SelectedItemHeaderIconColor { get; set; }
        public Color SelectedItemHeaderTextColor { get; set; }
        public Color SelectedItemHeaderBackgroundColor { get; set; }
        public Color SelectedItemIndicatorColor { get; set; }
        public double SelectedItemIndicatorHeight { get; set; }
        public bool IsSelectedItemIndicatorVisible { get; set; } = true;
        public HeaderElements ItemHeaderVisibleElements { get; set; }
        public Position ItemHeaderIconPosition { get; set; }
        public ItemHeaderPlacement ItemHeaderPlacementOnSelection { get; set; }
        public Color ItemHeaderTextColor { get; set; }
        public Color ItemHeaderIconColor { get; set; }
        public FontAttributes ItemHeaderFontAttributes { get; set; }
        public string ItemHeaderFontFamily { get; set; }
        public double ItemHeaderFontSize { get; set; } = double.NaN;
        public Thickness ItemHeaderPadding { get; set; }
        public double ItemHeaderIconSpacing { get; set; }
        public Position HeaderPanelPosition { get; set; }
        public ContentAlignment HeaderPanelContentAlignment { get; set; }
        public double HeaderPanelItemSpacing { get; set; }
        public double HeaderPanelIndent { get; set; }
        public Color HeaderPanelBackgroundColor { get; set; }
        public bool ScrollAnimationEnabled { get; set; } = true;
        public bool SwipeEnabled { get; set; } = true;
        public ITabControl ActualStyle => this;

        public int ItemsCount => _items.Count;
        public TabItem GetTab(int index) => _items[index];
        public int GetIndex(TabItem item) => _items.IndexOf(item as TabPageItem);
        public bool RaiseItemHeaderTapped(int index) => false;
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
        public DrawerBehavior DrawerBehavior { get; set; }
        public Position DrawerPosition { get; set; }
        public bool IsScrimEnabled { get; set; } = true;
        public bool AreGesturesEnabled { get; set; } = true;
        public bool IsDrawerShadowVisible { get; set; }
        public TabItemLength DrawerHeight { get; set; }
        public double DrawerMinHeight { get; set; } = double.NaN;
        public double DrawerMaxHeight { get; set; } = double.NaN;
        public TabItemLength DrawerWidth { get; set; }
        public double DrawerMinWidth { get; set; } = double.NaN;
        public double DrawerMaxWidth { get; set; } = double.NaN;
        public TabItemLength DrawerHeaderHeight { get; set; }
        public double DrawerHeaderMinHeight { get; set; } = double.NaN;
        public double DrawerHeaderMaxHeight { get; set; } = double.NaN;
        public TabItemLength DrawerContentHeight { get; set; }
        public double DrawerContentMinHeight { get; set; } = double.NaN;
        public double DrawerContentMaxHeight { get; set; } = double.NaN;
        public TabItemLength DrawerFooterHeight { get; set; }
        public double DrawerFooterMinHeight { get; set; } = double.NaN;
        public double DrawerFooterMaxHeight { get; set; } = double.NaN;
        public Color DrawerBackgroundColor { get; set; }
        public Color ScrimColor { get; set; }
        public Color DrawerShadowColor { get; set; }
        public double DrawerShadowRadius { get; set; }
        public double DrawerShadowHeight { get; set; }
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
