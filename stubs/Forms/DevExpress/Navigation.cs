// Stand-in for DevExpress.XamarinForms.Navigation (DevExpress's tab control): a plain list of tabs with a selected index.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Navigation
{
    [ContentProperty("Content")]
    public class TabViewItem : Element
    {
        View _content;
        public string HeaderText { get; set; }
        public Color HeaderTextColor { get; set; }
        public View Content { get => _content; set { if (_content != null) _content.Parent = null; _content = value; if (value != null) value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }

    [ContentProperty("Items")]
    public class TabView : View
    {
        readonly ElementList<TabViewItem> _items;
        int _selected;
        public TabView() { _items = new ElementList<TabViewItem>(this); }

        public IList<TabViewItem> Items => _items;
        public override IEnumerable<Element> LogicalChildren => _items;
        public event EventHandler SelectedItemIndexChanged;

        /// <summary>The shown tab; changing it raises SelectedItemIndexChanged.</summary>
        public int SelectedItemIndex
        {
            get => _selected;
            set { if (Change(ref _selected, value)) SelectedItemIndexChanged?.Invoke(this, EventArgs.Empty); }
        }

    }
}
