// Stand-in for WPF's System.Windows.SystemParameters (PresentationFramework, absent from Mono):
// only the tablet-PC flag, which is false on this machine (no Windows tablet services).
namespace System.Windows
{
    public static class SystemParameters
    {
        public static bool IsTabletPC { get { return false; } }
    }
}
