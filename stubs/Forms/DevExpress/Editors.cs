// Stand-in for DevExpress.XamarinForms.Editors (DevExpress's input controls): editors that raise their change events when a user's value is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Editors
{
    /// <summary>
    /// Each editor keeps its value in a field and raises its change event only when Change reports
    /// a new value. ComboBoxEdit keeps a selected index, which becomes -1 when it is out of range
    /// or when a new ItemsSource is shorter than it. SelectedItem and SelectedValue map to and from
    /// that index. SelectedValue reads ValueMember by reflection, first as a property and then as a
    /// field, and matches values by Equals, then as decimals, or by ToString when that conversion
    /// throws.
    /// </summary>
    public abstract class EditBase : View
    {
        public string LabelText { get; set; }
        public string PlaceholderText { get; set; }
        public Color TextColor { get; set; }
    }

    public class TextEdit : EditBase
    {
        string _text;
        public string Text { get => _text; set { if (Change(ref _text, value)) TextChanged?.Invoke(this, EventArgs.Empty); } }
        public Keyboard Keyboard { get; set; } = Keyboard.Default;
        public event EventHandler TextChanged;
        internal override bool TwoWayByDefault(string property) => property == "Text" || base.TwoWayByDefault(property);
    }

    public class NumericEdit : EditBase
    {
        decimal? _value;
        public decimal? Value { get => _value; set { if (Change(ref _value, value)) ValueChanged?.Invoke(this, EventArgs.Empty); } }
        public bool AllowNullValue { get; set; }
        public bool SelectValueOnFocus { get; set; }
        public string DisplayFormat { get; set; }
        public event EventHandler ValueChanged;
    }

    public class DateEdit : EditBase
    {
        DateTime? _date;
        public DateTime? Date { get => _date; set { if (Change(ref _date, value)) DateChanged?.Invoke(this, EventArgs.Empty); } }
        public string DisplayFormat { get; set; }
        public event EventHandler DateChanged;
    }

    public class CheckEdit : View
    {
        bool? _checked = false;
        public bool? IsChecked { get => _checked; set { if (Change(ref _checked, value)) CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public string Label { get; set; }
        public event EventHandler CheckedChanged;
    }

    /// <summary>A button: Text, Clicked, Command and SendClicked() as Xamarin.Forms' Button.</summary>
    public class SimpleButton : Button
    {
        public bool ShowShadow { get; set; }
    }

    public class ComboBoxEdit : EditBase
    {
        IList _itemsSource;
        int _index = -1;

        /// <summary>The items; SelectedItem is one of them, SelectedValue its ValueMember property.</summary>
        public IList ItemsSource { get => _itemsSource; set { _itemsSource = value; if (_index >= Count) SelectedIndex = -1; } }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public event EventHandler SelectionChanged;
        int Count => _itemsSource?.Count ?? 0;

        public int SelectedIndex
        {
            get => _index;
            set
            {
                value = value < 0 || value >= Count ? -1 : value;
                if (_index == value) return;
                _index = value;
                OnPropertyChanged();
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedItem
        {
            get => _index < 0 ? null : _itemsSource[_index];
            set => SelectedIndex = value == null || _itemsSource == null ? -1 : _itemsSource.IndexOf(value);
        }

        public object SelectedValue
        {
            get => Member(SelectedItem, ValueMember);
            set
            {
                var items = _itemsSource?.Cast<object>().ToList() ?? new List<object>();
                SelectedIndex = value == null ? -1 : items.FindIndex(i => Same(Member(i, ValueMember), value));
            }
        }

        static object Member(object item, string member)
            => item == null || string.IsNullOrEmpty(member) ? item : item.GetType().GetProperty(member)?.GetValue(item) ?? item.GetType().GetField(member)?.GetValue(item);

        static bool Same(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            try { return Convert.ToDecimal(a) == Convert.ToDecimal(b); } catch (Exception) { return a.ToString() == b.ToString(); }
        }
    }
}

namespace DevExpress.XamarinForms.Editors.Internal
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    public sealed class EditorMarker { }
}

namespace DevExpress.Utils
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    public sealed class UtilsMarker { }
}
