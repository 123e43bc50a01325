// Stand-in for Xamarin.Forms (the app's UI toolkit): the controls and layouts, as a plain object model that raises the events a user's input would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        static VisualElement _focused;
        ResourceDictionary _resources;
        Style _style;
        bool _isVisible = true, _isEnabled = true;

        public VisualElement()
        {
            // The implicit style is looked up only once, at construction, and only in
            // Application.Current's resources under the type's full name. Xamarin.Forms also
            // searches the resources of the element and its parents, and applies the style again
            // when the element is added to a tree.
            if (Application.Current?.HasResources == true && Application.Current.Resources.TryGetValue(GetType().FullName, out var s) && s is Style st) st.Apply(this);
        }

        public bool IsVisible { get => _isVisible; set => Change(ref _isVisible, value); }
        public bool IsEnabled { get => _isEnabled; set => Change(ref _isEnabled, value); }
        public Color BackgroundColor { get => Get<Color>(); set => Set(value); }
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public bool IsFocused { get; private set; }
        public ResourceDictionary Resources { get => _resources ?? (_resources = new ResourceDictionary()); set => _resources = value; }
        internal bool HasResources => _resources != null;
        public Style Style { get => _style; set { _style = value; value?.Apply(this); } }

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>Focuses the element (the previously focused one loses focus first) and raises Focused.</summary>
        public bool Focus()
        {
            if (IsFocused) return true;
            if (_focused != null && _focused != this) _focused.Unfocus();
            _focused = this;
            IsFocused = true;
            OnPropertyChanged(nameof(IsFocused));
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        /// <summary>The size the element asks for: its WidthRequest/HeightRequest (0 when unset); nothing is measured here.</summary>
        public SizeRequest Measure(double widthConstraint, double heightConstraint, MeasureFlags flags = MeasureFlags.None)
            => new SizeRequest(new Size(Math.Max(0, WidthRequest), Math.Max(0, HeightRequest)));

        public void Unfocus()
        {
            if (!IsFocused) return;
            IsFocused = false;
            if (_focused == this) _focused = null;
            OnPropertyChanged(nameof(IsFocused));
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }
    }

    public class View : VisualElement
    {
        public Thickness Margin { get; set; }
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
    }

    public class Label : View
    {
        string _text;
        public string Text { get => _text; set => Change(ref _text, value); }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public FontAttributes FontAttributes { get; set; }
        public LineBreakMode LineBreakMode { get; set; } = LineBreakMode.WordWrap;
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public FontAttributes FontAttributes { get; set; }
        public int CornerRadius { get; set; } = -1;
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public event EventHandler Clicked;

        /// <summary>A tap: raises Clicked, then runs Command if it can execute.</summary>
        public void SendClicked()
        {
            // This runs even when IsEnabled is false, and it checks CanExecute at tap time.
            // Xamarin.Forms ignores taps on a disabled button and runs Command before raising
            // Clicked. There, CanExecute is used to set IsEnabled instead.
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public class InputView : View
    {
        string _text;
        public string Text
        {
            get => _text;
            set { var old = _text; if (Change(ref _text, value)) TextChanged?.Invoke(this, new TextChangedEventArgs(old, value)); }
        }
        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public string Placeholder { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        internal override bool TwoWayByDefault(string property) => property == "Text" || base.TwoWayByDefault(property);
    }

    public class Entry : InputView
    {
        public bool IsPassword { get; set; }
        public int CursorPosition { get; set; }
        public int SelectionLength { get; set; }
    }

    public class Editor : InputView { }

    public class Picker : View
    {
        sealed class ItemList : Collection<string>
        {
            readonly Picker _p;
            public ItemList(Picker p) { _p = p; }
            protected override void InsertItem(int i, string s) { base.InsertItem(i, s); _p.ItemsChanged(false); }
            protected override void SetItem(int i, string s) { base.SetItem(i, s); _p.ItemsChanged(false); }
            protected override void RemoveItem(int i) { base.RemoveItem(i); _p.ItemsChanged(false); }
            protected override void ClearItems() { base.ClearItems(); _p.ItemsChanged(true); }
        }

        readonly ItemList _items;
        IList _itemsSource;
        BindingBase _display;
        int _index = -1, _pending = -1;
        object _selected;
        bool _rebuilding;

        public Picker() { _items = new ItemList(this); }

        public string Title { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        /// <summary>The strings shown; built from ItemsSource (through ItemDisplayBinding) when that is set.</summary>
        public IList<string> Items => _items;
        public IList ItemsSource { get => _itemsSource; set { _itemsSource = value; Rebuild(); } }
        public BindingBase ItemDisplayBinding { get => _display; set { _display = value; Rebuild(); } }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => _index;
            set
            {
                if (value >= 0 && _items.Count == 0) { _pending = value; return; }
                value = Math.Max(-1, Math.Min(value, _items.Count - 1));
                _pending = -1;
                if (value == _index) { Pick(); return; }
                _index = value;
                Pick();
                OnPropertyChanged();
                OnPropertyChanged(nameof(SelectedItem));
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get => _selected;
            set => SelectedIndex = value == null ? -1 : _itemsSource != null ? _itemsSource.IndexOf(value) : _items.IndexOf(value as string);
        }

        void Pick() => _selected = _index < 0 ? null : _itemsSource != null ? (_index < _itemsSource.Count ? _itemsSource[_index] : null) : _items[_index];

        internal string Display(object item)
        {
            if (item != null && _display is Binding b && b.TryRead(item, out var v)) return v?.ToString();
            return item?.ToString();
        }

        void Rebuild()
        {
            _items.Clear();
            _rebuilding = true;
            if (_itemsSource != null) foreach (var o in _itemsSource) _items.Add(Display(o));
            _rebuilding = false;
            ItemsChanged(false);
        }

        void ItemsChanged(bool reset)
        {
            if (_rebuilding) return;
            if (reset && _items.Count == 0) _pending = -1;
            if (_pending >= 0 && _pending < _items.Count) SelectedIndex = _pending;
            else SelectedIndex = reset ? -1 : _index;   // cleared items: nothing selected, as XF
        }
    }

    public class DatePicker : View
    {
        DateTime _date = DateTime.Today;
        public DateTime Date
        {
            get => _date;
            // Only the time of day is dropped here; any date is accepted. Xamarin.Forms also
            // clamps Date between MinimumDate and MaximumDate.
            set { var old = _date; if (Change(ref _date, value.Date)) DateSelected?.Invoke(this, new DateChangedEventArgs(old, _date)); }
        }
        public string Format { get; set; } = "d";
        public Color TextColor { get; set; }
        public event EventHandler<DateChangedEventArgs> DateSelected;
    }

    public class TimePicker : View
    {
        TimeSpan _time;
        public TimeSpan Time { get => _time; set => Change(ref _time, value); }
        public string Format { get; set; } = "t";
        public Color TextColor { get; set; }
    }

    public class CheckBox : View
    {
        bool _checked;
        public bool IsChecked
        {
            get => _checked;
            set { if (Change(ref _checked, value)) CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(value)); }
        }
        public Color Color { get; set; }
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;
    }

    public class RadioButton : View
    {
        bool _checked;
        public object Content { get; set; }
        public object Value { get; set; }
        public string GroupName { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        /// <summary>Checking one first unchecks the others of its group (same GroupName, or same RadioButtonGroup container / parent), then raises CheckedChanged, as XF does.</summary>
        public bool IsChecked
        {
            get => _checked;
            set
            {
                if (!Change(ref _checked, value)) return;
                if (value) foreach (var other in Group()) other.IsChecked = false;
                CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(value));
            }
        }

        IEnumerable<RadioButton> Group()
        {
            Element scope = Parent;
            string group = GroupName;
            for (var e = Parent; e != null && group == null; e = e.Parent)
                if (e.GetAttached("RadioButtonGroup.GroupName", null) is string g) { group = g; scope = e; }
            if (GroupName != null) { scope = this; while (scope.Parent != null) scope = scope.Parent; }
            if (scope == null) return Enumerable.Empty<RadioButton>();
            return All(scope).OfType<RadioButton>().Where(r => r != this && r.IsChecked && r.EffectiveGroup() == group).ToList();
        }

        string EffectiveGroup()
        {
            if (GroupName != null) return GroupName;
            for (var e = Parent; e != null; e = e.Parent) if (e.GetAttached("RadioButtonGroup.GroupName", null) is string g) return g;
            return null;
        }

        static IEnumerable<Element> All(Element e) => new[] { e }.Concat(e.LogicalChildren.SelectMany(All));
    }

    public static class RadioButtonGroup
    {
        public static string GetGroupName(BindableObject b) => (string)b.GetAttached("RadioButtonGroup.GroupName", null);
        public static void SetGroupName(BindableObject b, string value) => b.SetAttached("RadioButtonGroup.GroupName", value);
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
    }

    public class BoxView : View
    {
        public Color Color { get; set; }
    }

    public abstract class Cell : Element { }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View _view;
        public View View { get => _view; set { if (_view != null) _view.Parent = null; _view = value; if (value != null) value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => One(View);
    }

    public class ListView : View
    {
        object _selected;
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public bool HasUnevenRows { get; set; }
        public bool IsPullToRefreshEnabled { get; set; }
        public bool IsRefreshing { get; set; }
        public ICommand RefreshCommand { get; set; }
        public ListViewCachingStrategy CachingStrategy { get; set; }
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        /// <summary>Setting it (a user's tap, or code) raises ItemSelected.</summary>
        public object SelectedItem
        {
            get => _selected;
            set
            {
                if (!Change(ref _selected, value)) return;
                var index = value == null || ItemsSource == null ? -1 : ItemsSource.Cast<object>().ToList().IndexOf(value);
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value, index));
            }
        }
    }

    public class CollectionView : View
    {
        object _selected;
        IEnumerable _itemsSource;

        /// <summary>Setting it builds each row's view from ItemTemplate, the row as its BindingContext (see RowViews).</summary>
        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                RowViews = ItemTemplate == null || value == null ? new List<View>() : value.Cast<object>().Select(RowView).ToList();
            }
        }

        /// <summary>Stub-only: the views the template made for the rows, in row order.</summary>
        public IList<View> RowViews { get; private set; } = new List<View>();

        View RowView(object item)
        {
            var v = (View)ItemTemplate.CreateContent();
            v.Parent = this;
            v.BindingContext = item;
            return v;
        }
        public DataTemplate ItemTemplate { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public object SelectedItem
        {
            get => _selected;
            set
            {
                var old = _selected;
                if (!Change(ref _selected, value)) return;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(old == null ? new object[0] : new[] { old }, value == null ? new object[0] : new[] { value }));
            }
        }
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
        /// <summary>Lays a child out in a region; nothing is laid out here.</summary>
        public static void LayoutChildIntoBoundingRegion(VisualElement child, Rectangle region) { }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        internal readonly ElementList<T> ChildList;
        protected Layout() { ChildList = this is Grid ? (ElementList<T>)(object)new Grid.GridList(this) : new ElementList<T>(this); }
        public IList<T> Children => ChildList;
        public override IEnumerable<Element> LogicalChildren => ChildList;
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public interface IGridList<T> : IList<T> where T : View
    {
        void Add(T view, int left, int top);
        void Add(T view, int left, int right, int top, int bottom);
    }

    public sealed class ColumnDefinition { public GridLength Width { get; set; } = GridLength.Star; }
    public sealed class RowDefinition { public GridLength Height { get; set; } = GridLength.Star; }
    public sealed class ColumnDefinitionCollection : Collection<ColumnDefinition> { }
    public sealed class RowDefinitionCollection : Collection<RowDefinition> { }

    public class Grid : Layout<View>
    {
        internal sealed class GridList : ElementList<View>, IGridList<View>
        {
            public GridList(Element owner) : base(owner) { }
            /// <summary>
            /// Neither Add overload checks its numbers here. Xamarin.Forms throws
            /// ArgumentOutOfRangeException for a negative left or top, and, in the four-number
            /// form, when right is not above left or bottom is not above top. Here the differences
            /// simply become the spans: Add(v, 1, 3, 0, 1) gives column 1 with span 2 and row 0
            /// with span 1.
            /// </summary>
            public void Add(View view, int left, int top) { SetColumn(view, left); SetRow(view, top); Add(view); }
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetColumn(view, left); SetColumnSpan(view, right - left); SetRow(view, top); SetRowSpan(view, bottom - top); Add(view);
            }
        }

        public new IGridList<View> Children => (GridList)ChildList;
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();

        public static int GetRow(BindableObject b) => (int)b.GetAttached("Grid.Row", 0);
        public static int GetColumn(BindableObject b) => (int)b.GetAttached("Grid.Column", 0);
        public static int GetRowSpan(BindableObject b) => (int)b.GetAttached("Grid.RowSpan", 1);
        public static int GetColumnSpan(BindableObject b) => (int)b.GetAttached("Grid.ColumnSpan", 1);
        public static void SetRow(BindableObject b, int value) => b.SetAttached("Grid.Row", value);
        public static void SetColumn(BindableObject b, int value) => b.SetAttached("Grid.Column", value);
        public static void SetRowSpan(BindableObject b, int value) => b.SetAttached("Grid.RowSpan", value);
        public static void SetColumnSpan(BindableObject b, int value) => b.SetAttached("Grid.ColumnSpan", value);
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        View _content;
        public View Content { get => _content; set { if (_content != null) _content.Parent = null; _content = value; if (value != null) value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }

    public class Frame : ContentView
    {
        public bool HasShadow { get; set; } = true;
        public float CornerRadius { get; set; } = -1;
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        View _content;
        public View Content { get => _content; set { if (_content != null) _content.Parent = null; _content = value; if (value != null) value.Parent = this; } }
        public ScrollOrientation Orientation { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }
}
