// Stand-in for Xamarin.Forms.Xaml (the XAML loader): builds a page's tree from its XAML text by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Parses XAML text with XDocument and builds the described object tree into a given root by
    /// reflection. XamlLoader walks the elements and creates each object. It sets attributes
    /// through properties, static attached Set methods, events wired to the root's methods, and a
    /// fixed set of markup extensions, and converts text values itself. A stack of the objects
    /// being built lets Setters find their Style and lets resource keys be looked up. A shared name
    /// dictionary becomes the root's NameScope, and each DataTemplate body gets its own.
    /// </summary>
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }

    public static class Extensions
    {
        /// <summary>Builds the tree described by <paramref name="xaml"/> into <paramref name="view"/> (the XAML's root object).</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            var doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            new XamlLoader(view, new Dictionary<string, object>(), new List<object>()).LoadRoot(doc.Root);
            return view;
        }
    }

    sealed class XamlLoader
    {
        const string XF = "http://xamarin.com/schemas/2014/forms", X = "http://schemas.microsoft.com/winfx/2009/xaml",
            X6 = "http://schemas.microsoft.com/winfx/2006/xaml", MC = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

        readonly object _root;
        readonly Dictionary<string, object> _names;
        readonly List<object> _stack;

        public XamlLoader(object root, Dictionary<string, object> names, List<object> stack) { _root = root; _names = names; _stack = stack; }

        public void LoadRoot(XElement el)
        {
            var t = TypeOf(el.Name, el);
            if (!t.IsInstanceOfType(_root)) throw Fail(el, $"root {_root.GetType()} is not a {t}");
            if (_root is Element e) e.NameScope = _names;
            Apply(_root, el);
        }

        static XamlParseException Fail(XObject at, string message)
        {
            var li = (IXmlLineInfo)at;
            return new XamlParseException($"XAML line {li.LineNumber}: {message}");
        }

        // ---------- types ----------
        static Type FindType(string fullName)
        {
            lock (TypeCache)
            {
                if (TypeCache.TryGetValue(fullName, out var t)) return t;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { t = a.GetType(fullName); } catch (Exception) { }
                    if (t != null) break;
                }
                return TypeCache[fullName] = t;
            }
        }

        static Type TypeOf(XName name, XObject at)
        {
            if (name.NamespaceName == X || name.NamespaceName == X6)
                switch (name.LocalName) { case "String": return typeof(string); case "Int32": return typeof(int); case "Double": return typeof(double); case "Boolean": return typeof(bool); case "Object": return typeof(object); }
            var ns = Xmlns.ClrNamespace(name.NamespaceName) ?? throw Fail(at, $"unknown xmlns '{name.NamespaceName}'");
            return FindType(ns + "." + name.LocalName) ?? throw Fail(at, $"unknown type {ns}.{name.LocalName}");
        }

        // "prefix:Name" or "Name" in the scope of element ctx
        static Type TypeNamed(string qname, XElement ctx)
        {
            var i = qname.IndexOf(':');
            var ns = i < 0 ? ctx.GetDefaultNamespace() : ctx.GetNamespaceOfPrefix(qname.Substring(0, i)) ?? throw Fail(ctx, $"unknown prefix in {qname}");
            return TypeOf(ns + qname.Substring(i + 1), ctx);
        }

        static PropertyInfo Prop(Type t, string name) => Reflect.Prop(t, name);

        static string ContentProperty(Type t) => t.GetCustomAttributes(typeof(ContentPropertyAttribute), true).Cast<ContentPropertyAttribute>().FirstOrDefault()?.Name;

        // ---------- building ----------
        object Create(XElement el)
        {
            var n = el.Name;
            if (n.NamespaceName == X || n.NamespaceName == X6)
            {
                switch (n.LocalName)
                {
                    case "Array":
                        var ta = el.Attribute("Type")?.Value ?? throw Fail(el, "x:Array needs Type");
                        var itemType = ta.StartsWith("{") ? (Type)Markup(ta, el, typeof(Type), null, null) : TypeNamed(ta, el);
                        var items = el.Elements().Select(Create).ToList();
                        var arr = Array.CreateInstance(itemType, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        return arr;
                    case "Null": return null;
                    default:
                        return Convert(el.Value, TypeOf(n, el), el, null);
                }
            }
            if (n.NamespaceName == XF && (n.LocalName == "OnIdiom" || n.LocalName == "OnPlatform"))
            {
                var targ = el.Attribute(XName.Get("TypeArguments", X))?.Value ?? throw Fail(el, n.LocalName + " needs x:TypeArguments");
                // OnIdiom and OnPlatform resolve to fixed choices in this stub: Phone (else
                // Default) and Android (else Default, else a child whose Platform mentions
                // Android). Xamarin.Forms chooses by the idiom and platform of the running device.
                var raw = Pick(el.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value), n.LocalName);
                if (raw == null && n.LocalName == "OnPlatform")
                    raw = el.Elements().FirstOrDefault(o => (o.Attribute("Platform")?.Value ?? "").Contains("Android"))?.Attribute("Value")?.Value;
                return raw == null ? null : Convert(raw, TypeNamed(targ, el), el, null);
            }
            var type = TypeOf(n, el);
            if (type == typeof(DataTemplate)) return Template(el);
            if (!el.HasElements && el.Value.Trim().Length > 0 && ContentProperty(type) == null) return Convert(el.Value.Trim(), type, el, null);
            object o;
            try { o = Activator.CreateInstance(type); }
            catch (Exception ex) { throw Fail(el, $"cannot create {type}: {ex.InnerException?.Message ?? ex.Message}"); }
            Apply(o, el);
            return o;
        }

        DataTemplate Template(XElement el)
        {
            var body = el.Elements().ToList();
            if (body.Count != 1) throw Fail(el, "a DataTemplate needs exactly one child");
            var stack = _stack.ToList();
            return new DataTemplate(() =>
            {
                var names = new Dictionary<string, object>();
                var v = new XamlLoader(_root, names, stack.ToList()).Create(body[0]);
                if (v is Element e) e.NameScope = names;
                return v;
            });
        }

        void Apply(object o, XElement el)
        {
            _stack.Add(o);
            try
            {
                var ignorable = (el.AncestorsAndSelf().Select(a => a.Attribute(XName.Get("Ignorable", MC))?.Value).FirstOrDefault(v => v != null) ?? "")
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => el.GetNamespaceOfPrefix(p)?.NamespaceName).ToList();
                if (o is Setter setter) { ApplySetter(setter, el); return; }
                foreach (var a in el.Attributes())
                {
                    if (a.IsNamespaceDeclaration) continue;
                    var ns = a.Name.NamespaceName;
                    if (ns == X || ns == X6)
                    {
                        switch (a.Name.LocalName)
                        {
                            case "Name":
                                _names[a.Value] = o;
                                if (o is Element e) e.StyleId = a.Value;
                                continue;
                            case "Key": case "Class": case "TypeArguments": case "DataType": case "FieldModifier": case "ClassModifier": continue;
                            default: throw Fail(a, $"unsupported x:{a.Name.LocalName}");
                        }
                    }
                    if (ns == MC || ignorable.Contains(ns)) continue;
                    if (ns.Length > 0) throw Fail(a, $"<{el.Name.LocalName}> attribute in unknown namespace: {a.Name}");
                    try { SetMember(o, el, a.Name.LocalName, a.Value); }
                    catch (XamlParseException) { throw; }
                    catch (Exception ex) { throw Fail(a, $"<{el.Name.LocalName} {a.Name.LocalName}=\"{a.Value}\">: {ex.InnerException?.Message ?? ex.Message}"); }
                }
                foreach (var c in el.Elements())
                {
                    if (c.Name.LocalName.Contains('.')) PropertyElement(o, c);
                    else AddContent(o, el, c, Create(c));
                }
            }
            finally { _stack.RemoveAt(_stack.Count - 1); }
        }

        void ApplySetter(Setter s, XElement el)
        {
            var style = _stack.OfType<Style>().LastOrDefault() ?? throw Fail(el, "Setter outside a Style");
            var target = style.TargetType ?? throw Fail(el, "Style without TargetType");
            var name = el.Attribute("Property")?.Value ?? throw Fail(el, "Setter without Property");
            var p = Prop(target, name) ?? throw Fail(el, $"{target.Name} has no property {name}");
            // In this stub, a Setter property with no static ...Property field gets a newly
            // created BindableProperty. Xamarin.Forms instead fails to resolve the Setter's
            // property.
            s.Property = target.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as BindableProperty
                ?? BindableProperty.Create(name, p.PropertyType, target);
            var value = el.Attribute("Value")?.Value;
            if (value != null) s.Value = IsMarkup(value) ? Markup(value, el, p.PropertyType, null, null) : Convert(value, p.PropertyType, el, name);
            else if (el.HasElements) s.Value = Create(el.Elements().First());
        }

        void PropertyElement(object o, XElement pel)
        {
            var name = pel.Name.LocalName.Substring(pel.Name.LocalName.LastIndexOf('.') + 1);
            var p = Prop(o.GetType(), name) ?? throw Fail(pel, $"{o.GetType().Name} has no property {name}");
            var kids = pel.Elements().ToList();
            if (kids.Count == 0)
            {
                var text = pel.Value.Trim();
                if (text.Length > 0) p.SetValue(o, Convert(text, p.PropertyType, pel, name));
                return;
            }
            if (kids.Count == 1)
            {
                var v = Create(kids[0]);
                if (p.CanWrite && (v == null || p.PropertyType.IsInstanceOfType(v))) { p.SetValue(o, v); return; }
                AddTo(o, p, kids[0], v);
                return;
            }
            foreach (var k in kids) AddTo(o, p, k, Create(k));
        }

        void AddContent(object o, XElement el, XElement child, object v)
        {
            if (o is ResourceDictionary rd) { AddResource(rd, child, v); return; }
            var cp = ContentProperty(o.GetType()) ?? throw Fail(child, $"{o.GetType().Name} takes no content");
            var p = Prop(o.GetType(), cp);
            if (p.CanWrite && (v == null || p.PropertyType.IsInstanceOfType(v)) && !(p.GetValue(o) is IList)) p.SetValue(o, v);
            else AddTo(o, p, child, v);
        }

        void AddTo(object o, PropertyInfo p, XElement child, object v)
        {
            var cur = p.GetValue(o);
            if (cur is ResourceDictionary rd) { AddResource(rd, child, v); return; }
            if (cur == null && p.CanWrite && !p.PropertyType.IsInterface && !p.PropertyType.IsAbstract) p.SetValue(o, cur = Activator.CreateInstance(p.PropertyType));
            if (!(cur is IList list)) throw Fail(child, $"cannot put <{child.Name.LocalName}> into {o.GetType().Name}.{p.Name}");
            list.Add(v);
        }

        static void AddResource(ResourceDictionary rd, XElement child, object v)
        {
            var key = child.Attribute(XName.Get("Key", X))?.Value;
            if (key != null) rd[key] = v;
            else if (v is Style s) rd.Add(s);
            else throw Fail(child, "resource without x:Key");
        }

        void SetMember(object o, XElement el, string name, string value)
        {
            var dot = name.IndexOf('.');
            if (dot > 0)
            {
                var owner = TypeNamed(name.Substring(0, dot), el);
                var prop = name.Substring(dot + 1);
                var set = owner.GetMethod("Set" + prop, BindingFlags.Public | BindingFlags.Static) ?? throw Fail(el, $"unknown attached property {name}");
                var get = owner.GetMethod("Get" + prop, BindingFlags.Public | BindingFlags.Static);
                var pt = set.GetParameters()[1].ParameterType;
                Action<object> setter = v => set.Invoke(null, new[] { o, v });
                if (IsMarkup(value))
                {
                    var m = Markup(value, el, pt, o as BindableObject, name, setter, get == null ? null : (Func<object>)(() => get.Invoke(null, new[] { o })));
                    if (!(m is NoValue)) setter(m);
                }
                else setter(Convert(value, pt, el, prop));
                return;
            }
            var ev = o.GetType().GetEvent(name);
            if (ev != null) { Wire(o, ev, value, el); return; }
            var p = Prop(o.GetType(), name) ?? throw Fail(el, $"<{el.Name.LocalName}>: {o.GetType().Name} has no property or event '{name}'");
            if (IsMarkup(value))
            {
                var m = Markup(value, el, p.PropertyType, o as BindableObject, p.Name);
                if (!(m is NoValue)) p.SetValue(o, m);
            }
            else p.SetValue(o, Convert(value, p.PropertyType, el, name));
        }

        void Wire(object o, EventInfo ev, string handler, XElement el)
        {
            MethodInfo m = null;
            for (var t = _root.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == handler && x.GetParameters().Length == 2);
            if (m == null) throw Fail(el, $"{_root.GetType().Name} has no handler {handler} for {ev.Name}");
            var d = Delegate.CreateDelegate(ev.EventHandlerType, m.IsStatic ? null : _root, m, false) ?? throw Fail(el, $"handler {handler} does not match {ev.EventHandlerType}");
            ev.AddEventHandler(o, d);
        }

        // ---------- markup extensions ----------
        sealed class NoValue { public static readonly NoValue Instance = new NoValue(); }

        static bool IsMarkup(string v) => v.StartsWith("{") && !v.StartsWith("{}");

        static (string name, List<string> positional, Dictionary<string, string> named) ParseMarkup(string text)
        {
            var body = text.Trim().TrimStart('{').TrimEnd('}').Trim();
            var sp = body.IndexOfAny(new[] { ' ', ',' });
            var name = sp < 0 ? body : body.Substring(0, sp);
            var positional = new List<string>();
            var named = new Dictionary<string, string>();
            if (sp >= 0)
                foreach (var part in body.Substring(sp + 1).Split(','))
                {
                    var t = part.Trim();
                    if (t.Length == 0) continue;
                    var eq = t.IndexOf('=');
                    if (eq > 0) named[t.Substring(0, eq).Trim()] = t.Substring(eq + 1).Trim();
                    else positional.Add(t);
                }
            return (name, positional, named);
        }

        static string Pick(Dictionary<string, string> named, string kind)
            => kind == "OnIdiom" ? (named.TryGetValue("Phone", out var v) ? v : named.TryGetValue("Default", out v) ? v : null)
                                 : (named.TryGetValue("Android", out v) ? v : named.TryGetValue("Default", out v) ? v : null);

        object Markup(string text, XElement el, Type type, BindableObject target, string property, Action<object> set = null, Func<object> get = null)
        {
            var (name, pos, named) = ParseMarkup(text);
            switch (name)
            {
                case "Binding":
                    if (target == null) throw Fail(el, "{Binding} on a non-bindable object");
                    var b = new Binding(named.TryGetValue("Path", out var path) ? path : pos.FirstOrDefault() ?? ".");
                    if (named.TryGetValue("Mode", out var mode)) b.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), mode);
                    if (named.TryGetValue("StringFormat", out var sf)) b.StringFormat = sf.Trim('\'');
                    if (set != null) target.AddSlot(property, b, type, set, get);
                    else target.SetBinding(property, b);
                    return NoValue.Instance;
                case "StaticResource":
                case "DynamicResource":
                    var key = named.TryGetValue("Key", out var k) ? k : pos.FirstOrDefault();
                    // In this stub, a key that is not found, or a value that will not convert,
                    // leaves the property unset. Xamarin.Forms throws for a missing
                    // StaticResource. A DynamicResource here is read once and does not follow
                    // later changes to the resources, as it does in Xamarin.Forms.
                    return Lookup(key, out var r) && Reflect.TryConvert(r, type, out r) ? r : NoValue.Instance;
                case "OnPlatform":
                case "OnIdiom":
                    var raw = Pick(named, name);
                    return raw == null ? NoValue.Instance : Convert(raw, type, el, property);
                case "x:Type":
                    return TypeNamed(named.TryGetValue("TypeName", out var tn) ? tn : pos.FirstOrDefault(), el);
                case "x:Null":
                    return null;
                case "x:Static":
                    var member = pos.FirstOrDefault() ?? named["Member"];
                    var d = member.LastIndexOf('.');
                    var owner = TypeNamed(member.Substring(0, d), el);
                    var mn = member.Substring(d + 1);
                    // In this stub, a member that is neither a static field nor a property gives
                    // null, whereas x:Static in Xamarin.Forms throws.
                    return owner.GetField(mn)?.GetValue(null) ?? owner.GetProperty(mn)?.GetValue(null);
                default:
                    throw Fail(el, $"unsupported markup extension {{{name}}}");
            }
        }

        bool Lookup(string key, out object value)
        {
            for (int i = _stack.Count - 1; i >= 0; i--)
            {
                var rd = _stack[i] as ResourceDictionary ?? (_stack[i] is VisualElement ve && ve.HasResources ? ve.Resources : _stack[i] is Application a && a.HasResources ? a.Resources : null);
                if (rd != null && rd.TryGetValue(key, out value)) return true;
            }
            value = null;
            var app = Application.Current;
            return app != null && app.HasResources && app.Resources.TryGetValue(key, out value);
        }

        // ---------- type converters ----------
        static readonly Dictionary<string, double> NamedSizes = new Dictionary<string, double>
        { ["Default"] = 14, ["Micro"] = 10, ["Small"] = 14, ["Medium"] = 17, ["Large"] = 22, ["Body"] = 16, ["Header"] = 14, ["Title"] = 24, ["Subtitle"] = 16, ["Caption"] = 12 };

        static double D(string s) => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);

        internal static object Convert(string s, Type t, XElement at, string property)
        {
            if (t == typeof(string) || t == typeof(object)) return s;
            var u = Nullable.GetUnderlyingType(t);
            if (u != null) { if (s.Length == 0) return null; t = u; }
            try
            {
                if (t.IsEnum) return Enum.Parse(t, s.Replace('|', ','), true);
                if (t == typeof(bool)) return bool.Parse(s);
                if (t == typeof(Type)) return TypeNamed(s, at);
                // In this stub, named font sizes map to the fixed numbers in NamedSizes.
                // Xamarin.Forms asks the platform for them, so real sizes vary by device.
                if (t == typeof(double) && property == "FontSize" && NamedSizes.TryGetValue(s.Trim(), out var fs)) return fs;
                if (t == typeof(Color) && s.Trim().StartsWith("#")) return Color.FromHex(s.Trim());
                if (t == typeof(Thickness))
                {
                    var p = s.Split(',').Select(D).ToArray();
                    return p.Length == 1 ? new Thickness(p[0]) : p.Length == 2 ? new Thickness(p[0], p[1]) : new Thickness(p[0], p[1], p[2], p[3]);
                }
                if (t == typeof(GridLength))
                {
                    var v = s.Trim();
                    if (v.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
                    if (v.EndsWith("*")) return new GridLength(v.Length == 1 ? 1 : D(v.TrimEnd('*')), GridUnitType.Star);
                    return new GridLength(D(v));
                }
                if (t == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
                if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
                if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s.Trim(), t, CultureInfo.InvariantCulture);
                const BindingFlags st = BindingFlags.Public | BindingFlags.Static;
                var f = t.GetField(s.Trim(), st);
                if (f != null && t.IsAssignableFrom(f.FieldType)) return f.GetValue(null);
                var sp = t.GetProperty(s.Trim(), st);
                if (sp != null && t.IsAssignableFrom(sp.PropertyType)) return sp.GetValue(null);
                var op = t.GetMethods(st).FirstOrDefault(m => m.Name == "op_Implicit" && t.IsAssignableFrom(m.ReturnType) && m.GetParameters()[0].ParameterType == typeof(string));
                if (op != null) return op.Invoke(null, new object[] { s });
            }
            catch (XamlParseException) { throw; }
            catch (Exception ex) { throw Fail(at, $"cannot convert '{s}' to {t.Name}: {ex.Message}"); }
            throw Fail(at, $"cannot convert '{s}' to {t.Name}");
        }
    }
}
