// Stand-in for the pen display SDK's utility namespace (SigUtil): the device and its encoded
// config cannot be had here. One pen display is reported attached, on the last screen.
using System.Windows.Forms;

namespace SigUtil
{
    /// <summary>Stand-in for the SDK's reader of pDocSDKConfig.enc: it reads and decodes nothing.</summary>
    public class ReadConfig
    {
        public object TabletDisplays { get; private set; }

        public void ReadConfigInfo(string encFile, string key)
        {
        }
    }

    /// <summary>Stand-in for the pen display query: one display attached, on the last screen.</summary>
    public class PenDisplay
    {
        public string ManfacturerName { get { return "GemView 10 Tablet Display"; } }

        public string UniqueID { get { return "0000000001"; } }

        public bool IsPenDisplayConnected(object tabletDisplays)
        {
            return true;
        }

        public int GetTDMonitorNumber()
        {
            return Screen.AllScreens.Length - 1;
        }
    }
}
