using System.Runtime.InteropServices;

namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// The Win32 HW_PROFILE_INFO block filled by GetCurrentHwProfile (123 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class HWProfile
    {
        public int dwDockInfo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 39)]
        public string szHwProfileGuid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szHwProfileName;
    }
}
