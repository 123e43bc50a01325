// Stand-in for Xamarin.Forms (the app's UI toolkit): bindable objects, the element tree, bindings, resources, styles, commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public sealed class BindableProperty
    {
        BindableProperty(string name, Type returnType, Type declaringType) { PropertyName = name; ReturnType = returnType; DeclaringType = declaringType; }
        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        /// <summary>
        /// The default value is dropped here, whereas Xamarin.Forms keeps it as DefaultValue and
        /// returns it for properties never set.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
            => new BindableProperty(propertyName, returnType, declaringType);
    }

    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null)
        { Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source; }
        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }

        // Reads Path ("", "." or a dotted path) from source; false when a step is missing.
        internal bool TryRead(object source, out object value)
        {
            value = source;
            foreach (var part in Steps())
            {
                if (value == null) return false;
                // Only dotted property names are followed. An indexer step such as [0], which
                // Xamarin.Forms binding paths accept, finds no property, so the read fails and
                // nothing is pushed.
                var p = Reflect.Prop(value.GetType(), part);
                if (p == null) return false;
                value = p.GetValue(value);
            }
            return true;
        }
        internal string[] Steps() => string.IsNullOrWhiteSpace(Path) || Path.Trim() == "." ? new string[0] : Path.Trim().Split('.');
    }

    static class Reflect
    {
        // Most-derived public instance property (copes with `new` re-declarations).
        internal static PropertyInfo Prop(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        internal static bool TryConvert(object v, Type t, out object r)
        {
            r = v;
            if (t == typeof(object)) return true;
            if (v == null) return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            if (t.IsInstanceOfType(v)) return true;
            if (t == typeof(string)) { r = v.ToString(); return true; }
            var u = Nullable.GetUnderlyingType(t) ?? t;
            try
            {
                if (u.IsEnum) { r = v is string s ? Enum.Parse(u, s) : Enum.ToObject(u, v); return true; }
                if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(u)) { r = System.Convert.ChangeType(v, u, CultureInfo.InvariantCulture); return true; }
            }
            catch (Exception) { }
            return false;
        }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        sealed class Slot
        {
            public string Name; public Binding Binding; public Type Type; public Action<object> Set; public Func<object> Get; public bool TwoWay;
        }

        object _context;
        bool _ownContext, _pushing;
        INotifyPropertyChanged _watched;
        List<Slot> _slots;
        internal Dictionary<string, object> Attached;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => _context;
            set { _ownContext = true; SetContext(value); }
        }

        internal void InheritContext(object value) { if (!_ownContext && !ReferenceEquals(_context, value)) SetContext(value); }

        internal virtual IEnumerable<BindableObject> ContextChildren => Enumerable.Empty<BindableObject>();

        void SetContext(object value)
        {
            _context = value;
            Watch();
            if (_slots != null) foreach (var s in _slots.ToArray()) Push(s);
            foreach (var c in ContextChildren.ToList()) c?.InheritContext(value);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (_pushing || _slots == null) return;
            foreach (var s in _slots.ToArray())
                if (s.TwoWay && s.Name == propertyName) PushBack(s);
        }

        protected bool Change<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(name);
            return true;
        }

        /// <summary>Stub-only: a property kept by name that raises PropertyChanged when set to another value, as a BindableProperty does.</summary>
        internal T Get<T>(T fallback = default, [CallerMemberName] string name = null) => (T)GetAttached(name, fallback);
        internal void Set<T>(T value, [CallerMemberName] string name = null) { if (!Equals(GetAttached(name, null), value)) { SetAttached(name, value); OnPropertyChanged(name); } }

        /// <summary>
        /// The default mode comes from this fixed list of names, while in Xamarin.Forms each
        /// BindableProperty carries its own default binding mode. A target outside the list that is
        /// two-way there is only one-way here.
        /// </summary>
        internal virtual bool TwoWayByDefault(string property)
            => property == "IsChecked" || property == "SelectedItem" || property == "SelectedIndex" || property == "Date" || property == "Time" || property == "Value";

        public void SetBinding(BindableProperty targetProperty, BindingBase binding) => SetBinding(targetProperty.PropertyName, binding);

        public void SetBinding(string property, BindingBase binding)
        {
            var p = Reflect.Prop(GetType(), property) ?? throw new ArgumentException($"{GetType().Name} has no property {property}");
            AddSlot(property, binding, p.PropertyType, v => p.SetValue(this, v), p.CanRead ? () => p.GetValue(this) : (Func<object>)null);
        }

        internal void AddSlot(string name, BindingBase binding, Type type, Action<object> set, Func<object> get)
        {
            // Other BindingBase kinds, which Xamarin.Forms supports, throw NotSupportedException
            // here.
            var b = binding as Binding ?? throw new NotSupportedException("only Binding is supported");
            _slots = _slots ?? new List<Slot>();
            _slots.RemoveAll(x => x.Name == name);
            // TwoWay is false for OneWayToSource, and Push returns early for that mode, so such a
            // slot never moves a value either way; in Xamarin.Forms it writes the target to the
            // source.
            var s = new Slot { Name = name, Binding = b, Type = type, Set = set, Get = get, TwoWay = b.Mode == BindingMode.TwoWay || (b.Mode == BindingMode.Default && TwoWayByDefault(name)) };
            _slots.Add(s);
            Watch();
            Push(s);
        }

        void Watch()
        {
            if (_watched != null) _watched.PropertyChanged -= SourceChanged;
            _watched = _slots != null ? _context as INotifyPropertyChanged : null;
            if (_watched != null) _watched.PropertyChanged += SourceChanged;
        }

        void SourceChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var s in _slots.ToArray())
            {
                var steps = s.Binding.Steps();
                // Only a change on the context object whose name matches the first path step, or
                // an empty name, re-pushes. Xamarin.Forms also follows changes deeper in a dotted
                // path and on an explicit Source, and does not re-push OneTime bindings on source
                // changes.
                if (s.Binding.Source == null && (string.IsNullOrEmpty(e.PropertyName) || (steps.Length > 0 && steps[0] == e.PropertyName))) Push(s);
            }
        }

        void Push(Slot s)
        {
            var b = s.Binding;
            if (b.Mode == BindingMode.OneWayToSource) return;
            var src = b.Source ?? _context;
            if (src == null || !b.TryRead(src, out var v)) return;
            if (b.Converter != null) v = b.Converter.Convert(v, s.Type, b.ConverterParameter, CultureInfo.CurrentCulture);
            if (b.StringFormat != null) v = string.Format(b.StringFormat, v);
            if (!Reflect.TryConvert(v, s.Type, out v)) return;
            _pushing = true;
            try { s.Set(v); } finally { _pushing = false; }
        }

        void PushBack(Slot s)
        {
            var b = s.Binding;
            var steps = b.Steps();
            if (steps.Length == 0 || s.Get == null) return;
            var owner = b.Source ?? _context;
            for (int i = 0; i < steps.Length - 1 && owner != null; i++) owner = Reflect.Prop(owner.GetType(), steps[i])?.GetValue(owner);
            var p = owner == null ? null : Reflect.Prop(owner.GetType(), steps[steps.Length - 1]);
            if (p == null || !p.CanWrite) return;
            var v = s.Get();
            if (b.Converter != null) v = b.Converter.ConvertBack(v, p.PropertyType, b.ConverterParameter, CultureInfo.CurrentCulture);
            if (Reflect.TryConvert(v, p.PropertyType, out v)) p.SetValue(owner, v);
        }

        internal object GetAttached(string key, object fallback) => Attached != null && Attached.TryGetValue(key, out var v) ? v : fallback;
        internal void SetAttached(string key, object value) { (Attached = Attached ?? new Dictionary<string, object>())[key] = value; }
    }

    public abstract class Element : BindableObject
    {
        Element _parent;
        internal Dictionary<string, object> NameScope;

        /// <summary>The x:Name the element had in XAML.</summary>
        public string StyleId { get; set; }

        public Element Parent
        {
            get => _parent;
            set { _parent = value; if (value != null) InheritContext(value.BindingContext); }
        }

        /// <summary>Stub-only: the element's direct children (content, layout children, tab items, pages of a container).</summary>
        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        internal override IEnumerable<BindableObject> ContextChildren => LogicalChildren;

        /// <summary>Looks a name up in the XAML name scope of this element or of its nearest ancestor that has one.</summary>
        public object FindByName(string name)
        {
            for (var e = this; e != null; e = e.Parent)
                if (e.NameScope != null && e.NameScope.TryGetValue(name, out var o)) return o;
            return null;
        }

        public T FindByName<T>(string name) => (T)FindByName(name);

        internal static IEnumerable<Element> One(Element e) => e == null ? Enumerable.Empty<Element>() : new[] { e };
    }

    /// <summary>A child list that sets each child's Parent and announces its changes.</summary>
    public class ElementList<T> : ObservableCollection<T> where T : Element
    {
        readonly Element _owner;
        internal ElementList(Element owner) { _owner = owner; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); if (item != null) item.Parent = _owner; }
        protected override void SetItem(int index, T item) { Drop(this[index]); base.SetItem(index, item); if (item != null) item.Parent = _owner; }
        protected override void RemoveItem(int index) { Drop(this[index]); base.RemoveItem(index); }
        protected override void ClearItems() { foreach (var x in this) Drop(x); base.ClearItems(); }
        void Drop(T x) { if (x != null && x.Parent == _owner) x.Parent = null; }
    }

    public sealed class ResourceDictionary : Dictionary<string, object>
    {
        public void Add(Style implicitStyle) => this[implicitStyle.TargetType.FullName] = implicitStyle;
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Type TargetType { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();

        internal void Apply(object target)
        {
            foreach (var s in Setters)
            {
                var p = s.Property == null ? null : Reflect.Prop(target.GetType(), s.Property.PropertyName);
                if (p != null && p.CanWrite && Reflect.TryConvert(s.Value, p.PropertyType, out var v)) p.SetValue(target, v);
            }
        }
    }

    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    public sealed class DataTemplate
    {
        readonly Func<object> _factory;
        public DataTemplate(Func<object> loadTemplate) { _factory = loadTemplate; }
        /// <summary>Builds a fresh copy of the template's content (XAML templates are built from their kept XML).</summary>
        public object CreateContent() => _factory?.Invoke();
    }

    public sealed class Command : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;
        /// <summary>
        /// A null action is accepted and fails only when Execute runs; Xamarin.Forms' Command
        /// throws ArgumentNullException in the constructor.
        /// </summary>
        public Command(Action execute) : this(_ => execute()) { }
        public Command(Action<object> execute) { _execute = execute; }
        public Command(Action execute, Func<bool> canExecute) : this(_ => execute(), _ => canExecute()) { }
        public Command(Action<object> execute, Func<object, bool> canExecute) { _execute = execute; _canExecute = canExecute; }
        /// <summary>
        /// Xamarin.Forms' Command raises this from ChangeCanExecute. Here handlers are dropped, so
        /// a bound control never asks CanExecute again.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }   // nothing raises it: no command here changes whether it can run
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;
        public void Execute(object parameter) => _execute(parameter);
    }

    public static class DependencyService
    {
        static readonly List<Type> Types = new List<Type>();
        static readonly Dictionary<Type, object> Made = new Dictionary<Type, object>();
        public static void Register<T>() where T : class { if (!Types.Contains(typeof(T))) Types.Add(typeof(T)); }
        public static void Register<T, TImpl>() where T : class where TImpl : class, T => Register<TImpl>();
        public static T Get<T>() where T : class
        {
            // Returns one shared instance of the most recently registered type assignable to T, or
            // null when there is none. Because Register<T, TImpl> records only TImpl, this need
            // not be the type mapped to T. Xamarin.Forms looks T up in its own mapping and also
            // finds classes marked with the Dependency assembly attribute, which are never scanned
            // here.
            var t = Types.LastOrDefault(typeof(T).IsAssignableFrom);
            if (t == null) return null;
            if (!Made.TryGetValue(t, out var o)) Made[t] = o = Activator.CreateInstance(t);
            return (T)o;
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path) => self.SetBinding(targetProperty, new Binding(path));
    }

    public static class Device
    {
        /// <summary>Runs the action at once (the stand-in has no separate UI thread to post to).</summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue) { OldTextValue = oldTextValue; NewTextValue = newTextValue; }
        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateChangedEventArgs(DateTime oldDate, DateTime newDate) { OldDate = oldDate; NewDate = newDate; }
        public DateTime OldDate { get; }
        public DateTime NewDate { get; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> previousSelection, IReadOnlyList<object> currentSelection) { PreviousSelection = previousSelection; CurrentSelection = currentSelection; }
        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    public sealed class Windows { }
}

namespace Xamarin.Forms.PlatformConfiguration.WindowsSpecific
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    public enum ToolbarPlacement { Default, Top, Bottom }
}
