// Stand-in for pDocCheckForGVTDDrivers.exe, the pen display's driver check that the originator
// and the administrator run: exit code 1 when the display manager driver is installed, 0 when not.
// Here the driver is the stand-in display switch (TopazTabletCapture.GemViewDisplay in
// pDocStandIns.dll), so the check reports it installed when that switch can be loaded from beside
// this program.
using System;

namespace pDocCheckForGVTDDrivers
{
    static class Program
    {
        [STAThread]
        static int Main()
        {
            Type displaySwitch = Type.GetType("TopazTabletCapture.GemViewDisplay, pDocStandIns", false);
            return displaySwitch != null ? 1 : 0;
        }
    }
}
