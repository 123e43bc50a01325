// Stand-in for DevExpress.XamarinForms.CollectionView (DevExpress's item list): items, a template and a selection that raises its event.
using System;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.CollectionView
{
    public enum SelectionMode { None, Single, Multiple }

    public class DXCollectionView : View
    {
        object _selected;
        public object ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public event EventHandler SelectionChanged;

        /// <summary>Setting it (a user's tap, or code) raises SelectionChanged.</summary>
        public object SelectedItem { get => _selected; set { if (Change(ref _selected, value)) SelectionChanged?.Invoke(this, EventArgs.Empty); } }
    }
}
