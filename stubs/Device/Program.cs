// Stand-in for the Android phone: starts the SIDNEA replacement, launches the activity of 003 marked MainLauncher
// as Android would, then prints the current page as text and takes typed commands, one a line, from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using RenvoBex.Stubs.SqlServer;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RenvoBex.Stubs.Device
{
    static class Program
    {
        const string Help = "commands: show | tap NAME|TEXT | type NAME TEXT | pick NAME INDEX|TEXT | check NAME [ROW] | date NAME yyyy-MM-dd | "
            + "select NAME ROW | tab NAME INDEX | menu [TITLE] | answer TEXT | gps LAT LON ALT | back | quit";
        static readonly Queue<string> Answers = new Queue<string>();
        static readonly PhoneContext Loop = new PhoneContext();
        static readonly TextWriter Out = Console.Out;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static int Main()
        {
            string data = Environment.GetEnvironmentVariable("RENVOBEX_DATA");
            if (string.IsNullOrEmpty(data))
            {
                // Without RENVOBEX_DATA every start gets a new temporary folder, so, unlike a
                // phone's kept storage, the app finds no database and builds it again from its
                // script.
                data = Path.Combine(Path.GetTempPath(), "renvobex-" + Guid.NewGuid().ToString("N").Substring(0, 8));
                Environment.SetEnvironmentVariable("RENVOBEX_DATA", data);
            }
            Directory.CreateDirectory(data);
            using (var sidnea = SidneaServer.Start(Path.Combine(data, "sidnea.db3")))
            {
                Environment.SetEnvironmentVariable("SIDNEA_CONNECTION", sidnea.ConnectionString);
                Out.WriteLine($"RenvoBex phone. Storage {data}; SIDNEA replacement on 127.0.0.1:{sidnea.Port}.");
                Out.WriteLine(Help);

                SynchronizationContext.SetSynchronizationContext(Loop);
                Dialogs.Responder = Respond;
                Dialogs.Showing += r => Out.WriteLine(r.Kind == "prompt"
                    ? $"?? prompt \"{r.Title}\": {r.Message} [{r.Accept}/{r.Cancel}]"
                    : $"!! alert \"{r.Title}\": {r.Message} [{string.Join("/", new[] { r.Accept, r.Cancel }.Where(b => b != null))}]");
                Xamarin.Forms.OpenWhatsApp.Chat.Shown += (number, text) => Out.WriteLine($"** WhatsApp chat with {number}: {text}");

                var launcher = Assembly.Load("RenvoBex.Android").GetTypes()
                    .FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                if (launcher == null) { Out.WriteLine("error: no activity with MainLauncher = true in RenvoBex.Android"); return 1; }
                Run(() => Activity.Launch(launcher));
                Printer.Screen(Out);

                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (Console.IsInputRedirected) Out.WriteLine("> " + line);
                    if (line == "quit") break;
                    if (Run(() => Execute(line))) Printer.Screen(Out);
                }
            }
            return 0;
        }

        // Runs a command, prints what went wrong, then lets the app's continuations run. True: show the screen.
        static bool Run(Func<bool> action)
        {
            bool show = true;
            try { show = action(); }
            catch (Exception ex) { Report(ex); }
            Loop.Pump(Report);
            return show;
        }
        static bool Run(Action action) => Run(() => { action(); return true; });

        static void Report(Exception ex)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Out.WriteLine(ex is PhoneError ? "error: " + ex.Message : "exception: " + ex);
        }

        static string Respond(AlertRecord r)
        {
            string a = Answers.Count > 0 ? Answers.Dequeue() : Dialogs.DefaultResponder(r);
            if (r.Kind == "alert" && a != null)   // a button is answered by its text, whatever its case
                a = new[] { r.Accept, r.Cancel }.FirstOrDefault(b => string.Equals(b, a, StringComparison.OrdinalIgnoreCase)) ?? a;
            Out.WriteLine("   -> " + (a ?? "(cancel)"));
            return a;
        }

        static bool Execute(string line)
        {
            var parts = line.Split(new[] { ' ' }, 2);
            string cmd = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
            var args = rest.Split(new[] { ' ' }, 2);
            string name = args[0], value = args.Length > 1 ? args[1].Trim() : "";
            Element e = new[] { "type", "pick", "check", "date", "select", "tab" }.Contains(cmd) ? Ui.Named(name) : null;
            switch (cmd)
            {
                case "show": return true;
                case "tap": Tap(rest); return true;
                case "type":
                    if (Ui.Prop(e, "Points") is PropertyInfo trazo)   // a signature pad: the stroke drawn, "X,Y X,Y ..."
                    {
                        trazo.SetValue(e, value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(q => q.Split(','))
                            .Select(q => new Point(double.Parse(q[0], Inv), double.Parse(q[1], Inv))).ToList());
                        return true;
                    }
                    var prop = new[] { "Text", "Value", "Time", "Date" }.Select(p => Ui.Prop(e, p)).FirstOrDefault(p => p != null && p.CanWrite);
                    Need(prop != null && !(e is Label) && !Ui.IsButton(e), $"{name} takes no typing");
                    (e as VisualElement)?.Focus();
                    prop.SetValue(e, Parse(value, prop.PropertyType));
                    (e as VisualElement)?.Unfocus();
                    return true;
                case "pick":
                    Need(Ui.IsPicker(e), $"{name} is not a picker");
                    var items = Ui.Items(e);
                    int i = int.TryParse(value, out var n) ? n : items.FindIndex(x => Same(Ui.ItemText(e, x), value));
                    Need(i >= 0 && i < items.Count, $"{name} has no item {value} (items: {string.Join(" | ", items.Select(x => Ui.ItemText(e, x)))})");
                    Set(e, "SelectedIndex", i);
                    return true;
                case "check":
                    if (Ui.IsList(e))   // check LIST ROW: the check box of that row, its template bound to the row's item
                    {
                        var items2 = Ui.Items(e);
                        Need(int.TryParse(value, out var r) && r >= 0 && r < items2.Count, $"{name} has no row {value} ({items2.Count} rows)");
                        // The template makes a new cell bound to the row's item, not the cell on
                        // screen, so the toggle reaches the item only through that cell's
                        // bindings.
                        var cell = (Ui.P(e, "ItemTemplate") as DataTemplate)?.CreateContent() as Element;
                        if (cell != null) cell.BindingContext = items2[r];
                        e = Ui.Visible(cell).FirstOrDefault(x => Ui.Has(x, "IsChecked")) ?? throw new PhoneError($"{name} rows have no check box");
                    }
                    Need(Ui.Has(e, "IsChecked"), $"{name} cannot be checked");
                    Set(e, "IsChecked", !(Ui.P(e, "IsChecked") is bool c && c));
                    return true;
                case "date": Set(e, "Date", value); return true;
                case "select":
                    Need(Ui.IsList(e), $"{name} is not a list");
                    var rows = Ui.Items(e);
                    Need(int.TryParse(value, out var row) && row >= 0 && row < rows.Count, $"{name} has no row {value} ({rows.Count} rows)");
                    Choose(e, rows[row]);
                    return true;
                case "tab":   // a tap on the header in the native tab control
                    Need(Ui.Is(e, "TabView"), $"{name} is not a tab view");
                    var tabs = Ui.TabControl(e);
                    Need(int.TryParse(value, out var ti) && ti >= 0 && ti < tabs.Adapter.ItemsCount, $"{name} has no tab {value} ({tabs.Adapter.ItemsCount} tabs)");
                    tabs.SendTabTapped(ti);
                    return true;
                case "menu": Menu(rest); return true;
                case "answer": Answers.Enqueue(rest); Out.WriteLine($"(next answer: {rest})"); return false;
                case "gps":
                    var v = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => (double)Parse(x, typeof(double))).ToArray();
                    Need(v.Length == 3, "gps LAT LON ALT");
                    Xamarin.Essentials.Geolocation.SimulatedLocation = new Xamarin.Essentials.Location(v[0], v[1], v[2]);
                    Out.WriteLine($"(position: {v[0]} {v[1]} {v[2]})");
                    return false;
                case "back": Back(); return true;
                default: throw new PhoneError($"unknown command '{cmd}'; {Help}");
            }
        }

        static void Need(bool ok, string error) { if (!ok) throw new PhoneError(error); }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        static void Set(object e, string property, object value)
        {
            var p = Ui.Prop(e, property) ?? throw new PhoneError($"{e.GetType().Name} has no {property}");
            p.SetValue(e, value is string s ? Parse(s, p.PropertyType) : value);
        }

        static object Parse(string s, Type t)
        {
            if (t == typeof(string) || t == typeof(object)) return s;
            var u = Nullable.GetUnderlyingType(t);
            if (u != null && s == "") return null;
            u = u ?? t;
            try
            {
                if (u == typeof(DateTime)) return DateTime.ParseExact(s, new[] { "yyyy-MM-dd", "yyyy-MM-dd HH:mm" }, Inv, DateTimeStyles.None);
                if (u == typeof(TimeSpan)) return TimeSpan.Parse(s, Inv);
                return Convert.ChangeType(s, u, Inv);
            }
            catch (FormatException) { throw new PhoneError($"'{s}' is not a {u.Name}"); }
        }

        // A user's tap on a list row: choosing the selected row again re-selects it.
        static void Choose(object list, object item)
        {
            if (Equals(Ui.P(list, "SelectedItem"), item)) Set(list, "SelectedItem", null);
            Set(list, "SelectedItem", item);
        }

        static void Tap(string what)
        {
            var screen = Ui.Screen().ToList();
            var b = what.Contains("].") ? Ui.Named(what) : screen.FirstOrDefault(x => Ui.Name(x) == what && Ui.IsButton(x))
                ?? screen.FirstOrDefault(x => Ui.IsButton(x) && Same(Ui.P(x, "Text") as string, what));
            if (Ui.IsButton(b))
            {
                if (b is VisualElement v && !v.IsEnabled) throw new PhoneError($"{what} is disabled");
                b.GetType().GetMethod("SendClicked", Type.EmptyTypes).Invoke(b, null);
                return;
            }
            foreach (var list in screen.Where(Ui.IsList))   // a button on the selected row's card (its item template)
            {
                // As with check, a fresh card from the template stands in for the one on screen,
                // bound to the selected row, and its button is clicked there.
                if (!(Ui.P(list, "SelectedItem") is object row) || !(Ui.P(list, "ItemTemplate") is DataTemplate t) || !(t.CreateContent() is View card)) continue;
                card.BindingContext = row;
                var cb = Ui.Visible(card).FirstOrDefault(x => Ui.IsButton(x) && (x.StyleId == what || Same(Ui.P(x, "Text") as string, what)));
                if (cb != null) { cb.GetType().GetMethod("SendClicked", Type.EmptyTypes).Invoke(cb, null); return; }
            }
            foreach (var list in screen.Where(Ui.IsList))
            {
                var item = Ui.Items(list).FirstOrDefault(x => Same(Ui.ItemText(list, x), what));
                if (item != null) { Choose(list, item); return; }
            }
            throw new PhoneError(screen.Any(x => x.StyleId == what) ? $"{what} is not a button" : $"nothing to tap named or labelled '{what}'");
        }

        static void Menu(string title)
        {
            var md = Ui.Shell ?? throw new PhoneError("the app has no master-detail menu");
            if (!Ui.ShellOnTop()) throw new PhoneError("a popup or modal page covers the menu; close it first (back)");
            if (title == "") { md.IsPresented = true; return; }   // just open it
            var list = md.Master?.FindByName("ListViewMenu") as Element ?? Ui.Visible(md.Master).FirstOrDefault(Ui.IsList)
                ?? throw new PhoneError("the menu page has no list");
            var items = Ui.Items(list);
            var item = items.FirstOrDefault(x => Same(Ui.ItemText(list, x), title))
                ?? throw new PhoneError($"no menu entry '{title}' (entries: {string.Join(" | ", items.Select(x => Ui.ItemText(list, x)))})");
            md.IsPresented = true;
            Choose(list, item);
        }

        // Android's back button: top popup, else the open menu, else the navigation stack, else the top modal page.
        static void Back()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0) { PopupNavigation.Instance.PopAsync(); return; }
            if (Ui.OpenMenu() != null) { Ui.Shell.IsPresented = false; return; }
            for (Element e = Application.CurrentPage; e != null; e = e.Parent)
                if (e is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1) { nav.PopAsync(); return; }
            var app = Application.Current;
            if (app?.MainPage != null && app.MainPage.Navigation.ModalStack.Count > 0) { app.MainPage.Navigation.PopModalAsync(); return; }
            throw new PhoneError("nothing to go back to");
        }
    }

    // The app's UI thread: continuations posted while a command runs are run after it, on this thread.
    sealed class PhoneContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback Callback, object State)> _queue = new Queue<(SendOrPostCallback, object)>();
        int _operations;

        /// <summary>
        /// Posted work is only queued: unlike an Android UI thread, none of it runs until Pump is
        /// called after the current command.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { lock (_queue) { _queue.Enqueue((d, state)); Monitor.PulseAll(_queue); } }
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref _operations);
        public override void OperationCompleted() { Interlocked.Decrement(ref _operations); lock (_queue) Monitor.PulseAll(_queue); }
        public override SynchronizationContext CreateCopy() => this;

        // Runs what is queued; while an async void handler is still running, waits a little for its next step.
        public void Pump(Action<Exception> report)
        {
            while (true)
            {
                (SendOrPostCallback Callback, object State) work;
                lock (_queue)
                {
                    // While an async void handler is unfinished, waits up to 500 ms for its next
                    // step; if nothing is posted in that time Pump returns, and later
                    // continuations run at the next command's pump, where a phone would run them
                    // as soon as they are ready.
                    if (_queue.Count == 0 && Volatile.Read(ref _operations) > 0) Monitor.Wait(_queue, 500);
                    if (_queue.Count == 0) return;
                    work = _queue.Dequeue();
                }
                try { work.Callback(work.State); } catch (Exception ex) { report(ex); }
            }
        }
    }
}
