// Stand-in for Plugin.Connectivity (network state): connected unless a test or the phone says otherwise.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        /// <summary>True unless set false (stub-only setter).</summary>
        bool IsConnected { get; set; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        sealed class State : Abstractions.IConnectivity { public bool IsConnected { get; set; } = true; }
        public static Abstractions.IConnectivity Current { get; } = new State();
    }
}
