// Stand-in for the pen display SDK's pen API (SigUtil.Utilities and its GemView device object):
// there is no pen display here, so the device opens, reports its axis ranges and delivers no pen
// packets; pen input reaches the programs as ordinary mouse input instead.
using System;
using System.Threading;
using System.Windows.Forms;

namespace SigUtil
{
    /// <summary>State of the pen device, as reported by PenDeviceStateChanged.</summary>
    public enum PenDeviceState
    {
        Closed,
        Open,
        Error
    }

    /// <summary>One pen packet: desktop position and pressure (0 when the pen is up).</summary>
    public class PenData
    {
        public int desktopX;
        public int desktopY;
        public int pressure;
    }

    /// <summary>Range of one pen axis.</summary>
    public class AxisRange
    {
        public int minValue;
        public int maxValue;
    }

    /// <summary>The pen device of the attached display.</summary>
    public class GemViewDevice
    {
        public event Action<object, PenDeviceState> PenDeviceStateChanged;

        public PenDeviceState State { get; private set; }

        /// <summary>The pen axes span the screen the display is on (the last screen).</summary>
        public AxisRange XAxisRange { get; } = new AxisRange();

        public AxisRange YAxisRange { get; } = new AxisRange();

        public void Open()
        {
            System.Drawing.Rectangle bounds = Screen.AllScreens[Screen.AllScreens.Length - 1].Bounds;
            XAxisRange.minValue = bounds.Left;
            XAxisRange.maxValue = bounds.Right;
            YAxisRange.minValue = bounds.Top;
            YAxisRange.maxValue = bounds.Bottom;
            State = PenDeviceState.Open;
            PenDeviceStateChanged?.Invoke(this, State);
        }

        public void Close()
        {
            State = PenDeviceState.Closed;
            PenDeviceStateChanged?.Invoke(this, State);
        }

        /// <summary>Waits one device poll interval for packets; none ever arrive here.</summary>
        public bool GetPenPackets(out PenData[] packets)
        {
            Thread.Sleep(10);
            packets = new PenData[0];
            return false;
        }
    }

    /// <summary>Creates and holds the one pen device context of the process.</summary>
    public static class Utilities
    {
        public static GemViewDevice GemView { get; private set; }

        /// <summary>False: pen packets are hit-tested by the caller, not turned into mouse moves.</summary>
        public static bool SupportMouseEvent { get; set; }

        public static bool CreateAutoContextGemView()
        {
            if (GemView == null)
            {
                GemView = new GemViewDevice();
            }
            return true;
        }

        public static void DeleteGemView()
        {
            if (GemView != null)
            {
                GemView.Close();
                GemView = null;
            }
        }
    }

    /// <summary>Moves the mouse cursor to where a pen packet points.</summary>
    public static class MouseActivities
    {
        public static bool MoveMouseCursor(PenData packet)
        {
            Cursor.Position = new System.Drawing.Point(packet.desktopX, packet.desktopY);
            return true;
        }
    }
}
