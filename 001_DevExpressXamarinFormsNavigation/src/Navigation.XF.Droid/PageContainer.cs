/*
 * An Android ViewGroup that hosts a single Xamarin.Forms renderer's view. Measuring is delegated
 * to that view. Layout converts the pixel bounds to Forms units, lays the Forms element out over
 * the whole area, and then updates the renderer.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Com.Devexpress.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Navigation.XF.Droid {
    class PageContainer : ViewGroup {
        public PageContainer(Context context, IVisualElementRenderer child, bool inFragment = false) : base(context) {
            this.AddView(child.View);
            Child = child;
            IsInFragment = inFragment;
            // GenerateViewId gives each container a unique Android view id.
            Id = GenerateViewId();
        }

        public IVisualElementRenderer Child { get; set; }
        public bool IsInFragment { get; set; }

        /// <summary>
        /// The standard Xamarin.Android handle constructor, used when the runtime wraps an existing
        /// Java instance.
        /// </summary>
        protected PageContainer(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom) {
            // The pixel size is converted with FromPixels because Forms layout works in
            // device-independent units.
            var width = Context.FromPixels(right - left);
            var height = Context.FromPixels(bottom - top);

            Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(Child.Element, new Rectangle(0, 0, width, height));

            Child.UpdateLayout();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            Child.View.Measure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(Child.View.MeasuredWidth, Child.View.MeasuredHeight);
        }
    }
}
