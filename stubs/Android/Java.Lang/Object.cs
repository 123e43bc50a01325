// Stand-in for Java.Lang.Object (Mono.Android): the base of every Java-side object; nothing is held on a Java side here.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }
        protected Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}
