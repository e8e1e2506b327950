/*
 * Declares the PDFSigner form's shared types, Win32 imports and logger, and fits its button and
 * label fonts to the screen's DPI. DefaultStringTableButtons runs the font work in a fixed order.
 * First DefaultStringButtonFontSize picks _maxFontSize from _screenDPIX. Then
 * SetDefaultMaxTextSize sizes the zoom, page and information labels from _screenDPIX and the shape
 * of screen _ScreenNum. Last, Inner_pic_ButtonFont applies _maxFontSize to the buttons and heading
 * labels. _screenDPIX and _ScreenNum must be set before these run, and each helper catches its own
 * exceptions, so one failing helper does not stop the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AxWMPLib;
using log4net;
using SigUtil;
using System.Reflection;
using iTextSharp.text.pdf;
using WMPLib;
using ceTe.DynamicPDF.Rasterizer;
using log4net.Config;

namespace sytaNor
{
    /// <summary>
    /// PDFSigner.cs to facilitate signing of PDF document.
    /// </summary>
    public partial class PDFSigner : Form        
    {
        #region Public Struct
        /// <summary>
        /// struct to hold a rectangle
        /// </summary>
        public struct RECT
        {
            /// <summary>
            /// The fields stay in Win32 RECT order (left, top, right, bottom) because GetWindowRect
            /// fills this struct by position. Reordering them would swap the coordinates it
            /// returns.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        /// <summary>
        /// struct to hold a SecureOptions
        /// </summary>
        public struct SecureOptions
        {
            public bool HToolPreviousPage;
            public bool HToolNextPage;
            public bool Signing;
            public bool EditFormFields;
        }
        #endregion
        #region Private enum
        /// <summary>
        /// These are GetSystemMetrics indices. 76 and 77 give the origin of the virtual screen that
        /// spans all monitors, and 78 and 79 give its width and height.
        /// </summary>
        private enum SystemMetric : int
        {
            SM_XVIRTUALSCREEN = 76,
            SM_YVIRTUALSCREEN = 77,
            SM_CXVIRTUALSCREEN = 78,
            SM_CYVIRTUALSCREEN = 79,
        }
        /// <summary>
        /// Predefined Page level events
        /// </summary>
        public enum PageLevelEvents : int
        {
            /// <summary>
            /// The numbers are explicit so each event keeps a fixed integer code when cast to int.
            /// A new value must not reuse a code already taken.
            /// </summary>
            PageNavigation = 1,
            TextBoxChange = 2,
            RadioButtonSelectionChange = 3,
            ComboSelectionChange = 4,
            ListSelectionChange = 5,
            CheckBoxSelectionChange = 6,
            TextAnnotationChange = 7,
            SignatureFieldSigned = 8,
            ZoomIn = 9,
            ZoomOut = 10
        }
        /// <summary>
        ///  Document Level Events
        /// </summary>
        public enum DocumentLevelEvents : int
        {
            /// <summary>
            /// Both event enums start numbering at 1, so an integer code alone cannot tell a
            /// PageLevelEvents value from a DocumentLevelEvents value.
            /// </summary>
            Done = 1,
            Open = 2
        }
        /// <summary>
        /// EventType
        /// </summary>
        public enum EventType : int
        {
            PageLevel = 1,
            DocumentLevel = 2
        }
        #endregion
        #region Delegates
        private delegate void BUTTON_CLICK(object sender, EventArgs e);
        private delegate void PICBOX_MOUSEDOWN(object sender, MouseEventArgs e);
        private delegate int taggetPressure(uint nIndex, ref int lpOutput);
        #endregion
        #region Structures
        private struct AXIS
        {
            public int axMin;
            public int axMax;
        }
        private struct PACKETS
        {
            public int btn;
            public int X;
            public int Y;
            public int Press;
        }
        #endregion

        #region Win32
        /// <summary>
        /// WM_SYSCOMMAND with SC_MINIMIZE as its wParam asks a window to minimize, the same request
        /// its minimize button sends.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const string ERROR_MSG_VIDEO_COUNT_ZERO = "Unable to complete the operation. Could not find any video in the specified path.";
        private const string ERROR_MSG_IMAGES_COUNT_ZERO = "Unable to complete the operation. Could not find any image in the specified path.";

        /// <summary>
        /// SendNotifyMessage returns at once when the target window belongs to another thread,
        /// while SendMessage waits until the window procedure has handled the message.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SendNotifyMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetSystemMetrics(SystemMetric smIndex);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetWindowRect(System.Runtime.InteropServices.HandleRef hWnd, out RECT lpRect);
        /// <summary>
        /// Disabling redirection lets a 32-bit process on 64-bit Windows reach the real System32
        /// folder. The pointer it fills must be passed back to Wow64RevertWow64FsRedirection on the
        /// same thread to restore redirection.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);
        #endregion

        #region Logger
        /// <summary>
        /// The logger is named after the declaring type found by reflection, so log lines from this
        /// form carry the PDFSigner name and can be filtered per class in the log4net
        /// configuration.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Internal Methods

        private void DefaultStringTableButtons()
        {
            try
            {
                // Order matters here, because _maxFontSize must be chosen before
                // Inner_pic_ButtonFont reads it. The bool returned by DefaultStringButtonFontSize
                // is not checked, so at an unlisted DPI the buttons get whatever _maxFontSize
                // already held.
                DefaultStringButtonFontSize();
                SetDefaultMaxTextSize();
                Inner_pic_ButtonFont(_maxFontSize);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DefaultStringTableButtons :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Method to set Default font size - to adjust text into button in home screen
        /// </summary>
        /// <returns>True if a font size was set for the current DPI</returns>
        private bool DefaultStringButtonFontSize()
        {
            try
            {
                bool flag = false;
                // Only five exact DPI values are matched, and a value such as 110 or 200 sets
                // nothing and returns false. The sizes shrink as DPI grows so that points × DPI
                // stays near 1700 (18 × 96 = 1728, 14 × 120 = 1680, 8.9 × 192 ≈ 1709), which keeps
                // the rendered text about the same pixel height.
                if (this._screenDPIX == 96f)
                {
                    this._maxFontSize = 18f;
                    flag = true;
                }
                else if (this._screenDPIX == 120f)
                {
                    this._maxFontSize = 14f;
                    flag = true;
                }
                else if (this._screenDPIX == 144f)
                {
                    this._maxFontSize = 11.8f;
                    flag = true;
                }
                else if (this._screenDPIX == 168f)
                {
                    this._maxFontSize = 10.1f;
                    flag = true;
                }
                else if (this._screenDPIX == 192f)
                {
                    this._maxFontSize = 8.9f;
                    flag = true;
                }
                return flag;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DefaultStringButtonFontSize :: EXCEPTION :" + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Method to set Default maximum font size - to adjust text into button in home screen
        /// </summary>
        private void SetDefaultMaxTextSize()
        {
            try
            {
                // At 96 DPI, and at any DPI below 192 other than 120, 144 or 168, no branch runs
                // and the labels keep their designer fonts.
                if (this._screenDPIX == 120f)
                {
                    // Width less than height means the chosen screen is in portrait. In that case
                    // only the page number and information labels change, and lblZoomPercent keeps
                    // its font. Example: at 144 DPI on a 1080 × 1920 working area, lblPageNo
                    // becomes 12 pt and lblInformation 9.5 pt. A _ScreenNum outside
                    // Screen.AllScreens throws, and the catch below logs it.
                    if (Screen.AllScreens[this._ScreenNum].WorkingArea.Width < Screen.AllScreens[this._ScreenNum].WorkingArea.Height)
                    {
                        // Each label gets a new Font built from its own family, so only the size
                        // changes and the style is forced to Regular.
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 14.25f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 11.25f, System.Drawing.FontStyle.Regular);

                    }
                    else
                    {
                        this.lblZoomPercent.Font = new System.Drawing.Font(lblZoomPercent.Font.FontFamily, 14.25f, System.Drawing.FontStyle.Regular);
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 14.25f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 11f, System.Drawing.FontStyle.Regular);
                    }
                }
                else if (this._screenDPIX == 144f)
                {
                    if (Screen.AllScreens[this._ScreenNum].WorkingArea.Width < Screen.AllScreens[this._ScreenNum].WorkingArea.Height)
                    {
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 12f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 9.5f, System.Drawing.FontStyle.Regular);

                    }
                    else
                    {
                        this.lblZoomPercent.Font = new System.Drawing.Font(this.lblZoomPercent.Font.FontFamily, 12f, System.Drawing.FontStyle.Regular);
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 12f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 9.5f, System.Drawing.FontStyle.Regular);
                    }
                }
                else if (this._screenDPIX == 168f)
                {
                    if (Screen.AllScreens[this._ScreenNum].WorkingArea.Width < Screen.AllScreens[this._ScreenNum].WorkingArea.Height)
                    {
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 10f, FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 7.8f, System.Drawing.FontStyle.Regular);

                    }
                    else
                    {
                        this.lblZoomPercent.Font = new System.Drawing.Font(this.lblZoomPercent.Font.FontFamily, 10f, System.Drawing.FontStyle.Regular);
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 10f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 8f, System.Drawing.FontStyle.Regular);
                    }
                }
                else if (this._screenDPIX == 192f || this._screenDPIX > 192f)
                {
                    if (Screen.AllScreens[this._ScreenNum].WorkingArea.Width < Screen.AllScreens[this._ScreenNum].WorkingArea.Height)
                    {
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 9f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 6.8f, System.Drawing.FontStyle.Regular);

                    }
                    else
                    {
                        this.lblZoomPercent.Font = new System.Drawing.Font(this.lblZoomPercent.Font.FontFamily, 9f, System.Drawing.FontStyle.Regular);
                        this.lblPageNo.Font = new System.Drawing.Font(this.lblPageNo.Font.FontFamily, 9f, System.Drawing.FontStyle.Regular);
                        this.lblInformation.Font = new System.Drawing.Font(this.lblInformation.Font.FontFamily, 7f, System.Drawing.FontStyle.Regular);
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SetDefaultMaxTextSize :: EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Method to set Button font
        /// </summary>
        /// <param name="sizeF">font size</param>
        private void Inner_pic_ButtonFont(float sizeF)
        {
            try
            {
                // All six controls get the same size in bold, each keeping its own font family. If
                // one assignment throws, the controls after it keep their old fonts.
                btnDone.Font = new System.Drawing.Font(btnDone.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
                btnCancel.Font = new System.Drawing.Font(btnCancel.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
                btnClear.Font = new System.Drawing.Font(btnClear.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
                lblScroll.Font = new System.Drawing.Font(lblScroll.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
                lblZoom.Font = new System.Drawing.Font(lblZoom.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
                lblPages.Font = new System.Drawing.Font(lblPages.Font.FontFamily, sizeF, System.Drawing.FontStyle.Bold);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Inner_pic_ButtonFont :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion
    }
}
