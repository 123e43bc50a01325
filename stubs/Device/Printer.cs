// Stand-in for the phone's screen: the current page of the stand-in Xamarin.Forms, printed as indented text,
// and the look-ups the typed commands share (what is on the screen, by name or by text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace RenvoBex.Stubs.Device
{
    // A wrong command, name or value typed on the phone.
    sealed class PhoneError : Exception { public PhoneError(string message) : base(message) { } }

    static class Ui
    {
        public static PropertyInfo Prop(object o, string name)
        {
            for (var t = o?.GetType(); t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }
        public static object P(object o, string name) => Prop(o, name)?.GetValue(o);
        public static bool Has(object o, string name) => Prop(o, name) != null;
        public static bool Is(object o, string typeName)
        {
            for (var t = o?.GetType(); t != null; t = t.BaseType) if (t.Name == typeName) return true;
            return false;
        }
        public static bool IsButton(object o) => o?.GetType().GetMethod("SendClicked", Type.EmptyTypes) != null;
        public static bool IsPicker(object o) => Is(o, "Picker") || Is(o, "ComboBoxEdit");
        public static bool IsList(object o) => !IsPicker(o) && Has(o, "ItemsSource") && Has(o, "SelectedItem");

        public static List<object> Items(object e)
        {
            object src = P(e, "ItemsSource");
            if (src == null && e is Picker p) src = p.Items;
            if (src is IListSource ls) src = ls.GetList();
            return (src as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
        }

        // The native tab control the TabView is shown with (made by its registered renderer, TabViewRenderer of 001).
        public static Com.Devexpress.Navigation.TabControl TabControl(object tabView) =>
            (Com.Devexpress.Navigation.TabControl)P(Xamarin.Forms.Platform.Android.Platform.Show((VisualElement)tabView), "Control");
        // The selected tab's content as the native adapter hands it out: the element of the renderer in the tab's container.
        public static Element TabContent(object tabView)
        {
            var tabs = TabControl(tabView); int i = tabs.SelectedItemIndex;
            return i >= 0 && i < tabs.Adapter.ItemsCount && tabs.Adapter.GetView(tabs, i) is Android.Views.ViewGroup v
                ? ((Xamarin.Forms.Platform.Android.IVisualElementRenderer)v.GetChildAt(0)).Element : null;
        }

        // A field of a row: DataRowView/DataRow column, dictionary key or (dotted) property.
        public static object Field(object item, string name)
        {
            if (item is DataRowView drv) item = drv.Row;
            if (item is DataRow row) return row.Table.Columns.Contains(name) ? row[name] : null;
            if (item is IDictionary d) return d.Contains(name) ? d[name] : null;
            foreach (var step in name.Split('.')) item = P(item, step);
            return item;
        }

        // How a list or picker shows an item: its display binding / member, else its own text.
        public static string ItemText(object list, object item)
        {
            if (item == null) return "";
            string path = (P(list, "ItemDisplayBinding") as Binding)?.Path ?? P(list, "DisplayMember") as string;
            if (!string.IsNullOrEmpty(path)) return Fmt(Field(item, path));
            if (item is string s) return s;
            if (item is DataRowView drv) item = drv.Row;
            if (item is DataRow row) return string.Join(" ", row.ItemArray.Take(4).Select(Fmt));
            if (item.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object)) return item.ToString();
            foreach (var n in new[] { "Title", "Text", "Nombre", "Name", "Descripcion" }) if (Has(item, n)) return Fmt(P(item, n));
            return string.Join(" ", item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string)))
                .Take(4).Select(p => p.Name + "=" + Fmt(p.GetValue(item))));
        }

        public static string Fmt(object v)
        {
            switch (v)
            {
                case null: return "";
                case DBNull _: return "";
                case DateTime d: return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm");
                case bool b: return b ? "yes" : "no";
                case TimeSpan t: return t.ToString(@"hh\:mm");
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        // The visible elements under e, in order: only the selected tab's content, nothing inside lists.
        public static IEnumerable<Element> Visible(Element e)
        {
            if (e == null || e is VisualElement v && !v.IsVisible) yield break;
            yield return e;
            var kids = Is(e, "TabView") ? new[] { TabContent(e) } : IsList(e) ? new Element[0] : e.LogicalChildren;
            foreach (var c in kids) foreach (var d in Visible(c)) yield return d;
        }

        public static MasterDetailPage Shell => Application.Current?.MainPage as MasterDetailPage;

        // The menu page when the master-detail menu is open over the current page.
        public static Page OpenMenu() => Shell != null && Shell.IsPresented && ShellOnTop() ? Shell.Master : null;

        // True when the current page is inside the master-detail shell (no popup or modal page over it).
        public static bool ShellOnTop()
        {
            for (Element e = Application.CurrentPage; e != null; e = e.Parent) if (e == Shell) return true;
            return false;
        }

        // What the user sees: the current page, then the open menu.
        public static IEnumerable<Element> Screen() => Visible(Application.CurrentPage).Concat(Visible(OpenMenu()));

        // The x:Name of an element, or for a view built in code the page's field that holds it.
        public static string Name(Element e) => !string.IsNullOrEmpty(e.StyleId) ? e.StyleId : Application.CurrentPage?.GetType()
            .GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(f => f.GetValue(Application.CurrentPage) == e)?.Name;

        public static Element Named(string name)
        {
            var m = System.Text.RegularExpressions.Regex.Match(name, @"^(.+)\[(\d+)\]\.(.+)$");
            if (m.Success) return InRow(m.Groups[1].Value, int.Parse(m.Groups[2].Value), m.Groups[3].Value);
            var e = Screen().FirstOrDefault(x => Name(x) == name);
            if (e != null) return e;
            if (Application.CurrentPage?.FindByName(name) != null) throw new PhoneError($"{name} is not visible");
            throw new PhoneError($"no element named {name} on the screen");
        }

        // LIST[ROW].CONTROL: a visible control of a list row's view, by x:Name, text (without spaces) or type name.
        static Element InRow(string list, int row, string what)
        {
            var views = P(Named(list), "RowViews") as IList;
            if (views == null || row >= views.Count) throw new PhoneError($"{list} has no row view {row}");
            return Visible((Element)views[row]).FirstOrDefault(x => x.StyleId == what || x.GetType().Name == what
                || string.Equals(((P(x, "Text") ?? P(x, "Content")) as string)?.Replace(" ", ""), what, StringComparison.OrdinalIgnoreCase))
                ?? throw new PhoneError($"row {row} of {list} shows nothing named {what}");
        }
    }

    static class Printer
    {
        const int MaxRows = 20;

        public static void Screen(TextWriter w)
        {
            var page = Application.CurrentPage;
            if (page == null) { w.WriteLine("(no page)"); return; }
            w.WriteLine($"== {page.GetType().Name}" + (string.IsNullOrEmpty(page.Title) ? "" : $" \"{page.Title}\""));
            var menu = Ui.OpenMenu();
            if (menu != null) { w.WriteLine($"  (menu open: {menu.GetType().Name})"); Tree(w, menu, 2); }
            Tree(w, page, 1);
        }

        static void Tree(TextWriter w, Element e, int depth)
        {
            if (e is VisualElement v && !v.IsVisible) return;
            var line = e is Page ? null : Describe(e);
            if (line != null) { w.WriteLine(new string(' ', 2 * depth) + line); depth++; }
            if (Ui.Is(e, "TabView")) { var c = Ui.TabContent(e); if (c != null) Tree(w, c, depth); return; }
            if (Ui.IsList(e)) { Rows(w, e, depth); return; }
            foreach (var c in e.LogicalChildren) Tree(w, c, depth);
        }

        static string Describe(Element e)
        {
            string head = "[" + e.GetType().Name + (Ui.Name(e) is string n ? " " + n : "") + "]";
            string off = e is VisualElement ve && !ve.IsEnabled ? " (disabled)" : "";
            if (e is Label l) return $"{head} {l.Text}";
            if (Ui.IsButton(e)) return $"{head} {Ui.P(e, "Text")}{off}";
            if (Ui.Is(e, "TabView"))
            {
                var tabs = Ui.TabControl(e);
                int sel = tabs.SelectedItemIndex;
                return head + " tabs: " + string.Join(" | ", tabs.Adapter.GetHeaderViews(tabs).Select((h, i) => i == sel ? $"*{h.Text}*" : h.Text));
            }
            if (Ui.IsList(e)) return $"{head} {Ui.Items(e).Count} rows{off}";
            if (Ui.IsPicker(e))
                return $"{head}{Caption(e)} selected={Ui.ItemText(e, Ui.P(e, "SelectedItem"))} ({Ui.Items(e).Count} items){off}";
            if (e is ActivityIndicator a) return a.IsRunning ? head + " running" : null;
            if (e is Layout || e is Cell || e is BoxView || e is Image) return null;
            if (Ui.Has(e, "Pins")) return $"{head} region={Ui.P(e, "VisibleRegion")} pins: {string.Join("; ", ((IEnumerable)Ui.P(e, "Pins")).Cast<object>())}";

            var parts = new List<string>();
            if (Ui.Has(e, "Text")) parts.Add("text=" + Ui.Fmt(Ui.P(e, "Text")));
            var ph = Ui.P(e, "Placeholder") ?? Ui.P(e, "PlaceholderText");
            if (ph != null) parts.Add("placeholder=" + ph);
            if (Ui.Has(e, "Value") && !(e is RadioButton)) parts.Add("value=" + Ui.Fmt(Ui.P(e, "Value")));
            if (Ui.Has(e, "Date")) parts.Add("date=" + Ui.Fmt(Ui.P(e, "Date")));
            if (Ui.Has(e, "Time")) parts.Add("time=" + Ui.Fmt(Ui.P(e, "Time")));
            if (Ui.P(e, "IsBlank") is bool blank) parts.Add(blank ? "(blank)" : "(signed)");
            if (Ui.Has(e, "IsChecked")) parts.Add(Ui.P(e, "IsChecked") is bool c && c ? "[x]" : "[ ]");
            if (parts.Count == 0 && e.LogicalChildren.Any()) return null;
            return head + Caption(e) + (parts.Count > 0 ? " " + string.Join(" ", parts) : "") + off;
        }

        static string Caption(Element e)
        {
            var c = Ui.P(e, "LabelText") ?? Ui.P(e, "Title") ?? (Ui.P(e, "Content") as string) ?? Ui.P(e, "Label") as string;
            return c == null ? "" : " " + c;
        }

        static void Rows(TextWriter w, Element e, int depth)
        {
            string pad = new string(' ', 2 * depth);
            var items = Ui.Items(e);
            var selected = Ui.P(e, "SelectedItem");
            var views = Ui.P(e, "RowViews") as IList;
            var cols = (Ui.P(e, "Columns") as IEnumerable)?.Cast<object>()
                .Where(c => !(Ui.P(c, "IsVisible") is bool b) || b)
                .Select(c => (Field: Ui.P(c, "FieldName") as string, Caption: Ui.P(c, "Caption") as string))
                .Where(c => c.Field != null).ToList();
            if (cols != null) w.WriteLine(pad + "  | " + string.Join(" | ", cols.Select(c => c.Caption ?? c.Field)));
            for (int i = 0; i < items.Count && i < MaxRows; i++)
            {
                bool view = views != null && i < views.Count;
                var text = cols != null ? string.Join(" | ", cols.Select(c => Ui.Fmt(Ui.Field(items[i], c.Field)))) : view ? "" : Ui.ItemText(e, items[i]);
                w.WriteLine($"{pad}{(Equals(items[i], selected) ? "*" : " ")}{i}: {text}");
                if (view) Tree(w, (Element)views[i], depth + 1);
            }
            if (items.Count > MaxRows) w.WriteLine($"{pad} … {items.Count - MaxRows} more");
        }
    }
}
