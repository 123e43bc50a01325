// Stand-in for Xamarin.Forms (the app's UI toolkit): application, pages, navigation and dialogs; everything completes synchronously.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        internal static readonly List<Page> Modals = new List<Page>();
        Page _mainPage;
        ResourceDictionary _resources;
        bool _started;

        public Application()
        {
            Current = this;
            Modals.Clear();
            Rg.Plugins.Popup.Services.PopupNavigation.Reset();
        }

        public static Application Current { get; set; }

        /// <summary>Setting it before SendStart makes no page appear; after it, the new page appears.</summary>
        public Page MainPage
        {
            get => _mainPage;
            set
            {
                var old = _mainPage;
                // A null page is accepted here and simply clears MainPage. Xamarin.Forms throws
                // ArgumentNullException when MainPage is set to null.
                _mainPage = value;
                if (value != null) value.Parent = this;
                if (_started && Modals.Count == 0) { old?.SendDisappearing(); value?.SendAppearing(); }
            }
        }

        public ResourceDictionary Resources { get => _resources ?? (_resources = new ResourceDictionary()); set => _resources = value; }
        internal bool HasResources => _resources != null;
        public override IEnumerable<Element> LogicalChildren => One(MainPage);

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        /// <summary>What the platform does at launch: OnStart, then the current page (top modal or MainPage) appears.</summary>
        public void SendStart()
        {
            OnStart();
            _started = true;
            (Modals.LastOrDefault() ?? MainPage)?.SendAppearing();
        }

        /// <summary>Stub-only: the page the user sees: top popup, else top modal, else MainPage descended through MasterDetailPage.Detail and NavigationPage.CurrentPage.</summary>
        public static Page CurrentPage
        {
            get
            {
                var popups = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;
                if (popups.Count > 0) return popups[popups.Count - 1];
                return Descend(Modals.LastOrDefault() ?? Current?.MainPage);
            }
        }

        internal static Page Descend(Page p)
        {
            while (true)
            {
                if (p is MasterDetailPage m && m.Detail != null) p = m.Detail;
                else if (p is NavigationPage n && n.CurrentPage != null) p = n.CurrentPage;
                else return p;
            }
        }

        internal Task PushModal(Page page)
        {
            var below = Modals.LastOrDefault() ?? MainPage;
            page.Parent = this;
            Modals.Add(page);
            below?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            if (Modals.Count == 0) return Task.FromResult<Page>(null);
            var top = Modals[Modals.Count - 1];
            Modals.RemoveAt(Modals.Count - 1);
            top.SendDisappearing();
            (Modals.LastOrDefault() ?? MainPage)?.SendAppearing();
            return Task.FromResult(top);
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    sealed class PageNavigation : INavigation
    {
        readonly Page _owner;
        public PageNavigation(Page owner) { _owner = owner; }

        NavigationPage Nav
        {
            get
            {
                for (Element e = _owner; e != null; e = e.Parent) if (e is NavigationPage n) return n;
                return null;
            }
        }

        NavigationPage Need(string what) => Nav ?? throw new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
        static Application App => Application.Current ?? new Application();

        public IReadOnlyList<Page> NavigationStack => (IReadOnlyList<Page>)Nav?.Stack ?? new Page[0];
        public IReadOnlyList<Page> ModalStack => Application.Modals.ToList();
        public Task PushAsync(Page page) => Need("PushAsync").Push(page);
        public Task<Page> PopAsync() => Need("PopAsync").Pop();
        public Task PushModalAsync(Page page) => App.PushModal(page);
        public Task<Page> PopModalAsync() => App.PopModal();
    }

    public sealed class AlertRecord
    {
        /// <summary>"alert" or "prompt".</summary>
        public string Kind;
        public string Title, Message, Accept, Cancel;
        /// <summary>What the responder answered: the button text for alerts, the typed text (null = cancel) for prompts.</summary>
        public string Answer;
        public override string ToString() => $"[{Kind}] {Title}: {Message} ({Accept}/{Cancel}) -> {Answer}";
    }

    /// <summary>Stub-only: the one hook every DisplayAlert / DisplayPromptAsync goes through.</summary>
    public static class Dialogs
    {
        /// <summary>Every alert and prompt, in order.</summary>
        public static List<AlertRecord> Shown { get; } = new List<AlertRecord>();

        /// <summary>Answers a dialog: for alerts the chosen button's text (Accept means true), for prompts the typed text (null = cancel).
        /// The default answers one-button alerts with their button and everything else with null (cancel / false).</summary>
        public static Func<AlertRecord, string> Responder { get; set; } = DefaultResponder;

        public static string DefaultResponder(AlertRecord r) => r.Kind == "alert" && r.Accept == null ? r.Cancel : null;

        /// <summary>Raised before the dialog is answered.</summary>
        public static event Action<AlertRecord> Showing;

        internal static string Ask(AlertRecord r)
        {
            Shown.Add(r);
            Showing?.Invoke(r);
            r.Answer = (Responder ?? DefaultResponder)(r);
            return r.Answer;
        }
    }

    public class Page : VisualElement
    {
        INavigation _navigation;
        internal bool HasAppeared;

        public string Title { get; set; }
        public Thickness Padding { get; set; }
        /// <summary>
        /// IsBusy is only a stored flag here. In Xamarin.Forms, setting it on a page also makes the
        /// platform show a busy indicator while it is true.
        /// </summary>
        public bool IsBusy { get; set; }
        public INavigation Navigation => _navigation ?? (_navigation = new PageNavigation(this));

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }

        /// <summary>Makes the page (and the current page inside it) appear; no-op when it already has.</summary>
        public void SendAppearing()
        {
            if (HasAppeared) return;
            HasAppeared = true;
            OnAppearing();
            foreach (var p in Shown()) p.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!HasAppeared) return;
            HasAppeared = false;
            foreach (var p in Shown()) p.SendDisappearing();
            OnDisappearing();
        }

        internal virtual IEnumerable<Page> Shown() => Enumerable.Empty<Page>();

        /// <summary>One-button alert; its button is recorded as Cancel (as in Xamarin.Forms' signature).</summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Dialogs.Ask(new AlertRecord { Kind = "alert", Title = title, Message = message, Cancel = cancel });
            return Task.CompletedTask;
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var a = Dialogs.Ask(new AlertRecord { Kind = "alert", Title = title, Message = message, Accept = accept, Cancel = cancel });
            return Task.FromResult(a != null && a == accept);
        }

        /// <summary>
        /// The placeholder, keyboard and initialValue arguments are ignored here, so the answer
        /// comes only from Dialogs.Responder. Xamarin.Forms shows the placeholder, uses that
        /// keyboard, and starts the text field with initialValue.
        /// </summary>
        public Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", string placeholder = null, int maxLength = -1, Keyboard keyboard = default(Keyboard), string initialValue = "")
        {
            var a = Dialogs.Ask(new AlertRecord { Kind = "prompt", Title = title, Message = message, Accept = accept, Cancel = cancel });
            if (a != null && maxLength >= 0 && a.Length > maxLength) a = a.Substring(0, maxLength);
            return Task.FromResult(a);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View _content;
        public View Content { get => _content; set { if (_content != null) _content.Parent = null; _content = value; if (value != null) value.Parent = this; } }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }

    public class NavigationPage : Page
    {
        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage(Page root) { Push(root); }

        public Color BarBackgroundColor { get; set; }
        public Color BarTextColor { get; set; }
        public Page CurrentPage => Stack.LastOrDefault();
        public override IEnumerable<Element> LogicalChildren => Stack.ToList();
        internal override IEnumerable<Page> Shown() => CurrentPage == null ? Enumerable.Empty<Page>() : new[] { CurrentPage };

        public Task<Page> PopAsync() => Pop();

        internal Task Push(Page page)
        {
            var old = CurrentPage;
            page.Parent = this;
            Stack.Add(page);
            if (HasAppeared) { old?.SendDisappearing(); page.SendAppearing(); }
            return Task.CompletedTask;
        }

        internal Task<Page> Pop()
        {
            if (Stack.Count <= 1) return Task.FromResult<Page>(null);
            var top = Stack[Stack.Count - 1];
            Stack.RemoveAt(Stack.Count - 1);
            if (HasAppeared) { top.SendDisappearing(); CurrentPage.SendAppearing(); }
            return Task.FromResult(top);
        }
    }

    public class MasterDetailPage : Page
    {
        Page _master, _detail;
        bool _presented;

        public Page Master { get => _master; set { _master = value; if (value != null) value.Parent = this; if (HasAppeared) value?.SendAppearing(); } }

        /// <summary>Setting it (once this page has appeared) makes the new detail's current page appear.</summary>
        public Page Detail
        {
            get => _detail;
            set
            {
                var old = _detail;
                _detail = value;
                if (value != null) value.Parent = this;
                if (HasAppeared) { old?.SendDisappearing(); value?.SendAppearing(); }
            }
        }

        public bool IsPresented { get => _presented; set => Change(ref _presented, value); }
        public override IEnumerable<Element> LogicalChildren => new[] { Master, Detail }.Where(p => p != null);
        internal override IEnumerable<Page> Shown() => LogicalChildren.Cast<Page>();
    }
}
