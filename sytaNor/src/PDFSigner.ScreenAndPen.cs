/*
 * Shows the signing screen for a PDF on a pen tablet display and turns raw pen packets into clicks
 * on the form. LoadSigningScreen lays out the toolbars for the screen's orientation and DPI,
 * resets the session state, builds the scrolling panel, installs the signing certificate named in
 * the registry and opens the PDF; if a step fails it reports to the socket application and returns
 * to the home screen. InitNoDriverModeCapture records the screen geometry and the form-relative
 * rectangle of each toolbar button, then starts a thread running GetPointData. That thread polls
 * the tablet, tracks the first and last pressed points of each stroke and, when the pen lifts,
 * fires the button whose rectangle holds both points through ThreadClickButton or
 * ThreadPicBoxMouseDown; CloseNoDriverCapture sets the flag that ends the loop.
 * ShowConfirmationMessage shows the modal done dialog and either saves the signed file or restarts
 * capture.
 */
using pDocDuoConfigurationData;
using SigUtil;
using Utilities = SigUtil.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Media;
using System.Resources;
using System.Management;
using log4net;
using TopazTabletCapture;
using WMPLib;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Capture mode is closed before the modal dialog opens and, when the second button is
        /// chosen, is started again with InitializeNoDriverMode afterwards; the first button ends
        /// in SaveSignedPDFDocument instead.
        /// </summary>
        private void ShowConfirmationMessage()
        {
            CloseNoDriverMode();
            _dlgMessage = new frmMessageBox();
            _dlgMessage._Auto = true;
            _dlgMessage._screenNumber = _ScreenNum;
            _dlgMessage.mMessage = _doneMessageText;
            _dlgMessage.mContinue = _doneContinue;
            _dlgMessage.mCancel = _doneCancel;
            _dlgMessage.ButtonType = "done";
            _dlgMessage.mCaption = _caption;
            _dlgMessage._noDriverMode = _noDriverMode;
            _dlgMessage._tabletDisplayName = _tabletDisplayName;
            _dlgMessage._screenDPIX = _screenDPIX;
            // The panel's vertical scroll value is stored in _cursorYPos before ShowDialog blocks,
            // while the panel still holds it.
            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
            _dlgMessage.ShowDialog(this);

            // The result is read only if the field is still set once the dialog closes. The
            // clicked button is copied into a local and the field is then cleared, so a later call
            // builds a fresh dialog.
            if (_dlgMessage != null)
            {
                Int32 btnClicked = _dlgMessage._buttonClicked;
                _dlgMessage = null;

                // Button 1 disposes the confirmation timer before saving, so the timer cannot run
                // its callback during or after the save.
                if (btnClicked == 1)
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    SaveSignedPDFDocument();
                }
                else if (btnClicked == 2)
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    // Button 2 re-arms the named pipe only when no client is connected. The -1
                    // maximum-instances argument is the library's value for the largest number of
                    // server instances allowed, and the new stream is passed as the callback state
                    // for WaitForConnectionCallBack.
                    if (_pipeServer.IsConnected == false)
                    {
                        _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, -1, System.IO.Pipes.PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                        _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                    }

                    if (log.IsDebugEnabled)
                    {
                        log.Debug("User has clicked on I DO NOT AGREE button");
                    }
                    // The socket application gets code 3 with a false flag; the cursor is then
                    // restored and tablet capture starts again, so the user is back at the
                    // document.
                    SendPDFToSocketApp(3, false);
                    SetCursorPosition();
                    InitializeNoDriverMode();
                }
            }
        }

        /// <summary>
        /// Returns true once the capture thread has started and false if the device object cannot
        /// be created or any step throws. For one configured display name the device object on
        /// Utilities is deleted, created again and opened; for any other name the existing object
        /// is used as it stands.
        /// </summary>
        private bool InitNoDriverModeCapture()
        {
            try
            {
                if (_tabletDisplayName == "GemView 16 Tablet Display")
                {
                    Utilities.DeleteGemView();
                    if (Utilities.CreateAutoContextGemView() == false)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("InitNoDriverModeCapture :: Failed to Create GemView Object. ");
                        }
                        return false;
                    }
                    Utilities.GemView.Open();
                }

                // Fills m_TargetBonds, m_TargetWorkingArea and m_MaxScreenHeight through
                // GetScreenInformation, whose rules pick the rightmost screen when more than one
                // is attached.
                GetScreenInformation(ref m_TargetBonds, ref m_TargetWorkingArea, ref m_MaxScreenHeight);
                // The device's X and Y axis ranges are copied into m_Axis_X and m_Axis_Y.
                m_Axis_X.axMin = Utilities.GemView.XAxisRange.minValue;
                m_Axis_X.axMax = Utilities.GemView.XAxisRange.maxValue;
                m_Axis_Y.axMin = Utilities.GemView.YAxisRange.minValue;
                m_Axis_Y.axMax = Utilities.GemView.YAxisRange.maxValue;

                // State changes of the device are routed to GemView_PenDeviceStateChanged, which
                // only logs them.
                Utilities.GemView.PenDeviceStateChanged += GemView_PenDeviceStateChanged;

                // These system metrics describe the virtual screen, the rectangle that spans every
                // attached monitor.
                ScreenWidth = GetSystemMetrics(SystemMetric.SM_CXVIRTUALSCREEN);
                ScreenHeight = GetSystemMetrics(SystemMetric.SM_CYVIRTUALSCREEN);
                ScreenX = GetSystemMetrics(SystemMetric.SM_XVIRTUALSCREEN);
                ScreenY = GetSystemMetrics(SystemMetric.SM_YVIRTUALSCREEN);

                // captRct is the form's rectangle in desktop coordinates. GetPointData subtracts
                // its Left and Top from each packet's desktop position, which gives form-relative
                // points, the same space the button rectangles below use.
                GetWindowRect(new HandleRef(this, this.Handle), out captRct);

                // Button Bounds are relative to their tool strip, so the strip's offsets are
                // added: toolStrip2.Left for X and toolStrip1.Bottom for Y. For example, Bounds at
                // (40, 3), toolStrip2.Left 0 and toolStrip1.Bottom 50 give a rectangle whose
                // corner is at (40, 53).
                scrolldown_btn_rect = new System.Drawing.Rectangle(this.btnScrollDown.Bounds.Left + this.toolStrip2.Left, this.btnScrollDown.Bounds.Top + this.toolStrip1.Bottom, this.btnScrollDown.Width, this.btnScrollDown.Height);
                scrollup_btn_rect = new System.Drawing.Rectangle(this.btnScrollUp.Bounds.Left + this.toolStrip2.Left, this.btnScrollUp.Bounds.Top + this.toolStrip1.Bottom, this.btnScrollUp.Width, this.btnScrollUp.Height);
                zoomout_btn_rect = new System.Drawing.Rectangle(this.btnZoomOut.Bounds.Left + this.toolStrip2.Left, this.btnZoomOut.Bounds.Top + this.toolStrip1.Bottom, this.btnZoomOut.Width, this.btnZoomOut.Height);
                zoomin_btn_rect = new System.Drawing.Rectangle(this.btnZoomIn.Bounds.Left + this.toolStrip2.Left, this.btnZoomIn.Bounds.Top + this.toolStrip1.Bottom, this.btnZoomIn.Width, this.btnZoomIn.Height);

                prevpage_btn_rect = new System.Drawing.Rectangle(this.btnPreviousPage.Bounds.Left + this.toolStrip2.Left, this.btnPreviousPage.Bounds.Top + this.toolStrip1.Bottom, this.btnPreviousPage.Width, this.btnPreviousPage.Height);
                nextpage_btn_rect = new System.Drawing.Rectangle(this.btnNextPage.Bounds.Left + this.toolStrip2.Left, this.btnNextPage.Bounds.Top + this.toolStrip1.Bottom, this.btnNextPage.Width, this.btnNextPage.Height);

                // Clear, Cancel and Done lie on toolStrip3; only that strip's Left is added, and
                // no vertical offset is applied.
                clear_btn_rect = new System.Drawing.Rectangle(this.btnClear.Bounds.Left + toolStrip3.Left, this.btnClear.Bounds.Top, this.btnClear.Width, this.btnClear.Height);
                cancel_btn_rect = new System.Drawing.Rectangle(this.btnCancel.Bounds.Left + toolStrip3.Left, this.btnCancel.Bounds.Top, this.btnCancel.Width, this.btnCancel.Height);
                done_btn_rect = new System.Drawing.Rectangle(this.btnDone.Bounds.Left + toolStrip3.Left, this.btnDone.Bounds.Top, this.btnDone.Width, this.btnDone.Height);

                // The picture-box rectangle starts below lblInformation and is rebuilt only on the
                // signing screen; otherwise it keeps whatever value it had, and an empty rectangle
                // contains no point.
                if (_SigningScreen == true)
                {
                    inner_pic_rect = new System.Drawing.Rectangle(this._innerpic.Left, this.lblInformation.Bottom, this._innerpic.Width, this._innerpic.Height);
                }
                // The exit flag must be cleared before the thread starts, or the loop in
                // GetPointData would end at once; CloseNoDriverCapture sets it back to true.
                g_bExitThread = false;
                ThreadStart captStart = new ThreadStart(GetPointData);
                // Each call starts a new thread, and tt refers to the most recent one.
                tt = new Thread(captStart);
                tt.Start();
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("InitNoDriverModeCapture :: EXCEPTION = " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Writes the event argument, the device's current State and the name of the Error value to
        /// the debug log; capture is not changed, and exceptions are logged and swallowed.
        /// </summary>
        private void GemView_PenDeviceStateChanged(object sender, PenDeviceState args)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GemView_PenDeviceStateChanged :: PenDeviceState = " + args.ToString());
                }

                PenDeviceState state = Utilities.GemView.State;

                if (log.IsDebugEnabled)
                {
                    log.Debug("GemView_PenDeviceStateChanged :: GemViewState = " + state.ToString());
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("GemView_PenDeviceStateChanged :: PenDeviceState.Error = " + PenDeviceState.Error.ToString());
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GemView_PenDeviceStateChanged :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs on the capture thread until g_bExitThread becomes true. While pressure is above
        /// zero, the first point becomes td_x1/td_y1 and each later point overwrites td_x2/td_y2.
        /// On the first packet with zero pressure, the first rectangle in the checks below that
        /// holds both points wins. For example, a press at (45, 60) lifted after (48, 62) fires
        /// Scroll Down when its rectangle is (40, 53, 30, 30). A stroke with a single pressed
        /// packet leaves the second point at (0, 0).
        /// </summary>
        private void GetPointData()
        {
            try
            {
                PenData[] gemViewPacket;

                bool bPointdown = false;
                int td_x1 = 0, td_y1 = 0, td_x2 = 0, td_y2 = 0;

                while (g_bExitThread == false)
                {
                    // When no packets are waiting, Thread.Sleep(0) gives up the rest of the time
                    // slice and the loop polls again at once.
                    if (Utilities.GemView.GetPenPackets(out gemViewPacket))
                    {
                        for (int i = 0; i < gemViewPacket.Length; i++)
                        {
                            // When mouse events are supported, packets only move the system
                            // cursor, and none of the button handling below runs.
                            if (Utilities.SupportMouseEvent)
                            {
                                MouseActivities.MoveMouseCursor(gemViewPacket[i]);
                            }
                            else
                            {
                                // Target bounds that are still empty are filled from the screen at
                                // _ScreenNum, but only when more than one screen is attached.
                                if (m_TargetBonds.Width == 0 && m_TargetBonds.Height == 0)
                                {
                                    Screen[] sc = Screen.AllScreens;
                                    if (sc.Length > 1)
                                    {
                                        m_TargetBonds = sc[_ScreenNum].Bounds;
                                        m_TargetWorkingArea = sc[_ScreenNum].WorkingArea;
                                    }
                                }

                                // Converts the desktop position to form coordinates using the
                                // rectangle taken when capture started, so it does not follow
                                // later moves of the form.
                                int x = gemViewPacket[i].desktopX - captRct.Left;
                                int y = gemViewPacket[i].desktopY - captRct.Top;

                                if (gemViewPacket[i].pressure > 0)
                                {
                                    bPointdown = true;
                                    // A zero in either coordinate counts as "no first point yet",
                                    // so the first pressed point with both X and Y nonzero becomes
                                    // the start of the stroke.
                                    if (td_x1 == 0 || td_y1 == 0)
                                    {
                                        td_x1 = x; td_y1 = y;
                                    }
                                    else
                                    {
                                        td_x2 = x; td_y2 = y;
                                    }
                                }
                                else
                                {
                                    // While _btnClickInProgress is set, a lift checks no rectangle
                                    // and the stored points are not reset, so they carry over into
                                    // the next stroke.
                                    if (_btnClickInProgress == false)
                                    {
                                        if (bPointdown == true && (!(td_x1 == 0 && td_y1 == 0)))
                                        {
                                            // Scroll and zoom rectangles are checked only when the
                                            // target screen is wider than tall; in portrait
                                            // LoadSigningScreen hides those buttons.
                                            if (m_TargetBonds.Width > m_TargetBonds.Height)
                                            {
                                                if (scrolldown_btn_rect.Contains(td_x1, td_y1) && scrolldown_btn_rect.Contains(td_x2, td_y2))
                                                {
                                                    if (this.btnScrollDown.Enabled == true)
                                                    {
                                                        ThreadClickButton(btnScrollDown_Click);
                                                    }
                                                }
                                                else if (scrollup_btn_rect.Contains(td_x1, td_y1) && scrollup_btn_rect.Contains(td_x2, td_y2))
                                                {
                                                    if (this.btnScrollUp.Enabled == true)
                                                    {
                                                        ThreadClickButton(btnScrollUp_Click);
                                                    }
                                                }
                                                else if (zoomout_btn_rect.Contains(td_x1, td_y1) && zoomout_btn_rect.Contains(td_x2, td_y2))
                                                {
                                                    if (this.btnZoomOut.Enabled == true)
                                                    {
                                                        ThreadClickButton(btnZoomOut_Click);
                                                    }
                                                }
                                                else if (zoomin_btn_rect.Contains(td_x1, td_y1) && zoomin_btn_rect.Contains(td_x2, td_y2))
                                                {
                                                    if (this.btnZoomIn.Enabled == true)
                                                    {
                                                        ThreadClickButton(btnZoomIn_Click);
                                                    }
                                                }
                                            }

                                            // Page, Cancel, Clear and Done are checked in every
                                            // orientation, in this order, and a handler runs only
                                            // while its button is Enabled. If none matches, a
                                            // stroke whose two points both fall inside the picture
                                            // box is passed on as a mouse-down.
                                            if (prevpage_btn_rect.Contains(td_x1, td_y1) && prevpage_btn_rect.Contains(td_x2, td_y2))
                                            {
                                                if (this.btnPreviousPage.Enabled == true)
                                                {
                                                    ThreadClickButton(btnPreviousPage_Click);
                                                }
                                            }
                                            else if (nextpage_btn_rect.Contains(td_x1, td_y1) && nextpage_btn_rect.Contains(td_x2, td_y2))
                                            {
                                                if (this.btnNextPage.Enabled == true)
                                                {
                                                    ThreadClickButton(btnNextPage_Click);
                                                }
                                            }
                                            else if (cancel_btn_rect.Contains(td_x1, td_y1) && cancel_btn_rect.Contains(td_x2, td_y2))
                                            {
                                                if (this.btnCancel.Enabled == true)
                                                {
                                                    ThreadClickButton(btnCancel_Click);
                                                }
                                            }
                                            else if (clear_btn_rect.Contains(td_x1, td_y1) && clear_btn_rect.Contains(td_x2, td_y2))
                                            {
                                                if (this.btnClear.Enabled == true)
                                                {
                                                    ThreadClickButton(btnClear_Click);
                                                }
                                            }
                                            else if (done_btn_rect.Contains(td_x1, td_y1) && done_btn_rect.Contains(td_x2, td_y2))
                                            {
                                                if (this.btnDone.Enabled == true)
                                                {
                                                    ThreadClickButton(btnDone_Click);
                                                }
                                            }
                                            else if (inner_pic_rect.Contains(td_x1, td_y1) && inner_pic_rect.Contains(td_x2, td_y2))
                                            {
                                                // The picture box gets the position of the lifting
                                                // packet (x, y), not the stored stroke points;
                                                // ThreadPicBoxMouseDown converts it to picture
                                                // coordinates.
                                                ThreadPicBoxMouseDown(new PICBOX_MOUSEDOWN(_innerpic_MouseDown), x, y);
                                            }
                                            // After every check the stored stroke resets to zero,
                                            // so the next press starts a new first point.
                                            td_x1 = 0; td_y1 = 0; td_x2 = 0; td_y2 = 0;
                                        }
                                    }
                                    // The pressed flag clears on each zero-pressure packet, so
                                    // hovering packets after a lift do not trigger a second check.
                                    bPointdown = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(0);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and so the thread; packets are not read again until
                // InitNoDriverModeCapture starts a new thread.
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain :: GetPoints :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Invoke runs the handler on the UI thread and blocks until it returns, so
        /// _btnClickInProgress stays set for the whole handler. Sender and EventArgs are both
        /// passed as null. An exception clears the flag and is dropped without logging.
        /// </summary>
        private void ThreadClickButton(BUTTON_CLICK click_fun)
        {
            try
            {
                this._btnClickInProgress = true;
                if (this.InvokeRequired)
                    this.Invoke(click_fun, new object[] { null, null });
                else
                    click_fun(null, null);
                this._btnClickInProgress = false;
            }
            catch (Exception)
            {
                this._btnClickInProgress = false;
            }
        }

        /// <summary>
        /// Converts a form-relative pen position to picture-box coordinates. AutoScrollPosition.Y
        /// is zero or negative, so subtracting it adds the scrolled distance: pen Y 300,
        /// lblInformation.Bottom 100 and a panel scrolled 250 down (-250) give 300 - 100 + 250 =
        /// 450.
        /// </summary>
        private void ThreadPicBoxMouseDown(PICBOX_MOUSEDOWN picBoxDown, int picX, int picY)
        {
            try
            {
                picY = picY - this.lblInformation.Bottom - this._pnlDefaultPanel.AutoScrollPosition.Y;
                // _innerpic.Left already includes the horizontal scroll offset of the panel.
                picX = picX - this._pnlDefaultPanel.Left - this._innerpic.Left;
                // The synthetic event reports the left button, a click count of 1 and a wheel
                // delta of 1.
                MouseEventArgs e = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, picX, picY, 1);
                if (this.InvokeRequired)
                    this.Invoke(picBoxDown, new object[] { null, e });
                else
                    picBoxDown(null, e);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(ex.Message);
                }
            }
        }

        /// <summary>
        /// With several screens, bonds.X starts at 0 and a screen replaces the result only when its
        /// Bounds.X is greater than the current one, so the rightmost screen right of the origin
        /// wins. If none lies right of the origin, bonds keeps its incoming size with X set to 0.
        /// max_height becomes the lowest bottom edge of any screen: 1920x1080 at (0,0) plus
        /// 1280x800 at (1920,0) picks the second screen and gives 1080. With one screen the primary
        /// screen's values are used.
        /// </summary>
        private void GetScreenInformation(ref System.Drawing.Rectangle bonds, ref System.Drawing.Rectangle working_area, ref int max_height)
        {
            try
            {
                Screen[] sc = Screen.AllScreens;
                if (sc.Length > 1)
                {
                    bonds.X = 0;
                    max_height = 0;
                    foreach (Screen s in sc)
                    {
                        if (bonds.X < s.Bounds.X)
                        {
                            bonds = s.Bounds;
                            working_area = s.WorkingArea;
                        }
                        if (s.Bounds.Y + s.Bounds.Height > max_height)
                        {
                            max_height = s.Bounds.Y + s.Bounds.Height;
                        }
                    }
                }
                else
                {
                    bonds = Screen.PrimaryScreen.Bounds;
                    working_area = Screen.PrimaryScreen.WorkingArea;
                    max_height = Screen.PrimaryScreen.Bounds.Height;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled == true)
                {
                    log.Debug("GetScreenInformation :: EXCEPTION : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Only sets the exit flag; the capture thread sees it on its next pass of the loop. The
        /// thread is not joined here and the device is not closed.
        /// </summary>
        private void CloseNoDriverCapture()
        {
            try
            {
                g_bExitThread = true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CloseNoDriverDrawing :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds the signing screen for _orgPDFFile. Most failures send code 2 with a true flag to
        /// the socket application and then call StartHomeScreen; an invalid monitor choice returns
        /// without going home, a false SetSystemInformation returns with nothing reported here, and
        /// an OpenPDFFile result of 1 sends a false flag instead. Any exception takes the
        /// code-2-and-home path.
        /// </summary>
        private void LoadSigningScreen()
        {
            try
            {
                HideHomeScreen();

                timerSlideShow.Stop();
                // The signature-capture configuration must exist before any layout work.
                if (System.IO.File.Exists(_configurationFilePath))
                {
                    LoadSignatureCaptureData();
                }
                else
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("Unable to load the ConfigurationData file.");
                    }
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return;
                }
                int scrollWidth = 0, zoomWidth = 0, pagesWidth = 0;
                btnNextPage.Enabled = false;
                _zoomPercentage = 100;
                toolStrip3.Width = _toolStrip3Width;

                // Each load resets the confirmation timeout to 30000 milliseconds and drops the
                // old timer reference.
                _confirmationTimeout = 30000;
                _timer = null;
                Screen[] source = Screen.AllScreens;
                // Screen index 1 with only one screen attached is treated as an invalid tablet
                // selection.
                if ((source.Length == 1) && (_ScreenNum == 1))
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("Tablet display monitor selection is invalid.");
                    }
                    SendPDFToSocketApp(2, true);
                    return;
                }

                // Separator widths are scaled against a 1920-pixel reference. The original widths
                // are captured once, while _orglblPagesWidth is still 0. Above 96 DPI they are
                // captured, reduced by 33, only for one named display in landscape, so in other
                // high-DPI cases they stay 0 and no scaling happens.
                _orgMaxWidth = 1920;
                int screenWidth = Screen.AllScreens[_ScreenNum].Bounds.Width;
                if (_orglblPagesWidth == 0)
                {
                    if (_screenDPIX > 96)
                    {
                        if ((_tabletDisplayName == "GemView 7 Tablet Display") && (this.Width > this.Height))
                        {
                            _orglblScrollWidth = lblSep1.Width - 33;
                            _orglblZoomWidth = lblSep2.Width - 33;
                            _orglblPagesWidth = lblSep3.Width - 33;
                        }
                    }
                    else
                    {
                        _orglblScrollWidth = lblSep1.Width;
                        _orglblZoomWidth = lblSep2.Width;
                        _orglblPagesWidth = lblSep3.Width;
                    }
                }
                if (_orglblPagesWidth != 0)
                {
                    // Multiplying before the integer division keeps precision; an original width
                    // of 120 on a 1280-wide screen becomes 120 * 1280 / 1920 = 80.
                    scrollWidth = _orglblScrollWidth * screenWidth / _orgMaxWidth;
                    zoomWidth = _orglblZoomWidth * screenWidth / _orgMaxWidth;
                    pagesWidth = _orglblPagesWidth * screenWidth / _orgMaxWidth;
                    _orgLlblSep7Width = lblSep7.Width;
                }
                toolStrip1.Width = screenWidth;
                toolStrip2.Width = screenWidth;

                // In landscape, the Clear, Cancel and Done widths and the extra toolStrip3 width
                // depend on the string table name, the display name and the DPI. toolStrip3 is
                // then aligned to the right edge, and the other strips are capped at the width
                // left over plus 5.
                if (this.Width > this.Height)
                {
                    _orgMaxWidth = 1920;
                    lblZoom.Visible = true;
                    btnZoomOut.Visible = true;
                    btnZoomIn.Visible = true;
                    lblZoomPercent.Visible = true;
                    lblSep2.Visible = true;
                    lblSep5.Visible = true;
                    lblInformation.Width = this.Width;
                    lblInformation.Top = this.toolStrip3.Bottom;
                    toolStrip2.MaximumSize = new Size((this.Width - toolStrip3.Width) + 5, toolStrip2.Height);
                    toolStrip1.MaximumSize = new Size((this.Width - toolStrip3.Width) + 5, toolStrip1.Height);

                    if (_stringTblName == "pDocSignerDuoTD_Strings")
                    {
                        if (_screenDPIX > 96)
                        {
                            btnClear.Width = 140;
                            btnCancel.Width = 140;
                            btnDone.Width = 140;
                            toolStrip3.Width = toolStrip3.Width + 75;
                        }
                        else
                        {
                            btnClear.Width = 120;
                            btnCancel.Width = 120;
                            btnDone.Width = 120;
                            toolStrip3.Width = toolStrip3.Width + 10;
                        }
                    }
                    else if (_tabletDisplayName != "GemView 7 Tablet Display")
                    {
                        // The test passes for any DPI of 96 or above.
                        if (_screenDPIX > 96 || _screenDPIX == 96)
                        {
                            btnClear.Width = 140;
                            btnCancel.Width = 140;
                            btnDone.Width = 140;
                            toolStrip3.Width = toolStrip3.Width + 75;
                        }
                    }
                    else if (_screenDPIX > 96)
                    {
                        btnClear.Width = 140;
                        btnCancel.Width = 140;
                        btnDone.Width = 140;
                        toolStrip3.Width = toolStrip3.Width + 75;
                    }
                    else
                    {
                        toolStrip3.Width = toolStrip3.Width + 10;
                    }

                    toolStrip3.Left = this.Width - toolStrip3.Width;
                    btnZoomIn.Enabled = false;
                    // Separators are resized only when the screen is not 1920 wide and the
                    // originals were captured. Under the other string table each scaled width is
                    // halved, so the 80 of the earlier example becomes 40 on both sides.
                    if (this._orgMaxWidth != screenWidth && _orglblScrollWidth != 0)
                    {
                        if (_stringTblName == "pDocSignerDuoTD_Strings")
                        {
                            lblSep1.Width = scrollWidth;
                            lblSep4.Width = scrollWidth;

                            lblSep2.Width = zoomWidth;
                            lblSep5.Width = zoomWidth;

                            lblSep3.Width = pagesWidth;
                            lblSep6.Width = pagesWidth;
                        }
                        else
                        {
                            lblSep1.Width = scrollWidth / 2;
                            lblSep4.Width = scrollWidth / 2;

                            lblSep2.Width = zoomWidth / 2;
                            lblSep5.Width = zoomWidth / 2;

                            lblSep3.Width = pagesWidth / 2;
                            lblSep6.Width = pagesWidth / 2;
                        }
                        // With automatic confirmation, lblSep7 gets a fixed 210 pixels and its
                        // stored original width is set to 0; otherwise it goes back to the stored
                        // width.
                        if (_automaticallyConfirmSign == true)
                        {
                            _orgLlblSep7Width = 0;
                            lblSep7.Width = _orgLlblSep7Width + 210;
                        }
                        else
                        {
                            lblSep7.Width = _orgLlblSep7Width;
                        }
                    }
                }
                else if (this.Width < this.Height)
                {
                    _orgMaxWidth = 1080;
                    btnScrollDown.Visible = false;
                    btnScrollUp.Visible = false;
                    lblScroll.Visible = false;
                    lblZoom.Visible = false;
                    btnZoomOut.Visible = false;
                    btnZoomIn.Visible = false;
                    lblZoomPercent.Visible = false;
                    lblSep2.Visible = false;
                    lblSep5.Visible = false;
                    lblSep7.Visible = false;
                    lblInformation.Top = this.toolStrip3.Bottom;
                    lblInformation.Width = this.Width;
                    if (_tabletDisplayName == "GemView 7 Tablet Display")
                    {
                        lblSep1.Visible = false;
                        lblSep3.Visible = false;
                        lblSep4.Visible = false;
                        lblSep6.Visible = false;
                        toolStripLabel1.Visible = false;

                    }
                    toolStrip3.Left = this.Width - toolStrip3.Width;
                    // With automatic confirmation the right-hand strip is exactly as wide as Clear
                    // plus Done. Because the width can change here, toolStrip3.Left is computed
                    // again below.
                    if (_automaticallyConfirmSign == true)
                    {
                        toolStrip3.Width = btnClear.Width + btnDone.Width;
                    }
                    else
                    {
                        if (_stringTblName == "pDocSignerDuoTD_Strings")
                        {
                            if (_screenDPIX > 96)
                            {
                                btnClear.Width = 140;
                                btnCancel.Width = 140;
                                btnDone.Width = 140;
                                if (_tabletDisplayName == "GemView 7 Tablet Display")
                                {
                                    lblPageNo.Width = 93;
                                }
                                toolStrip3.Width = toolStrip3.Width + 50;
                            }
                            else
                            {
                                btnClear.Width = 120;
                                btnCancel.Width = 120;
                                btnDone.Width = 120;
                            }
                        }
                        else if (_tabletDisplayName != "GemView 7 Tablet Display")
                        {
                            if (_screenDPIX > 96 || _screenDPIX == 96)
                            {
                                btnClear.Width = 140;
                                btnCancel.Width = 140;
                                btnDone.Width = 140;
                                toolStrip3.Width = toolStrip3.Width + 50;
                            }
                        }
                        else if (_screenDPIX > 96)
                        {
                            btnClear.Width = 140;
                            btnCancel.Width = 140;
                            btnDone.Width = 140;
                            if (_tabletDisplayName == "GemView 7 Tablet Display")
                            {
                                lblPageNo.Width = 93;
                            }
                            toolStrip3.Width = toolStrip3.Width + 50;
                        }
                    }
                    toolStrip2.MaximumSize = new Size((this.Width - toolStrip3.Width) + 5, toolStrip2.Height);
                    toolStrip1.MaximumSize = new Size((this.Width - toolStrip3.Width) + 5, toolStrip1.Height);
                    toolStrip3.Left = this.Width - toolStrip3.Width;

                    // In portrait lblSep3 is pagesWidth / 8; for example, a pagesWidth of 80 gives
                    // 80 / 2 / 4 = 10.
                    if (this._orgMaxWidth != screenWidth)
                    {
                        int i = pagesWidth / 2;
                        lblSep3.Width = i / 4;
                        if (_stringTblName == "pDocSignerDuoTD_Strings")
                        {
                            lblSep4.Width = scrollWidth / 2;
                            lblSep6.Width = pagesWidth / 2;
                            if (_screenDPIX > 96 && _tabletDisplayName != "GemView 7 Tablet Display")
                            {
                                lblPages.Width = 200;
                                // 200 / 1.3 is about 153.8, which Convert.ToInt32 rounds to 154.
                                lblPages.Width = System.Convert.ToInt32(lblPages.Width / 1.3f);
                            }
                        }
                        else if (_tabletDisplayName != "GemView 7 Tablet Display")
                        {
                            lblSep4.Width = scrollWidth / 4;
                            lblSep6.Width = pagesWidth / 4;
                            lblPages.Width = 200;
                            lblPages.Width = System.Convert.ToInt32(lblPages.Width / 1.3f);
                        }
                        toolStrip3.Left = this.Width - toolStrip3.Width;
                        // After this resizing the two left strips are capped at the width left
                        // over plus 25, not plus 5.
                        toolStrip2.MaximumSize = new Size((this.Width - toolStrip3.Width) + 25, toolStrip2.Height);
                        toolStrip1.MaximumSize = new Size((this.Width - toolStrip3.Width) + 25, toolStrip1.Height);
                    }
                }
                // The status bar is created only once; _isStatusBarPresent keeps later loads from
                // adding a second one.
                if (_isStatusBarPresent == false)
                {
                    CreateStatusBar();
                }
                // The product-mode folder under the common application data folder must already
                // exist, or loading stops.
                _configFileDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                _configFileDir = _configFileDir + @"\" + _productMode;

                if (Directory.Exists(_configFileDir) == false)
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("Unable to locate the directory path.");
                    }
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return;
                }

                // IsTabletPC is read from the WPF system parameters.
                _isNotPC = System.Windows.SystemParameters.IsTabletPC;
                _lstMultiSelect = false;
                // The current culture is cloned with "." as the decimal separator and "," as the
                // group separator and set on this thread, so numbers formatted or parsed here
                // follow that pattern whatever the user's locale.
                _pDocCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                _pDocCulture.NumberFormat.NumberDecimalSeparator = ".";
                _pDocCulture.NumberFormat.NumberGroupSeparator = ",";
                Thread.CurrentThread.CurrentCulture = _pDocCulture;
                Thread.CurrentThread.CurrentUICulture = _pDocCulture;

                _pencilWidth = 2F;

                this.Text = _caption;

                // Each load builds a new picture box. Mouse-move, mouse-up and double-click are
                // wired here; mouse-down is not attached here and reaches _innerpic_MouseDown
                // through ThreadPicBoxMouseDown.
                _innerpic = new PictureBox();
                _innerpic.MouseMove += new MouseEventHandler(_innerpic_MouseMove);
                _innerpic.MouseUp += new MouseEventHandler(_innerpic_MouseUp);
                _innerpic.MouseDoubleClick += new MouseEventHandler(_innerpic_MouseDoubleClick);

                // A new session starts with no changes, audit records or visited pages of the last.
                _dirty = false;
                _formDirty = false;
                _AuditInfo.Clear();
                _pagesViewed.Clear();
                _openPwdDlg = false;
                _textBoxDirty = false;
                _chkBoxDirty = false;
                _comboBoxDirty = false;
                _listBoxDirty = false;
                _radioBtnDirty = false;
                _textAnnotDirty = false;

                if (_innerpic != null)
                {
                    _innerpic.Image = null;
                }
                // A new gray panel is built on each load and added to Controls. In portrait its
                // height leaves out toolStrip3, the information label and the status bar; in
                // landscape it leaves out toolStrip1, toolStrip2, the label and the status bar.
                // The later Size assignment sets the width back to the form's width.
                _pnlDefaultPanel = new Panel();
                _pnlDefaultPanel.BackColor = System.Drawing.Color.Gray;
                if (this.Width < this.Height)
                {
                    _pnlDefaultPanel.Size = new System.Drawing.Size(this.Width, this.Height - this.toolStrip3.Height - this.lblInformation.Height-this.mainStatusBar.Height);
                    _pnlDefaultPanel.AutoScroll = true;
                    _pnlDefaultPanel.Location = new System.Drawing.Point(0, lblInformation.Height);
                    _pnlDefaultPanel.AutoScroll = true;
                    _pnlDefaultPanel.Width = this.Width;
                    _pnlDefaultPanel.Top = this.lblInformation.Bottom;
                    _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(10, 10);
                }
                else if (this.Width > this.Height)
                {
                    _pnlDefaultPanel.Location = new System.Drawing.Point(0, lblInformation.Height);
                    _pnlDefaultPanel.AutoScroll = true;
                    _pnlDefaultPanel.Width = this.Width - 50;
                    _pnlDefaultPanel.Top = this.lblInformation.Bottom;
                    _pnlDefaultPanel.Size = new System.Drawing.Size(this.Width, this.Height - this.toolStrip1.Height - this.toolStrip2.Height - this.lblInformation.Height -this.mainStatusBar.Height);
                    _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(10, 10);
                }

                _pnlDefaultPanel.BorderStyle = BorderStyle.None;
                // Scroll and mouse handlers are attached; the three mouse handlers at the end of
                // this class track a drag across the panel.
                _pnlDefaultPanel.Scroll += new ScrollEventHandler(_pnlDefaultPanel_Scroll);
                _pnlDefaultPanel.MouseDown += (_pnlDefaultPanel_MouseDown);
                _pnlDefaultPanel.MouseMove += (_pnlDefaultPanel_MouseMove);
                _pnlDefaultPanel.MouseUp += (_pnlDefaultPanel_MouseUp);
                this.Controls.Add(_pnlDefaultPanel);

                _openPwd = string.Empty;
                _encoding = new UTF8Encoding();
                // Without a reader, permissions are set as for an unencrypted document; otherwise
                // they follow the reader's encryption.
                if (_reader == null)
                {
                    SetPermissions(false);
                }
                else
                {
                    SetPermissions(_reader.IsEncrypted());
                }

                // The certificate path comes from the registry. When it is empty or null, the
                // details are copied and the values read again before the password is decrypted.
                // The file must exist and InstallPFX must succeed.
                UpdateRegistry updRegistry = new UpdateRegistry();
                Dictionary<string, object> registryValues = updRegistry.GetRegistryValues();
                String certPath = (string)registryValues["Cert Path"];
                if (certPath == string.Empty || certPath == null)
                {
                    updRegistry.CopyCertDetails();
                    registryValues = null;
                    registryValues = updRegistry.GetRegistryValues();
                    certPath = (string)registryValues["Cert Path"];
                }
                String certPassword = updRegistry.DecryptData((string)registryValues["Cert Password"], true);
                if (System.IO.File.Exists(certPath) == false)
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("The specified PFX file does not exist.");
                    }
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return;
                }

                bool ret = updRegistry.InstallPFX(certPath, certPassword);
                if (ret == false)
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("PFX file installation fails");
                    }
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return;
                }

                // An empty or null original file name stops loading.
                if (String.IsNullOrEmpty(_orgPDFFile) == true)
                {
                    if (log.IsDebugEnabled == true)
                    {
                        log.Debug("Unable to find Original PDF file ");
                    }

                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return;
                }
                if (log.IsDebugEnabled == true)
                {
                    log.Debug("Original pdf File Name: " + _orgPDFFile);
                }
                string sigPDFFileName = _orgPDFFile;
                Path.GetFileNameWithoutExtension(sigPDFFileName);

                // A false result from SetSystemInformation ends loading with nothing reported or
                // logged here.
                if (!SetSystemInformation())
                {
                    return;
                }

                if (log.IsDebugEnabled == true)
                {
                    log.Debug("LoadSigningScreen :: Before opening pdf file");
                }

                // OpenPDFFile returns 0 on success. A result of 1 is reported with a false flag
                // and any other nonzero value with a true flag, and both go back to the home
                // screen.
                int ret1 = OpenPDFFile();
                if (ret1 != 0)
                {
                    if (ret1 == 1)
                    {
                        SendPDFToSocketApp(2, false);
                    }
                    else
                    {
                        SendPDFToSocketApp(2, true);
                    }
                    StartHomeScreen();
                    return;
                }

                // The document opens at 100 percent zoom on its first page, so Zoom In and
                // Previous Page start disabled; Scroll Up starts enabled only in portrait.
                btnZoomIn.Enabled = false;
                btnPreviousPage.Enabled = false;

                if (this.Width < this.Height)
                {
                    btnScrollUp.Enabled = true;
                }
                else
                {
                    btnScrollUp.Enabled = false;
                }
                // Events are wired and capture is started; the panel's scroll position then
                // returns to the origin.
                InvokeEvents();
                InitializeNoDriverMode();

                _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(0, 0);

                _IsPencilDraw = false;

                // With automatic confirmation, Clear and Done are hidden and disabled and only
                // Cancel remains; otherwise Clear stays disabled while Cancel and Done are
                // enabled.
                if (_automaticallyConfirmSign)
                {
                    btnClear.Visible = false;
                    btnClear.Enabled = false;
                    btnCancel.Enabled = true;
                    btnDone.Visible = false;
                    btnDone.Enabled = false;
                }
                else
                {
                    btnClear.Enabled = false;
                    btnCancel.Enabled = true;
                    btnDone.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadSigningScreen :: EXCEPTION = " + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// A drag ends only when a press and a move were both seen; its end point goes into endP,
        /// and ProcessStartEndPts then works with startP and endP. A release with either coordinate
        /// at 0 is ignored and leaves both flags set.
        /// </summary>
        void _pnlDefaultPanel_MouseUp(object sender, MouseEventArgs e)
        {

            if (e.X != 0 && e.Y != 0)
            {
                if (bDefaultPanelMouseDown && bDefaultPanelMouseMove)
                {
                    endP = new System.Drawing.Point(e.X, e.Y);
                    ProcessStartEndPts();
                    bDefaultPanelMouseMove = false;
                    bDefaultPanelMouseDown = false;
                }
            }
        }


        /// <summary>
        /// Movement counts only while the panel is pressed and both coordinates are nonzero.
        /// </summary>
        void _pnlDefaultPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (bDefaultPanelMouseDown)
            {
                if (e.X != 0 && e.Y != 0)
                {
                    bDefaultPanelMouseMove = true;
                }
            }
        }


        /// <summary>
        /// The start point is taken only when no move is pending, so a drag that never finished
        /// keeps its earlier start point.
        /// </summary>
        void _pnlDefaultPanel_MouseDown(object sender, MouseEventArgs e)
        {

            if (bDefaultPanelMouseMove == false)
            {
                startP = new System.Drawing.Point(e.X, e.Y);
            }
            bDefaultPanelMouseDown = true;
        }
    }
}
