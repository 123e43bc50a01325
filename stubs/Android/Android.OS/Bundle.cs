// Stand-in for Android.OS.Bundle (Mono.Android): saved instance state; the phone stand-in always starts fresh (null).
namespace Android.OS
{
    public class Bundle { }
}
