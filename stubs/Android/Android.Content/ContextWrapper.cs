// Stand-in for Android.Content.ContextWrapper (Mono.Android): a context that hands everything on to another one.
namespace Android.Content
{
    public class ContextWrapper : Context
    {
        /// <summary>
        /// Only stores the base context. Android's ContextWrapper hands its calls on to it.
        /// </summary>
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; }
    }
}
