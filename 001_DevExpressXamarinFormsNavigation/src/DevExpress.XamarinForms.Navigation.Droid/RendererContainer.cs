/*
 * Wraps a Xamarin.Forms renderer's native view in an Android ViewGroup and bridges the two layout
 * systems. Measuring converts Android pixel specs into Forms units, asks the Forms element for its
 * size, and reports exact pixel dimensions. Layout then places the element at the container's full
 * size and has the renderer update its native view.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DevExpress.XamarinForms.Navigation.Droid
{
    public class RendererContainer : ViewGroup
    {
        protected IVisualElementRenderer renderer;

        public RendererContainer(Context context, IVisualElementRenderer renderer) : base(context)
        {
            this.renderer = renderer;
            // Registers the renderer for its element with the platform before the native view is
            // added as the only child.
            Platform.SetRenderer(renderer.Element, renderer);
            AddView(renderer.View);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var widthSpecMode = MeasureSpec.GetMode(widthMeasureSpec);
            var heightSpecMode = MeasureSpec.GetMode(heightMeasureSpec);

            // An Unspecified spec becomes infinity, so the element is measured without a limit.
            // Exactly and AtMost both pass their pixel size converted to Forms units.
            var width = widthSpecMode == MeasureSpecMode.Unspecified ? double.PositiveInfinity : Context.FromPixels(MeasureSpec.GetSize(widthMeasureSpec));

            var height = heightSpecMode == MeasureSpecMode.Unspecified ? double.PositiveInfinity : Context.FromPixels(MeasureSpec.GetSize(heightMeasureSpec));

            var request = renderer.Element.Measure(width, height, MeasureFlags.IncludeMargins).Request;
            // Only an Unspecified side uses the element's request; otherwise the full offered size
            // is kept. For example, an Unspecified width with an 80-unit request at density 2
            // gives 160 px.
            var widthR = widthSpecMode == MeasureSpecMode.Unspecified ? request.Width : width;
            var heightR = heightSpecMode == MeasureSpecMode.Unspecified ? request.Height : height;

            var w = MeasureSpec.MakeMeasureSpec((int)Context.ToPixels(widthR), MeasureSpecMode.Exactly);
            var h = MeasureSpec.MakeMeasureSpec((int)Context.ToPixels(heightR), MeasureSpecMode.Exactly);
            SetMeasuredDimension(w, h);

        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var width = Context.FromPixels(right - left);
            var height = Context.FromPixels(bottom - top);
            Xamarin.Forms.Layout.LayoutChildIntoBoundingRegion(renderer.Element, new Rectangle(0, 0, width, height));

            renderer.UpdateLayout();
        }
    }
}
