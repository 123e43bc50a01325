// Stand-in for DevExpress.XamarinForms.DataGrid (DevExpress's grid): rows from ItemsSource, columns by FieldName, selection raising its events.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.DataGrid
{
    /// <summary>
    /// Keeps rows, columns and selection as plain fields: GetRowItem gives null outside
    /// 0..RowCount-1, setting ItemsSource clears SelectedItem, and SelectedItem raises
    /// SelectionChanged with the old and new item only when Change reports a change.
    /// </summary>
    public enum SelectionMode { None, Single, Multiple }

    public abstract class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public double Width { get; set; } = -1;
        public bool IsVisible { get; set; } = true;
        public string DisplayFormat { get; set; }
    }

    public class TextColumn : GridColumn { }
    public class NumberColumn : GridColumn { }
    public class DateColumn : GridColumn { }
    public class CheckBoxColumn : GridColumn { }

    public sealed class GridColumnCollection : Collection<GridColumn> { }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object oldItem, object newItem) { OldItem = oldItem; NewItem = newItem; }
        public object OldItem { get; }
        public object NewItem { get; }
    }

    [ContentProperty("Columns")]
    public class DataGridView : View
    {
        object _itemsSource, _selected;

        /// <summary>The rows (a list of entities); each column shows the property named by its FieldName.</summary>
        public object ItemsSource { get => _itemsSource; set { _itemsSource = value; SelectedItem = null; } }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        IList Rows => (_itemsSource as IEnumerable)?.Cast<object>().ToList() ?? (IList)new object[0];
        public int RowCount => Rows.Count;
        public object GetRowItem(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

        /// <summary>Setting it (a user's tap on a row, or code) raises SelectionChanged.</summary>
        public object SelectedItem
        {
            get => _selected;
            set
            {
                var old = _selected;
                if (!Change(ref _selected, value)) return;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(old, value));
            }
        }
    }
}
