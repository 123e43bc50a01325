/*
 * Is the Android base for the TabView and TabPage providers, filling in the platform pieces of
 * TabViewDataProviderBase. It creates item controllers and wraps Forms elements into native views
 * through RendererContainer. It also builds header models whose icons load in the background,
 * creates the templated view provider, and forwards each collection change to every registered
 * native listener. The explicit ITabViewDataProvider members forward to the base methods, which
 * lets TabViewDataProvider reach them through the interface.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Tabcontrol;
using Com.Devexpress.Navigation.Tabs.Models;
using DevExpress.XamarinForms.Core.Android;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Navigation.Droid;
using DevExpress.XamarinForms.Navigation.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Tasks = System.Threading.Tasks;
using View = Android.Views.View;

namespace Navigation.XF.Droid {
    abstract class TabsDataProviderAndroid<TContent> : TabViewDataProviderBase<TContent, TabControl, HeaderItemModel, View, IVisualElementRenderer, ITabControlAdapterItemsChangedListener>, ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener> where TContent : VisualElement {
        readonly Context nativeContext;
        public TabsDataProviderAndroid(Element tabElement, ITabControl tabControl, Context nativeContext) : base(tabElement, tabControl) {
            this.nativeContext = nativeContext;
        }
        protected override TabItemController<HeaderItemModel, View> CreateTabItemController(TabItem tabItem) {
            return new TabItemController(tabItem);
        }
        protected override void RaiseListenerChanged(ITabControlAdapterItemsChangedListener listener) { }
        /// <summary>
        /// Each Raise method calls the matching callback on every registered listener in
        /// registration order, passing the affected index where there is one.
        /// </summary>
        internal override void RaiseClearItems() {
            foreach(var listener in listeners)
                listener.OnClearItems();
        }
        internal override void RaiseReplaceItem(int newIndex) {
            foreach(var listener in listeners)
                listener.OnSetItem(newIndex);
        }
        internal override void RaiseRemoveItem(int oldIndex) {
            foreach(var listener in listeners)
                listener.OnRemoveItem(oldIndex);
        }
        internal override void RaiseAddItem(int newIndex) {
            foreach(var listener in listeners)
                listener.OnAddItem(newIndex);
        }
        internal override void RaiseContentTemplateChanged() {
            foreach(var listener in listeners)
                listener.OnContentTemplateChanged();
        }
        internal override void RaiseHeaderTemplateChanged() {
            foreach(var listener in listeners)
                listener.OnHeaderTemplateChanged();
        }
        internal override void RaiseContentChanged(int index) {
            foreach(var listener in listeners)
                listener.OnContentChanged(index);
        }
        internal override void RaiseHeaderContentChanged(int index) {
            foreach(var listener in listeners)
                listener.OnHeaderContentChanged(index);
        }
        protected override View WrapInContainer(VisualElement view) {
            // A Page reuses the renderer already attached to it, or creates one and registers it.
            // The renderer's view is detached from any earlier parent first, because an Android
            // view can have only one parent.
            if(view is Page) {
                var renderer = Platform.GetRenderer(view);
                if(renderer == null)
                    Platform.SetRenderer(view, renderer = Platform.CreateRendererWithContext(view, nativeContext));
                if(renderer.View.Parent != null)
                    renderer.View.RemoveFromParent();
                return new RendererContainer(nativeContext, renderer);
            }
            // Any other element is parented to the provider's parent field and gets a new renderer
            // on every call.
            view.Parent = this.parent;
            return new RendererContainer(nativeContext, Platform.CreateRendererWithContext(view, nativeContext));
        }
        /// <summary>
        /// A header built from a view has empty text, no icon and carries the view itself.
        /// </summary>
        protected override HeaderItemModel GetItemHeaderModel(View headerContent) {
            var resultModel = new HeaderItemModel("", null);
            resultModel.View = headerContent;
            return resultModel;
        }
        protected override HeaderItemModel GetItemHeaderModel(string headerText, ImageSource headerIcon) {
            // The model is returned at once with no icon. The drawable is converted on a
            // background task and assigned on the main thread once it is ready. If the conversion
            // throws, the message is written to the console and Icon is set to null.
            var resultModel = new HeaderItemModel(headerText, null);
            Tasks.Task.Factory.StartNew(
                async () => {
                    Drawable icon = null;
                    try { icon = await ImageConverter.ToDrawableAsync(headerIcon); }
                    catch(System.Exception ex) { System.Console.WriteLine(ex.Message); }
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => {
                        resultModel.Icon = icon;
                    });
                });
            return resultModel;
        }
        protected override View WrapViewContentIntoContainer(VisualElement view) {
            return WrapInContainer(view);
        }
        /// <summary>
        /// The templated provider receives the same Android context used for all renderers here.
        /// </summary>
        protected override TabViewTemplatedViewProviderBase<View, IVisualElementRenderer> CreateDataProvider(Element parent, DataTemplate contentTemplate, bool isContent) {
            return new TabViewTemplatedViewProvider(parent, contentTemplate, isContent, nativeContext);
        }
        HeaderItemModel ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.GetHeaderView(int index) {
            return base.GetHeaderView(index);
        }
        System.Collections.Generic.IList<HeaderItemModel> ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.GetHeaderViews() {
            return base.GetHeaderViews();
        }
        View ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.GetView(int index) {
            return base.GetView(index);
        }
        object ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.GetPage(int index) {
            return base.GetPage(index);
        }
        int ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.ItemsCount {
            get {
                return base.ItemsCount;
            }
        }
        void ITabViewDataProvider<HeaderItemModel, View, ITabControlAdapterItemsChangedListener>.AddListener(ITabControlAdapterItemsChangedListener listener) {
            base.AddListener(listener);
        }
    }
}
