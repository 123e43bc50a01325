// Stand-in for Android.Views (Mono.Android): views and view groups as a plain tree that is measured and laid out only
// when asked (Measure, Layout); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public interface IViewParent { }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    public class View : Java.Lang.Object
    {
        static int _lastId;
        int _measuredWidth, _measuredHeight;

        public View(Context context) { Context = context; }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public int Id { get; set; }
        public IViewParent Parent { get; internal set; }
        public Graphics.Color? BackgroundColor { get; private set; }
        // as Android: the measured size without the state bits above it
        public int MeasuredWidth => _measuredWidth & 0xFFFFFF;
        public int MeasuredHeight => _measuredHeight & 0xFFFFFF;

        public static int GenerateViewId() => Interlocked.Increment(ref _lastId);
        public virtual void SetBackgroundColor(Graphics.Color color) { BackgroundColor = color; }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);
        /// <summary>
        /// With Unspecified mode this stub still takes the spec's size, while Android's default
        /// measurement uses the view's minimum size then.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { _measuredWidth = measuredWidth; _measuredHeight = measuredHeight; }

        public static class MeasureSpec
        {
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size & 0x3FFFFFFF | (int)mode;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> _children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// An index out of range throws here, unlike Android, which returns null.
        /// </summary>
        public View GetChildAt(int index) => _children[index];
        /// <summary>
        /// No check that the child already has a parent, unlike Android, which throws
        /// IllegalStateException.
        /// </summary>
        public void AddView(View child) { _children.Add(child); child.Parent = this; }
        public void RemoveView(View view) { if (_children.Remove(view)) view.Parent = null; }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context) { Context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public Context Context { get; }
    }
}
