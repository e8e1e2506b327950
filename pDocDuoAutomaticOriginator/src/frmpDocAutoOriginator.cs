/*
 * Runs the operator window for one signing session on a tablet display. Load copies the sent PDF
 * to a temp file, reads the timeout from the configuration XML, starts a one-shot timer and arms a
 * listener on the inbound pipe. Statuses from the tablet app arrive in WaitForConnectionCallBack,
 * one per connection, and commands go out on a second pipe through short-lived clients that
 * AsyncSend closes. Button clicks, the timer callback and FormClosing can also end the session.
 * Flags such as _retStatus, _IsSigningTimeOut and _IsTerminated are written on pipe, timer and UI
 * threads, and UpdatePDFFileName later reads them to choose the storage sub-folder and file name.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Xml;
using System.Drawing;
using System.Linq;
using System.Globalization;
using TopazTabletCapture;
using iTextSharp.text.pdf;
namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// These delegates carry calls from pipe and timer threads onto the UI thread through
    /// BeginInvoke.
    /// </summary>
    public delegate void InvokeDisableTerminateButton();
    /// <summary>
    /// FormClosing queues this after the operator declines to close, and the MSGRUNNING or DISAGREE
    /// branch queues it once the signer continues, so the terminate button becomes usable again.
    /// </summary>
    public delegate void InvokeEnableTerminateButton();
    /// <summary>
    /// The pipe and timer threads queue this once filing is done, so that Close and the FormClosing
    /// handler run on the UI thread rather than on the worker thread.
    /// </summary>
    public delegate void InvokeCloseForm();
    /// <summary>
    /// FormClosing uses this with BeginInvoke and EndInvoke to get the operator's answer from
    /// ConfirmMessage: true for Yes, false for No.
    /// </summary>
    public delegate bool InvokeConfirmMessage();
    public delegate bool FileOverWriteConfirmMessage();
    /// <summary>
    /// The first argument becomes the button caption and the second the status label.
    /// UpdateControls may instead collapse the window when the status is final and operator
    /// confirmation is off.
    /// </summary>
    public delegate void UpdateFormControls(string caption, string lblText);
    public delegate void InvokeEnableSaveButton();
    /// <summary>
    /// UpdatePDFFileName invokes OpenFileNameForm through this to ask for a replacement name in the
    /// given folder. It reads the typed name back with EndInvoke.
    /// </summary>
    public delegate string InvokeFileForm(string storageFolderPath);
    /// <summary>
    /// Wraps FileOverWriteMessage. True means keep the generated name and overwrite; false leads on
    /// to the file-name dialog.
    /// </summary>
    public delegate bool InvokeFileOverwriteMessage();
    /// <summary>
    /// Lets the MESSAGETIMEOUT branch of the pipe callback run SignSessionOption on the UI thread,
    /// where its dialog and sleeps take place.
    /// </summary>
    public delegate void InvokeSaveConfirm();
    public delegate bool InvokePrintConfirmMessage();
    public delegate string InvokeFileNameForm();
    /// <summary>
    /// StorePDFToDestination calls PrintPDFDocument through this with Invoke, which waits until the
    /// print code returns, so printing ends before the form is asked to close.
    /// </summary>
    public delegate void InvokePrint(string pdfPath);

    public partial class frmpDocAutoOriginator : Form
    {
        #region Constants
        const string MSG_TER_SIGNING_SESSION = "This action will delete any signatures and information the signer has written on the document, then terminate the signing session. Do you want to continue this termination process?";
        /// <summary>
        /// Shown when the terminate button is clicked but no process with the tablet display name
        /// is running.
        /// </summary>
        const string MSG_TER_SIGNING_SESSION_NOT_RUNNING = "Could not terminate the signing session as there is no active signing session on the GemView Tablet Display.";
        const string MSG_SOURCE_PDFPATH_MISSING_SIGNERDUO = "Unable to locate the PDF document in the path returned by the pDoc Signer Duo TD application.";
        const string MSG_FIELDREQ_MISSING = "A required field is empty.";
        const string MSG_SAVE_SIGNING_SESSION = "This action will save the information the signer has written on the document, then close the signing session. Do you want to continue this save process?";
        /// <summary>
        /// Several status texts act as state keys: UpdateControls, ChangeLabelCaption and
        /// ResizeAutoConfirmWindow choose colour, layout and _isErrorStatus by comparing the passed
        /// text with these constants.
        /// </summary>
        const string MSG_CANCEL_STATUS = "User has tapped the CANCEL button";
        const string MSG_SESSIONTIMEOUT_STATUS="The signing session has timed out.";
        const string MSG_CONFMSG_TIMEOUT_STATUS="The confirmation message has timed out.";
        const string MSG_ERROR_STATUS = "An error occurred during the signing process on the GemView Tablet Display. If this issue persists, please contact technical support.";
        /// <summary>
        /// This has the same text as CANCEL_CAPTION_FOR_BTN, so the caption alone cannot tell an
        /// error from a cancel. _isErrorStatus and _IsSigningTimeOut make that distinction when the
        /// Confirm Cancel click files the document.
        /// </summary>
        const string ERROR_CAPTION_FOR_BTN = "Confirm Cancel";
        const string MSG_DONE_STATUS = "User has tapped the DONE button.";
        /// <summary>
        /// ResizeAutoConfirmWindow shows this text in place of MSG_DONE_STATUS when the window
        /// collapses after an automatic save.
        /// </summary>
        const string MSG_DONE_STATUS_AUTO = " User has tapped the DONE button.\n Document has been saved automatically.";
        const string CANCEL_CAPTION_FOR_BTN = "Confirm Cancel";
        /// <summary>
        /// This caption is set after DONE or FORMUNCHANGED when operator confirmation is on. A
        /// click in that state stores the document and closes.
        /// </summary>
        const string DONE_CAPTION_FOR_BTN = "Confirm Save";
        /// <summary>
        /// This is the starting caption, set in Load. The save click compares the trimmed button
        /// text with it to decide whether a save request should go to the tablet.
        /// </summary>
        const string SAVE_SIGNED_CAPTION_FOR_BTN = "Save Signed Document";
        /// <summary>
        /// This is the label text while the tablet session runs. It is restored after the signer
        /// continues or the operator resumes.
        /// </summary>
        const string MSG_SIGNING_STATUS = "Document Signing in Progress on the GemView Tablet Display";
        const string MSG_CLOSE_ORIGINATOR = "Closing the Originator will terminate signing session that is in progress.  Do you wish to continue?";
        const string MSG_CONFIGFILE_MISSING = "Could not find the configuration file ConfigurationData.xml in the application directory. Check that the file exists and try again.";
        /// <summary>
        /// Shown once a save or save-confirmed request has been sent and before the tablet replies
        /// with a status.
        /// </summary>
        const string MSG_AWAITING_CONFIRMATION = "Awaiting confirmation from signer";
        const string MSG_SIGNER_CONFIRM = "Confirmation received from signer";
        const string MSG_SIGNER_CONTINUE_SESSION = "Signer is continuing the signing session";
        /// <summary>
        /// Asked only under print option "2" and only when operator confirmation is on.
        /// </summary>
        const string MSG_ASK_BEFORE_PRINT = "Print a copy of the signed document?";
        const string MSG_TEXT_LENGTH_SIZE_EXCEED = "The length of the text field exceeds its maximum limit.";
        /// <summary>
        /// Logged in place of the raw message when printing fails with the RPC-unavailable text.
        /// </summary>
        const string MSG_PRINTER_NOT_AVAILABLE = "The selected printer not available. Unable to print the document.";
        /// <summary>
        /// Shown before overwriting an existing stored file with the same name, and only when names
        /// get no suffix and operator confirmation is on.
        /// </summary>
        const string MSG_FILEOVERWRITE = "File with the specified name already exists in the storage folder specified in the pDoc Signer Duo Administrator. Do you want to overwrite it?";
        /// <summary>
        /// These two are joined with the folder path in the debug log whenever a storage sub-folder
        /// cannot be created and the root folder is used instead.
        /// </summary>
        const string MSG_UNABLE_TO_CREATE = "Unable to create the directory of";
        const string MSG_STORE_ROOT_DIRECTORY = "\nHence files are stored in the root directory.";
        #endregion

        #region declarations
        /// <summary>
        /// There is one logger for the class. Every debug message below is guarded by
        /// IsDebugEnabled, so the message strings are built only when debug logging is on.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is the current listener on pDocNPIPE1. It is replaced with a fresh instance
        /// whenever another status is expected, and set to null when the form closes;
        /// WaitForConnectionCallBack checks for null first.
        /// </summary>
        NamedPipeServerStream _pipeServer;
        IAsyncResult _NPipeAsyncResult;
        /// <summary>
        /// This is kept as a field across calls. PrintPDFDocument opens it and closes it once the
        /// page count has been read.
        /// </summary>
        PdfReader _reader;
        /// <summary>
        /// Turns _openPwd into the byte password that PdfReader expects. It is created near the end
        /// of Load.
        /// </summary>
        UTF8Encoding _encoding;
        /// <summary>
        /// This holds the last status text from the tablet app, with NUL characters and any
        /// "~password" suffix removed. UpdatePDFFileName chooses the storage sub-folder from it.
        /// </summary>
        string _retStatus = string.Empty;
        /// <summary>
        /// The default is 600000 ms, which is 10 minutes. LoadInformationFromConfig replaces it
        /// when the config holds SigningSessionTimeOutInMinutes.
        /// </summary>
        private uint _signingTimeout = 600000;//In milli seconds
        /// <summary>
        /// This is a manual-reset event, so it stays signalled until reset.
        /// WaitForConnectionCallBack sets it on an app-name reply or an empty message; FormClosing
        /// waits on it and then resets it.
        /// </summary>
        ManualResetEvent _oSignalEvent = new ManualResetEvent(false);
        /// <summary>
        /// This is the one-shot session timer. It stays null when the configured timeout is 0, and
        /// it is disposed by TimerCancel or by its own callback.
        /// </summary>
        System.Threading.Timer _timer;
        string _firstName;
        string _lastName;
        string _roomNumber;
        /// <summary>
        /// Holds the document open password taken from a "STATUS~password" message. Load sets it to
        /// empty; Print and PrintPDFDocument pass it on when opening the document.
        /// </summary>
        string _openPwd;
        string _caption;
        /// <summary>
        /// This is written only when a TDAPP or HSAPP reply arrives. FormClosing reads it to decide
        /// whether the operator must confirm ending a session.
        /// </summary>
        string _runningAppName;
        /// <summary>
        /// This is true once the operator has asked for a save, from the button or from the
        /// confirmation dialog's Save option. A later DONE is then stored and the form closes at
        /// once. MSGRUNNING, DISAGREE and MESSAGETIMEOUT reset it.
        /// </summary>
        bool _saveClicked;
        /// <summary>
        /// Set when a final status arrives: DONE, FORMUNCHANGED, CANCEL, ERROR, an empty message or
        /// an unknown one. After that the save and terminate clicks send nothing more to the
        /// tablet.
        /// </summary>
        bool _statusReceived;
        /// <summary>
        /// Set by OnSigningTimeout. It blocks the save and resume requests, and it steers filing to
        /// the Timedout or Cancelled folders.
        /// </summary>
        bool _IsSigningTimeOut;
        /// <summary>
        /// This is true after the operator typed a replacement file name to avoid an overwrite.
        /// SaveSignedDoc then copies under that name without comparing paths.
        /// </summary>
        bool _userConfirmAppendDateTime;
        /// <summary>
        /// The terminate paths set this before filing. UpdatePDFFileName uses it only when none of
        /// the status branches matched.
        /// </summary>
        bool _IsTerminated;
        /// <summary>
        /// UpdateControls sets this for an error or session-timeout status. The Confirm Cancel
        /// click then files under Error or Timedout instead of Cancelled.
        /// </summary>
        bool _isErrorStatus;
        /// <summary>
        /// SetGemViewConnection uses this to switch pen input on or off. It is created in Load.
        /// </summary>
        pDocDuoAdministrator.TTCGVEnableDisable _gvEnableDisable;
        /// <summary>
        /// The file-name dialog, created on demand. UpdatePDFFileName and OpenFileNameForm share
        /// it.
        /// </summary>
        frmFileName _frmFileName;
        TTCGVEnableDisable _ttcGVEnableDisable;
        /// <summary>
        /// Screen DPI, read in the constructor. DpiX is compared with 120, 144, 168 and 192 to
        /// choose the scaled layout.
        /// </summary>
        float _screenDPIX;
        float _screenDPIY;
        /// <summary>
        /// SignSessionOption replaces this with a new dialog each time. UpdatePDFFileName reads its
        /// _saveOption to file a cancel chosen after MESSAGETIMEOUT under Cancelled.
        /// </summary>
        frmSelectSignSession frmSaveConf = new frmSelectSignSession();
        #endregion

        #region Public properties
        /// <summary>
        /// This is the operator text limit. The length checks apply only when it is above 0, and
        /// SetFileNamingOptions copies it into the text box's MaxLength.
        /// </summary>
        public int _maxLength;
        /// <summary>
        /// "1" makes the operator text both required and length-limited, and "2" only limits its
        /// length. Other values skip both checks.
        /// </summary>
        public string _showTextOnFileName = string.Empty;
        public int _ScreenNumber;
        public bool _displayPrintDialog;
        /// <summary>
        /// False selects automatic completion: final statuses file the document, show a collapsed
        /// message and close the form without any operator step. True waits for the operator's
        /// click and enables the overwrite and print prompts.
        /// </summary>
        public bool _showOperatorConfirmDialog;
        /// <summary>
        /// SetGemViewConnection reads this after a session ends: true disables pen input on the
        /// display, false enables it.
        /// </summary>
        public bool _disablePenInput;
        /// <summary>
        /// Appends "-" plus _receivedTime to the stored name. _appendDateSerialNo takes precedence
        /// when both are set.
        /// </summary>
        public bool _appendDateTime;
        /// <summary>
        /// Appends "-" plus the date stamp and a three-digit serial to the stored name.
        /// UpdatePDFFileName checks it before _appendDateTime.
        /// </summary>
        public bool _appendDateSerialNo;
        /// <summary>
        /// Passed to PdfPrint.Print for both the dialog and the direct printing paths.
        /// </summary>
        public bool _checkPrinterStatus;
        /// <summary>
        /// When true, a CANCEL is not filed automatically and UpdateControls does not collapse the
        /// window for it, even with operator confirmation off.
        /// </summary>
        public bool _cancelledDoc;
        public bool _disGemviewWhenExiting;
        /// <summary>
        /// Holds the result of the last DisableGV call made through the tablet capture object.
        /// </summary>
        public bool _disableGemView;
        /// <summary>
        /// When true, each filed copy is also kept under the app-data Documents folder before the
        /// source is deleted.
        /// </summary>
        public bool _storeSignDoc;
        /// <summary>
        /// When true, SaveSignedDoc also copies the sidecar XML next to the stored PDF, with the
        /// same name.
        /// </summary>
        public bool _auditXMLFiles;
        /// <summary>
        /// This is the operator text, read from txtAddOperatorName on each click. UpdatePDFFileName
        /// adds it to the name before or after the document name.
        /// </summary>
        public string _textFileName;
        /// <summary>
        /// This is the folder name that GetApplicationPath appends to CommonApplicationData, for
        /// the configuration file and the app-data copies.
        /// </summary>
        public string _productMode = "pDoc Signer Duo";
        /// <summary>
        /// The process name checked with GetProcessesByName and killed by StopIdleScreen. The
        /// constructor sets it.
        /// </summary>
        public string _tabletDisplayAppName  = string.Empty;
        /// <summary>
        /// Only "4" makes DisableGV act on the tablet display.
        /// </summary>
        public string _IdleScreenType = string.Empty;
        /// <summary>
        /// "1" shows the operator text box and adds its text to the name, under file naming option
        /// "1".
        /// </summary>
        public string _addOperatorNameOption;
        /// <summary>
        /// "2" with a non-empty _stdDocumentName replaces the sent file's base name. Either "1" or
        /// "2" allows the operator text box to appear.
        /// </summary>
        public string _standardDocNameOption;
        /// <summary>
        /// "1" names files by document name and operator text. "2" names them by the first-name,
        /// last-name and room fields.
        /// </summary>
        public string _fileNamingOption;
        /// <summary>
        /// "0" puts the operator text after the document name and "1" before it. Other values leave
        /// the text out.
        /// </summary>
        public string _fileNamePosition;
        /// <summary>
        /// Under naming option "2", a non-empty label shows its field and makes it required. An
        /// empty label hides the field and leaves that part out of the name.
        /// </summary>
        public string _firstNameLabel;
        public string _lastNameLabel;
        public string _roomNumberLabel;
        public string _stdDocumentName;
        /// <summary>
        /// Full path of the PDF received for signing. Load copies it, and the filing methods copy
        /// it and then delete it together with its same-named XML.
        /// </summary>
        public string _sentPDFPath;
        /// <summary>
        /// SaveSignedDoc and UpdatePDFFileName append sub-folder names such as Signed\ directly, so
        /// this needs a trailing separator. It may hold environment variables, which are expanded
        /// before use.
        /// </summary>
        public string _storageFolderPath;
        /// <summary>
        /// "1" opens the temp copy of the sent document in the viewer in read-only mode at Load.
        /// </summary>
        public string _displayPushPDF;
        /// <summary>
        /// "1" opens the stored document in the viewer once storing and printing are done.
        /// </summary>
        public string _displayReceivedPDF;
        /// <summary>
        /// "1" means never print, "2" means ask and "3" means always print; PrintPDFDocument
        /// applies the setting.
        /// </summary>
        public string _printOption;
        /// <summary>
        /// A stamp of the form D + yyyyMMdd + T + HHmmss, 16 characters long. It is refreshed
        /// before each filing and used as the date-time suffix.
        /// </summary>
        public string _receivedTime;
        /// <summary>
        /// Path of the last stored PDF. SaveSignedDoc returns it even on failure, and
        /// StorePDFToDestination displays it.
        /// </summary>
        public string _pathToStore;
        /// <summary>
        /// The copy count as text, passed both to the print dialog and to PdfPrint.
        /// </summary>
        public string _numCopiesToPrint;
        public int _gvSelectedMonitorNumber;
        /// <summary>
        /// The number of pixels by which the buttons move up in the scaled layout. ResizeForm sets
        /// it, and it stays 0 at 96 DPI.
        /// </summary>
        public int _xScale;
        public int _yScale; 
        #endregion

        /// <summary>
        /// Reads the screen DPI once the designer controls exist. At 120 DPI or more it scales the
        /// form and moves it to the top centre of the primary working area.
        /// </summary>
        public frmpDocAutoOriginator()
        {
            // Called before InitializeComponent, so it acts on a form with no handle yet. The Load
            // handler repeats it.
            this.BringToFront();
            TopMost = true;
            this.Activate();
            // Every GetProcessesByName check and StopIdleScreen use this process name to find the
            // tablet display app.
            _tabletDisplayAppName = "sytaNor";
            _caption = "pDoc Signer Duo Automatic Originator";
            // The controls are created here. ResizeForm and the later layout code change them, so
            // this call must come before either one.
            InitializeComponent();
            Graphics currentGraphics = CreateGraphics();
            try
            {
                // DpiX drives every scaling decision below and in SetFileNamingOptions.
                _screenDPIX = currentGraphics.DpiX;
                _screenDPIY = currentGraphics.DpiY;
            }
            finally
            {
                // The Graphics object is released even if reading the DPI throws.
                currentGraphics.Dispose();
                
            }
            // These DPI values correspond to 125%, 150%, 175% and 200% scaling and above. At 96
            // DPI the designer layout is kept.
            if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
            {
                // ResizeForm scales every control and sets _xScale, which SetFileNamingOptions
                // uses in Load.
                ResizeForm();
                System.Drawing.Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
                // This centres the form horizontally on the primary working area and pins it to
                // the top. For example, a 1920-wide area and a 611-wide form give x = 960 - 305 =
                // 655.
                this.Location = new Point(((workingRectangle.Left + workingRectangle.Right) / 2) - (this.Width/2), 0);
            }
        }

        /// <summary>
        /// Runs once on the UI thread after the constructor. It sets up the timer, the pipe
        /// listener and the layout, then copies and optionally shows the sent PDF. Any exception is
        /// shown in a message box and leaves the form open with whatever was set up so far.
        /// </summary>
        private void frmpDocAutoOriginator_Load(object sender, EventArgs e)
        {
            this.BringToFront();
            TopMost = true;
            this.Activate();
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In frmpDocAutoOriginator_Load");
                }
                // SetGemViewConnection needs this object when a final status arrives.
                _gvEnableDisable = new pDocDuoAdministrator.TTCGVEnableDisable();
                this.Text = _caption;
                // The location set here replaces the one chosen in the constructor.
                SetCenterToScreen();
                _timer = null;
                // This must run before the timer starts, because it may replace _signingTimeout
                // with the configured value.
                LoadInformationFromConfig();
                // A timeout of 0 leaves _timer null, so no session timeout is enforced.
                if (_signingTimeout!=0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("SIGNING SESSION TIMER STARTING TIME = " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",
                            CultureInfo.InvariantCulture));
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Signing session timeout period = " + _signingTimeout.ToString());
                    }
                    _IsSigningTimeOut = false;
                    // This is a one-shot timer: a due time of _signingTimeout milliseconds and a
                    // period of -1, so OnSigningTimeout fires once at most.
                    _timer = new System.Threading.Timer(OnSigningTimeout, null, _signingTimeout, -1);
                }
                
                // Two pipes are used. pDocNPIPE1 is inbound only and receives statuses from the
                // tablet app. pDocNPIPE2, opened as a client elsewhere, carries commands to it.
                _pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                // The server is passed as the async state, so the callback ends the wait on this
                // same instance even if _pipeServer has been replaced meanwhile.
                _NPipeAsyncResult = _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                lblSigningProcess.Text = MSG_SIGNING_STATUS;
                btnSaveSignedDoc.Text = SAVE_SIGNED_CAPTION_FOR_BTN;                
                // The layout depends on the public naming fields, which must hold their values by
                // this point.
                SetFileNamingOptions();
                _openPwd = string.Empty;              
                string tempFolderPath = Path.GetTempPath();
                // A null path gives null here, and the copy below then throws.
                string pdfFileName = Path.GetFileNameWithoutExtension(_sentPDFPath);
                // The temp copy name is the PDF base name plus Environment.TickCount. For example,
                // "Lease" becomes "%TEMP%\Lease123456.tmp", which makes repeated sessions unlikely
                // to collide.
                tempFolderPath = tempFolderPath + pdfFileName + Environment.TickCount + ".tmp";
                // The copy overwrites any existing temp file. If _sentPDFPath is null or missing
                // this throws, and the catch below reports the error.
                File.Copy(_sentPDFPath, tempFolderPath, true);
                _saveClicked = false;             
                if (_displayPushPDF == "1")
                {
                    // The viewer receives the temp copy and the base name to display, not the sent
                    // file itself.
                    DisplayPushPDFInReadOnly(tempFolderPath, pdfFileName);
                }                
                _statusReceived = false;
                // PrintPDFDocument uses this to turn the received password into bytes.
                _encoding = new UTF8Encoding();               
                if (log.IsDebugEnabled)
                {
                    log.Debug("Out frmpDocAutoOriginator_Load");
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocAutoOriginator_Load :: EXCEPTION = " + ex.Message);
                }
                ShowMessage(ex.Message, true);
                return;
            }
        }
        #region closing of autooriginator

        #region Form Closing
        /// <summary>
        /// Closing first asks the tablet app, over the pipes, which app is running. Only "TDAPP"
        /// means a signing session is active, and the operator must then confirm that it will be
        /// ended.
        /// </summary>
        private void frmpDocAutoOriginator_FormClosing(object sender, FormClosingEventArgs e)          
        {                  
            // Any exception in the checks below is logged, the timer is cancelled and the close
            // goes ahead.
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("in form closing");
                }
                // With no tablet display process running, the close only releases the pipe and the
                // timer.
                if (Process.GetProcessesByName(_tabletDisplayAppName).Count() > 0)
                {
                    // This is declared outside the try so that the timeout handler can inspect it.
                    NamedPipeClientStream pipeClient = null;
                    try
                    {
                        if (!_pipeServer.IsConnected)
                        {
                            // The previous server was closed after its one message, so a new
                            // listener is needed to receive the APPNAME reply.
                            _pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, 
                                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                            _NPipeAsyncResult = _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                        }
                        pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                        // Connect waits up to 10 s for the tablet's command pipe. A
                        // TimeoutException lets the form close without any prompt.
                        pipeClient.Connect(10000);
                        Byte[] pipeMessage = null;                     
                        // APPNAME asks the tablet app to report which of its apps is running; the
                        // reply arrives on pDocNPIPE1 as TDAPP or HSAPP.
                        pipeMessage = Encoding.UTF8.GetBytes("APPNAME");                        
                        // The query goes out on pDocNPIPE2. The reply comes back on pDocNPIPE1, so
                        // a listener must be armed first; that is why the server is recreated just
                        // above when it is not connected.
                        pipeClient.BeginWrite(pipeMessage, 0, pipeMessage.Length, new AsyncCallback(AsyncSend), pipeClient);
                        // This fixed pause gives the write and the tablet's reply a head start
                        // before the wait below.
                        System.Threading.Thread.Sleep(1000);
                        // This blocks until WaitForConnectionCallBack receives an app-name reply
                        // (or an empty status) and sets the event, or for 10 s when the tablet app
                        // does not answer; the name last received (none: no prompt) then decides.
                        _oSignalEvent.WaitOne(10000);
                        // The reset means a later wait, such as a second close attempt, does not
                        // pass on a stale signal.
                        _oSignalEvent.Reset();
                    }
                    catch (TimeoutException ex)
                    {
                        _oSignalEvent.Reset();
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("form closing :: EXCEPTION = " + ex.Message);
                        }
                        if (pipeClient.IsConnected)
                        {
                            pipeClient.Flush();
                            pipeClient.Close();
                            pipeClient.Dispose();
                        }
                        TimerCancel();
                        return;
                    }
                    // While this thread waits, the pipe callback can still run, because it posts
                    // its UI work with BeginInvoke and never waits for the UI thread.
                    System.Threading.Thread.Sleep(300);
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Form closing :: Application name received from client = " + _runningAppName);
                    }
                    // HSAPP, no reply or any other name goes to the else branch below, which
                    // closes without asking.
                    if (_runningAppName == "TDAPP")
                    {
                        if (this.IsHandleCreated)
                        {
                            // When this handler runs off the UI thread, the prompt is marshalled
                            // and the thread blocks until it is answered. Otherwise the prompt is
                            // shown directly in the else branch.
                            if (this.InvokeRequired)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("form closing :: Invoke required");
                                }
                                // The confirmation must be shown on the UI thread. This thread
                                // blocks until the operator answers.
                                IAsyncResult invokeResult = this.BeginInvoke(new InvokeConfirmMessage(ConfirmMessage));
                                invokeResult.AsyncWaitHandle.WaitOne();
                                bool result = (bool)this.EndInvoke(invokeResult);
                                if (result == true)
                                {
                                    // This branch kills the tablet app processes instead of
                                    // sending the terminate command.
                                    StopIdleScreen();
                                    // Removes the sent PDF and its sidecar XML.
                                    DeleteFile(_sentPDFPath);
                                    if (_pipeServer != null)
                                    {
                                        if (_pipeServer.IsConnected)
                                        {
                                            _pipeServer.Disconnect();
                                        }
                                        _pipeServer.Close();
                                        _pipeServer = null;
                                    }                                    
                                    TimerCancel();
                                    // Leaving e.Cancel false lets the close go ahead.
                                    e.Cancel = false;
                                }
                                else
                                {
                                    // This is queued because the handler is not on the UI thread.
                                    this.BeginInvoke(new InvokeEnableTerminateButton(EnableTerminateButton));
                                    // Cancelling the close keeps the session alive and the
                                    // terminate button usable.
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                // On the UI thread the same prompt is shown directly, with this
                                // form as owner.
                                DialogResult result = MessageBox.Show(this, MSG_CLOSE_ORIGINATOR, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                                if (result == DialogResult.Yes)
                                {
                                    // The session is ended as by Terminate, so the document is filed under Terminated first.
                                    _IsTerminated = true;
                                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                    // The copy is filed before TerminateSigner.
                                    // SavedTerminatedPDFFile deletes the source when it exists, so
                                    // the DeleteFile below acts only if the source is still there.
                                    SavedTerminatedPDFFile(_sentPDFPath, _receivedTime);
                                    // Sends "0" on pDocNPIPE2. A connect timeout is only logged.
                                    TerminateSigner();
                                    DeleteFile(_sentPDFPath);
                                    if (_pipeServer != null)
                                    {
                                        if (_pipeServer.IsConnected)
                                        {
                                            _pipeServer.Disconnect();
                                        }
                                        _pipeServer.Close();
                                        _pipeServer = null;
                                    } 
                                    // This acts only for idle screen type "4".
                                    DisableGV();                                
                                    TimerCancel();
                                    e.Cancel = false;
                                }
                                else
                                {
                                    EnableTerminateButton();
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Without a window handle InvokeRequired cannot be relied on, so the
                            // same prompt and terminated filing run directly.
                            DialogResult result = MessageBox.Show(this, MSG_CLOSE_ORIGINATOR, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (result == DialogResult.Yes)
                            {
                                _IsTerminated = true;
                                _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                SavedTerminatedPDFFile(_sentPDFPath, _receivedTime);
                                TerminateSigner();
                                DeleteFile(_sentPDFPath);
                                if (_pipeServer != null)
                                {
                                    if (_pipeServer.IsConnected)
                                    {
                                        _pipeServer.Disconnect();
                                    }
                                    _pipeServer.Close();
                                    _pipeServer = null;
                                } 
                                DisableGV();                                
                                TimerCancel();
                                e.Cancel = false;
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // An app name other than TDAPP needs no prompt, so only the listener and
                        // the timer are released.
                        if (_pipeServer!=null)
                        {
                            if (_pipeServer.IsConnected)
                            {
                                _pipeServer.Disconnect();
                            }
                            _pipeServer.Close();
                            _pipeServer=null;
                        }                       
                        TimerCancel();                        
                    }
                }
                else
                {
                    // When no tablet display process is running there is nothing to ask, so only
                    // local resources are released.
                    if (_pipeServer!=null)
                    {
                        if (_pipeServer.IsConnected)
                        {
                            _pipeServer.Disconnect();
                        }
                        _pipeServer.Close();
                        _pipeServer=null;
                    }                   
                    TimerCancel();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("form closing :: EXCEPTION = " + ex.Message);
                }
                // The close still goes ahead because e.Cancel stays false.
                TimerCancel();
            }
        }
        #endregion

        #region OnSigningTimeout
        /// <summary>
        /// Runs on a thread-pool thread when the session timer expires. It ends the tablet session
        /// and then either waits for the operator or files a Timedout copy and closes.
        /// </summary>
        private void OnSigningTimeout(object obj)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("in OnSigningTimeout");
                }
                if (log.IsDebugEnabled)
                {
                    log.Debug("SIGNING SESSION TIMER OUT TIME = " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss",
                        CultureInfo.InvariantCulture));
                }
                if (_timer != null)
                {
                    // The timer is disposed inside its own callback. As a one-shot timer it would
                    // not fire again in any case.
                    _timer.Dispose();
                }
                _IsSigningTimeOut = true;
                if (log.IsDebugEnabled)
                {
                    log.Debug("OnSigningTimeout :: Before terminating the pDocSigner application in the Tablet Display");
                }
                // This runs on the timer's pool thread and may block for up to 10 s if pDocNPIPE2
                // cannot be reached.
                TerminateSigner();
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new InvokeDisableTerminateButton(DisableTerminateButton));
                    }
                    else
                    {
                        DisableTerminateButton();
                    }
                }
                if (log.IsDebugEnabled)
                {
                    log.Debug("OnSigningTimeout :: After terminating signing session");
                }
                // Pen input is first set from the configuration, and then the display is switched
                // off for idle screen type "4".
                SetGemViewConnection();
                DisableGV();
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("OnSigningTimeout :: Before updating controls for invoke");
                        }
                        // Both updates are queued in order, so the caption and the label change
                        // after the button has been enabled.
                        this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));
                        this.BeginInvoke(new UpdateFormControls(UpdateControls), ERROR_CAPTION_FOR_BTN, MSG_SESSIONTIMEOUT_STATUS);
                        // With confirmation on, the form waits for the Confirm Cancel click, which
                        // then files the Timedout copy.
                        if (_showOperatorConfirmDialog == false)
                        {
                            // The timed-out copy is filed and the source removed before closing,
                            // because the form closes without operator input.
                            _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                            SavedTimedoutPDFFile(_sentPDFPath, _receivedTime);
                            DeleteFile(_sentPDFPath);
                            // The 2 s pause on this pool thread keeps the timeout message visible
                            // before the close is queued.
                            Thread.Sleep(2000);                            
                            this.BeginInvoke(new InvokeCloseForm(CloseForm));
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("OnSigningTimeout :: Before updating controls");
                        }
                        // Direct calls are used when this runs on the UI thread.
                        this.EnableSaveSignButton();
                        this.UpdateControls(ERROR_CAPTION_FOR_BTN, MSG_SESSIONTIMEOUT_STATUS);
                        if (_showOperatorConfirmDialog == false)
                        {                           
                            Thread.Sleep(2000);                            
                            this.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("On signing time out :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #endregion

        #region Button clicks
        #region btnSaveSignedDoc_Click
        /// <summary>
        /// Handles the single action button according to its caption. The field checks run before
        /// each action, and any exception is only logged.
        /// </summary>
        private void btnSaveSignedDoc_Click(object sender, EventArgs e)
        {
            try
            {
                
                // The button caption doubles as the form's state. "Save Signed Document" asks the
                // tablet to save. "Confirm Save" stores the finished document. "Confirm Cancel"
                // (both the cancel and error caption) files a cancelled, timed-out or errored
                // copy.
                if (btnSaveSignedDoc.Text.Trim() == SAVE_SIGNED_CAPTION_FOR_BTN)
                {
                    // No leaves the session running and the form unchanged.
                    DialogResult btnResult = MessageBox.Show(MSG_SAVE_SIGNING_SESSION, _caption, MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question);
                    if (btnResult == DialogResult.No)
                    {
                        return;
                    }
                    // After a timeout the tablet session is already gone, so a save request is not
                    // sent.
                    if (_IsSigningTimeOut)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Save Signing document operation gets cancelled as the signing session timeout.");
                        }
                        DisableTerminateButton();
                        return;
                    }
                    // Once a final status has arrived, no further save request is sent.
                    if (_statusReceived)
                    {
                        return;
                    }
                    NamedPipeClientStream pipeClient = null;
                    try
                    {
                        // Under naming option "1", the operator text is checked only when
                        // _addOperatorNameOption shows the text box.
                        if (_fileNamingOption == "1")
                        {

                            if (_addOperatorNameOption == "1")
                            {
                                _textFileName = string.Empty;
                                _textFileName = txtAddOperatorName.Text.Trim();
                                // Setting "1" makes the operator text mandatory. Settings "1" and
                                // "2" both enforce the length limit.
                                if (_showTextOnFileName == "1"  && string.IsNullOrEmpty(txtAddOperatorName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }
                                if ((_showTextOnFileName == "1" || _showTextOnFileName == "2") && (_maxLength > 0 && _textFileName.Length > _maxLength))
                                {
                                    ShowMessage(MSG_TEXT_LENGTH_SIZE_EXCEED, true);
                                    return;
                                }
                            }
                        }
                        else if (_fileNamingOption == "2")
                        {
                            // Under naming option "2", each field is required only when its label
                            // is configured, and the trimmed value is kept for UpdatePDFFileName.
                            if (!string.IsNullOrEmpty(_firstNameLabel))
                            {
                                if (string.IsNullOrEmpty(txtFirstName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                              
                                _firstName = txtFirstName.Text.Trim();
                            }
                            if (!string.IsNullOrEmpty(_lastNameLabel))
                            {
                                if (string.IsNullOrEmpty(txtLastName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                               
                                _lastName = txtLastName.Text.Trim();
                            }
                            if (!string.IsNullOrEmpty(_roomNumberLabel))
                            {
                                if (string.IsNullOrEmpty(txtRoomNumber.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                                
                                _roomNumber = txtRoomNumber.Text.Trim();
                            }
                        }                       
                        // The flag is set before sending, so that a DONE arriving on the pipe
                        // thread stores the document and closes, instead of waiting for operator
                        // confirmation.
                        _saveClicked = true;
                        // The button stays disabled until a later status from the tablet or the
                        // timer enables it again.
                        btnSaveSignedDoc.Enabled = false;
                        DisableTerminateButton();
                        lblSigningProcess.Text = MSG_AWAITING_CONFIRMATION;                    
                        // A new client is made for each command, and AsyncSend closes it after the
                        // write.
                        pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                        // Waits up to 10 s for the tablet's command pipe; a TimeoutException goes
                        // to the catch below.
                        pipeClient.Connect(10000);
                        Byte[] pipeMessage = null;                      
                        pipeMessage = Encoding.UTF8.GetBytes("SAVESIGNEDDOC");                       
                        pipeClient.BeginWrite(pipeMessage, 0, pipeMessage.Length, new AsyncCallback(AsyncSend), pipeClient);                       
                        // The pause gives the asynchronous write time to reach the tablet before
                        // the UI continues.
                        Thread.Sleep(500);                        
                    }                   
                    catch (TimeoutException ex)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Save signed document :: EXCEPTION = " + ex.Message);
                        }
                        // pipeClient is assigned before Connect, so it is not null when Connect
                        // times out.
                        if (pipeClient.IsConnected)
                        {
                            pipeClient.Flush();
                            pipeClient.Close();
                            pipeClient.Dispose();
                        } 
                    }
                }
                else if (btnSaveSignedDoc.Text == DONE_CAPTION_FOR_BTN)
                {
                   
                    if (_fileNamingOption == "1")
                    {
                        if (_addOperatorNameOption == "1")
                        {
                            _textFileName = string.Empty;
                            _textFileName = txtAddOperatorName.Text.Trim();
                            if (_showTextOnFileName == "1" && string.IsNullOrEmpty(txtAddOperatorName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }
                            if ((_showTextOnFileName == "1" || _showTextOnFileName == "2") && (_maxLength > 0 && _textFileName.Length > _maxLength))
                            {
                                ShowMessage(MSG_TEXT_LENGTH_SIZE_EXCEED, true);
                                return;
                            }
                        }
                    }
                    else if (_fileNamingOption == "2")
                    {
                        if (!string.IsNullOrEmpty(_firstNameLabel))
                        {
                            if (string.IsNullOrEmpty(txtFirstName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                          
                            _firstName = txtFirstName.Text.Trim();
                        }
                        if (!string.IsNullOrEmpty(_lastNameLabel))
                        {
                            if (string.IsNullOrEmpty(txtLastName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                            
                            _lastName = txtLastName.Text.Trim();
                        }
                        if (!string.IsNullOrEmpty(_roomNumberLabel))
                        {
                            if (string.IsNullOrEmpty(txtRoomNumber.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                            
                            _roomNumber = txtRoomNumber.Text.Trim();
                        }
                    }                    
                    // A failed store switches the form to its error state instead of closing.
                    bool draftResult = StorePDFToDestination();
                    if (draftResult == false)
                    {
                        SetErrorStatus();
                        return;
                    }
                    // Close raises FormClosing, which checks the tablet app again before the
                    // window goes.
                    this.Close();
                }
                else if (btnSaveSignedDoc.Text == CANCEL_CAPTION_FOR_BTN || btnSaveSignedDoc.Text == ERROR_CAPTION_FOR_BTN)
                {
                    if (_fileNamingOption == "1")
                    {
                        if (_addOperatorNameOption == "1")
                        {
                            _textFileName = string.Empty;
                            _textFileName = txtAddOperatorName.Text.Trim();
                            if (_showTextOnFileName == "1" && string.IsNullOrEmpty(txtAddOperatorName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }
                            if ((_showTextOnFileName == "1" || _showTextOnFileName == "2") && (_maxLength > 0 && _textFileName.Length > _maxLength))
                            {
                                ShowMessage(MSG_TEXT_LENGTH_SIZE_EXCEED, true);
                                return;
                            }
                        }
                    }
                    else if (_fileNamingOption == "2")
                    {
                        if (!string.IsNullOrEmpty(_firstNameLabel))
                        {
                            if (string.IsNullOrEmpty(txtFirstName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                           
                            _firstName = txtFirstName.Text.Trim();
                        }
                        if (!string.IsNullOrEmpty(_lastNameLabel))
                        {
                            if (string.IsNullOrEmpty(txtLastName.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                            
                            _lastName = txtLastName.Text.Trim();
                        }
                        if (!string.IsNullOrEmpty(_roomNumberLabel))
                        {
                            if (string.IsNullOrEmpty(txtRoomNumber.Text.Trim()))
                            {
                                ShowMessage(MSG_FIELDREQ_MISSING, true);
                                return;
                            }                            
                            _roomNumber = txtRoomNumber.Text.Trim();
                        }
                    }
                    // One stamp serves both the filed name and any date-time suffix.
                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                    // A tablet CANCEL files the copy as cancelled, a session timeout as timed out,
                    // and any error status (_isErrorStatus) under Error.
                    if(_isErrorStatus == false && !_IsSigningTimeOut)
                        SavedCancelledPDFFile(_sentPDFPath, _receivedTime);
                    else if (btnSaveSignedDoc.Text == ERROR_CAPTION_FOR_BTN && _IsSigningTimeOut)
                        SavedTimedoutPDFFile(_sentPDFPath, _receivedTime);
                    else
                        SavedErrorPDFFile(_sentPDFPath, _receivedTime);

                    // The filing methods usually delete the source already; this removes whatever
                    // remains, together with the sidecar XML.
                    if (File.Exists(_sentPDFPath))
                    {
                        Thread.Sleep(200);
                        File.Delete(_sentPDFPath);
                        // The sidecar XML shares the PDF's path with the extension removed. For
                        // example, "C:\in\Lease.pdf" pairs with "C:\in\Lease.xml".
                        string xmlPath= _sentPDFPath.Remove(_sentPDFPath.LastIndexOf('.'));
                        if (File.Exists(xmlPath + ".xml"))
                        {
                            Thread.Sleep(500);
                            File.Delete(xmlPath + ".xml");
                        }
                    }
                    // Closes after filing, and FormClosing then deals with the tablet side.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Save signed document :: EXCEPTION = " + ex.Message);
                }
            }
        }

        #endregion

        #region AsyncSend
        /// <summary>
        /// Completes the asynchronous write and releases the client pipe. Every command send passes
        /// the client as AsyncState so that it can be closed here.
        /// </summary>
        private void AsyncSend(IAsyncResult iar)
        {
            try
            {
                NamedPipeClientStream nPipeClient = (NamedPipeClientStream)iar.AsyncState;
                nPipeClient.EndWrite(iar);
                // Flush and then Close finish delivery before the pipe handle is released.
                nPipeClient.Flush();
                nPipeClient.Close();
                nPipeClient.Dispose();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("AsynSend :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region btnTerminateSigningSession_Click
        /// <summary>
        /// Ends a running session at the operator's request. It files a Terminated copy, sends the
        /// terminate command, switches the display off and closes the form.
        /// </summary>
        private void btnTerminateSigningSession_Click(object sender, EventArgs e)
        {
            try
            {
                // Termination requires the tablet display process to be running; otherwise the
                // operator is told there is no session.
                if (Process.GetProcessesByName(_tabletDisplayAppName).Length > 0)
                {
                    // Yes goes on with termination; No leaves the session and the form as they
                    // are.
                    DialogResult result = MessageBox.Show(this, "This action will delete any signatures and information " +
                        "the signer has written on the document, then terminate the signing session. Do you want to continue " + 
                        "this termination process?", _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);                   

                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    // Once a status has been received, the click does nothing after the
                    // confirmation.
                    if (!_statusReceived)
                    {
                        // The same file-name checks as the save click run first, so the Terminated
                        // copy gets the configured name.
                        if (_fileNamingOption == "1")
                        {
                            if (_addOperatorNameOption == "1")
                            {
                                _textFileName = string.Empty;
                                _textFileName = txtAddOperatorName.Text.Trim();
                                if (_showTextOnFileName == "1" && string.IsNullOrEmpty(txtAddOperatorName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }
                                if ((_showTextOnFileName == "1" || _showTextOnFileName == "2") && (_maxLength > 0 && _textFileName.Length > _maxLength))
                                {
                                    ShowMessage(MSG_TEXT_LENGTH_SIZE_EXCEED, true);
                                    return;
                                }
                            }
                        }
                        else if (_fileNamingOption == "2")
                        {
                            if (!string.IsNullOrEmpty(_firstNameLabel))
                            {
                                if (string.IsNullOrEmpty(txtFirstName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                               
                                _firstName = txtFirstName.Text.Trim();
                            }
                            if (!string.IsNullOrEmpty(_lastNameLabel))
                            {
                                if (string.IsNullOrEmpty(txtLastName.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                               
                                _lastName = txtLastName.Text.Trim();
                            }
                            if (!string.IsNullOrEmpty(_roomNumberLabel))
                            {
                                if (string.IsNullOrEmpty(txtRoomNumber.Text.Trim()))
                                {
                                    ShowMessage(MSG_FIELDREQ_MISSING, true);
                                    return;
                                }                               
                                _roomNumber = txtRoomNumber.Text.Trim();
                            }
                        }
                        // This is set before filing, so that UpdatePDFFileName routes the copy to
                        // the Terminated folder when no status is known.
                        _IsTerminated = true;
                        _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                        // The sent PDF is copied to the Terminated folder and, when present,
                        // removed.
                        SavedTerminatedPDFFile(_sentPDFPath, _receivedTime);
                        // The "0" command on pDocNPIPE2 tells the tablet app to end its session.
                        TerminateSigner();
                        // Short pause after the command before the source is checked again.
                        Thread.Sleep(200);
                        // Deletes the source if filing left it in place. Unlike DeleteFile, this
                        // does not touch the sidecar XML.
                        if (File.Exists(_sentPDFPath))
                        {
                            File.Delete(_sentPDFPath);
                        }
                        // The display is switched off only for idle screen type "4".
                        DisableGV();                        
                        Thread.Sleep(200);
                        this.Close();
                        // Close runs the FormClosing logic first; the explicit Dispose follows it.
                        this.Dispose(true);
                    }
                }
                else
                {
                    // No tablet display process means there is no session to end.
                    ShowMessage(MSG_TER_SIGNING_SESSION_NOT_RUNNING, true);
                    return;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Terminate Signing Session :: EXCEPTION = " + ex.Message);
                }
                // Unlike most handlers here, this one shows the exception text to the operator.
                ShowMessage(ex.Message, true);
            }
        }
        #endregion

        #endregion

        #region WaitForConnectionCallBack
        /// <summary>
        /// Runs on a thread-pool thread when the tablet app connects to pDocNPIPE1. It reads a
        /// single status and closes that server instance. Depending on the status, it then updates
        /// the UI through BeginInvoke, files the document, re-arms a listener or wakes FormClosing.
        /// </summary>
        private void WaitForConnectionCallBack (IAsyncResult iar)
        {
            try
            {
                // FormClosing sets _pipeServer to null after closing it. A callback that fires
                // afterwards comes from the close and does not touch the closed stream.
                if (_pipeServer == null)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: NamedPipe disconnected !!!!!!!!!!");
                    }
                    return;
                }
                NamedPipeServerStream nPipeServer = (NamedPipeServerStream)iar.AsyncState;               
                // Completes the wait on the instance that the callback was armed with, which is
                // not necessarily the one now held in _pipeServer.
                nPipeServer.EndWaitForConnection(iar);                
                // Only one Read of up to 100 bytes is made per connection, so a status message is
                // assumed to arrive whole and be no longer than 100 bytes.
                Byte[] pipeMessage = new Byte[100];
                MemoryStream memStream = new MemoryStream();
                // Read returns 0 when the client disconnects without writing, and that leads to
                // the empty-status branch below.
                int nRead = nPipeServer.Read(pipeMessage, 0, pipeMessage.Length);
                // Only the bytes actually read are copied, so the unused tail of the buffer is not
                // part of the message.
                memStream.Write(pipeMessage, 0, nRead);                
                Thread.Sleep(500);
                // The server stream is closed after a single message, so each connection carries
                // exactly one status. Any branch that expects a further status has to create and
                // arm a new server.
                nPipeServer.Close();
                nPipeServer = null;
                // The terminate button is disabled for any message, app-name replies included.
                // Branches that continue the session enable it again.
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new InvokeDisableTerminateButton(DisableTerminateButton));
                    }
                    else
                    {
                        DisableTerminateButton();
                    }
                }
                // An empty message counts as a final status. It also sets the signal so that a
                // FormClosing waiting for an app name is not left blocked.
                if (memStream.Length <= 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: Status receive from garneDorAnnotatorDuoTD is empty !!!!!!!!!!");
                    }
                    // An empty message is treated as final, so no further save or terminate action
                    // is taken.
                    _statusReceived = true;
                    memStream.Close();
                    // Shows the error state and, with confirmation off, terminates the session and
                    // closes.
                    SetErrorStatus();
                    _oSignalEvent.Set();    
                    TimerCancel();                    
                    return;
                }
                Cursor.Position = new System.Drawing.Point(840, 500);
                Cursor.Current = Cursors.Arrow;
                _retStatus = string.Empty;
                // The tablet app may pad the message with NUL characters. They are stripped so
                // that the switch below can match values such as "DONE" exactly.
                _retStatus = Encoding.UTF8.GetString(memStream.ToArray()).Replace("\0", string.Empty);
                memStream.Close();
                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: Status received from pDocAnnotatorDuoTD = " + _retStatus);
                }
                string[] arrRetStatus = null;
                // A status may carry the document's open password as "STATUS~password". For
                // example "DONE~abc" gives status "DONE" and password "abc". The split applies
                // only when there are exactly two parts. Otherwise the whole text stays as the
                // status and most likely falls to the default error branch.
                if (_retStatus.Contains('~'))
                {
                    arrRetStatus = _retStatus.Split('~');
                    if (arrRetStatus.Length == 2)
                    {
                        _retStatus = arrRetStatus[0];
                        _openPwd = arrRetStatus[1];
                    }
                }
                // Matching is exact and case-sensitive, once the NUL characters and any "~" suffix
                // have been removed.
                switch (_retStatus)
                {
                    // FORMUNCHANGED is stored exactly like DONE. The Signed or Unsigned folder
                    // then depends only on the sidecar XML.
                    case "DONE":
                    case "FORMUNCHANGED":
                        // The display is switched off before pen input is set, and both happen
                        // before the UI is updated.
                        DisableGV();
                        SetGemViewConnection();
                        _statusReceived = true;
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: DONE or FORMUNCHANGED status received ");
                        }
                        // The timer is stopped so that the session timeout cannot fire after a
                        // final status.
                        TimerCancel();                        
                        // If Save was requested from this form, the document is stored and the
                        // form closes with no further operator step.
                        if (_saveClicked)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("WaitForConnectionCallBack :: Before storing the document ");
                            }                            
                            // This runs on the pipe thread. Printing inside it is marshalled to
                            // the UI thread with Invoke, and a file-name prompt with BeginInvoke
                            // plus a wait.
                            bool result = StorePDFToDestination();
                            if (result == false)
                            {
                                // SetErrorStatus marshals its own UI updates.
                                SetErrorStatus();
                                return;
                            }                            
                            if (this.IsHandleCreated)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.BeginInvoke(new UpdateFormControls(UpdateControls), SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNER_CONFIRM);
                                    // The short pause lets the queued caption update show before
                                    // the close request is queued.
                                    Thread.Sleep(200);
                                    this.BeginInvoke(new InvokeCloseForm(CloseForm));
                                }
                                else
                                {
                                    this.UpdateControls(SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNER_CONFIRM);
                                    Thread.Sleep(200);
                                    this.CloseForm();
                                }                               
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for SAVE BUTTON!!!!! ");
                                }
                            }
                        }
                        else if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {                               
                                this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));                                
                                this.BeginInvoke(new UpdateFormControls(UpdateControls), DONE_CAPTION_FOR_BTN, MSG_DONE_STATUS);
                                // Without operator confirmation, the document is stored
                                // automatically after a 2 s pause that keeps the status visible.
                                if (_showOperatorConfirmDialog == false)
                                {
                                    Thread.Sleep(2000);
                                    // Storing runs here on the pipe thread while the UI shows the
                                    // collapsed done message.
                                    bool result = StorePDFToDestination();
                                    if (result == false)
                                    {
                                        SetErrorStatus();
                                        return;
                                    }                                    
                                    Thread.Sleep(200);
                                    this.BeginInvoke(new InvokeCloseForm(CloseForm));
                                }
                            }
                            else
                            {
                                // This is the direct path when the callback runs on the UI thread.
                                // The close is still queued with BeginInvoke, so this handler
                                // finishes first.
                                this.EnableSaveSignButton();
                                this.UpdateControls(DONE_CAPTION_FOR_BTN, MSG_DONE_STATUS);
                                if (_showOperatorConfirmDialog == false)
                                {                                  
                                    Thread.Sleep(2000);
                                    bool result = StorePDFToDestination();
                                    if (result == false)
                                    {
                                        SetErrorStatus();
                                        return;
                                    }                               
                                    Thread.Sleep(200);
                                    this.BeginInvoke(new InvokeCloseForm(CloseForm));
                                }
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for DONE or FORMUNCHANGED!!!!!!!!!!! ");
                            }
                        }                        
                        break;
                    // CANCEL from the tablet app ends the session. With confirmation on, the
                    // Confirm Cancel caption lets the operator file the copy.
                    case "CANCEL":
                        DisableGV();
                        SetGemViewConnection();
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: CANCEL status received ");
                        }
                        _statusReceived = true;
                        TimerCancel();
                        if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));
                                // The error caption has the same text as the cancel caption, so
                                // the next click takes the Confirm Cancel branch.
                                this.BeginInvoke(new UpdateFormControls(UpdateControls), ERROR_CAPTION_FOR_BTN, MSG_CANCEL_STATUS);
                                // _cancelledDoc suppresses the automatic filing of a cancelled
                                // document on this thread.
                                if (_showOperatorConfirmDialog == false && _cancelledDoc == false)
                                {
                                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                    // _receivedTime is refreshed first, so the name carries the
                                    // time of filing.
                                    SavedCancelledPDFFile(_sentPDFPath, _receivedTime);
                                    Thread.Sleep(2000);
                                    // Removes whatever filing left, after the pause that keeps the
                                    // cancel message on screen.
                                    DeleteFile(_sentPDFPath);
                                    this.BeginInvoke(new InvokeCloseForm(CloseForm));
                                }
                            }
                            else
                            {
                                this.EnableSaveSignButton();
                                this.UpdateControls(ERROR_CAPTION_FOR_BTN, MSG_CANCEL_STATUS);
                                if (_showOperatorConfirmDialog == false && _cancelledDoc == false)
                                {
                                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                    SavedCancelledPDFFile(_sentPDFPath, _receivedTime);
                                    DeleteFile(_sentPDFPath);                                    
                                    Thread.Sleep(2000);                                   
                                    this.Close();
                                }
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for CANCEL!!!!!!!!!!!! ");
                            }
                        }                        
                        break;
                    // ERROR follows the CANCEL pattern, but files under Error and ignores
                    // _cancelledDoc.
                    case "ERROR":
                        DisableGV();
                        SetGemViewConnection();
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: ERROR status received ");
                        }
                        _statusReceived = true;
                        TimerCancel();
                        if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));
                                // UpdateControls sets _isErrorStatus for this message, which sends
                                // a later Confirm Cancel click to the Error folder.
                                this.BeginInvoke(new UpdateFormControls(UpdateControls), ERROR_CAPTION_FOR_BTN, MSG_ERROR_STATUS);
                                if (_showOperatorConfirmDialog == false)
                                {
                                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                    SavedErrorPDFFile(_sentPDFPath, _receivedTime);
                                    DeleteFile(_sentPDFPath);                                    
                                    Thread.Sleep(2000);                                    
                                    this.BeginInvoke(new InvokeCloseForm(CloseForm));
                                }
                            }
                            else
                            {
                                this.EnableSaveSignButton();
                                this.UpdateControls(ERROR_CAPTION_FOR_BTN, MSG_ERROR_STATUS);
                                if (_showOperatorConfirmDialog == false)
                                {
                                    _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                                    SavedErrorPDFFile(_sentPDFPath, _receivedTime);
                                    DeleteFile(_sentPDFPath);
                                    Thread.Sleep(2000);                                    
                                    this.Close();
                                }
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for ERROR!!!!!!!!!!!! ");
                            }
                        }
                        break;
                    // Both statuses mean the session goes on. The form shows
                    // MSG_SIGNER_CONTINUE_SESSION for 2 s and then returns to the normal signing
                    // state.
                    case "MSGRUNNING":
                    case "DISAGREE":
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: " + _retStatus +" status received ");
                        }
                        if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new UpdateFormControls(UpdateControls), SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNER_CONTINUE_SESSION);
                                // This sleep holds the pipe thread, not the UI thread, while the
                                // continue message is visible.
                                Thread.Sleep(2000);
                                this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));
                                this.BeginInvoke(new InvokeEnableTerminateButton(EnableTerminateButton));
                                this.BeginInvoke(new UpdateFormControls(UpdateControls), SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNING_STATUS);
                            }
                            else
                            {
                                this.UpdateControls(SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNER_CONTINUE_SESSION);
                                Thread.Sleep(2000);
                                this.EnableSaveSignButton();
                                this.EnableTerminateButton();
                                this.UpdateControls(SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNING_STATUS);
                            }                           
                        }                        
                        // The signer keeps working after MSGRUNNING or DISAGREE, so a fresh
                        // listener is armed here. Without it, the next DONE or CANCEL from the
                        // tablet would never be received.
                        if (!_pipeServer.IsConnected)
                        {
                            _pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, 
                                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);                            
                            _NPipeAsyncResult = _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);                            
                        }
                        // Cleared so that a later DONE is handled as unrequested: Confirm Save
                        // with confirmation on, automatic storing with it off.
                        _saveClicked =false;
                        break;                    
                    // MESSAGETIMEOUT reports that a confirmation message on the tablet timed out.
                    // SignSessionOption decides what happens next and re-arms the listener for
                    // Save and Resume.
                    case "MESSAGETIMEOUT":                        
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: MESSAGETIMEOUT status received ");
                        }
                        if (this.IsHandleCreated)
                        {
                            if (this.InvokeRequired)
                            {
                                // The save, cancel or resume prompt (or, without operator
                                // confirmation, the filing) runs on the UI thread.
                                this.BeginInvoke(new InvokeSaveConfirm(SignSessionOption));
                            }
                            else
                            {
                                SignSessionOption();
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for MESSAGETIMEOUT!!!!! ");
                            }
                        }                        
                        // The dialog's Save option in SignSessionOption sets this again before it
                        // sends SAVECONFIRMED.
                        _saveClicked = false;
                        break;
                    // These are answers to the "APPNAME" query sent from FormClosing. Setting the
                    // event releases the closing thread that is blocked in WaitOne. The name tells
                    // it which app is currently running.
                    case "TDAPP":
                    case "HSAPP":
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("FORM AUTO :: WaitForConnectionCallBack :: App name received = " + _retStatus);
                        }
                        // The event is set before _runningAppName is written. The closing thread
                        // sleeps 300 ms after waking before it reads the name, which gives this
                        // assignment time to land.
                        _oSignalEvent.Set();                        
                        _runningAppName = _retStatus;
                        break;
                    // Any unrecognised status ends the session as an error.
                    default:
                        // Marked final so that later clicks do nothing more, and the timer is
                        // stopped before the error state shows.
                        _statusReceived = true;
                        TimerCancel();
                        SetErrorStatus();
                        break;
                }               
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region TextField Key press
        #region txtAddOperatorName_KeyPress
        /// <summary>
        /// Swallows any key that is not a letter, digit, white space, control key or one of the
        /// listed punctuation marks. Characters such as \ / : * ? " &lt; &gt; | ; and ~ are
        /// therefore rejected on typing. Backspace passes, since it is a control character.
        /// </summary>
        private void txtAddOperatorName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
                    !char.IsWhiteSpace(e.KeyChar) &&
                   e.KeyChar != '`' && e.KeyChar != '!' && e.KeyChar != '@' && e.KeyChar != '#' &&
                   e.KeyChar != '$' && e.KeyChar != '%' && e.KeyChar != '^' && e.KeyChar != '&' &&
                    e.KeyChar != '(' && e.KeyChar !=')'&& e.KeyChar != '-' && e.KeyChar != '_' && e.KeyChar != '+' && e.KeyChar != '=' &&
                   e.KeyChar != '[' && e.KeyChar != ']' && e.KeyChar != '{' && e.KeyChar != '}' && e.KeyChar != '\''
                   && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion

        #region txtFirstName_KeyPress
        /// <summary>
        /// Same filter as the operator-name box. The first name can become part of the stored file
        /// name.
        /// </summary>
        private void txtFirstName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !char.IsWhiteSpace(e.KeyChar) &&
                    e.KeyChar != '`' && e.KeyChar != '!' && e.KeyChar != '@' && e.KeyChar != '#' &&
                   e.KeyChar != '$' && e.KeyChar != '%' && e.KeyChar != '^' && e.KeyChar != '&' &&
                   e.KeyChar != '(' && e.KeyChar !=')' && e.KeyChar != '-' && e.KeyChar != '_' && e.KeyChar != '+' && e.KeyChar != '=' &&
                    e.KeyChar != '[' && e.KeyChar != ']' && e.KeyChar != '{' && e.KeyChar != '}' && e.KeyChar != '\''
                     && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion

        #region txtLastName_KeyPress
        /// <summary>
        /// Same filter as the operator-name box. The last name can become part of the stored file
        /// name.
        /// </summary>
        private void txtLastName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !char.IsWhiteSpace(e.KeyChar) &&
                    e.KeyChar != '`' && e.KeyChar != '!' && e.KeyChar != '@' && e.KeyChar != '#' &&
                   e.KeyChar != '$' && e.KeyChar != '%' && e.KeyChar != '^' && e.KeyChar != '&' &&
                   e.KeyChar != '(' && e.KeyChar != ')' && e.KeyChar != '-' && e.KeyChar != '_' && e.KeyChar != '+' && e.KeyChar != '=' &&
                    e.KeyChar != '[' && e.KeyChar != ']' && e.KeyChar != '{' && e.KeyChar != '}' && e.KeyChar != '\''
                    && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion

        #region txtRoomNumber_KeyPress
        /// <summary>
        /// Same filter as the operator-name box. The room number can become part of the stored file
        /// name.
        /// </summary>
        private void txtRoomNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !char.IsWhiteSpace(e.KeyChar) &&
                    e.KeyChar != '`' && e.KeyChar != '!' && e.KeyChar != '@' && e.KeyChar != '#' &&
                   e.KeyChar != '$' && e.KeyChar != '%' && e.KeyChar != '^' && e.KeyChar != '&' &&
                   e.KeyChar != '(' && e.KeyChar != ')' && e.KeyChar != '-' && e.KeyChar != '_' && e.KeyChar != '+' && e.KeyChar != '=' &&
                    e.KeyChar != '[' && e.KeyChar != ']' && e.KeyChar != '{' && e.KeyChar != '}' && e.KeyChar != '\''
                     && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion
        #endregion

        #region frmpDocAutoOriginator_Deactivate
        /// <summary>
        /// Deactivate, Leave, Activated and Shown all pull the form back on top, so the operator
        /// window stays in front of the viewers it launches.
        /// </summary>
        private void frmpDocAutoOriginator_Deactivate(object sender, EventArgs e)
        {
            BringFront();
        }
        #endregion

        #region frmpDocAutoOriginator_Leave
        private void frmpDocAutoOriginator_Leave(object sender, EventArgs e)
        {
            BringFront();
        }
        #endregion

        #region frmpDocAutoOriginator_Activated
        private void frmpDocAutoOriginator_Activated(object sender, EventArgs e)
        {
            BringFront();
        }
        #endregion

        #region frmpDocAutoOriginator_Shown
        private void frmpDocAutoOriginator_Shown(object sender, EventArgs e)
        {
            BringFront();
        }
        #endregion

        #region GetApplicationPath
        /// <summary>
        /// All configuration and local copies live under
        /// CommonApplicationData\&lt;_productMode&gt;.
        /// </summary>
        private string GetApplicationPath()
        {
            // This is the machine-wide application data folder. The result has no trailing
            // separator, so callers add one before a file or folder name.
            string appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            appdataPath = appdataPath + "\\" + _productMode;
            return appdataPath;
        }
        #endregion

        #region LoadInformationFromConfig
        /// <summary>
        /// Reads the session timeout from ConfigurationData.xml under the application data folder.
        /// A missing file, a missing node or an unreadable value leaves the current value.
        /// </summary>
        private void LoadInformationFromConfig()
        {
            try
            {
                string appPath = GetApplicationPath() + "\\ConfigurationData.xml";
                bool filePathExists = File.Exists(appPath);
                // A missing config only shows a message and returns. Load carries on with the
                // default timeout.
                if (filePathExists == false)
                {
                    ShowMessage(MSG_CONFIGFILE_MISSING, true);
                    return;
                }
                XmlDocument xmlDocument = new XmlDocument();
                // With the resolver set to null, Load does not fetch external DTDs or entities
                // referenced by the file.
                xmlDocument.XmlResolver = null;
                // Load throws on malformed XML; the catch only logs it.
                xmlDocument.Load(appPath);
                string strXPath = "pDocDuoInformation/Signer/SigningSessionTimeOutInMinutes";
                // A missing node leaves the 10-minute default in place.
                XmlNode timeoutPathNode = xmlDocument.SelectSingleNode(strXPath);
                // Values above 71582 minutes overflow uint when multiplied and wrap around,
                // because the arithmetic is unchecked. Negative text makes ToUInt32 throw, which
                // is logged.
                if (timeoutPathNode!=null)
                {
                    // The config holds minutes. For example, 15 becomes 15 * 60 * 1000 = 900000
                    // ms. A value of 0 disables the timer, because Load and TimerCancel both skip
                    // it when _signingTimeout is 0. Non-numeric text throws and is logged, which
                    // leaves the default in place.
                    _signingTimeout = (Convert.ToUInt32(timeoutPathNode.InnerText) * 60 * 1000);
                }                
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadInfomationFromConfig :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region DisplayPushPDFInReadOnly
        /// <summary>
        /// Starts the viewer from a sub-folder of the application's startup folder on the temp
        /// copy. Start returns without waiting for the viewer, and a missing executable is only
        /// logged.
        /// </summary>
        private static void DisplayPushPDFInReadOnly(string localPDFPath, string filename)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\pDoc Signer\pDoc Signer.exe";
                // Arguments are: quoted file path, two flags ("true true" here, read-only
                // display), then the quoted display name.
                p.StartInfo.Arguments = '"' + localPDFPath + '"' + " true true " + '"' + filename + '"';
                p.Start();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayPushPDFInReadOnly :: Exception = " + ex.Message);
                }
            }
        }
        #endregion
        #region SetCenterToScreen
        /// <summary>
        /// Centres on the first screen in Screen.AllScreens, which need not be the primary one. The
        /// constructor's DPI placement is overridden here.
        /// </summary>
        private void SetCenterToScreen()
        {
            int screenWidth;
            int screenHeight;
            int x;
            int y;
            // Bounds include the taskbar area, unlike the WorkingArea used in the constructor.
            System.Drawing.Rectangle s = Screen.AllScreens[0].Bounds;
            screenWidth = s.Width;          
            screenHeight = Screen.AllScreens[0].Bounds.Height;
            // Example: a 1920×1080 screen and a 611×322 form give (655, 379).
            x = (screenWidth / 2) - (this.Width /2);
            y = (screenHeight / 2) - (this.Height /2);
            this.Location = new Point(x, y);
        }
        #endregion

        #region SetFileNamingOptions
        /// <summary>
        /// Shows only the inputs the naming option needs. Each hidden row shrinks the group and the
        /// form and moves the buttons up by the same amount, so the window has no gaps.
        /// </summary>
        private void SetFileNamingOptions()
        {
            try
            {
                // Under naming option "1", the operator text row appears only with a standard-name
                // option of "1" or "2" and the operator name option on. Every other case hides the
                // rows and removes 130 px.
                if (_fileNamingOption == "1")
                {
                    if (_standardDocNameOption == "1" || _standardDocNameOption == "2")
                    {
                        if (_addOperatorNameOption == "1")
                        {
                            // The three-field group is hidden because option "1" uses only the
                            // single text row.
                            grpFieldRequired.Visible = false;
                            txtAddOperatorName.Visible = true;
                            lblAddOperatorName.Visible = true;
                            lblTextMaxLength.Visible = true;
                            // The label text and the TextBox limit both come from _maxLength. A
                            // value of 0 removes the TextBox limit, because 0 means no limit for a
                            // TextBox.
                            lblTextMaxLength.Text = "(max " + _maxLength.ToString() + ")";
                            txtAddOperatorName.MaxLength = _maxLength;
                            if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                            {
                                // In the scaled layout the buttons move up by _xScale, the per-DPI
                                // amount from ResizeForm, and the text row sits 50 px above them.
                                btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X,
                                    btnSaveSignedDoc.Location.Y - _xScale);
                                btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X,
                                    btnTerminateSigningSession.Location.Y - _xScale);
                                lblAddOperatorName.Location = new Point(lblAddOperatorName.Location.X, btnSaveSignedDoc.Location.Y - 50);
                                txtAddOperatorName.Location = new Point(txtAddOperatorName.Location.X, btnSaveSignedDoc.Location.Y - 50);
                                lblTextMaxLength.Location = new Point(lblTextMaxLength.Location.X, btnSaveSignedDoc.Location.Y - 50);
                                grppDocOriginator.Height = grppDocOriginator.Height - _xScale;
                                this.Height -= _xScale;
                            }
                            else
                            {
                                // At 96 DPI the shift is a fixed 80 px. For example, buttons at y
                                // 230 move to 150, and the text row goes to 105.
                                btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 80);
                                btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                                lblAddOperatorName.Location = new Point(lblAddOperatorName.Location.X, btnSaveSignedDoc.Location.Y - 45);
                                txtAddOperatorName.Location = new Point(txtAddOperatorName.Location.X, btnSaveSignedDoc.Location.Y - 45);
                                lblTextMaxLength.Location = new Point(lblTextMaxLength.Location.X, btnSaveSignedDoc.Location.Y - 45);
                                grppDocOriginator.Height = grppDocOriginator.Height - 80;
                                this.Height -= 80;
                            }
                        }
                        else
                        {
                            txtAddOperatorName.Visible = false;
                            lblAddOperatorName.Visible = false;
                            lblTextMaxLength.Visible = false;
                            grpFieldRequired.Visible = false;                            
                            // 130 px is removed, which is roughly the height of the whole hidden
                            // field group.
                            btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 130);
                            btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                            grppDocOriginator.Height = grppDocOriginator.Height - 130;
                            this.Height -= 130;
                        }
                    }
                    else
                    {
                        // Other standard-name options leave nothing to type, so the rows are
                        // hidden.
                        txtAddOperatorName.Visible = false;
                        lblAddOperatorName.Visible = false;
                        lblTextMaxLength.Visible = false;
                        grpFieldRequired.Visible = false;                      
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 130);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                        grppDocOriginator.Height = grppDocOriginator.Height - 130;
                        this.Height -= 130;
                    }
                }
                else if (_fileNamingOption == "2")
                {
                    txtAddOperatorName.Visible = false;
                    lblAddOperatorName.Visible = false;
                    lblTextMaxLength.Visible = false;
                    // With no labels at all the whole group is hidden, as under option "1" without
                    // operator text.
                    if (string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        grpFieldRequired.Visible = false;                        
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 130);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                        grppDocOriginator.Height = grppDocOriginator.Height - 130;
                        this.Height -= 130;
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Text = _firstNameLabel + ":";
                        lblLastName.Text = _lastNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblLastName.Visible = false; txtLastName.Visible = false; lblLastNameMaxLimit.Visible = false;
                        lblRoomNumber.Visible = false; txtRoomNumber.Visible = false; lblRoomNumMaxLimit.Visible = false;
                        lblFirstName.Text = _firstNameLabel + ":";
                        // Each field row is about 40 px apart in the designer (y 23, 62, 100).
                        // Hiding two rows removes 80 px; hiding one removes 40.
                        grppDocOriginator.Height = grppDocOriginator.Height - 80;
                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        this.Height -= 80;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false; txtFirstName.Visible = false; lblFirstNameMaxLimit.Visible = false;
                        lblRoomNumber.Visible = false; txtRoomNumber.Visible = false; lblRoomNumMaxLimit.Visible = false;
                        lblLastName.Text = _lastNameLabel + ":";
                        // The remaining field is moved into the first row so that it sits at the
                        // top of the shrunken group.
                        lblLastName.Location = lblFirstName.Location;
                        txtLastName.Location = txtFirstName.Location;
                        lblLastNameMaxLimit.Location = lblFirstNameMaxLimit.Location;
                        grppDocOriginator.Height = grppDocOriginator.Height - 80;
                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        this.Height -= 80;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false; txtFirstName.Visible = false; lblFirstNameMaxLimit.Visible = false;
                        lblLastName.Visible = false; txtLastName.Visible = false; lblLastNameMaxLimit.Visible = false;
                        lblRoomNumber.Text = _roomNumberLabel + ":";
                        lblRoomNumber.Location = new Point(lblFirstName.Location.X, lblFirstName.Location.Y);
                        txtRoomNumber.Location = txtFirstName.Location;
                        lblRoomNumMaxLimit.Location = lblFirstNameMaxLimit.Location;
                        grppDocOriginator.Height = grppDocOriginator.Height - 80;
                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        this.Height -= 80;
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel)  && !string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblRoomNumber.Visible = false; txtRoomNumber.Visible = false; lblRoomNumMaxLimit.Visible = false;
                        lblFirstName.Text = _firstNameLabel + ":";
                        lblLastName.Text = _lastNameLabel + ":";
                        grppDocOriginator.Height = grppDocOriginator.Height - 40;
                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        this.Height -= 40;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false; txtFirstName.Visible = false; lblFirstNameMaxLimit.Visible = false;
                        lblLastName.Text = _lastNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";
                        // Room number is moved to the last-name row before last name moves up, so
                        // it takes the old last-name position.
                        lblRoomNumber.Location = new Point(lblLastName.Location.X, lblLastName.Location.Y);
                        txtRoomNumber.Location = txtLastName.Location;
                        lblRoomNumMaxLimit.Location = lblLastNameMaxLimit.Location;
                        lblLastName.Location = lblFirstName.Location;
                        txtLastName.Location = txtFirstName.Location;
                        lblLastNameMaxLimit.Location = lblFirstNameMaxLimit.Location;
                        grppDocOriginator.Height = grppDocOriginator.Height - 40;
                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        this.Height -= 40;
                    }
                    else if(!string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && ! string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblLastName.Visible = false; txtLastName.Visible = false; lblLastNameMaxLimit.Visible = false;
                        lblFirstName.Text = _firstNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";
                        lblRoomNumber.Location = new Point(lblLastName.Location.X, lblLastName.Location.Y);
                        txtRoomNumber.Location = txtLastName.Location;
                        lblRoomNumMaxLimit.Location = lblLastNameMaxLimit.Location;
                        grppDocOriginator.Height = grppDocOriginator.Height - 40;
                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnSaveSignedDoc.Location = new Point(btnSaveSignedDoc.Location.X, btnSaveSignedDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        this.Height -= 40;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the layout partly adjusted and is only logged.
                if (log.IsDebugEnabled)
                {
                    log.Debug("Set file naming options :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #region StorePDFToDestination
        /// <summary>
        /// Stores the finished document, then prints and optionally displays it. It returns false
        /// when the source path is empty or any step throws, and callers then show the error state.
        /// </summary>
        private bool StorePDFToDestination()
        {
            try
            {
                if (string.IsNullOrEmpty(_sentPDFPath))
                {
                    ShowMessage(MSG_SOURCE_PDFPATH_MISSING_SIGNERDUO, true);
                    return false;
                }
                // A fresh stamp for any date-time suffix in the stored name.
                _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                string xmlFilePath = Path.ChangeExtension(_sentPDFPath, ".xml");
                // The sidecar XML sits next to the sent PDF with the same base name. Its
                // DocumentSigned value decides whether the file is Signed or Unsigned.
                string signStatus = GetSignStatusFromparameterfile(xmlFilePath);                  
                // SaveSignedDoc builds the name, possibly prompting the operator, copies the file
                // and removes the source. It returns the stored path, or the previous _pathToStore
                // when it fails.
                string destinationPDFFile = SaveSignedDoc(signStatus, _sentPDFPath);
                // Printing uses a temp copy. SaveSignedDoc may move or delete the stored file
                // afterwards, and the printer keeps reading its own copy.
                string destinationTempFile = Path.GetTempPath() + "\\" + Path.GetFileNameWithoutExtension(destinationPDFFile) + Environment.TickCount + ".tmp";
              
                // If SaveSignedDoc returned null, this copy throws and the method returns false.
                File.Copy(destinationPDFFile, destinationTempFile, true);
                Thread.Sleep(200);
                // Without a window handle nothing is printed.
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        // The print path can show dialogs, so it is marshalled to the UI thread
                        // when called from the pipe thread, and finishes before the form may close.
                        this.Invoke(new InvokePrint(PrintPDFDocument), destinationTempFile);
                    }
                    else
                    {
                        PrintPDFDocument(destinationTempFile);
                    }
                }
                
                if (_displayReceivedPDF == "1")
                {
                    Thread.Sleep(200);
                    // _pathToStore is the path that SaveSignedDoc just returned.
                    DisplayRecievedDocument(_pathToStore);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StorePDFToDestination :: EXCEPTION = " + ex.Message);
                }
                return false;
            }
        }
        #endregion

        #region GetSignStatusFromparameterfile
        /// <summary>
        /// Returns DocumentSigned's text, empty when the node is missing, or null when the file
        /// cannot be read. Callers treat anything but "1" as unsigned.
        /// </summary>
        private string GetSignStatusFromparameterfile(string _NewxmlFilePath)
        {
            String ParameterValue = string.Empty;
            try
            {
                var Docxmlpath = new XmlDocument();
                Docxmlpath.XmlResolver = null;
                // A missing or unreadable file throws here, and the catch then returns null.
                Docxmlpath.Load(_NewxmlFilePath);
                if (Docxmlpath != null)
                {
                    XmlNode DocumentSigned = Docxmlpath.SelectSingleNode("pDocSignerDuo/DocumentSigned");
                    if (DocumentSigned != null)
                        ParameterValue = DocumentSigned.InnerText;
                }
                return ParameterValue;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(ex.Message);
                }
                return null;
            }
        }
        #endregion

        #region PrintPDFDocument
        /// <summary>
        /// Print options: "1" never, "2" ask first (only when operator confirmation is on), "3"
        /// always. An empty option skips printing altogether.
        /// </summary>
        private void PrintPDFDocument(string pdfPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(_printOption) )
                {                   
                    try
                    {
                        // Opens the temp copy to check its permissions and count its pages.
                        _reader = new PdfReader(pdfPath);
                     }
                    catch (Exception pdfReaderEx)
                    {
                        // iTextSharp reports a protected document with this message. It is
                        // reopened with the password that came with the status.
                        if (pdfReaderEx.Message == "Bad user password")
                        {
                            // The retry uses the UTF-8 bytes of the password received with the
                            // status. For any other failure _reader keeps whatever it held before.
                            _reader = new PdfReader(pdfPath, _encoding.GetBytes(_openPwd));
                        }
                    }
                    // With no reader, nothing is printed.
                    if (_reader == null)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Print :: PdfReader object is empty. Hence return from Print!!!!!!!!!!!!. ");
                        }
                        return;
                    }
                    // The permission checks apply only to encrypted documents.
                    if (_reader.IsEncrypted())
                    {
                        // Both full and degraded printing must be permitted; either one denied
                        // skips printing.
                        if (!PdfEncryptor.IsPrintingAllowed(_reader.Permissions) || !PdfEncryptor.IsDegradedPrintingAllowed(_reader.Permissions))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Print :: Printing not allowed. ");
                            }
                            return;
                        }
                    }
                    // The page count is taken before the reader closes. It bounds the default page
                    // range.
                    int pageCount = _reader.NumberOfPages;
                    if (_reader != null)
                        _reader.Close();

                    if (_printOption == "1")
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("PrintDocument :: Print Option NEVER PRINT selected. Hence printing is not allowed.");
                        }
                    }
                    else if (_printOption == "2")
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("PrintDocument :: Print Option ASK BEFORE PRINT selected.");
                        }
                        // With confirmation off, option "2" prints without asking.
                        if (_showOperatorConfirmDialog == true)
                        {
                            DialogResult result = MessageBox.Show(this, MSG_ASK_BEFORE_PRINT, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.No)
                            {
                                return;
                            }
                        }
                        // The print dialog is offered only when both settings are on. Otherwise
                        // all pages print directly.
                        if ((_displayPrintDialog == true) && (_showOperatorConfirmDialog == true))
                        {
                            Print(pdfPath, true, pageCount);
                        }
                        else
                        {
                            Print(pdfPath, false, pageCount);
                        }
                    }
                    else if (_printOption == "3")
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("PrintDocument :: Print Option ALWAYS PRINT selected.");
                        }
                        if ((_displayPrintDialog == true) && (_showOperatorConfirmDialog == true))
                        {
                            Print(pdfPath, true, pageCount);
                        }
                        else
                        {
                            Print(pdfPath, false, pageCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PrintDocument :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region Print
        /// <summary>
        /// Prints either with or without a page-range dialog. A failure while printing is logged,
        /// and the RPC-unavailable case gets a clearer text.
        /// </summary>
        private void Print(string pdfPath, bool showPrintDialog, int pageCount)
        {
            try
            {
                if (showPrintDialog == true)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Print :: Show print dialog before printing the document.");
                    }
                    PrintForm frmPrint = new PrintForm();
                    // The dialog is placed at the top-left of the first screen's working area.
                    frmPrint.Location = Screen.AllScreens[0].WorkingArea.Location;
                    // The page count from the reader and the configured copy count are passed to
                    // the dialog.
                    frmPrint.PageCount = pageCount;                   
                    frmPrint._caption = _caption;
                    frmPrint._numCopiesToPrint = _numCopiesToPrint;                    
                    DialogResult result = frmPrint.ShowDialog();
                    // Closing the dialog with anything but OK prints nothing.
                    if (result == DialogResult.OK)
                    {                       
                        // The page range comes from the dialog. The password is passed in case the
                        // document is protected.
                        PdfPrint printer = new PdfPrint(pdfPath, frmPrint.FromPage, frmPrint.ToPage,_openPwd);
                        try
                        {                            
                            // The copy count is read back from the dialog once it has closed.
                            printer._numCopiesToPrint = frmPrint._numCopiesToPrint;
                            printer.Print(_checkPrinterStatus);
                        }
                        catch (Exception printEx)
                        {
                            // This message usually means the print spooler or the printer cannot
                            // be reached. It is logged with a clearer text.
                            if (printEx.Message == "The RPC server is unavailable")
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug(MSG_PRINTER_NOT_AVAILABLE);
                                }
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug(printEx.Message);
                                }
                            }                            
                        }
                    }
                }
                else
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Print :: Do not show print dialog before printing the document.");
                    }
                    // Without a dialog, pages 1 through pageCount are printed.
                    PdfPrint printer = new PdfPrint(pdfPath, 1, pageCount, _openPwd);
                    try
                    {                        
                        // The configured copy count is used, since no dialog was shown.
                        printer._numCopiesToPrint = _numCopiesToPrint;
                        printer.Print(_checkPrinterStatus);
                    }
                    catch (Exception printEx)
                    {
                        if (printEx.Message == "The RPC server is unavailable")
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_PRINTER_NOT_AVAILABLE);
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(printEx.Message);
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Print :: EXCEPTION = " + ex.Message);
                }
            }
        }
        #endregion

        #region DisplayRecievedDocument
        /// <summary>
        /// Opens the stored document in the same viewer, with both flags false. A launch failure is
        /// only logged.
        /// </summary>
        private void DisplayRecievedDocument(string pdfPath)
        {
            try
            {
                string pdfFile = Path.GetFileName(pdfPath);
                Process p = new Process();
                p.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\pDoc Signer\pDoc Signer.exe";
                // Same viewer as the read-only push display, but with both flags set to "false".
                p.StartInfo.Arguments = '"' + pdfPath + '"' + " false false " + '"' + pdfFile + '"';
                p.Start();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayRecievedDocumentInReadOnly :: Exception = " + ex.Message);
                }
            }
        }
        #endregion

        #region UI Related methods
        #region CloseForm
        /// <summary>
        /// Target of InvokeCloseForm. Close raises FormClosing, which queries the tablet app before
        /// the window closes.
        /// </summary>
        private void CloseForm()
        {
            this.Close();
        }
        #endregion

        #region CloseFormFileName
        /// <summary>
        /// Closes the file-name dialog only if one is open.
        /// </summary>
        private void CloseFileForm()
        {
            if(_frmFileName != null)
                _frmFileName.Close();
        }
        #endregion 

        #region EnableSaveSignButton
        /// <summary>
        /// Target of InvokeEnableSaveButton, queued from the pipe and timer threads.
        /// </summary>
        private void EnableSaveSignButton()
        {
            btnSaveSignedDoc.Enabled = true;
        }
        #endregion

        #region EnableTerminateButton
        private void EnableTerminateButton()
        {
            btnTerminateSigningSession.Enabled = true;
        }
        #endregion

        #region DisableTerminateButton
        /// <summary>
        /// Called whenever a status message arrives and when a save request is sent, so that a
        /// second action cannot start meanwhile.
        /// </summary>
        private void DisableTerminateButton()
        {
            btnTerminateSigningSession.Enabled = false;
        }
        #endregion

        #region SetErrorStatus
        /// <summary>
        /// Shows the error state. Without operator confirmation, it also ends the tablet session
        /// and closes after 2 s.
        /// </summary>
        private void SetErrorStatus()
        {
            try
            {
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                    {
                        // When called from the pipe thread, the updates are queued.
                        this.BeginInvoke(new InvokeEnableSaveButton(EnableSaveSignButton));
                        this.BeginInvoke(new UpdateFormControls(UpdateControls), ERROR_CAPTION_FOR_BTN, MSG_ERROR_STATUS);
                        if (_showOperatorConfirmDialog == false)
                        {
                            // The pause keeps the error visible before the session is ended.
                            Thread.Sleep(2000);
                            // Ends the tablet session from this thread. No copy is filed here.
                            TerminateSigner();                         
                            Thread.Sleep(200);
                            this.BeginInvoke(new InvokeCloseForm(CloseForm));
                        }
                    }
                    else
                    {
                        this.EnableSaveSignButton();
                        this.UpdateControls(ERROR_CAPTION_FOR_BTN, MSG_ERROR_STATUS);
                        if (_showOperatorConfirmDialog == false)
                        {
                            Thread.Sleep(2000);
                            TerminateSigner();
                            Thread.Sleep(200);
                            // On the UI thread the form closes directly, after the same pauses.
                            this.Close();
                        }
                    }
                }
                else
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: IsHandleCreated false for ERROR!!!!!!!!!!!! ");
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SetErrorStatus :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #region ChangeButtonCaption
        private void ChangeButtonCaption(string caption)
        {
            btnSaveSignedDoc.Text = caption;
        }
        #endregion

        #region ChangeLabelCaption
        /// <summary>
        /// Sets the status label and colours it green for the done text and red for the cancel or
        /// error text. Any other text keeps the current colour.
        /// </summary>
        private void ChangeLabelCaption(string caption)
        {
            try
            {
                lblSigningProcess.Text = caption;
                if (caption == MSG_DONE_STATUS)
                {
                    lblSigningProcess.ForeColor = Color.Green;
                }
                else if (caption == MSG_CANCEL_STATUS || caption == MSG_ERROR_STATUS)
                {
                    lblSigningProcess.ForeColor = Color.Red;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ChangeLabelCaption :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #region UpdateControls
        /// <summary>
        /// With automatic completion (no operator confirmation, not _cancelledDoc), a final status
        /// collapses the window to a message and leaves the button captions alone.
        /// </summary>
        private void UpdateControls(string caption, string status)
        {
            try
            {
                // Automatic mode collapses the window only for final statuses. In-progress texts
                // such as MSG_SIGNER_CONTINUE_SESSION still update normally.
                if (_showOperatorConfirmDialog == false && _cancelledDoc == false)
                {
                    if(status== MSG_DONE_STATUS || status == MSG_CANCEL_STATUS || status == MSG_SESSIONTIMEOUT_STATUS || status == MSG_ERROR_STATUS)
                    {
                        ResizeAutoConfirmWindow(status);                      
                        return;
                    }
                }
                // With _cancelledDoc set, only the done status collapses the window; cancel and
                // error keep the Confirm Cancel button.
                if (_cancelledDoc == true && status == MSG_DONE_STATUS)
                {
                    ResizeAutoConfirmWindow(status);
                }
                else
                {
                    // The caption decides what the next click in btnSaveSignedDoc_Click does.
                    btnSaveSignedDoc.Text = caption;
                    lblSigningProcess.Text = status;
                    if (status == MSG_DONE_STATUS)
                    {
                        lblSigningProcess.ForeColor = Color.Green;
                    }
                    else if (status == MSG_CANCEL_STATUS || status == MSG_ERROR_STATUS)
                    {
                        // _isErrorStatus later makes the Confirm Cancel click file the document as
                        // Error or Timedout instead of Cancelled.
                        if (status == MSG_ERROR_STATUS)
                            _isErrorStatus = true;
                        lblSigningProcess.ForeColor = Color.Red;
                    }
                    else if (status == MSG_SESSIONTIMEOUT_STATUS)
                    {
                        _isErrorStatus = true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("UpdateControls :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #region SignSessionOption
        /// <summary>
        /// Handles a MESSAGETIMEOUT. Without confirmation, the copy is filed and the form closes.
        /// With confirmation, the operator picks 1 Save, 2 Cancel or 3 Resume; any other result
        /// closes the form.
        /// </summary>
        private void SignSessionOption()
        {
            try
            {
                // The stamp is set first so that every filing path below uses the same time.
                _receivedTime = DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                if (_showOperatorConfirmDialog == false)
                {
                    // _IsSigningTimeOut is false here for a confirmation-message timeout, so the
                    // copy goes to Timedout. After a session timeout it is filed as cancelled.
                    if(_IsSigningTimeOut == false)
                        SavedTimedoutPDFFile(_sentPDFPath, _receivedTime);
                    else
                        SavedCancelledPDFFile(_sentPDFPath, _receivedTime);
                    // Removes whatever filing left, and then the tablet session is ended.
                    DeleteFile(_sentPDFPath);
                    TerminateSigner();
                    // Shows the collapsed confirmation-timeout message. The Refresh inside paints
                    // it before the sleep.
                    ResizeAutoConfirmWindow(MSG_CONFMSG_TIMEOUT_STATUS);
                    // This sleep is on the UI thread, so the window stays frozen for 2 s while it
                    // shows the message.
                    Thread.Sleep(2000);
                    this.Close();
                }
                else
                {                   
                    // A new dialog is made each time. The field keeps it so that UpdatePDFFileName
                    // can read the option chosen.
                    frmSaveConf = new frmSelectSignSession();
                    frmSaveConf.Location = Screen.AllScreens[0].WorkingArea.Location;
                    frmSaveConf._caption = _caption;
                    frmSaveConf._screenDPIX = _screenDPIX;
                    // Blocks until the operator picks an option or closes the dialog.
                    frmSaveConf.ShowDialog();
                    if (frmSaveConf._saveOption == 1)//Save
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("User has selected save document option.");
                        }
                        // After a session timeout the tablet session is already gone, so Save does
                        // nothing.
                        if (_IsSigningTimeOut)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Save Signing session operation gets cancelled as the signing session timeout.");
                            }
                            return;
                        }                        
                        // A DONE that arrives after this is stored and the form closes.
                        _saveClicked = true;
                        btnSaveSignedDoc.Enabled = false;
                        DisableTerminateButton();
                        lblSigningProcess.Text = MSG_AWAITING_CONFIRMATION;
                        // The reply to SAVECONFIRMED arrives on pDocNPIPE1, so a listener is armed
                        // before sending.
                        if (!_pipeServer.IsConnected)
                        {
                            _pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                            _NPipeAsyncResult = _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                        }                        
                        NamedPipeClientStream pipeClient = null;
                        try
                        {                            
                            pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                            pipeClient.Connect(10000);
                            Byte[] pipeMessage = null;                           
                            // SAVECONFIRMED answers the timed-out confirmation on the tablet with
                            // a save.
                            pipeMessage = Encoding.UTF8.GetBytes("SAVECONFIRMED");                           
                            pipeClient.BeginWrite(pipeMessage, 0, pipeMessage.Length, new AsyncCallback(AsyncSend), pipeClient);
                            Thread.Sleep(500);
                            return;
                        }
                        catch (TimeoutException ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("SAVE :: EXCEPTION = " + ex.Message);
                            }
                            if (pipeClient.IsConnected)
                            {
                                pipeClient.Flush();
                                pipeClient.Close();
                                pipeClient.Dispose();
                            }
                            return;
                        }                        
                    }
                    else if (frmSaveConf._saveOption == 2)//Cancel
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("User has cancelled the signing session.");
                        }
                        // The display is switched off before filing.
                        DisableGV();
                        // _receivedTime was set at the top of this method. UpdatePDFFileName sees
                        // _retStatus "MESSAGETIMEOUT" with option 2 and picks Cancelled.
                        SavedCancelledPDFFile(_sentPDFPath, _receivedTime);
                        DeleteFile(_sentPDFPath);
                        // The terminate command follows filing.
                        TerminateSigner();
                        Thread.Sleep(200);                       
                        this.Close();
                    }
                    else if (frmSaveConf._saveOption == 3)//Resume
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("User has resumed the signing session.");
                        }
                        if (_IsSigningTimeOut)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Resume Signing session operation gets cancelled as the signing session timeout.");
                            }
                            return;
                        }
                        // Resume shows "continuing" for 2 s, then restores the normal signing
                        // caption and buttons.
                        UpdateControls(SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNER_CONTINUE_SESSION);
                        Thread.Sleep(2000);
                        EnableSaveSignButton();
                        EnableTerminateButton();
                        UpdateControls(SAVE_SIGNED_CAPTION_FOR_BTN, MSG_SIGNING_STATUS);
                        // Re-arms the listener so that the next status after resuming is received.
                        if (!_pipeServer.IsConnected)
                        {
                            _pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                            _NPipeAsyncResult = _pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), _pipeServer);
                        }                        
                        NamedPipeClientStream pipeClient = null;
                        try
                        {                           
                            pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                            pipeClient.Connect(10000);
                            Byte[] pipeMessage = null;                           
                            // RESUMESIGNING tells the tablet app to carry on with the session.
                            pipeMessage = Encoding.UTF8.GetBytes("RESUMESIGNING");                           
                            pipeClient.BeginWrite(pipeMessage, 0, pipeMessage.Length, new AsyncCallback(AsyncSend), pipeClient);
                            Thread.Sleep(500);
                            return;
                        }
                        catch (TimeoutException ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("RESUME :: EXCEPTION = " + ex.Message);
                            }
                            if (pipeClient.IsConnected)
                            {
                                pipeClient.Flush();
                                pipeClient.Close();
                                pipeClient.Dispose();
                            }
                            return;
                        }                       
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("User has closed the Save confirmation window.");
                        }
                        // Closing the dialog any other way closes the form, and FormClosing then
                        // asks about the running session.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SignSessionOption Exception = " + ex.Message);
                }
            }
        }
        #endregion
        #endregion

        #region UpdatePDFFileName
        /// <summary>
        /// Builds the base name (no folder, no extension) for the stored document and decides the
        /// target sub-folder.
        /// </summary>
        private string UpdatePDFFileName(string strPDFFileName, string receivedTime, string sentPDFFilePath)
        {
            // The folder found below is used only for the serial scan and the overwrite check.
            // Callers build their own target folder from the status.
            string destinationPDFPath = string.Empty;
            string fileName = strPDFFileName;
            // This is D plus today's date in eight digits, the same as the date part of the
            // _receivedTime stamp.
            string dateString = DateTime.Now.ToString("DyyyyMMdd", CultureInfo.InvariantCulture);
            try
            {
                if (_fileNamingOption == "1")
                {
                    // Example: for a sent "Lease", a standard name "Form" with option "2",
                    // operator text "A1" and position "0" give "Form-A1", while position "1" gives
                    // "A1-Form".
                    if (_standardDocNameOption == "2" && !string.IsNullOrEmpty(_stdDocumentName))
                    {
                        fileName = _stdDocumentName;
                    }
                    if (_addOperatorNameOption == "1" && !string.IsNullOrEmpty(_textFileName))
                    {
                        if (_fileNamePosition == "0")
                        {
                            fileName = fileName + "-" + _textFileName;
                        }
                        else if (_fileNamePosition == "1")
                        {
                            fileName = _textFileName + "-" + fileName;
                        }
                    }
                }
                else if (_fileNamingOption == "2")
                {
                    string UserDetail = string.Empty;
                    // The fields entered are joined in the order first-last-room.
                    if (!string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        // Example: fields "F", "L" and "12" give "F-L-12".
                        UserDetail = _firstName + "-" + _lastName + "-" + _roomNumber;                                              
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail = _firstName + "-" + _lastName;                        
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail= _firstName;                        
                    }
                    else if (string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail = _lastName + "-" + _roomNumber;                        
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail = _firstName + "-" + _roomNumber;                       
                    }
                    else if (string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail = _lastName;
                    }
                    else if (string.IsNullOrEmpty(_firstName) && string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        UserDetail = _roomNumber;
                    }
                    // An empty UserDetail leaves fileName as the sent document's name.
                    if (!string.IsNullOrEmpty(UserDetail))
                    {                        
                        fileName = UserDetail;                      
                    }
                }
                // Kept unexpanded as the fallback when a sub-folder cannot be created.
                string rootLocalPath = _storageFolderPath;
                // The target sub-folder follows the last status received. DONE or FORMUNCHANGED is
                // split again by the DocumentSigned flag in the sidecar XML: "1" means Signed,
                // anything else Unsigned.
                if (_retStatus == "DONE" || _retStatus == "FORMUNCHANGED")
                {
                    string xmlFilePath = Path.ChangeExtension(_sentPDFPath, ".xml");
                    string signStatus = GetSignStatusFromparameterfile(xmlFilePath);
                    // The flag is read here again, as in StorePDFToDestination, so both give the
                    // same folder while the XML is unchanged.
                    if (signStatus == "1")
                        destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Signed\";
                    else
                        destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Unsigned\";
                    try
                    {
                        // Existence is checked on the expanded path, and the folder is created
                        // from that expanded path.
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                        {
                            Directory.CreateDirectory(destinationPDFPath);
                        }
                    }
                    catch (Exception pdfFolderErr)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE +" " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        // If the sub-folder cannot be created, the configured root is used
                        // instead. It is kept unexpanded, just as configured.
                        destinationPDFPath = rootLocalPath;
                    }
                }
                else if (_retStatus == "CANCEL")
                {
                    destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Cancelled\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                        {
                            Directory.CreateDirectory(destinationPDFPath);
                        }
                    }
                    catch (Exception pdfFolderErr)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        destinationPDFPath = rootLocalPath;
                    }
                }
                else if (_retStatus == "ERROR")
                {
                    destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Error\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                        {
                            Directory.CreateDirectory(destinationPDFPath);
                        }
                    }
                    catch (Exception pdfFolderErr)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        destinationPDFPath = rootLocalPath;
                    }
                }
                else if (_retStatus == "MESSAGETIMEOUT" || _IsSigningTimeOut)
                {
                    if(_showOperatorConfirmDialog == false)
                    {
                        destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Timedout\";
                        try
                        {
                            if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                            {
                                Directory.CreateDirectory(destinationPDFPath);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                               log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            destinationPDFPath = rootLocalPath;
                        }
                    }
                    else if (_retStatus == "MESSAGETIMEOUT" && frmSaveConf._saveOption == 2)
                    {
                        destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Cancelled\";
                        try
                        {
                            if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                            {
                                Directory.CreateDirectory(destinationPDFPath);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            destinationPDFPath = rootLocalPath;
                        }
                    }
                    else
                    {
                        destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Timedout\";
                        try
                        {
                            if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                            {
                                Directory.CreateDirectory(destinationPDFPath);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            destinationPDFPath = rootLocalPath;
                        }
                    }
                   
                }
                else if (_IsTerminated)
                {
                    destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Terminated\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(destinationPDFPath)))
                        {
                            Directory.CreateDirectory(destinationPDFPath);
                        }
                    }
                    catch (Exception pdfFolderErr)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        destinationPDFPath = rootLocalPath;
                    }
                }
                // Serial mode scans the target folder for "*.pdf" names that contain today's
                // "Dyyyymmdd" stamp. It takes the highest number after "stamp-" and uses the next
                // one.
                if (_appendDateSerialNo)
                {
                    int counter = 1;
                    bool appendFlag = false;
                    // For a folder path ending in a separator, this returns the folder itself, so
                    // the scan looks inside the target sub-folder.
                    string tempDestinationPDFPath = Path.GetDirectoryName(destinationPDFPath);
                    string[] files = Directory.GetFiles(tempDestinationPDFPath, "*.pdf");
                    List<string> fileItems = new List<string>();
                    foreach (string file in files)
                    {
                        fileItems.Add(Path.GetFileNameWithoutExtension(file));
                    }
                    foreach (string fi in fileItems)
                    {
                        // A name without '-' cannot hold a serial.
                        if (fi.Contains('-'))
                        {
                            if (fi.Contains(dateString))
                            {
                                // Example: the folder holds "Lease-Dxxxxxxxx-004" and
                                // "Lease-Dxxxxxxxx-002", where x is today's date digits. The
                                // highest is 4, so the new name ends "-005". With no match, the
                                // counter stays 1 and the name ends "-001".
                                int index = fi.LastIndexOf(dateString);
                                string appendedString = fi.Substring(index + dateString.Length);
                                if (appendedString.Contains('-'))
                                {
                                    // This drops the '-' that follows the stamp. Only an all-digit
                                    // remainder counts, so "-004a" is ignored.
                                    appendedString = appendedString.Substring(1);
                                    int convertedNum;
                                    bool isNumeric = int.TryParse(appendedString, out convertedNum);
                                    if (isNumeric)
                                    {
                                        int fileNum = Convert.ToInt32(appendedString);
                                        // Numbers are compared across all file prefixes. Another
                                        // document's serial under the same date raises this
                                        // counter too.
                                        if (fileNum > counter)
                                        {
                                            counter = fileNum;
                                        }
                                        // appendFlag records that at least one serial was found,
                                        // so the counter moves past the highest one.
                                        appendFlag = true;
                                    }
                                }
                            }
                        }
                    }
                    // Example: with no match the counter stays 1 and gives "-001"; a highest
                    // serial of 1 gives "-002".
                    if (appendFlag)
                    {
                        counter += 1;
                    }
                    // PadLeft(3) gives "001" through "999". A counter of 1000 or more is written
                    // in full, as "1000".
                    fileName = fileName + "-" + dateString + "-" + counter.ToString().PadLeft(3, '0');
                }
                else if (!_appendDateTime)
                {
                    _userConfirmAppendDateTime = false;
                    // The overwrite prompt appears only with operator confirmation on and an
                    // existing "<folder><name>.pdf". Otherwise an existing file is overwritten by
                    // the later File.Copy calls.
                    if (_showOperatorConfirmDialog == true && CheckForFileExists(fileName, destinationPDFPath))
                    {                       
                        if (_saveClicked && this.InvokeRequired)
                        {
                            // BeginInvoke plus the wait runs the prompt on the UI thread and holds
                            // this thread until the operator answers. On the UI thread itself
                            // (Confirm Cancel after a save request) the prompt is shown below.
                            IAsyncResult invokeResult = this.BeginInvoke(new InvokeFileOverwriteMessage(FileOverWriteMessage));
                            invokeResult.AsyncWaitHandle.WaitOne();
                            bool result = (bool)this.EndInvoke(invokeResult);
                            if (result == false)
                            {
                                IAsyncResult invokeResult2 = this.BeginInvoke(new InvokeFileForm(OpenFileNameForm), destinationPDFPath);
                                invokeResult2.AsyncWaitHandle.WaitOne();
                                string result2 = (string)this.EndInvoke(invokeResult2);
                                // The name the operator typed replaces the generated one. The flag
                                // then tells SaveSignedDoc to copy unconditionally under that
                                // name.
                                fileName = result2;
                                _userConfirmAppendDateTime = true;
                            }
                        }
                        else
                        {
                            DialogResult res = MessageBox.Show(MSG_FILEOVERWRITE, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (res == DialogResult.No)
                            {
                                // The dialog is created if needed, shown modally for the same
                                // folder, and cleared afterwards.
                                if (_frmFileName == null)
                                {
                                    _frmFileName = new frmFileName();
                                }
                                _frmFileName._screenDPIX = _screenDPIX;
                                _frmFileName.storagePath = destinationPDFPath;
                                _frmFileName.ShowDialog(this);
                                fileName = _frmFileName.fileName;
                                _userConfirmAppendDateTime = true;
                                // Cleared so that the next prompt starts with a new dialog.
                                _frmFileName = null;
                            }
                        }
                    }
                }
                else
                {
                    // Any earlier "-D<16-char stamp>" is removed first, so re-saving a timestamped
                    // file does not stack stamps. For example, "Lease-D20xxxxxxTxxxxxx" becomes
                    // "Lease", and then gets the new _receivedTime.
                    fileName = RemoveTimeStamp(fileName);
                    fileName = fileName + "-" + _receivedTime;                    
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("UpdatePDFFileName Exception = " + ex.Message);
                }
            }
            // After an exception, the name built so far is returned.
            return fileName;            
        }
        #endregion

        #region RemoveTimeStamp
        /// <summary>
        /// Removes the first "-D" followed by a valid 16-character "DyyyyMMddTHHmmss" stamp. It
        /// removes 17 characters, which is the hyphen plus the stamp.
        /// </summary>
        private string RemoveTimeStamp(string fileName)
        {
            // Only the first "-D" is examined. If it is not followed by a valid stamp, the name is
            // returned unchanged, even if a later "-D" would match.
            if (fileName.Contains("-D"))
            {
                // The substring starts at the 'D', so its first 16 characters are the candidate
                // stamp.
                string timeStamp = fileName.Substring(fileName.IndexOf("-D") + 1);
                if (timeStamp.Length >= 16)
                {
                    timeStamp = timeStamp.Substring(0, 16);                   
                    if (CheckForTimeStampString(timeStamp))
                    {
                        // Example: "Lease-D" plus 8 digits, "T", 6 digits and "-v2" becomes
                        // "Lease-v2".
                        fileName = fileName.Remove(fileName.IndexOf("-D"), 17);                                                                       
                    }
                }                
            }
            return fileName;
        }
        #endregion

        #region CheckForTimeStampString
        /// <summary>
        /// Validates the 16-character stamp layout: index 0 'D' (not checked here), 1–8 date
        /// digits, 9 'T', 10–15 time digits.
        /// </summary>
        private bool CheckForTimeStampString(string timeStamp)
        {
            // Given the 16-character substring from RemoveTimeStamp, this checks indexes 1 through
            // 15.
            for (int i = 1; i < timeStamp.Length; i++)
            {
                // Index 9 is the 'T' between "yyyyMMdd" and "HHmmss".
                if (i == 9)
                {
                    if (timeStamp[i].ToString() != "T")
                    {
                        return false;
                    }
                }
                else
                {
                    if (!Char.IsDigit(timeStamp[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region TerminateSigner
        /// <summary>
        /// Sends "0" over pDocNPIPE2 to end the tablet session. It waits at most 10 s to connect,
        /// and a timeout is only logged.
        /// </summary>
        private void TerminateSigner()
        {
            NamedPipeClientStream pipeClient = null;
            // Only TimeoutException is caught below. Other pipe errors reach the caller's own
            // catch.
            try
            {               
                pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                pipeClient.Connect(10000);
                Byte[] pipeMessage = null;
                string message = "0";                
                pipeMessage = Encoding.UTF8.GetBytes(message);
                pipeClient.BeginWrite(pipeMessage, 0, pipeMessage.Length, new AsyncCallback(AsyncSend), pipeClient);                    
                // The pause lets the write complete before the caller goes on; AsyncSend closes
                // the client.
                System.Threading.Thread.Sleep(500);
                return;
            }
            catch (TimeoutException ex)
            {
                // This clears a pending app-name signal so that a later close waits for a fresh
                // reply.
                _oSignalEvent.Reset();
                if (log.IsDebugEnabled)
                {
                    log.Debug("TerminateSigner  :: NamedPipe EXCEPTION = " + ex.Message);
                }
                if (pipeClient.IsConnected)
                {
                    pipeClient.Flush();
                    pipeClient.Close();
                    pipeClient.Dispose();
                }
                return;
            }
        }
        #endregion

        #region TimerCancel
        /// <summary>
        /// Only needed when a timer was created. It is safe to call repeatedly, because disposing a
        /// timer twice has no further effect.
        /// </summary>
        private void TimerCancel()
        {
            // Skipped when the timeout is 0, since no timer was made. _timer stays non-null after
            // Dispose.
            if (_signingTimeout != 0)
            {               
                if (_timer != null)
                {
                    _timer.Dispose();
                }
                if (log.IsDebugEnabled)
                {
                    log.Debug("Timer cancelled.");
                }               
            }
        }
        #endregion

        #region ResizeAutoConfirmWindow
        /// <summary>
        /// Hides all inputs and buttons and shrinks the form by a quarter. For example, a height of
        /// 283 becomes 283 - 70 = 213, and the group becomes 163.
        /// </summary>
        private void ResizeAutoConfirmWindow(string status)
        {
            try
            {
                grpFieldRequired.Visible = false;
                txtAddOperatorName.Visible = false;
                lblAddOperatorName.Visible = false;
                lblTextMaxLength.Visible = false;
                btnSaveSignedDoc.Visible = false;
                btnTerminateSigningSession.Visible = false;
                this.Height -= (this.Height/4);
                grppDocOriginator.Height = this.Height - 50;
                // The label is placed at a quarter of the new height, which roughly centres it
                // vertically.
                lblSigningProcess.Location = new Point(lblSigningProcess.Location.X,this.Height/4);
                lblSigningProcess.Text = status;
                if (status == MSG_DONE_STATUS)
                {
                    lblSigningProcess.ForeColor = Color.Green;
                    lblSigningProcess.Text = MSG_DONE_STATUS_AUTO;
                }
                else if (status == MSG_CANCEL_STATUS || status == MSG_ERROR_STATUS)
                {
                    lblSigningProcess.ForeColor = Color.Red;
                }
                else
                {
                    lblSigningProcess.ForeColor = Color.Red;
                }
                // Repaints at once, because some callers, such as SignSessionOption, sleep on the
                // UI thread straight afterwards and no paint would happen in the meantime.
                this.Refresh();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeAutoConfirmWindow :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        #region ConfirmMessage
        /// <summary>
        /// Target of InvokeConfirmMessage in FormClosing. Yes returns true.
        /// </summary>
        private bool ConfirmMessage()
        {
            DialogResult result = MessageBox.Show(this, MSG_CLOSE_ORIGINATOR, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (result == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region FileOverWriteMessage
        /// <summary>
        /// Yes, meaning overwrite, returns true. No returns false and leads to the file-name
        /// dialog.
        /// </summary>
        private bool FileOverWriteMessage()
        {
            if (MessageBox.Show(MSG_FILEOVERWRITE, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region OpenFileNameForm
        /// <summary>
        /// Reuses one file-name dialog and returns the name entered for the given folder.
        /// </summary>
        private string OpenFileNameForm(string storageFolderPath)
        {            
            if (_frmFileName == null)
            {
                _frmFileName = new frmFileName();
            }
            _frmFileName.storagePath = storageFolderPath;
            // Modal, with this form as owner. Unlike the inline path in UpdatePDFFileName, this
            // keeps the dialog afterwards.
            _frmFileName.ShowDialog(this);
            return _frmFileName.fileName;
        }
        #endregion

        #region SetGemViewConnection
        /// <summary>
        /// Applies the pen-input setting to the tablet display after a session ends.
        /// </summary>
        private void SetGemViewConnection()
        {
            // Relies on _gvEnableDisable, which Load creates.
            if (_disablePenInput == true)
            {
                _gvEnableDisable.DisableGemView();
            }
            else
            {
                _gvEnableDisable.EnableGemView();
            }
        }
        #endregion

        #region CheckforFileExists
        /// <summary>
        /// Checks "&lt;folder&gt;&lt;name&gt;.pdf", so the folder must already end with a
        /// separator.
        /// </summary>
        private bool CheckForFileExists(string fileName, string storageFolderPath)
        {            
            String permFilePath = storageFolderPath + fileName + ".pdf";
            if (File.Exists(permFilePath))
            {               
                return true;
            }
            return false;
        }
        #endregion

        #region ShowMessage
        /// <summary>
        ///  Common function to display message box
        /// </summary>
        private void ShowMessage(string message, bool isError)
        {
            try
            {
                // Errors get the error icon and everything else the information icon. Any failure
                // to show the box is swallowed.
                if (isError == true)
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region DeleteFile
        /// <summary>
        /// Deletes the PDF and, when present, the XML with the same base name. Nothing happens if
        /// the PDF is already gone.
        /// </summary>
        private void DeleteFile(string pdfFilePath)
        {
            if (File.Exists(pdfFilePath))
            {
                Thread.Sleep(200);
                File.Delete(pdfFilePath);
                // A path with no '.' makes Remove throw. Every caller wraps this call in its own
                // try.
                string xmlPath = pdfFilePath.Remove(pdfFilePath.LastIndexOf('.'));
                if (File.Exists(xmlPath + ".xml"))
                {
                    Thread.Sleep(500);
                    File.Delete(xmlPath + ".xml");
                }
            }           
        }
        #endregion

        #region Bring Form method
        /// <summary>
        /// Makes the same three calls as the constructor and Load. Failures are only logged.
        /// </summary>
        private void BringFront()
        {
            try
            {
                this.BringToFront();
                TopMost = true;
                this.Activate();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("BringFront :: EXCEPTION =" + ex.Message);
                }
            }          
        }

        #endregion     

        #region StopIdleScreen
        /// <summary>
        /// Kills every tablet display process and any on-screen keyboard ("osk") that is running.
        /// </summary>
        private void StopIdleScreen()
        {
            try
            {               
                if (Process.GetProcessesByName(_tabletDisplayAppName).Length > 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(" Before terminating idle screen");
                    }
                    foreach (System.Diagnostics.Process TDApp in System.Diagnostics.Process.GetProcessesByName(_tabletDisplayAppName))
                    {
                        // Kill throws if a process has already exited. The outer catch then ends
                        // the loop and skips the keyboard step.
                        TDApp.Kill();                     
                    }
                }               
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (System.Diagnostics.Process ExtOSK in System.Diagnostics.Process.GetProcessesByName("osk"))
                    {
                        ExtOSK.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StopIdleScreen :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Only idle screen type "4" uses the tablet capture library. It stops the display app
        /// before switching the display off.
        /// </summary>
        private void DisableGV()
        {
            try
            {
                if (_IdleScreenType == "4")
                {
                    // A new capture object is made on each call.
                    _ttcGVEnableDisable = new TTCGVEnableDisable();
                    _ttcGVEnableDisable.CreateGVObject();
                    // The tablet display processes are killed before the display is switched off.
                    StopIdleScreen();                  
                    _disableGemView = _ttcGVEnableDisable.DisableGV();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisableGV :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Scales the whole form so that it fits the primary screen minus a per-DPI margin. It also
        /// sets _xScale, which SetFileNamingOptions later uses to shift the buttons.
        /// </summary>
        private void ResizeForm()
        {
            try
            {
                float verticalRes = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                float horizontalRes = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                Screen[] screenCount = System.Windows.Forms.Screen.AllScreens;
                // Each DPI step subtracts its own margins from the screen size and sets the button
                // shift used later by SetFileNamingOptions.
                if (_screenDPIX == 120)
                {
                    verticalRes = verticalRes - 650;
                    horizontalRes = horizontalRes - 900;
                    _xScale = 80;
                }
                else if (_screenDPIX == 144)
                {
                    verticalRes = verticalRes - 600;
                    horizontalRes = horizontalRes - 780;
                    _xScale = 120;
                }
                else if (_screenDPIX == 168)
                {
                    verticalRes = verticalRes - 550;
                    horizontalRes = horizontalRes - 600;
                    _xScale = 130;
                }
                else if (_screenDPIX == 192)
                {
                    verticalRes = verticalRes - 400;
                    horizontalRes = horizontalRes - 500;
                    _xScale = 150;
                }
                else if (_screenDPIX > 192)
                {
                    verticalRes = verticalRes - 200;
                    horizontalRes = horizontalRes - 250;
                    _xScale = 150;
                }
                
                // Example at 120 DPI on a 1080-high screen with a 322-high form: (1080 - 650) /
                // 322 ≈ 1.34 vertical scale.
                float height = (float)((float)verticalRes / this.Height);
                // The width factor is found the same way, from the reduced screen width and the
                // form's width.
                float width = (float)((float)horizontalRes / this.Width);
                // Auto-scaling is switched off so that the manual Scale below is not applied on
                // top of the framework's own DPI scaling.
                this.AutoScaleMode = AutoScaleMode.None;
                SizeF scale = new SizeF(width, height);
                // Scale resizes and moves the form and its child controls by these factors.
                this.Scale(scale);
                // Only the form's direct children are visited here; containers go through
                // ResizeControlStore.
                foreach (System.Windows.Forms.Control ctl in this.Controls)
                {
                    if (ctl.HasChildren == true)
                    {
                        ResizeControlStore(ctl);
                    }
                    else
                    {
                        // Each leaf control gets its own Font instance with the same family, size,
                        // style and unit, instead of sharing the parent's.
                        ctl.Font = new Font(ctl.Font.FontFamily, ctl.Font.Size, ctl.Font.Style, ctl.Font.Unit, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeForm :: EXCEPTION =" + ex.Message);
                    
                }
            }
        }

        /// <summary>
        /// Recursive counterpart of the loop in ResizeForm. It visits nested containers and then
        /// gives the container itself its own Font.
        /// </summary>
        private void ResizeControlStore(System.Windows.Forms.Control objCtl)
        {
            try
            {
                if (objCtl.HasChildren == true)
                {
                    foreach (System.Windows.Forms.Control subCtl in objCtl.Controls)
                    {
                        if (subCtl.HasChildren == true)
                        {
                            ResizeControlStore(subCtl);
                        }
                        else
                        {
                            subCtl.Font = new Font(subCtl.Font.FontFamily, subCtl.Font.Size, subCtl.Font.Style, subCtl.Font.Unit, 0);
                        }
                    }
                    // The container's own font is replaced after its children's fonts.
                    objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size, objCtl.Font.Style, objCtl.Font.Unit, 0);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeControlStore :: EXCEPTION =" + ex.Message);
                }
            }
        }

        #region pDoc storage methods
        #region SaveSignedDoc
        /// <summary>
        /// Copies the sent PDF, plus its XML when auditing is on, to &lt;storage&gt;\Signed or
        /// \Unsigned under the generated name. It optionally keeps an app-data copy, then removes
        /// the source. It returns the stored path.
        /// </summary>
        private string SaveSignedDoc(string status, string sentPDFPath)
        {
            string destinationPDFPath = string.Empty;
            try
            {
                // The app-data copy folder is created at this point even when _storeSignDoc is
                // off.
                String localTempDirectory = GetApplicationPath() + @"\Documents";
                if (!Directory.Exists(localTempDirectory))
                {
                    Directory.CreateDirectory(localTempDirectory);
                }
                string destinationAccountPDFPath = string.Empty;
                // This is the folder of the sent file. The sidecar XML is looked up there by base
                // name.
                string sentPDFFilePath = Path.GetDirectoryName(sentPDFPath);
                string strFileName = Path.GetFileNameWithoutExtension(sentPDFPath);
                // This may prompt the operator about an existing file and set
                // _userConfirmAppendDateTime.
                string fileName = UpdatePDFFileName(strFileName, _receivedTime, sentPDFPath);
                string rootLocalPath = _storageFolderPath;
                // The folder follows the status argument that the caller read from the XML: "1"
                // means Signed.
                if (status == "1")
                    destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Signed\";
                else
                    destinationPDFPath = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"Unsigned\";
                try
                {
                    // Existence is checked on the path, which is already expanded.
                    if (!Directory.Exists(destinationPDFPath))
                    {
                        Directory.CreateDirectory(destinationPDFPath);
                    }
                }
                catch (Exception pdfFolderErr)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    // The fallback is the root folder as configured, without expansion.
                    destinationPDFPath = rootLocalPath;
                }
                // The storage path must end with '\' for this to join correctly; the sub-folder
                // names above end with one.
                destinationPDFPath = destinationPDFPath + fileName + ".pdf";
                // The audit XML lands beside the stored PDF, with the same name.
                string localxmlICNPDFPath = Path.ChangeExtension(destinationPDFPath, ".xml");                
                // The source XML has the same folder and base name as the sent PDF.
                string permxmlFilePath = sentPDFFilePath + "\\" + strFileName + ".xml";
                if (status == "1")
                {                    
                    // Suffixed names are copied unless the source already is the target path.
                    if (_appendDateTime || _appendDateSerialNo)
                    {
                        // The equality check avoids copying the file onto itself when the source
                        // already sits at the target path.
                        if (File.Exists(sentPDFPath) && !String.Equals(sentPDFPath, destinationPDFPath))
                        {
                            Thread.Sleep(200);
                            File.Copy(sentPDFPath, destinationPDFPath, true);
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }                       
                    }
                    else if (_userConfirmAppendDateTime)
                    {
                        if (File.Exists(sentPDFPath))
                        {
                            Thread.Sleep(200);
                            File.Copy(sentPDFPath, destinationPDFPath, true);
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }
                    }
                    else if (string.Compare(sentPDFPath, destinationPDFPath) != 0)
                    {
                        if (File.Exists(sentPDFPath))
                        {
                            if (_appendDateTime || _appendDateSerialNo)
                            {
                                Thread.Sleep(200);
                                File.Copy(sentPDFPath, destinationPDFPath, true);
                            }
                            else
                            {
                                Thread.Sleep(200);
                                File.Copy(sentPDFPath, destinationPDFPath, true);
                            }
                            
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }
                    }
                }
                else
                {
                    // The Unsigned branch follows the same three cases as the Signed one.
                    if (_appendDateTime || _appendDateSerialNo)
                    {
                        if (File.Exists(sentPDFPath) && !String.Equals(sentPDFPath, destinationPDFPath))
                        {
                            Thread.Sleep(200);
                            File.Copy(sentPDFPath, destinationPDFPath, true);
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }                       
                    }
                    else if (_userConfirmAppendDateTime)
                    {
                        if (File.Exists(sentPDFPath))
                        {
                            Thread.Sleep(200);
                            File.Copy(sentPDFPath, destinationPDFPath, true);
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }
                    }
                    else if (string.Compare(sentPDFPath, destinationPDFPath) != 0)
                    {
                        if (File.Exists(sentPDFPath))
                        {
                            if (_appendDateTime || _appendDateSerialNo)
                            {
                                Thread.Sleep(200);
                                // This copy has no overwrite flag and throws if the target exists.
                                File.Copy(sentPDFPath, destinationPDFPath);
                            }
                            else
                            {
                                Thread.Sleep(200);
                                File.Copy(sentPDFPath, destinationPDFPath, true);
                            }
                        }
                        if (_auditXMLFiles == true)
                        {
                            if (File.Exists(permxmlFilePath))
                            {
                                Thread.Sleep(200);
                                File.Copy(permxmlFilePath, localxmlICNPDFPath, true);
                            }
                        }
                    }
                }
                try
                {
                    // Storing keeps a copy under the app-data Documents folder and deletes the
                    // source. Otherwise the source PDF and XML are simply deleted.
                    if (_storeSignDoc == true)
                    {
                        if (status == "1")
                            destinationAccountPDFPath = localTempDirectory + @"\Signed";
                        else
                            destinationAccountPDFPath = localTempDirectory + @"\Unsigned";
                        try
                        {
                            if (!Directory.Exists(destinationAccountPDFPath))
                            {
                                Directory.CreateDirectory(destinationAccountPDFPath);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + destinationAccountPDFPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            destinationAccountPDFPath = localTempDirectory;
                        }
                        // Same file name as in the storage folder.
                        destinationAccountPDFPath = destinationAccountPDFPath + "\\" + fileName + ".pdf";
                        string localAccountxmlICNPDFPath = Path.ChangeExtension(destinationAccountPDFPath, ".xml");
                        // Copying and then deleting makes this a move of the source into app data.
                        if (File.Exists(sentPDFPath) && !String.Equals(sentPDFPath, destinationAccountPDFPath))
                        {
                            File.Copy(sentPDFPath, destinationAccountPDFPath, true);
                            try
                            {
                                // The short pause lets handles from the copy or the viewer close
                                // before the delete.
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFPath);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("SaveSignedDoc:" + fileProcCleanupErr.Message);
                                }
                            }
                        }                        
                        // The sidecar XML is moved the same way.
                        if (File.Exists(permxmlFilePath) && !String.Equals(permxmlFilePath, localAccountxmlICNPDFPath))
                        {
                            File.Copy(permxmlFilePath, localAccountxmlICNPDFPath, true);
                            try
                            {
                                File.Delete(permxmlFilePath);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("SaveSignedDoc:" + fileProcCleanupErr.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        // File.Delete does nothing when a file is missing, so a source that is
                        // already gone is not an error.
                        System.Threading.Thread.Sleep(200);                       
                        File.Delete(sentPDFPath);                        
                        File.Delete(permxmlFilePath);                    
                    }
                    // The stored path is kept in _pathToStore so that the received document can be
                    // displayed later.
                    _pathToStore = destinationPDFPath;
                    return _pathToStore;
                }
                catch (Exception winErr)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("SaveSignedDoc :: PDF storage path error2 = " + winErr.Message);
                    }
                }
            }
            catch (Exception conErr)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveSignedDoc :: EXCEPTION =" + conErr.Message);
                }                
            }
            
            // On failure this returns the previous _pathToStore, which is null when nothing was
            // stored before.
            return _pathToStore;
        } 
        #endregion

        #region SavedTerminatedPDFFile
        /// <summary>
        /// Files a terminated session's document under &lt;storage&gt;\Terminated, optionally
        /// mirrors it under app-data Documents\Terminated, and deletes the source.
        /// </summary>
        private string SavedTerminatedPDFFile(string sentPDFFileName, string fileNameReceivedTime)
        {
            string destinationPDFPath = string.Empty;           
            try
            {
                string localTempDirectory = string.Empty;
                string draftformfileName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(sentPDFFileName);

                // The name follows the same rules as for a stored document, serial and date-time
                // suffixes included.
                draftformfileName = UpdatePDFFileName(strFileName, _receivedTime, _sentPDFPath);
                // With a storage path ending in '\', this yields a doubled separator
                // ("...\\Terminated"), which Windows path handling accepts.
                localTempDirectory = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"\Terminated";
                try
                {
                    if (!Directory.Exists(localTempDirectory))
                    {
                        Directory.CreateDirectory(localTempDirectory);
                    }
                }
                catch (Exception pdfFolderErr)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + localTempDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    // The fallback is the root folder without expansion.
                    localTempDirectory = _storageFolderPath;
                }
                localTempDirectory = localTempDirectory + "\\" + draftformfileName + ".pdf";
                // When the source is already gone, nothing is filed and an empty path is returned.
                if (File.Exists(sentPDFFileName))
                {
                    // This prevents copying the file onto itself when the target equals the
                    // source.
                    if (!String.Equals(sentPDFFileName, localTempDirectory))
                    {
                        File.Copy(sentPDFFileName, localTempDirectory, true);
                    }
                    // The app-data mirror folder is used only when _storeSignDoc is on.
                    String LocalIntegratorAppDirectory = GetApplicationPath() + @"\Documents\Terminated";
                    if (_storeSignDoc)
                    {
                        try
                        {
                            if (!Directory.Exists(LocalIntegratorAppDirectory))
                            {
                                Directory.CreateDirectory(LocalIntegratorAppDirectory);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + LocalIntegratorAppDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string rootPath = GetApplicationPath() + @"\Documents";
                            LocalIntegratorAppDirectory = rootPath;
                        }
                        LocalIntegratorAppDirectory = LocalIntegratorAppDirectory + "\\" + draftformfileName + ".pdf";
                        if (!String.Equals(sentPDFFileName, LocalIntegratorAppDirectory))
                        {
                            File.Copy(sentPDFFileName, LocalIntegratorAppDirectory, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                // The source is deleted only after both copies have been made.
                                File.Delete(sentPDFFileName);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the mirror, the source is deleted once the storage copy is made.
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (Exception fileProcCleanupErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                            }
                        }
                    }
                    // The returned path is the app-data copy path, or the plain folder when
                    // storing is off. It is not the storage-folder copy.
                    destinationPDFPath = LocalIntegratorAppDirectory;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveDocument :: SavedTerminatedPDFFile : EXCEPTION=" + ex.Message);
                }
            }
            return destinationPDFPath;
        }
        #endregion

        #region SaveCancelledPDFFile
        /// <summary>
        /// Same flow as SavedTerminatedPDFFile, using the Cancelled folders.
        /// </summary>
        private string SavedCancelledPDFFile(string sentPDFFileName, string fileNameReceivedTime)
        {
            string destinationPDFPath = string.Empty;           
            try
            {
                string localTempDirectory = string.Empty;
                string draftformfileName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(sentPDFFileName);
                // The name is built as for any other filing; the Cancelled folder is added below.
                draftformfileName = UpdatePDFFileName(strFileName, _receivedTime, _sentPDFPath);
                // The folder path is built with its own separator, so a root ending in one gives a
                // doubled separator.
                localTempDirectory = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"\Cancelled";
                try
                {
                    if (!Directory.Exists(localTempDirectory))
                    {
                        Directory.CreateDirectory(localTempDirectory);
                    }
                }
                catch (Exception pdfFolderErr)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + localTempDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    localTempDirectory = _storageFolderPath;
                }
                localTempDirectory = localTempDirectory + "\\" + draftformfileName + ".pdf";

                // When the source is already gone, nothing is filed and an empty path is returned.
                if (File.Exists(sentPDFFileName))
                {
                    if (!String.Equals(sentPDFFileName, localTempDirectory))
                    {
                        File.Copy(sentPDFFileName, localTempDirectory, true);
                    }
                    String LocalIntegratorAppDirectory = GetApplicationPath() + @"\Documents\Cancelled";
                    if (_storeSignDoc)
                    {
                        try
                        {
                            if (!Directory.Exists(LocalIntegratorAppDirectory))
                            {
                                Directory.CreateDirectory(LocalIntegratorAppDirectory);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + LocalIntegratorAppDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string rootPath = GetApplicationPath() + @"\Documents";
                            LocalIntegratorAppDirectory = rootPath;
                        }
                        LocalIntegratorAppDirectory = LocalIntegratorAppDirectory + "\\" + draftformfileName + ".pdf";
                        if (!String.Equals(sentPDFFileName, LocalIntegratorAppDirectory))
                        {
                            // The mirror copy is made first, and then the source is removed.
                            File.Copy(sentPDFFileName, LocalIntegratorAppDirectory, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFFileName);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (Exception fileProcCleanupErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                            }
                        }
                    }
                    // Returns the app-data path, or just the folder when storing is off, as
                    // SavedTerminatedPDFFile does.
                    destinationPDFPath = LocalIntegratorAppDirectory;
                }                
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveDocument :: SavedCancelledPDFFile :" + ex.Message);
                }
            }
            return destinationPDFPath;
        }
        #endregion

        #region SavedErrorPDFFile
        /// <summary>
        /// Same flow as SavedTerminatedPDFFile, using the Error folders.
        /// </summary>
        private string SavedErrorPDFFile(string sentPDFFileName, string fileNameReceivedTime)
        {
            string destinationPDFPath = string.Empty;           
            try
            {
                string localTempDirectory = string.Empty;
                string draftformfileName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(sentPDFFileName);
                // The name is built as for any other filing; the Error folder is added below.
                draftformfileName = UpdatePDFFileName(strFileName, _receivedTime, _sentPDFPath);
                localTempDirectory = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"\Error";
                try
                {
                    if (!Directory.Exists(localTempDirectory))
                    {
                        Directory.CreateDirectory(localTempDirectory);
                    }
                }
                catch (Exception pdfFolderErr)
                {
                    if (log.IsDebugEnabled)
                    {
                       log.Debug(MSG_UNABLE_TO_CREATE + " " + localTempDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    localTempDirectory = _storageFolderPath;
                }
                localTempDirectory = localTempDirectory + "\\" + draftformfileName + ".pdf";

                // When the source is already gone, nothing is filed and an empty path is returned.
                if (File.Exists(sentPDFFileName))
                {
                    if (!String.Equals(sentPDFFileName, localTempDirectory))
                    {
                        File.Copy(sentPDFFileName, localTempDirectory, true);
                    }
                    String LocalIntegratorAppDirectory = GetApplicationPath() + @"\Documents\Error";
                    if (_storeSignDoc)
                    {
                        try
                        {
                            if (!Directory.Exists(LocalIntegratorAppDirectory))
                            {
                                Directory.CreateDirectory(LocalIntegratorAppDirectory);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + LocalIntegratorAppDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string rootPath = GetApplicationPath() + @"\Documents";
                            LocalIntegratorAppDirectory = rootPath;
                        }
                        LocalIntegratorAppDirectory = LocalIntegratorAppDirectory + "\\" + draftformfileName + ".pdf";
                        if (!String.Equals(sentPDFFileName, LocalIntegratorAppDirectory))
                        {
                            // The mirror copy is made first, and then the source is removed.
                            File.Copy(sentPDFFileName, LocalIntegratorAppDirectory, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFFileName);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (Exception fileProcCleanupErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                            }
                        }
                    }
                    // Returns the app-data path, or just the folder when storing is off.
                    destinationPDFPath = LocalIntegratorAppDirectory;
                }                
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveDocument :: SavedErrorPDFFile :" + ex.Message);
                }
            }
            return destinationPDFPath;
        }
        #endregion

        #region SavedTimedoutPDFFile
        /// <summary>
        /// Same flow as SavedTerminatedPDFFile, using the Timedout folders.
        /// </summary>
        private string SavedTimedoutPDFFile(string sentPDFFileName, string fileNameReceivedTime)
        {
            string destinationPDFPath = string.Empty;           
            try
            {
                string localTempDirectory = string.Empty;
                string draftformfileName = string.Empty;
                string strFileName = Path.GetFileNameWithoutExtension(sentPDFFileName);
                // The name is built as for any other filing; the Timedout folder is added below.
                draftformfileName = UpdatePDFFileName(strFileName, _receivedTime, _sentPDFPath);
                localTempDirectory = Environment.ExpandEnvironmentVariables(_storageFolderPath) + @"\Timedout";
                try
                {
                    if (!Directory.Exists(localTempDirectory))
                    {
                        Directory.CreateDirectory(localTempDirectory);
                    }
                }
                catch (Exception pdfFolderErr)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + localTempDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    localTempDirectory = _storageFolderPath;
                }
                localTempDirectory = localTempDirectory + "\\" + draftformfileName + ".pdf";

                // When the source is already gone, nothing is filed and an empty path is returned.
                if (File.Exists(sentPDFFileName))
                {
                    if (!String.Equals(sentPDFFileName, localTempDirectory))
                    {
                        File.Copy(sentPDFFileName, localTempDirectory, true);
                    }
                    String LocalIntegratorAppDirectory = GetApplicationPath() + @"\Documents\Timedout";
                    if (_storeSignDoc)
                    {
                        try
                        {
                            if (!Directory.Exists(LocalIntegratorAppDirectory))
                            {
                                Directory.CreateDirectory(LocalIntegratorAppDirectory);
                            }
                        }
                        catch (Exception pdfFolderErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + LocalIntegratorAppDirectory + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string rootPath = GetApplicationPath() + @"\Documents";
                            LocalIntegratorAppDirectory = rootPath;
                        }

                        LocalIntegratorAppDirectory = LocalIntegratorAppDirectory + "\\" + draftformfileName + ".pdf";
                        if (!String.Equals(sentPDFFileName, LocalIntegratorAppDirectory))
                        {
                            // The mirror copy is made first, and then the source is removed.
                            File.Copy(sentPDFFileName, LocalIntegratorAppDirectory, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFFileName);
                            }
                            catch (Exception fileProcCleanupErr)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (Exception fileProcCleanupErr)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + fileProcCleanupErr.Message);
                            }
                        }
                    }
                    // Returns the app-data path, or just the folder when storing is off.
                    destinationPDFPath = LocalIntegratorAppDirectory;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveDocument :: SavedTimedoutPDFFile :" + ex.Message);
                }
            }
            return destinationPDFPath;
        }
        #endregion
        #endregion  
    }
}
