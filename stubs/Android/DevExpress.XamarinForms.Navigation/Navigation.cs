// Stand-in for the platform-neutral internals of DevExpress.XamarinForms.Navigation that its Android renderers (part 001)
// derive from: the tab data provider (one controller per tab, headers and views made once and cached), the tab item
// controller, the templated view provider, the font builder; and DevExpress.XamarinForms.Core.Android's ImageConverter.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Navigation
{
    public interface ITabViewDataProvider<THeader, TView, TListener> : IDisposable
    {
        int ItemsCount { get; }
        THeader GetHeaderView(int index);
        IList<THeader> GetHeaderViews();
        TView GetView(int index);
        object GetPage(int index);
        void AddListener(TListener listener);
    }
}

namespace DevExpress.XamarinForms.Navigation.Internal
{
    public abstract class TabViewDataProviderBase<TContent, TNative, THeader, TView, TRenderer, TListener> : IDisposable
        where TContent : VisualElement where THeader : class where TView : class
    {
        readonly Dictionary<TabItem, TabItemController<THeader, TView>> controllers = new Dictionary<TabItem, TabItemController<THeader, TView>>();
        protected readonly Element parent;
        protected readonly List<TListener> listeners = new List<TListener>();
        readonly INotifyCollectionChanged items;

        protected TabViewDataProviderBase(Element tabElement, ITabControl tabControl)
        {
            parent = tabElement;
            TabControl = tabControl;
            tabElement.PropertyChanged += TabControlChanged;
            items = (INotifyCollectionChanged)((tabElement as TabView)?.Items ?? (object)(tabElement as TabPage)?.Items);
            if (items != null) items.CollectionChanged += ItemsChanged;
        }

        /// <summary>Tabs added, removed, replaced or cleared: the listeners hear it; a tab that left drops its controller.</summary>
        void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var gone = e.Action == NotifyCollectionChangedAction.Reset ? controllers.Keys.ToList() : e.OldItems?.Cast<TabItem>().ToList();
            foreach (var tab in gone ?? new List<TabItem>()) if (controllers.Remove(tab, out var c)) c.Dispose();
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add: RaiseAddItem(e.NewStartingIndex); break;
                case NotifyCollectionChangedAction.Remove: RaiseRemoveItem(e.OldStartingIndex); break;
                case NotifyCollectionChangedAction.Replace: RaiseReplaceItem(e.NewStartingIndex); break;
                case NotifyCollectionChangedAction.Reset: RaiseClearItems(); break;
            }
        }

        public ITabControl TabControl { get; }
        public int ItemsCount => TabControl.ItemsCount;

        TabItemController<THeader, TView> Controller(TabItem tab)
        {
            if (!controllers.TryGetValue(tab, out var c))
            {
                controllers[tab] = c = CreateTabItemController(tab);
                c.ContentChanged = () => RaiseContentChanged(TabControl.GetIndex(tab));
                c.HeaderContentChanged = () => RaiseHeaderContentChanged(TabControl.GetIndex(tab));
            }
            return c;
        }

        /// <summary>The tab's header: its HeaderContent in a container, else one made from its text and icon; made once.</summary>
        public THeader GetHeaderView(int index)
        {
            var tab = TabControl.GetTab(index);
            var c = Controller(tab);
            if (c.CachedNativeHeader == null)
                c.CachedNativeHeader = tab.HeaderContent != null ? GetItemHeaderModel(WrapInContainer(tab.HeaderContent))
                    : GetHeaderFromItemsSourceWithoutTemplate(index) ?? GetHeaderFromItems(index);
            return c.CachedNativeHeader;
        }

        public IList<THeader> GetHeaderViews()
        {
            var headers = new List<THeader>();
            for (int i = 0; i < ItemsCount; i++) headers.Add(GetHeaderView(i));
            return headers;
        }

        /// <summary>The tab's content in a container; made once, until the content changes.</summary>
        public TView GetView(int index)
        {
            var tab = TabControl.GetTab(index);
            var c = Controller(tab);
            return c.CachedNativeView ?? (c.CachedNativeView = WrapViewContentIntoContainer(tab.Content));
        }

        public object GetPage(int index) => TabControl.GetTab(index).Content;

        protected THeader GetHeaderFromItems(int index)
        {
            var tab = TabControl.GetTab(index);
            return GetItemHeaderModel(tab.GetHeaderText(), tab.GetHeaderIcon());
        }

        /// <summary>The item header data members changed: every header is made anew.</summary>
        protected void UpdateItemHeader(string textDataMember, string iconDataMember)
        {
            foreach (var c in controllers.Values) c.CachedNativeHeader = null;
            RaiseHeaderTemplateChanged();
        }

        public void AddListener(TListener listener)
        {
            listeners.Add(listener);
            RaiseListenerChanged(listener);
        }

        protected virtual void TabControlChanged(object sender, PropertyChangedEventArgs e) { }

        public virtual void Dispose()
        {
            parent.PropertyChanged -= TabControlChanged;
            if (items != null) items.CollectionChanged -= ItemsChanged;
            foreach (var c in controllers.Values) c.Dispose();
            controllers.Clear();
        }

        protected abstract TabItemController<THeader, TView> CreateTabItemController(TabItem tabItem);
        protected abstract void RaiseListenerChanged(TListener listener);
        protected abstract TView WrapInContainer(VisualElement view);
        protected abstract TView WrapViewContentIntoContainer(VisualElement view);
        protected abstract THeader GetItemHeaderModel(TView headerContent);
        protected abstract THeader GetItemHeaderModel(string headerText, ImageSource headerIcon);
        protected abstract TabViewTemplatedViewProviderBase<TView, TRenderer> CreateDataProvider(Element parent, DataTemplate template, bool isContent);
        protected abstract THeader GetHeaderFromItemsSourceWithoutTemplate(int index);
        internal abstract void RaiseClearItems();
        internal abstract void RaiseReplaceItem(int newIndex);
        internal abstract void RaiseRemoveItem(int oldIndex);
        internal abstract void RaiseAddItem(int newIndex);
        internal abstract void RaiseContentTemplateChanged();
        internal abstract void RaiseHeaderTemplateChanged();
        internal abstract void RaiseContentChanged(int index);
        internal abstract void RaiseHeaderContentChanged(int index);
    }

    /// <summary>Keeps a tab's native header and view; the header gets the tab's settings when set, and follows them after.</summary>
    public abstract class TabItemController<THeader, TView> : IDisposable where THeader : class
    {
        THeader header;
        internal Action ContentChanged, HeaderContentChanged;
        protected readonly TabItem xfTabItem;

        protected TabItemController(TabItem tabItem)
        {
            xfTabItem = tabItem;
            tabItem.PropertyChanged += TabItemPropertyChanged;
        }

        public TView CachedNativeView { get; set; }
        public THeader CachedNativeHeader { get => header; set { header = value; ApplySettings(value); } }

        protected void RaiseItemContentChanged() => ContentChanged?.Invoke();
        protected void RaiseItemHeaderContentChanged() => HeaderContentChanged?.Invoke();
        protected abstract void ApplySettings(THeader cachedNativeHeader);
        protected virtual void TabItemPropertyChanged(object sender, PropertyChangedEventArgs e) { }
        public virtual void Dispose() => xfTabItem.PropertyChanged -= TabItemPropertyChanged;
    }

    /// <summary>Makes a native view from an item or header DataTemplate.</summary>
    public abstract class TabViewTemplatedViewProviderBase<TView, TRenderer>
    {
        protected TabViewTemplatedViewProviderBase(Element parent, DataTemplate template, bool isContent) { }
        protected abstract TRenderer CreateRenderer(VisualElement element);
        protected abstract TView GetRendererContainer(TRenderer renderer);
    }

    public static class FontBuilder
    {
        public static Font CreateFont(FontAttributes attributes, string family, double size) => Font.OfSize(family, size).WithAttributes(attributes);
    }
}

namespace DevExpress.XamarinForms.Core.Android
{
    public static class ImageConverter
    {
        /// <summary>A drawable for the image (none for no image); images are not decoded here.</summary>
        public static Task<global::Android.Graphics.Drawables.Drawable> ToDrawableAsync(ImageSource source) =>
            Task.FromResult(source == null ? null : new global::Android.Graphics.Drawables.Drawable());
    }
}
