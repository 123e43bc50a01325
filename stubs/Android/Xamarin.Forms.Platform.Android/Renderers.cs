// Stand-in for Xamarin.Forms.Platform.Android (renderers): each Forms element is shown by the renderer registered for its
// type with [assembly: ExportRenderer] (read by Forms.Init), else by a plain default one; renderers draw nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Views;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>A native view group for a Forms element: follows the element's property changes until disposed.</summary>
    public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null) Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        public void UpdateLayout() { }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null) Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; private set; }
        protected void SetNativeControl(TNativeView control) { Control = control; AddView(control); }
    }

    sealed class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context) { }
    }

    public static class Platform
    {
        internal static readonly Dictionary<Type, Type> Renderers = new Dictionary<Type, Type>();
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Set = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        /// <summary>A new renderer for the element: the one registered for its type (or a base type), else the default one.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Type type = element.GetType(), renderer = null;
            while (type != null && !Renderers.TryGetValue(type, out renderer)) type = type.BaseType;
            var r = renderer != null ? (IVisualElementRenderer)Activator.CreateInstance(renderer, context) : new DefaultRenderer(context);
            r.SetElement(element);
            return r;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element) => Set.TryGetValue(element, out var r) ? r : null;
        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer) => Set.AddOrUpdate(element, renderer);

        /// <summary>Stub-only: the renderer an element on the screen is shown with: the one it has, else one made now with the
        /// activity's context through the registration and kept, as the platform does for the elements of the page it shows.</summary>
        public static IVisualElementRenderer Show(VisualElement element)
        {
            var r = GetRenderer(element);
            if (r == null) SetRenderer(element, r = CreateRendererWithContext(element, Forms.Context));
            return r;
        }
    }

    // Screen density 1: a pixel is a device-independent unit.
    public static class ContextExtensions
    {
        public static double FromPixels(this Context self, double pixels) => pixels;
        public static double ToPixels(this Context self, double dp) => dp;
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            global::Android.Graphics.Color.Argb((int)Math.Round(self.A * 255), (int)Math.Round(self.R * 255), (int)Math.Round(self.G * 255), (int)Math.Round(self.B * 255));
    }

    public static class FontExtensions
    {
        public static global::Android.Graphics.Typeface ToTypeface(this Font self) =>
            global::Android.Graphics.Typeface.Create(self.FontFamily, (global::Android.Graphics.TypefaceStyle)(int)self.FontAttributes);
    }

    public static class ViewExtensions
    {
        public static void RemoveFromParent(this AView view) => (view.Parent as ViewGroup)?.RemoveView(view);
    }
}
