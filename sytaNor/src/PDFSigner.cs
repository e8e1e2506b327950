/*
 * Hosts the window where a PDF is signed, and another process drives it through the named pipe
 * pDocNPIPE2. Load creates the pipe listener and builds either the signing screen or the home
 * screen. WaitForConnectionCallBack reads one text message per connection and acts on it through
 * the UI thread. It replies through SendPDFToSocketApp with a numeric status and then sets up the
 * next listener. A one-shot confirmation timer started by SAVESIGNEDDOC or RESUMESIGNING ends in
 * OnConfirmationTimeout, which replies and disables the buttons. _pipeServer, _timer and the
 * dialog fields are read and replaced from the UI thread, the pipe callback thread and the timer
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using log4net;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO.Pipes;
using System.Globalization;
using ceTe.DynamicPDF.Rasterizer;
using System.Net.Sockets;
using System.Management;
using SigUtil;
using Utilities = SigUtil.Utilities;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        public string _signPosition = string.Empty;
        public Boolean _displayTopazLogo = true;

        public int _inkThickness = 2;
        public Color _inkColor;
        public String _postSign = String.Empty;

        string _scrollBarOption = string.Empty;
        string _err_msg_exception = string.Empty;
        string _stringTblName = string.Empty;
        string _sigFieldpresentTxt = string.Empty;
        bool _CheckControlExists = true;
        /// <summary>
        /// Reference screen width that the original separator widths are measured against. Resize
        /// sets it to 1080 for portrait and 1920 for landscape, and it changes separator widths
        /// only when the screen width differs from it.
        /// </summary>
        int _orgMaxWidth = 1920;
        int _absolutePageNumber = 1;
        /// <summary>
        /// Zoom level in percent. Resize raises any value below 100 back to 100 when the screen is
        /// portrait.
        /// </summary>
        int _zoomPercentage = 100;
        List<string> _pagesViewed = new List<string>();

        Dictionary<string, object> _controlInfolist = new Dictionary<string, object>();
        List<string> _AuditInfo = new List<string>();

        private List<string> _controlList = new List<string>();

        private Color _pencilColor = Color.Red;
        private Point _prevPoint;
        Drawing _mouseDraw = new Drawing();

        int _gvTimeInterval = 5000;
        string screenType = "2";
        string _imagePath = string.Empty;
        List<string> _images = new List<string>();
        List<string> _listNewSigFields = new List<string>();
        //multi monitor related
        System.Drawing.Rectangle m_TargetBonds = System.Drawing.Rectangle.Empty;
        System.Drawing.Rectangle m_TargetWorkingArea = System.Drawing.Rectangle.Empty;

        /// <summary>
        /// When Resize sizes the page panel, it subtracts the height of this status bar, together
        /// with toolStrip3 and lblInformation.
        /// </summary>
        protected StatusBar mainStatusBar = new StatusBar();
        protected StatusBarPanel statusPanel = new StatusBarPanel();
        protected StatusBarPanel copyrightpanel = new StatusBarPanel();
        protected StatusBarPanel oskPanel = new StatusBarPanel();

        #region constructor
        /// <summary>
        /// Sets the caption and product mode before InitializeComponent. Load later uses
        /// _productMode as the folder name under the common application data folder when it builds
        /// the video and configuration paths. Any exception here is only logged, so the form can
        /// still be shown with some of these fields unset.
        /// </summary>
        public PDFSigner()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("********* PDOC SIGNER DUO TD STARTED ********");
                }
                _tabIndex = 0;
                _caption = "pDoc Signer Duo TD";
                _productMode = "pDoc Signer Duo";

                InitializeComponent();
                _reader = null;
                _pencilLines = new List<Point[]>();
                _IsPencilDraw = false;
                _scrollBarOption = "2";
                _scrollBarWidth = 17;
                // Resize puts toolStrip3 back to this width every time, so the width has to be
                // read after InitializeComponent has laid the strip out.
                _toolStrip3Width = toolStrip3.Width;
            }
            catch (System.Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDFSigner :: EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Runs when the garbage collector finalizes the form, on the finalizer thread. FormClosed
        /// makes the same DeleteGemView call, so for one window it can run twice.
        /// </summary>
        ~PDFSigner()
        {
            _pencilLines = null;
            Utilities.DeleteGemView();
        }
        #endregion

        #region handling events

        /// <summary>
        /// Runs as the form's Load handler, and again with null sender and args each time a
        /// ~-separated pipe message supplies new document and screen settings. Both branches set
        /// the same button states before building their screen: with automatic confirmation, Clear
        /// and Done are hidden and disabled; otherwise Clear starts disabled and Done enabled. Any
        /// exception reports status 2 to the originator and falls back to the home screen.
        /// </summary>
        private void PDFSigner_Load(object sender, EventArgs e)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In PDFSigner_Load");
                }
                // The listener is created once; after each message WaitForConnectionCallBack
                // listens again.
                if (_pipeServer == null)
                {
                    _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                }
                // Prefix that the exception logs in FormClosing and in the mouse handler put in
                // front of the exception message.
                _err_msg_exception = _caption + " is unable to complete this operation. The problem is ";

                _videoFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Idle Display\\Video\\";
                _configurationFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\ConfigurationData.xml";
                // DPI reported by a Graphics for this form. The scroll handler adds _screenDPIX to
                // both sides of its end-of-page test.
                using (Graphics g = this.CreateGraphics())
                {
                    _screenDPIX = g.DpiX;
                    _screenDPIY = g.DpiY;
                }

                if (_SigningScreen)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDFSigner_Load :: Before loading signing screen");
                    }
                    if (_automaticallyConfirmSign == true)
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
                    this.Invalidate();
                    LoadSigningScreen();
                }

                else //The loading screen displays the buttons to start the signing process.
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDFSigner_Load :: Before loading home screen");
                    }

                    if (_automaticallyConfirmSign == true)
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
                    LoadHomeScreen();
                }
            }
            catch (System.Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PSDSigner_Load :: EXCEPTION = " + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }
        /// <summary>
        /// In signing mode, fits the form to the screen at index _ScreenNum and rearranges the
        /// toolbars for its orientation. Width below height counts as portrait and width above
        /// height as landscape; a square screen takes neither branch and only gets the new size.
        /// Outside signing mode it redraws the home screen, unless _isMinimized is set, in which
        /// case the event only clears that flag.
        /// </summary>
        private void PDFSigner_Resize(object sender, EventArgs e)
        {
            try
            {
                if (_SigningScreen)
                {
                    if (_isDedicated)
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                    //Added to handle portrait mode issue
                    System.Drawing.Rectangle m_TargetBonds = Screen.AllScreens.ToList<Screen>().ElementAt<Screen>(_ScreenNum).Bounds;

                    // The bounds above come from screen index _ScreenNum. An index past the last
                    // screen makes ElementAt throw, which lands in the catch below: status 2 and
                    // the home screen.
                    _orgMaxWidth = 1920;
                    int height = m_TargetBonds.Height;
                    int width = m_TargetBonds.Width;
                    this.Width = width;
                    this.Height = height;
                    toolStrip3.Width = _toolStrip3Width;
                    lblInformation.Focus();
                    // Portrait hides the scroll and zoom controls and pins toolStrip3 to the right
                    // edge. For example, a 1080-wide screen with a 300-wide toolStrip3 gives Left
                    // = 780, and caps toolStrip1 and toolStrip2 at 1080 - 300 + 5 = 785.
                    if (this.Width < this.Height)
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
                        lblInformation.Top = toolStrip3.Bottom;
                        lblInformation.Width = this.Width;
                        toolStrip3.Left = this.Width - toolStrip3.Width;
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            //To handle Scroll option issue when switching from landscape mode to portrait mode in GVII
                            lblSep1.Visible = false;
                            lblSep3.Visible = false;
                            lblSep4.Visible = false;
                            lblSep6.Visible = false;
                            toolStripLabel1.Visible = false;
                        }
                        toolStrip2.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 5, toolStrip2.Height);
                        toolStrip1.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 5, toolStrip1.Height);
                        // Portrait screens that are not 1080 wide get a 10-pixel allowance instead
                        // of 5. Once the original widths are known, lblSep1 is reset and lblSep3,
                        // lblSep4 and lblSep6 are halved from their current widths, so the halving
                        // repeats on each such resize.
                        if (_orgMaxWidth != width)
                        {
                            if (_orglblScrollWidth != 0)
                            {
                                //Added to handle portrait mode issue
                                lblSep1.Width = _orglblScrollWidth;
                                lblSep3.Width = lblSep3.Width / 2;
                                lblSep4.Width = lblSep4.Width / 2;
                                lblSep6.Width = lblSep6.Width / 2;
                            }
                            toolStrip3.Left = this.Width - toolStrip3.Width;
                            toolStrip2.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 10, toolStrip2.Height);
                            toolStrip1.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 10, toolStrip1.Height);
                        }
                        if (_pnlDefaultPanel != null)
                        {
                            _pnlDefaultPanel.Size = new System.Drawing.Size(this.Width, (this.Height - toolStrip3.Height) - lblInformation.Height - mainStatusBar.Height);
                            _pnlDefaultPanel.AutoScroll = false;
                            // A zoom below 100 percent is raised to 100 before the page is redrawn
                            // at the new panel size.
                            if (_zoomPercentage < 100)
                            {
                                _zoomPercentage = 100;
                                btnZoomOut.Enabled = true;
                            }
                            DrawImageForPage();
                        }
                    }
                    else if (this.Width > this.Height)
                    {
                        // Landscape scales each original separator width by width / 1920 in
                        // integer arithmetic, multiplying first so little is lost. For example, an
                        // original width of 120 on a 1366-wide screen gives 120 * 1366 / 1920 =
                        // 85. The scaled values are applied only when the screen is not 1920 wide
                        // and the original widths have been recorded (_orglblScrollWidth is not
                        // 0).
                        _orgMaxWidth = 1920;
                        int lblScrollWidth = _orglblScrollWidth * width / _orgMaxWidth;
                        int lblZoomWidth = _orglblZoomWidth * width / _orgMaxWidth;
                        int lblPagesWidth = _orglblPagesWidth * width / _orgMaxWidth;
                        lblZoom.Visible = true;
                        btnZoomIn.Visible = true;
                        btnZoomOut.Visible = true;
                        lblZoomPercent.Visible = true;
                        btnScrollDown.Visible = true;
                        btnScrollUp.Visible = true;
                        lblScroll.Visible = true;
                        lblSep2.Visible = true;
                        lblSep5.Visible = true;
                        toolStrip2.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 10, toolStrip2.Height);
                        toolStrip1.MaximumSize = new System.Drawing.Size((this.Width - toolStrip3.Width) + 10, toolStrip1.Height);
                        toolStrip3.Left = this.Width - toolStrip3.Width;
                        lblInformation.Top = toolStrip3.Bottom;
                        lblInformation.Width = this.Width;
                        if (_orgMaxWidth != width && _orglblScrollWidth != 0)
                        {
                            lblSep1.Width = lblScrollWidth;
                            lblSep4.Width = lblScrollWidth;
                            lblSep3.Width = lblPagesWidth;
                            lblSep6.Width = lblPagesWidth;
                            lblSep2.Width = lblZoomWidth;
                            lblSep5.Width = lblZoomWidth;
                            lblSep7.Width = _orgLlblSep7Width;
                        }
                        if (_zoomPercentage == 100)
                        {
                            btnZoomOut.Enabled = true;
                        }
                        if (_pnlDefaultPanel != null)
                        {
                            // The scroll buttons follow the current position. At 0 only down is
                            // enabled, at the vertical Maximum only up is enabled, and anywhere in
                            // between both are.
                            int scrollPosition = _pnlDefaultPanel.VerticalScroll.Value;
                            if (scrollPosition == 0)
                            {
                                btnScrollUp.Enabled = false;
                                btnScrollDown.Enabled = true;
                            }
                            else if (scrollPosition == _pnlDefaultPanel.VerticalScroll.Maximum)
                            {
                                btnScrollDown.Enabled = false;
                                btnScrollUp.Enabled = true;
                            }
                            else
                            {
                                btnScrollUp.Enabled = true;
                                btnScrollDown.Enabled = true;
                            }
                            _pnlDefaultPanel.Size = new System.Drawing.Size(this.Width, (this.Height - toolStrip3.Height) - lblInformation.Height - mainStatusBar.Height);
                            // AutoScroll is switched off while the horizontal range is set to zero
                            // and the vertical bar is made visible, then switched back on, so the
                            // panel scrolls vertically again before the page is redrawn.
                            _pnlDefaultPanel.HorizontalScroll.Maximum = 0;
                            _pnlDefaultPanel.AutoScroll = false;
                            _pnlDefaultPanel.VerticalScroll.Visible = true;
                            _pnlDefaultPanel.AutoScroll = true;
                            DrawImageForPage();
                        }
                    }
                }                
                else if(!_isMinimized)
                {                    
                    DisplayHomeScreen();
                }
                else
                {
                    _isMinimized = false;
                }
            }
            catch (System.Exception ex)
            {
                if (log.IsDebugEnabled)
                { log.Debug("PDFSigner_Resize Error = " + ex.Message); }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Only in signing mode does it stop pencil drawing, close the pipe listener and delete the
        /// temporary file. In that mode it also reports status 2 when the user closed the window
        /// with _CheckUserClose false, or when Task Manager ended it; other close reasons report
        /// nothing. Whatever the mode or outcome, finally kills every running process named osk.
        /// </summary>
        private void PDFSigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_SigningScreen)
                {
                    _IsPencilDraw = false;
                    if (_pipeServer != null)
                    {
                        if (_pipeServer.IsConnected)
                        {
                            _pipeServer.Disconnect();
                        }
                        // Setting _pipeServer to null means a WaitForConnectionCallBack that runs
                        // afterwards sees null, goes to the home screen and opens no new listener,
                        // because its received flag stays false.
                        _pipeServer.Close();
                        _pipeServer = null;
                    }
                    DeleteTempFile();

                    // The return statements below only skip the rest of this block; the close
                    // itself goes ahead.
                    if (e.CloseReason == CloseReason.UserClosing && _CheckUserClose == false)
                    {
                        if (log.IsDebugEnabled)
                        { log.Debug("PDFSigner_FormClosing::form closing reason:" + e.CloseReason); }
                        SendPDFToSocketApp(2, true);
                        return;
                    }
                    else
                    {
                        if (e.CloseReason == CloseReason.TaskManagerClosing)
                        {
                            if (log.IsDebugEnabled)
                            { log.Debug("PDFSigner_FormClosing::form closing reason:" + e.CloseReason); }
                            SendPDFToSocketApp(2, true);
                            return;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                // On an exception the close is cancelled, status 2 is reported, and Close is
                // called again.
                e.Cancel = true;
                SendPDFToSocketApp(2, true);
                this.Close();
            }
            //Command to kill on screen keyboard 
            finally
            {
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (Process p in Process.GetProcessesByName("osk"))
                    {
                        p.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// After the window has closed, removes the GemView state through Utilities and ends every
        /// other running process named sytaNor.
        /// </summary>
        private void PDFSigner_FormClosed(object sender, FormClosedEventArgs e)
        {
            Utilities.DeleteGemView();
            if (Process.GetProcessesByName("sytaNor").Length > 0)
            {
                foreach (Process p in Process.GetProcessesByName("sytaNor"))
                {
                    // Other signer instances only; this one ends on its own as the form closes.
                    if (p.Id != Process.GetCurrentProcess().Id)
                    {
                        p.Kill();
                    }
                }
            }
        }
        #region Named pipe events

        /// <summary>
        /// Completion callback for BeginWaitForConnection, run on a thread-pool thread. It reads
        /// the whole message, pauses 500 ms, closes that server end and dispatches on the text. The
        /// four keywords are matched exactly and case-sensitively; any other text is treated as
        /// ~-separated settings. Work on the form goes through Invoke, which waits, or BeginInvoke,
        /// which does not, and replies go through SendPDFToSocketApp.
        /// </summary>
        private void WaitForConnectionCallBack(IAsyncResult iar)
        {
            // Becomes true only once EndWaitForConnection succeeds. That way finally opens a new
            // listener after a real connection, and not when the wait itself failed or _pipeServer
            // was null.
            bool received = false;
            try
            {
                if (_pipeServer == null)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: Named Pipe disconnected !!!!!!!!!!!!!!");
                    }
                    StartHomeScreen();
                    return;
                }
                // Get the pipe
                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
                // End waiting for the connection
                pipeServer.EndWaitForConnection(iar);
                received = true;

                // The message is read in 800-byte chunks until Read returns 0, so it can be any
                // length.
                byte[] buffer = new byte[800];

                // The originator closes its end after writing, so the message is read to the end.
                MemoryStream ms = new MemoryStream();
                int bytesRead;
                while ((bytesRead = pipeServer.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                }

                System.Threading.Thread.Sleep(500);

                // After Close, _pipeServer still refers to this closed stream, and its IsConnected
                // is false. That is why the branches below that test IsConnected always replace it
                // with a new listener before replying.
                pipeServer.Close();
                pipeServer = null;

                // An empty message still reaches finally, which opens the next listener.
                if (ms.Length <= 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: No response received from Originator.");
                    }
                    StartHomeScreen();
                    return;
                }

                // Decoded as UTF-8 with every NUL character removed, so stray NULs do not break
                // the exact string comparisons below.
                String args = Encoding.UTF8.GetString(ms.ToArray()).Replace("\0", string.Empty);
                ms.Close();

                if (args == "SAVESIGNEDDOC")
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: SAVESIGNEDDOC received from Originator.");
                    }
                    // Opens the confirmation window: a one-shot timer that calls
                    // OnConfirmationTimeout after _confirmationTimeout milliseconds, where
                    // Timeout.Infinite means it never repeats. A timeout of 0 leaves no timer at
                    // all.
                    _timer = null;
                    if (_confirmationTimeout != 0)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("TIMER STARTING TIME = " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                        }
                        _timer = new System.Threading.Timer(new TimerCallback(OnConfirmationTimeout), null, _confirmationTimeout, Timeout.Infinite);
                    }
                    if (this.IsHandleCreated)
                    {
                        if (this.InvokeRequired)
                        {
                            base.BeginInvoke(new InvokeEnableButtons(EnableButtons));
                        }
                        else
                        {
                            EnableButtons();
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("IsHandleCreated is false for SAVESIGNEDDOC !!!!");
                        }
                    }
                    // With no confirmation dialog object: if the signature capture form or the
                    // secure form is showing, the timer is cancelled and status 5 (logged as
                    // MSGRUNNING) is sent. Otherwise the document is checked for unsigned fields
                    // before asking for confirmation.
                    if (_dlgMessage == null)
                    {
                        if ((_sigCapDlg != null && _sigCapDlg.Visible) || (_secureFrm != null && _secureFrm.Visible))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Signature capture window already opened. Hence return MSGRUNNING to the originator");
                            }
                            if (_timer != null)
                            {
                                _timer.Dispose();
                                _timer = null;
                            }
                            if (!_pipeServer.IsConnected)
                            {
                                _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                                _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                            }
                            SendPDFToSocketApp(5, false);
                            SetCursorPosition();
                        }
                        else
                        {
                            //Check for un-signed signature field
                            if (_CheckSignatureSpots && _reader != null)
                            {
                                // The check runs only when _CheckSignatureSpots is on and a reader
                                // is open; otherwise confirmation is asked for directly. It counts
                                // the blank signature fields for which SignFieldReadOnly returns
                                // false. With blank fields A and B where only B returns false,
                                // count is 1 and the unsigned message is shown. If every blank
                                // field returns true, confirmation is asked as if none were blank.
                                if (_reader.AcroFields.GetBlankSignatureNames().Count > 0)
                                {
                                    int count = 0;
                                    IList<string> blankSigFields = _reader.AcroFields.GetBlankSignatureNames();
                                    for (int i = 0; i < blankSigFields.Count; i++)
                                    {
                                        //If readonly fails and signed
                                        if (!(SignFieldReadOnly(_reader, blankSigFields[i].ToString())))
                                        {
                                            count += 1;
                                        }
                                    }                                    
                                    if (count > 0)
                                    {
                                        // Invoke runs the message on the UI thread and blocks this
                                        // callback until it returns, so finally creates the next
                                        // listener only after that.
                                        Invoke(new MethodInvoker(ShowUnSignedMessage));
                                    }
                                    else
                                    {
                                        Invoke(new MethodInvoker(ShowConfirmationMessage));
                                    }                                    
                                }
                                else
                                {
                                    Invoke(new MethodInvoker(ShowConfirmationMessage));
                                }
                            }
                            else
                            {
                                Invoke(new MethodInvoker(ShowConfirmationMessage));
                            }
                        }
                    }
                    else
                    {
                        // A visible dialog gets the same status 5 reply as an open capture form. A
                        // dialog object that exists but is hidden is only logged: nothing is sent
                        // to the originator, and finally opens the next listener.
                        if (_dlgMessage.Visible)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Confirmation window already opened. Hence return MSGRUNNING to the originator");
                            }
                            if (_timer != null)
                            {
                                _timer.Dispose();
                                _timer = null;
                            }
                            if (!_pipeServer.IsConnected)
                            {
                                _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                                _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                            }
                            SendPDFToSocketApp(5, false);
                            SetCursorPosition();
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Confirmation window is not null !!!!!!!!!!!!!!!!!");
                            }
                        }
                    }
                }
                else if (args == "RESUMESIGNING")
                {
                    // Restarts the confirmation timer, disposing any running one, and re-enables
                    // the buttons. Nothing is sent back to the originator.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: RESUMESIGNING received from Originator.");
                    }
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    _timer = null;
                    if (_confirmationTimeout != 0)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("TIMER STARTING TIME = " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                        }
                        _timer = new System.Threading.Timer(new TimerCallback(OnConfirmationTimeout), null, _confirmationTimeout, Timeout.Infinite);
                    }
                    if (!_pipeServer.IsConnected)
                    {
                        _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                        _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                    }
                    if (this.IsHandleCreated)
                    {
                        if (this.InvokeRequired)
                        {
                            base.BeginInvoke(new InvokeEnableButtons(EnableButtons));
                        }
                        else
                        {
                            EnableButtons();
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("IsHandleCreated is false for RESUMESIGNING !!!!");
                        }
                    }
                }
                else if (args == "SAVECONFIRMED")
                {
                    // Stops the confirmation timer first so it does not fire later. If the capture
                    // form or the secure form is visible, status 3 (logged as DISAGREE) is sent
                    // and the buttons are re-enabled. Otherwise the same unsigned-field count as
                    // for SAVESIGNEDDOC decides between showing the unsigned message and saving.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: SAVECONFIRMED received from Originator.");
                    }
                    if (_timer != null)
                    {
                        _timer.Dispose();
                        _timer = null;
                    }
                    if ((_sigCapDlg != null && _sigCapDlg.Visible) || (_secureFrm != null && _secureFrm.Visible))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Signature capture window already opened. Hence return DISAGREE to the originator");
                        }
                        if (!_pipeServer.IsConnected)
                        {
                            _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                            _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                        }
                        SendPDFToSocketApp(3, false);
                        SetCursorPosition();
                        if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {
                                base.BeginInvoke(new InvokeEnableButtons(EnableButtons));
                            }
                            else
                            {
                                EnableButtons();
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("IsHandleCreated is false for RESUMESIGNING !!!!");
                            }
                        }
                    }
                    else
                    {
                        //Check for un-signed signature field
                        if (_CheckSignatureSpots && _reader != null)
                        {
                            // Blank fields that count as unsigned show the unsigned message and
                            // re-enable the buttons, so signing can go on. With none, the document
                            // is saved on the UI thread through Invoke, which waits for the save
                            // to finish.
                            if (_reader.AcroFields.GetBlankSignatureNames().Count > 0)
                            {
                                int count = 0;
                                IList<string> blankSigFields = _reader.AcroFields.GetBlankSignatureNames();
                                for (int i = 0; i < blankSigFields.Count; i++)
                                {
                                    //If readonly fails and signed
                                    if (!(SignFieldReadOnly(_reader, blankSigFields[i].ToString())))
                                    {
                                        count += 1;
                                    }
                                }
                                if (count > 0)
                                {
                                   Invoke(new MethodInvoker(ShowUnSignedMessage));
                                    if (this.IsHandleCreated)
                                    {
                                        if (this.InvokeRequired)
                                        {
                                            base.BeginInvoke(new InvokeEnableButtons(EnableButtons));
                                        }
                                        else
                                        {
                                            EnableButtons();
                                        }
                                    }
                                    else
                                    {
                                        if (log.IsDebugEnabled)
                                        {
                                            log.Debug("IsHandleCreated is false for SAVECONFIRMED !!!!");
                                        }
                                    }
                                }
                                else
                                {
                                    Invoke(new MethodInvoker(SaveSignedPDFDocument));
                                }
                            }
                            else
                            {
                                Invoke(new MethodInvoker(SaveSignedPDFDocument));
                            }
                        }
                        else
                        {
                            Invoke(new MethodInvoker(SaveSignedPDFDocument));
                        }
                    }
                }
                //Software Synchronized Sign Acknowledgement - Start
                else if (args == "APPNAME")
                {
                    // Answers with status 6. The listener is recreated before the reply is sent,
                    // so it is already waiting when the reply goes out.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("frmMain :: WaitForConnectionCallBack :: APPNAME received from Originator.");
                    }
                    _timer = null;
                    if (!_pipeServer.IsConnected)
                    {
                        _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                        _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                    }
                    SendPDFToSocketApp(6, false);
                }
                //Software Synchronized Sign Acknowledgement - End
                else
                {
                    // Any other text is a set of settings split on '~'. A single field chooses the
                    // screen: "1" for signing, anything else for home. Eight fields also set the
                    // document and the display. Any other count is logged and ignored, and finally
                    // still opens the next listener.
                    _timer = null;
                    string[] args_split = args.Split(new char[] { '~' });
                    if (args_split.Length == 0)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("frmMain :: WaitForConnectionCallBack :: Arguments received from server are empty");
                        }
                        return;
                    }
                    if (args_split.Length == 1)
                    {
                        if (args_split[0] == "1")
                        {
                            this._SigningScreen = true;
                        }
                        else
                        {
                            _SigningScreen = false;
                        }
                    }
                    else if (args_split.Length == 8)
                    {
                        // For example, a.pdf~TRUE~Pad~123~1~x~S1::S2~1 loads a.pdf with the tablet
                        // display on (TRUE matches in any case), screen index 1 and new fields S1
                        // and S2, since empty entries between colons are dropped; the last field
                        // selects the signing screen. A non-numeric screen index makes
                        // Convert.ToInt32 throw, and the catch below only logs it.
                        _orgPDFFile = args_split[0];
                        if (!String.IsNullOrEmpty(args_split[1]))
                        {
                            if (args_split[1].ToUpper() == "TRUE")
                            {
                                _useTabletDisplay = true;
                            }
                            else
                            {
                                _useTabletDisplay = false;
                            }
                        }
                        else
                        {
                            _useTabletDisplay = false;
                        }
                        _tabletDisplayName = args_split[2];
                        _tabletDisplaySerialNumber = args_split[3];
                        _ScreenNum = Convert.ToInt32(args_split[4]);
                        _OskValue = args_split[5];
                        string[] newSigFields = args_split[6].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        _listNewSigFields = new List<String>();
                        foreach (string sigField in newSigFields.ToList())
                        {
                            _listNewSigFields.Add(sigField);
                        }
                        if (args_split[7] == "1")
                        {
                            this._SigningScreen = true;
                        }
                        else
                        {
                            _SigningScreen = false;
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("frmMain :: WaitForConnectionCallBack :: Invalid arguments received from server");
                        }
                        return;
                    }
                    // Reloads the form with the new settings on the UI thread through BeginInvoke,
                    // passing two null arguments. Load skips creating a pipe because _pipeServer
                    // still refers to the closed stream.
                    if (this.IsHandleCreated)
                    {
                        if (this.InvokeRequired)
                        {
                            InvokeLoadForm delegateSSLoadForm = new InvokeLoadForm(PDFSigner_Load);
                            object[] parameterArray = new object[2];
                            base.BeginInvoke(delegateSSLoadForm, parameterArray);
                        }
                        else
                        {
                            PDFSigner_Load(null, null);
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("frmMain :: WaitForConnectionCallBack :: IsHandleCreated is false for PDFSigner_Load !!!!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those caused by the message's contents, are only logged,
                // and finally still decides whether to listen again.
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain :: WaitForConnectionCallBack Exception :: " + ex.Message);
                }
                return;
            }
            finally
            {
                // After a message, listens for the next one unless a branch above already did:
                // after an empty or invalid message and after an exception too.
                if (received && _pipeServer == iar.AsyncState)
                {
                    _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                }
            }
        }
        /// <summary>
        /// Completion callback for an asynchronous write whose state is the client pipe stream. It
        /// ends the write, flushes the stream and closes it; failures go only to the log and to
        /// Trace.
        /// </summary>
        private void AsyncSend(IAsyncResult iar)
        {
            try
            {
                NamedPipeClientStream client = (NamedPipeClientStream)iar.AsyncState;
                client.EndWrite(iar);
                client.Flush();
                client.Close();
                client.Dispose();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("AsynSend exception = " + ex.Message);
                }
                Trace.WriteLine("AsynSend exception = " + ex.Message);
            }
        }
        #endregion
        #region Timer event
        /// <summary>
        /// Runs on a thread-pool thread when the confirmation timer set by SAVESIGNEDDOC or
        /// RESUMESIGNING expires. It disposes the timer, replaces the listener when the current one
        /// is not connected, sends status 4, closes any confirmation dialog and disables the
        /// buttons. If _pipeServer is null after the form has closed, the IsConnected check throws
        /// and the catch only logs it.
        /// </summary>
        private void OnConfirmationTimeout(object obj)
        {
            try
            {
                if (log.IsDebugEnabled)
                { log.Debug("in OnConfirmationTimeout"); }
                if (log.IsDebugEnabled)
                { log.Debug("TIMER OUT TIME = " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
                if (!_pipeServer.IsConnected)
                {
                    _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                }
                SendPDFToSocketApp(4, false);

                if (_dlgMessage != null)
                {
                    // The dialog is checked again inside the delegate because BeginInvoke runs it
                    // later on the UI thread, by which time the dialog may already have been
                    // closed and cleared.
                    MethodInvoker closeDialog = delegate
                    {
                        if (_dlgMessage != null)
                        {
                            _dlgMessage.Close();
                            _dlgMessage = null;
                            InitializeNoDriverMode();
                        }
                    };
                    if (this.InvokeRequired)
                    {
                        base.BeginInvoke(closeDialog);
                    }
                    else
                    {
                        closeDialog();
                    }
                }
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        base.BeginInvoke(new InvokeDisableButtons(DisableButtons));
                    }
                    else
                    {
                        DisableButtons();
                    }
                }
                else
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("IsHandleCreated is false for Disable Buttons !!!!");
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("OnConfirmationTimeOut :: Exception = " + ex.Message);
                }
            }
        }
        #endregion
        #region innerpicture box events

        /// <summary>
        /// Keeps the scroll buttons in step with the panel. AutoScrollPosition.Y is zero or
        /// negative, so -p.Y is the distance scrolled from the top. In landscape, up is disabled at
        /// the top and down at the bottom; in portrait both stay enabled.
        /// </summary>
        private void _pnlDefaultPanel_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                Point p = _pnlDefaultPanel.AutoScrollPosition;
                int fromTop = -p.Y;
                if (fromTop == 0)
                {
                    if (this.Width > this.Height)
                    {
                        btnScrollUp.Enabled = false;
                    }
                    else
                    {
                        btnScrollUp.Enabled = true;
                    }
                }
                else
                {
                    btnScrollUp.Enabled = true;
                }
                // Adding the DPI to both sides of the test cancels out apart from rounding, so
                // down stays enabled while fromTop is below _innerpic.Height -
                // _pnlDefaultPanel.Height. For example, a 3000 picture, a 900 panel and a DPI of
                // 96 give max = 2196, so down is enabled for fromTop up to 2099.
                int max = _innerpic.Height - _pnlDefaultPanel.Height + System.Convert.ToInt32(_screenDPIX);
                if (fromTop + _screenDPIX < max)
                {
                    btnScrollDown.Enabled = true;
                }
                else
                {
                    if (this.Width > this.Height)
                    {
                        btnScrollDown.Enabled = false;
                    }
                    else
                    {
                        btnScrollDown.Enabled = true;
                    }
                }

            }
            catch (System.Exception ex)
            {
                if (log.IsDebugEnabled)
                { log.Debug("_pnlDefaultPanel_Scroll :: Exception = " + ex.Message); }
            }
        }
        /// <summary>
        /// Handles a press on the page image. It records the start point, hides the soft keyboard
        /// and, if the PDF file still exists, records the press position and the scaled picture
        /// size. A left click while not signing and not searching for a blank field first tries to
        /// sign an existing signature field. On success, with automatic confirmation on, it saves
        /// after a one-second pause; otherwise it returns and leaves the document waiting for
        /// confirmation.
        /// </summary>
        private void _innerpic_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!bInnerPicMouseMove)//To Maintain start poiint for signing box.
                {
                    startP = new Point(e.X, e.Y);
                }
                bInnerPicMouseDown = true;
                HideSoftKeyBoard();
                lblInformation.Focus();
                // Without the PDF on disk, the press only updates the mouse flag and the focus; no
                // position is recorded and the form is not redrawn.
                if (!File.Exists(_pdfFile))
                {
                    return;
                }
                _X1 = e.X;
                _Y1 = e.Y;

                // The picture size is scaled by curPageHeight / pageHeightIn72DPI and by
                // curPageWidth / pageWidthIn72DPI. For example, a 1000-pixel-high picture with
                // values 792 and 396 gives 2000.
                _picBoxHeight = (float)(_innerpic.Height * curPageHeight) / (float)pageHeightIn72DPI;
                _picBoxWidth = (float)(_innerpic.Width * curPageWidth) / (float)pageWidthIn72DPI;
                if (e.Button == MouseButtons.Left)
                {
                    if (_findBlankSignFld == false && _isSigning == false)
                    {
                        Boolean success = SignExistingSignatureField();
                        if (success)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("signing Existing signature success");
                            }
                            //If auto confirm is enabled then save the document else wait for confirmation in default screen
                            if (_automaticallyConfirmSign)
                            {
                                System.Threading.Thread.Sleep(1000);
                                SaveSignedPDFDocument();
                            }
                            return;
                        }
                    }
                    // While a signature is being captured, a left click does nothing more and the
                    // form is not redrawn.
                    if (_isSigning)
                    {
                        return;
                    }
                }
                // Reached for other mouse buttons, and for left clicks that neither signed a field
                // nor came during signing.
                this.Invalidate();
            }
            catch (System.Exception ex)
            {
                // A null _innerpic ends the handler quietly: nothing is sent to the originator and
                // there is no return to the home screen. Any other error reports status 2 and goes
                // to the home screen.
                if (_innerpic == null)
                {
                    return;
                }
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }
        #endregion
        #endregion
    }
}
