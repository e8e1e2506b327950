/*
 * Lets an operator pick PDF documents, push a working copy of one to a tablet-display signing app
 * over named pipes, follow each push in a status list, and file the returned document into an
 * outcome folder. On load the form checks that a supported pen display is attached, reads
 * ConfigurationData.xml into its fields, lays out the controls for the configured naming mode and
 * prepares the display. Push copies the PDF into a working folder and may add signature fields. It
 * then starts the tablet-display app, opens a reply server on pDocNPIPE1 and sends a '~'-separated
 * job on pDocNPIPE2. The reply callback, the one-shot timeout timer and the Terminate button all
 * end in UpdateDocSignedList, which resolves the storage name, copies the files, colours the row
 * and may print or display the result. Shared fields such as _sentPDFFileName, _sendingTime,
 * _timer and _oSignalEvent link the most recent push to its reply, so only that push's path and
 * send time are held at any moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using SigUtil;
using System.Linq;
using System.Management;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Globalization;
using log4net;
using iTextSharp.text.pdf;
using pDocDuoConfigurationData;
using pDocDuoAutomaticOriginator;
using sytaNor;
using UpdateRegistry = pDocDuoAutomaticOriginator.UpdateRegistry;


namespace pDocDuoManualOriginator
{
	/// <summary>
	/// A single Windows Forms window owns all session state. The pipe callback and the timer
	/// callback run on pool threads and reach the controls only through BeginInvoke. The button
	/// handlers run on the UI thread and touch the controls directly.
	/// </summary>
	public class frmpDocManualOriginator : Form
	{
        #region "ALERT MSG."

        /// <summary>
        /// Shown by push when CheckClientBusyStatus finds the tablet-display app answering "TDAPP".
        /// The new push is then abandoned and its reply server is closed before anything is sent.
        /// </summary>
        private const string MSG_CLIENT_BUSY = "Connection with the Tablet Display could not be established since the Tablet Display is busy.";
        /// <summary>
        /// Shown by the Terminate handler when no process named _tabletDisplayAppName is running,
        /// so there is nothing to send the terminate code to.
        /// </summary>
        private const string MSG_TER_SIGNING_SESSION_NOT_RUNNING = "Could not terminate the signing session as there is no active signing session on the GemView Tablet Display.";
        /// <summary>
        /// Checked only in the browse handler, on the file name without extension. A name
        /// containing '~' is refused before it reaches the list box or the saved config.
        /// </summary>
        private const string MSG_DOCUMENT_NAME_SPECIAL_CHAR = "The PDF name contains the special character ~ and hence is not supported. Please remove the character ~ and try again.";
        /// <summary>
        /// Shown when Push is pressed while nothing is selected in the recent-documents list box.
        /// The push stops before any pipe is created.
        /// </summary>
        private const string MSG_DOCUMENT_SELECT_NULL = "Select the document from the list and try again.";
        /// <summary>
        /// Shown when the stored full path of the selected list entry no longer exists on disk. The
        /// list selection is cleared as well.
        /// </summary>
        private const string MSG_NOT_EXIST_DOCUMENT_PATH = "Unable to locate the selected PDF file.";
        private const string MSG_NOT_EXIST_PARAMETER_FILE = "Unable to locate the default parameter file.";
        /// <summary>
        /// Push refuses to start when the strings table XML is missing from the product folder
        /// under common application data.
        /// </summary>
        private const string MSG_NOT_EXIST_STRINGS_TABLE_FILE = "Unable to locate the default strings table file.";
        /// <summary>
        /// Shown by Confirm when the status list has rows but none of them is checked.
        /// </summary>
        private const string MSG_DELETE_DOCUMENT_ERROR = "Failed to delete the PDF document(s). Select one of the PDF document and try again.";
        /// <summary>
        /// Confirmation text for the Terminate button. Answering No leaves the session running and
        /// sends nothing to the tablet-display app.
        /// </summary>
        private const string MSG_TER_SIGNING_SESSION = "This action will delete any signatures and information the signer has written on the document, then terminate the signing session. Do you want to continue this termination process?";
        /// <summary>
        /// Asked on closing only when at least one status row is not yet yellow, green or red, that
        /// is, still out for signing.
        /// </summary>
        private const string MSG_CLOSE_DOCLIST = "Closing the Originator will delete all entries in the Documents Being Signed List and terminate the signing session that is in progress. Do you wish to continue?";
        /// <summary>
        /// Used by both browse (FileInfo.IsReadOnly) and push (the attribute check), so a file made
        /// read-only after it was listed is still refused when it is pushed.
        /// </summary>
        private const string MSG_DOCUMENT_READONLY = "The selected PDF file is read-only. Cannot proceed. Remove the read-only attributes and try again.";
        private const string MSG_DOCUMENT_HIDDEN = "The selected PDF file is hidden. Cannot Proceed. Remove the hidden attributes and try again.";
        private const string MAIN_MSG_TABLETDISPLAY_SUPPORT = "The monitor you have selected in the Tablet Display Manager as the Tablet Display is incorrect. Select the correct one and try again.";
        /// <summary>
        /// Shared by the required operator-text check and each of the three name-field checks in
        /// push.
        /// </summary>
        private const string MSG_FIELDREQ_MISSING = "A required field is empty.";
        /// <summary>
        /// Written to the debug log, not shown, when printing throws with the exact message "The
        /// RPC server is unavailable".
        /// </summary>
        private const string MSG_PRINTER_NOT_AVAILABLE = "The selected printer not available. Unable to print the document.";
        /// <summary>
        /// Used only for print option "2". Answering No skips printing of the stored copy. The
        /// document is already filed, so that is unaffected.
        /// </summary>
        private const string MSG_ASK_BEFORE_PRINT = "Print a copy of the signed document?";
        private const string MSG_TEXT_LENGTH_SIZE_EXCEED = "The length of the text field exceeds its maximum limit.";
        private const string MSG_ASK_BEFORE_PRINT_FOR_UNCHANGEDDOC = "The PDF document is unchanged. Do you want to continue the printing?";
        /// <summary>
        /// Shown inside the password loop in CheckForSecurityAttributes, after which the password
        /// dialog opens again.
        /// </summary>
        private const string MSG_OPEN_PWD_INVALID = "The password provided is incorrect. Please provide correct password and try again.";
        /// <summary>
        /// This message and the next are the two refusals from CheckForSecurityAttributes when
        /// signature fields would be added. Either one stops the push before anything is sent.
        /// </summary>
        private const string MSG_DOCUMENT_CERTIFIED = "Cannot add signature fields as the selected PDF file is certified.";
        private const string MSG_DOCUMENT_SECURED = "Cannot add signature fields as the selected PDF file is secured.";
        /// <summary>
        /// Fallback shown when AddFieldToPDF fails without setting its own ErrorMessage.
        /// </summary>
        private const string MSG_UNEXPECTED_ERROR = "Unable to process the transaction. If this issue persists, please contact technical support.";
        /// <summary>
        /// Shown at load in pen-independent mode when the display is reported enabled and the
        /// configured monitor number is not below the number of attached monitors.
        /// </summary>
        private const string MSG_INVALID_SCREEN_NUMBER = "The screen number selected by the Administrator is invalid.";
        /// <summary>
        /// Load shows this and exits when pen-independent mode is configured but CheckForTDMDrivers
        /// reports the display manager drivers as present.
        /// </summary>
        private const string MSG_PEN_OPERATION_UNINSTALL_GEMVIEW = "pDoc Signer Duo Administrator indicates that the pen should operate independently of the mouse for signing.\nHowever, the GemView Tablet Display Manager is installed which prevents this operation mode.\nTo make the pen operate independently of the mouse for signing, uninstall the GemView Tablet Display Manager; or\nto make the pen operate as a mouse, deselect the independent pen operation mode in pDoc Signer Duo Administrator.";
        /// <summary>
        /// The opposite case: mouse mode is configured, but the drivers are reported absent. Load
        /// shows this and exits.
        /// </summary>
        private const string MSG_PEN_OPERATION_INSTALL_GEMVIEW = "pDoc Signer Duo Administrator indicates that the pen should operate as a mouse.\nHowever, the GemView Tablet Display Manager, which is not installed on your PC, is required for this operation mode.\nTo make the pen operate as a mouse, install the GemView Tablet Display Manager; or\nto make the pen operate independently of the mouse for signing, select that option in pDoc Signer Duo Administrator.";
        /// <summary>
        /// Asked by Confirm before the checked rows are logged and removed. The next message is
        /// used by the context-menu remove on the recent-documents list box instead.
        /// </summary>
        private const string MSG_DEL_DOCLIST = "Do you want to remove the document(s) from the list?";
        private const string MSG_DEL_PUSHDOC = "Do you want to remove the document from the list?";
        /// <summary>
        /// Asked by UpdatePDFFileName when neither date/time nor serial appending is on and a file
        /// of the resolved name already exists in the outcome folder.
        /// </summary>
        private const string MSG_FILEOVERWRITE = "File with the specified name already exists in the storage folder specified in the pDoc Signer Duo Administrator. Do you want to overwrite it?";
        /// <summary>
        /// Shown by CheckForDeviceEnableDisable when idle type "4" meets a display whose width is
        /// less than its height. The form then closes.
        /// </summary>
        private const string MSG_DISABLE_GV_OPTION_SELECTED = "Disable GemView display option has been selected. This option cannot be used in Portrait mode.";
        /// <summary>
        /// Joined with a path and MSG_STORE_ROOT_DIRECTORY into debug log lines when a folder
        /// cannot be created. The user never sees these two texts.
        /// </summary>
        private const string MSG_UNABLE_TO_CREATE = "Unable to create the directory of";
        private const string MSG_STORE_ROOT_DIRECTORY = "\nHence files are stored in the root directory.";
        private const string MSG_GEMVIEW_SUPPORT_ERROR = "The monitor resolution is mismatched with the GemView Tablet Display device. Please select the same resolution and try again.";

        #endregion

        #region Private Variables

        /// <summary>
        /// Every debug write in this form is guarded by IsDebugEnabled. With debug logging off,
        /// none of the concatenated message strings are built.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const Int32 _MaxLength = 16;

        /// <summary>
        /// Identifier-to-file map rebuilt by LoadUniqueIdentifiers on each push that needs a
        /// field-definition file. Push matches each key as a case-insensitive substring of the PDF
        /// file name and uses the first match in enumeration order.
        /// </summary>
        public static Dictionary<string, string> _uniqueIden = null;

        /// <summary>
        /// Upward shift used by the operator-text layout on scaled DPIs. It stays 0 unless
        /// ResizeForm ran in the constructor.
        /// </summary>
        private static int _xScale = 0;

        /// <summary>
        /// Folder holding field-definition XML files. It is read at load and refreshed by
        /// LoadFieldDefFilesFolderPath before each push, and joined with a file name from the
        /// identifier map.
        /// </summary>
        private string _FieldDefFilePath = string.Empty;
        /// <summary>
        /// Holds "TDAPP" or "HSAPP" from an APPNAME reply. Push clears it before the busy query,
        /// WaitForConnectionCallBack fills it, and CheckClientBusyStatus reads it after its wait.
        /// </summary>
        private string _runningAppName = string.Empty;
        private string _configurationFilePath = string.Empty;
        /// <summary>
        /// From PositionInFileName. "0" appends the operator text after the base name, "1" puts it
        /// before, and any other value leaves the base name unchanged even though the text box is
        /// then cleared.
        /// </summary>
        private string _fileNamePosition;
        /// <summary>
        /// From StandardDocNameOption. "2" makes StandardDocName the base storage name when it is
        /// not empty. Only "1" and "2" let the operator-text row appear in SetFileNamingOptions.
        /// </summary>
        private string _standardDocNameOption;
        /// <summary>
        /// From AddOperatorNameOption. "1" shows the operator text box and lets push add its
        /// trimmed text to the storage name.
        /// </summary>
        private string _addOperatorNameOption;
        /// <summary>
        /// From ShowTextOnFileName. "1" makes operator text required, and both "1" and "2" apply
        /// the _maxLength limit in push.
        /// </summary>
        private string _showTextOnFileName;
        /// <summary>
        /// Either "1" (standard name plus optional operator text) or "2" (name fields). It stays
        /// null when the FileNamingOption node is missing. Then SetFileNamingOptions changes
        /// nothing, and push keeps the source file name.
        /// </summary>
        private string _fileNamingOption;

        /// <summary>
        /// Storage root as configured, possibly containing %VARIABLES%. It is expanded again at
        /// each use. As defaulted it ends with '\', so outcome names such as "Signed\" are appended
        /// directly.
        /// </summary>
        private string _storageFolderPath;
        /// <summary>
        /// DisplayPushPDF. "1" opens the pushed document's temp copy in the read-only viewer right
        /// after each push.
        /// </summary>
        private string _displayPushPDF;
        /// <summary>
        /// DisplayReceivedPDF. "1" opens the stored result in the viewer after a DONE or
        /// FORMUNCHANGED reply has been filed.
        /// </summary>
        private string _displayReceivedPDF;
        /// <summary>
        /// Send time of the latest push as "yyyy-MM-dd HH:mm:ss". It is written into the row's
        /// second column, and together with _sentPDFFileName it lets UpdateDocSignedList find that
        /// row again.
        /// </summary>
        private string _sendingTime;
        /// <summary>
        /// Working-copy path of the latest push. The pipe callback, the timeout timer and Terminate
        /// each pass it to UpdateDocSignedList.
        /// </summary>
        private string _sentPDFFileName;
        /// <summary>
        /// IdleDisplayType from the config. "4" makes the display switch off between sessions and
        /// on for signing. It keeps its earlier value (null on first load) when the node is missing
        /// or empty.
        /// </summary>
        private string _IdleScreenType;
        /// <summary>
        /// Print mode from DocumentPrintOption. When null or empty, PrintPDFDocument does nothing
        /// at all, not even open the file.
        /// </summary>
        private string _printOption;
        /// <summary>
        /// Manufacturer name reported by PenDisplay. It is sent as the third pipe field and
        /// compared with the 16-inch model's full name to add a start-up delay for idle type "4".
        /// </summary>
        private string _tabletDisplayName;
        /// <summary>
        /// Unique ID reported by PenDisplay, sent as the fourth pipe field.
        /// </summary>
        private string _tabletDisplaySerialNumber;
        /// <summary>
        /// OnScreenKeyboard value from the config, sent unchanged as the sixth pipe field.
        /// </summary>
        private string _OskValue;
        /// <summary>
        /// These three labels both caption the name fields and switch them on. An empty label hides
        /// its field in SetFileNamingOptions and makes it optional in push.
        /// </summary>
        private string _firstNameLabel;
        private string _lastNameLabel;
        private string _roomNumberLabel;
        /// <summary>
        /// StandardDocName, the base storage name when StandardDocNameOption is "2". An empty value
        /// falls back to the source file name.
        /// </summary>
        private string _stdDocumentName;
        /// <summary>
        /// Trimmed values captured at push for the configured name fields. They are joined with '-'
        /// into the storage name.
        /// </summary>
        private string _firstName;
        private string _lastName;
        private string _roomNumber;
        /// <summary>
        /// Password taken from a "status~password" reply. PrintPDFDocument and PdfPrint use it to
        /// open a protected file.
        /// </summary>
        private string _openPwd;
        /// <summary>
        /// Process name and exe base name of the tablet-display app. It is used to start, query and
        /// kill that app.
        /// </summary>
        private string _tabletDisplayAppName;
        /// <summary>
        /// Password typed into SecureForm during CheckForSecurityAttributes. It is cleared at each
        /// check and passed to AddFieldToPDF with the working copy.
        /// </summary>
        private string _openPassword;
        /// <summary>
        /// Title used for every message box and for the form caption.
        /// </summary>
        private string _caption;
        /// <summary>
        /// Folder name reused under common application data, under the default Documents storage
        /// path and under %TEMP%.
        /// </summary>
        private string _productMode;
        private string _msg_client_not_Available;
        private string _msg_TD_missing;

        /// <summary>
        /// Signature field entries returned by AddFieldToPDF. Push joins them with ':' into the
        /// seventh pipe field.
        /// </summary>
        private List<String> _listSignatureProperties = new List<String>();

        /// <summary>
        /// Initial folder for the browse dialog. The config value replaces the load default when
        /// the node exists.
        /// </summary>
        private string _selectionFolderPath;
        private string _inputFolderPath;
        private string _defaultDocPathforOriginator;
        /// <summary>
        /// Number of copies as text. It is handed to PrintForm and PdfPrint without being parsed
        /// here.
        /// </summary>
        private string _numCopiesToPrint;

        /// <summary>
        /// DisplayDocFullPath. When true, the list box shows full paths, and at load it grows to
        /// make room for a horizontal scroll bar.
        /// </summary>
        private Boolean _displayFullPath;
        /// <summary>
        /// Set from the pen display check at load. Its ToString() ("True" or "False") is the second
        /// pipe field.
        /// </summary>
        private Boolean _useTabletDisplay;
        /// <summary>
        /// DisplayPrintDialog. When true, PrintForm opens so the user picks the page range and
        /// copies before printing.
        /// </summary>
        private Boolean _displayPrintDialog;
        /// <summary>
        /// AddSignaturefields. When true, push runs the security checks and adds fields from a
        /// definition XML before sending.
        /// </summary>
        private Boolean _enableAutosigInsert;
        /// <summary>
        /// DisablePenInput. When true, pen input stays off between sessions and is switched on only
        /// while a document is out.
        /// </summary>
        private Boolean _disablePenInput;
        /// <summary>
        /// OperatePenIndependently. When true, the display manager drivers must be absent, and the
        /// screen number comes from the config.
        /// </summary>
        private Boolean _noDriverMode;
        /// <summary>
        /// True until the first push completes, so that first push skips CheckClientBusyStatus.
        /// </summary>
        private Boolean _firstPush = true;
        /// <summary>
        /// AppendDateAndTime "1". The reply time stamp replaces any earlier stamp at the end of the
        /// storage name.
        /// </summary>
        private Boolean _appendDateTime;
        /// <summary>
        /// AppendDateAndTime "2". A dated three-digit serial is appended instead. The config reader
        /// only ever sets this flag to true.
        /// </summary>
        private Boolean _appendDateSerialNo;
        /// <summary>
        /// Set to true when the user picked a new name in frmFileName after declining an overwrite.
        /// It is cleared at the start of each prompt.
        /// </summary>
        private Boolean _userConfirmAppendDateTime;
        private Boolean _standard;
        private Boolean _showSignatureStamp;

        /// <summary>
        /// StoreSignedDocument. When true, a second copy is kept under Documents\&lt;outcome&gt; in
        /// the product's app data folder, and the working files are moved there.
        /// </summary>
        private Boolean _storeSignDoc;
        /// <summary>
        /// IncludeAuditXMLFiles. When true, the working XML is copied next to the stored PDF for
        /// DONE and FORMUNCHANGED replies.
        /// </summary>
        private Boolean _auditXMLFiles;

        /// <summary>
        /// Default of 10 minutes (10 × 60 × 1000). It is replaced by the
        /// SigningSessionTimeOutInMinutes value when that node exists. 0 means no timeout timer.
        /// </summary>
        private UInt32 _signingTimeout = 600000; //milli seconds
        /// <summary>
        /// Index into Screen.AllScreens for the tablet display. It is sent as the fifth pipe field
        /// and used for the portrait check in CheckForDeviceEnableDisable.
        /// </summary>
        private Int32 _ScreenNumber;
        /// <summary>
        /// TextFldMaxLength. 0 turns off the length check and makes push ignore the operator text
        /// when naming.
        /// </summary>
        private Int32 _maxLength;
        /// <summary>
        /// GVTDMonitorNumber from the config, used as _ScreenNumber in pen-independent mode.
        /// </summary>
        private Int32 _gvSelectedMonitorNumber;
        /// <summary>
        /// One-shot signing timeout timer created by each push. Its callback, OnSigningTimeout,
        /// runs on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// Starts unsignalled. WaitForConnectionCallBack sets it on every reply, and
        /// CheckClientBusyStatus waits on it and then resets it.
        /// </summary>
        private ManualResetEvent _oSignalEvent = new ManualResetEvent(false);
        /// <summary>
        /// Reader opened for each print to check encryption and permissions and to read the page
        /// count. It is closed before printing starts.
        /// </summary>
        private PdfReader _reader;
        /// <summary>
        /// UTF-8 encoder created at load, used to turn _openPwd into the password bytes PdfReader
        /// expects.
        /// </summary>
        private UTF8Encoding _encoding;
        /// <summary>
        /// Switches pen input on or off. Load enables it, SetGemViewConnection applies the
        /// configured idle state, and closing applies the state stored in the registry.
        /// </summary>
        private pDocDuoAdministrator.TTCGVEnableDisable _gvEnableDisable;
        /// <summary>
        /// Context menu for the recent-documents list box. Its single item removes the entry under
        /// the pointer.
        /// </summary>
        private ContextMenuStrip _contextMnuStrip;
        private ToolStripItem _removeDocumentFromList;
        /// <summary>
        /// Working-copy path from the latest push that actually copied a file. Closing deletes it
        /// and its XML when unfinished rows are abandoned.
        /// </summary>
        private String _fileCreatedPath = string.Empty;

        /// <summary>
        /// PrinterStatus from the config, passed to PdfPrint.Print on every print.
        /// </summary>
        private Boolean _checkPrinterStatus;

        /// <summary>
        /// The exit-disable setting from the IdleDisplayPresentation section, read by DisableTheGV
        /// when closing with idle type "4".
        /// </summary>
        private bool _disGemviewWhenExiting;
        /// <summary>
        /// Set from DisableGV results, or to true on a single monitor. DisableTheGV reads it to
        /// decide whether to disable the display again on exit.
        /// </summary>
        private bool _disableGemView;
        
        /// <summary>
        /// Set only at the very end of a load that got through every check.
        /// </summary>
        private Boolean _isOnLoad;

        /// <summary>
        /// Result of GetConfigurationData taken at load, before the direct XML read.
        /// </summary>
        private Dictionary<string, object> _configValues;
        /// <summary>
        /// Creates the config file with defaults when LoadInformationFromConfig finds none.
        /// </summary>
        private ConfigurationData _config = new ConfigurationData();

        //GV EnableDisable
        private TTCGVEnableDisable _ttcGVEnableDisable;

        /// <summary>
        /// Horizontal DPI read in the constructor. 96 is 100%, and 120, 144, 168 and 192 or more
        /// select the scaled layout, the resize targets and the column widths.
        /// </summary>
        private float _screenDPIX;
        private float _screenDPIY;

        public bool _isPrimary = true;
        #endregion

        #region Constructor

		/// <summary>
		/// Builds the controls, fixes the caption, product folder name and missing-app text, reads
		/// the screen DPI and, on wide high-DPI screens, rescales and re-centres the form before
		/// load runs.
		/// </summary>
		public frmpDocManualOriginator()
		{
			InitializeComponent();

            _caption = "pDoc Signer Duo Manual Originator";
            _productMode = "pDoc Signer Duo";
            _msg_TD_missing = "Cannot find the pDoc Signer Duo TD application to continue the signing process.  Please contact technical support.";

            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // The Graphics is disposed in finally, so its device context is released even if
            // reading the DPI throws.
            Graphics g = this.CreateGraphics();
            try
            {
                _screenDPIX = g.DpiX;
                _screenDPIY = g.DpiY;
            }
            finally
            {
                g.Dispose();
            }

            // Rescaling happens only on screens at least 1680 px wide at 120, 144, 168 or 192+ DPI
            // (125%, 150%, 175%, 200%+ of 96). Other setups keep the designer layout.
            if (screenWidth == 1680 || screenWidth > 1680)
            {
                if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                {
                    ResizeForm();
                    // Re-centring uses the primary working area. For example, a working area 1040
                    // high and a form 700 high give y = 520 − 350 = 170.
                    Rectangle workArea = Screen.PrimaryScreen.WorkingArea;
                    int yPoint = workArea.Height / 2 - this.Height / 2;
                    // x is the working area's midpoint less half the form width. For example, left
                    // 0, right 1920 and width 1000 give 960 − 500 = 460.
                    this.Location = new Point((workArea.Left + workArea.Right) / 2 - this.Width / 2, yPoint);
                }
            }
		}

        #endregion

        #region Load Event

        /// <summary>
        /// Runs once when the form loads. Every early exit closes the form before _isOnLoad is set,
        /// which makes FormClosing skip its device cleanup.
        /// </summary>
        private void frmOriginator_Load(object sender, EventArgs e)
		{
            try
            {
                _gvEnableDisable = new pDocDuoAdministrator.TTCGVEnableDisable();
                // Pen input is switched on first, so the detection and driver checks below see the
                // display in its enabled state.
                _gvEnableDisable.EnableGemView();
                // Gives the display time to come up after it is enabled, before connection and
                // monitor checks run.
                System.Threading.Thread.Sleep(800);

                // The process lookups, the process kills and the exe name next to the entry
                // assembly all use this value.
                _tabletDisplayAppName = "sytaNor";

                _msg_client_not_Available = _caption + " could not find a GemView Tablet Display attached. Check and try again.";
                // Defaults set here are replaced in LoadInformationFromConfig when the matching
                // config nodes exist.
                _storageFolderPath = "%USERPROFILE%\\Documents\\" + _productMode + "\\";
                _selectionFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Standard Forms\\";
                _inputFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Monitor\\";
                _defaultDocPathforOriginator = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Standard Forms\\" + _productMode + " Sample Document.pdf";
                _configurationFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\ConfigurationData.xml";

                this.Text = _caption;
                _firstPush = true;

                // PenDisplay supplies the connection check, the manufacturer name, the unique ID
                // and, in mouse mode, the monitor number used later.
                PenDisplay oPenDisplay = new PenDisplay();

                // The wait form stays up only during the config file read and display detection,
                // and it closes before any message box appears.
                frmWait oWait = new frmWait();
                oWait._caption = _caption;
                oWait._screenDPIX = _screenDPIX;
                oWait.Show();
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string _encConfigfile = directoryName + "\\pDocSDKConfig.enc";
                ReadConfig objRC = new ReadConfig();
                // Loads the list of supported displays from the .enc file beside the executable.
                // IsPenDisplayConnected checks the attached hardware against that list.
                objRC.ReadConfigInfo(_encConfigfile, "YOUR_CONFIG_FILE_KEY");
                // Without a supported pen display attached, the form closes before config or the
                // window layout is touched.
                bool isTabletDisplayConnected = oPenDisplay.IsPenDisplayConnected(objRC.TabletDisplays);
                oWait.Close();
                if (isTabletDisplayConnected == false)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("ORIGINATOR :: Load Tablet display not connected ");
                    }
                    ShowMessage(_msg_client_not_Available, false);
                    // Close, Exit and return are all needed. The return stops the rest of this
                    // handler from running after the form has been told to close.
                    this.Close();
                    Application.Exit();
                    return;
                }
                // The config must be read before the layout and device steps below, because all of
                // them depend on its values.
                LoadConfigurationDataFromXMLFile();

                _contextMnuStrip = new ContextMenuStrip();
                // The remove item is wired to a handler that deletes the entry from both the list
                // box and the saved config.
                _removeDocumentFromList = new ToolStripMenuItem()
                {
                    Text = "Remove document from list"
                };
                _removeDocumentFromList.Click += new EventHandler(_removeDocumentFromList_Click);
                _contextMnuStrip.Items.AddRange(new ToolStripItem[] { _removeDocumentFromList });

                // The menu is shown from MouseDown rather than attached as the list box's context
                // menu, so it appears only when the pointer is over an item.
                lstDocuments.MouseDown += new MouseEventHandler(lstDocuments_MouseDown);

                // _useTabletDisplay is always true at this point, because the not-connected case
                // has already returned.
                _useTabletDisplay = isTabletDisplayConnected;
                _tabletDisplayName = oPenDisplay.ManfacturerName;
                _tabletDisplaySerialNumber = oPenDisplay.UniqueID;

                Screen[] allMonitors = Screen.AllScreens;
                // In pen-independent mode the display manager must not be installed, and the
                // screen comes from the config. In mouse mode it must be installed, and the screen
                // comes from the device.
                if (_noDriverMode == true)
                {
                    if (CheckForTDMDrivers() == true)
                    {
                        ShowMessage(MSG_PEN_OPERATION_UNINSTALL_GEMVIEW, false);
                        this.Close();
                        Application.Exit();
                        return;
                    }

                    Boolean _isGVEnabled = false;
                    // Example: with two monitors, GVTDMonitorNumber 1 passes (2 > 1), but 2 fails
                    // and the form closes. When the display is reported disabled, the number is
                    // taken without this range check.
                    _isGVEnabled = IsGemViewEnabled();
                    if (_isGVEnabled == false)
                    {
                        _ScreenNumber = _gvSelectedMonitorNumber;
                    }
                    else if (allMonitors.Length > _gvSelectedMonitorNumber)
                    {
                        _ScreenNumber = _gvSelectedMonitorNumber;
                    }
                    else
                    {
                        ShowMessage(MSG_INVALID_SCREEN_NUMBER, false);
                        this.Close();
                        Application.Exit();
                        return;
                    }
                }
                else
                {
                    if (CheckForTDMDrivers() == false)
                    {
                        ShowMessage(MSG_PEN_OPERATION_INSTALL_GEMVIEW, false);
                        this.Close();
                        Application.Exit();
                        return;
                    }
                    // In mouse mode the monitor index comes from the device rather than from the
                    // config.
                    _ScreenNumber = oPenDisplay.GetTDMonitorNumber();
                }
                
                // Runs once per load, because it shifts controls by fixed amounts. It reads only
                // the naming fields loaded above.
                SetFileNamingOptions();

                this.Cursor = Cursors.WaitCursor;
                this.Cursor = Cursors.Default;

                // The status list is always empty at load, so Select all and Confirm start
                // disabled.
                if (lvwDocuments.Items.Count == 0)
                {
                    chkboxSelectAll.Enabled = false;
                    btnConfirm.Enabled = false;
                }
                else
                {
                    chkboxSelectAll.Enabled = true;
                }

                // Must follow the _ScreenNumber choice, because for idle type "4" it reads that
                // monitor's bounds for the portrait check.
                CheckForDeviceEnableDisable();

                _encoding = new UTF8Encoding();

                // Terminate stays disabled until a push succeeds.
                btnTerminateSigningSession.Enabled = false;

                if (_displayFullPath == true)
                {
                    // A horizontal scroll bar taller than 17 px needs the list box to grow by that
                    // height, and every control below it to move down by the same amount.
                    if (SystemInformation.HorizontalScrollBarHeight > 17)
                    {
                        lstDocuments.Height = lstDocuments.Height + SystemInformation.HorizontalScrollBarHeight;
                        lblAddOperatorName.Location = new Point(lblAddOperatorName.Location.X, lblAddOperatorName.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        txtAddOperatorName.Location = new Point(txtAddOperatorName.Location.X, txtAddOperatorName.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        lblTextMaxLength.Location = new Point(lblTextMaxLength.Location.X, lblTextMaxLength.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        grpFieldRequired.Location = new Point(grpFieldRequired.Location.X, grpFieldRequired.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y + SystemInformation.HorizontalScrollBarHeight);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y + SystemInformation.HorizontalScrollBarHeight);

                        this.Height = this.Height + SystemInformation.HorizontalScrollBarHeight;
                    }
                }

                _isOnLoad = true;
            }

            catch (Exception exp)
            {
                // Any exception is only logged. The form then stays open in whatever state load
                // reached, with _isOnLoad still false.
                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR LOAD :: EXCEPTION = " + exp.Message);
                }
            }
		}

        //Method verifies whether the resolution of the selected screen matches the GemView Tablet Display device.
        Boolean CheckDisplayConnected(string _tabletDisplayName, int _ScreenNumber)
        {
            // An unrecognised size word leaves this false. An out-of-range _ScreenNumber throws
            // and is caught below, which also gives false.
            Boolean DisplayConnected = false;
            try
            {
                //GemView 10 - 800 x 1280
                //GemView 16 - 1366 x 768
                //GemView 7 - 600 x 1024

                string[] deviceSizeSplit = _tabletDisplayName.Split(' ');
                // The second word of the display name holds the size (for example, "GemView 10 …"
                // gives "10"). A name with no space throws, which is caught and reported as not
                // connected.
                string deviceSize = deviceSizeSplit[1];

                if (deviceSize == "10")
                {
                    // Each size is accepted in either orientation. For the 10-inch model,
                    // landscape must be 1280 × 800 and portrait 800 × 1280.
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1280)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 800)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }

                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1280)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 800)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }
                }

                else if (deviceSize == "16")
                {
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1366)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 768)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }

                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1366)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 768)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }
                }

                else if (deviceSize == "7")
                {
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1024)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 600)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }

                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1024)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 600)
                            {
                                DisplayConnected = true;
                            }
                        }
                    }
                }
            }

            catch
            {
                DisplayConnected = false;
            }

            return DisplayConnected;
        }

        /// <summary>
        /// Removes the selected document from the list box and from the saved config after the user
        /// answers Yes.
        /// </summary>
        private void _removeDocumentFromList_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(MSG_DEL_PUSHDOC, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // The config entry is removed by index before the list item, while SelectedIndex
                // still points at the entry being removed.
                RemoveDocumentFromConfig(lstDocuments.SelectedIndex);
                lstDocuments.Items.RemoveAt(lstDocuments.SelectedIndex);
                if (lstDocuments.Items.Count > 0)
                {
                    // The selection moves to the first remaining entry, so Push always has a
                    // target while the list is not empty.
                    lstDocuments.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Handles right clicks on the recent-documents list box to show the remove menu.
        /// </summary>
        private void lstDocuments_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            int index = lstDocuments.IndexFromPoint(e.Location);
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                // A right click selects the item under the pointer first, so "Remove document from
                // list" acts on that item and not the previous selection.
                lstDocuments.SelectedIndex = index;
                _contextMnuStrip.Show(Cursor.Position);
                _contextMnuStrip.Visible = true;
                return;
            }
            // A right click on empty list space hides any open menu instead.
            _contextMnuStrip.Visible = false;
        }

        #endregion

        #region FormClosing Event

        /// <summary>
        /// Decides whether closing may abandon documents still out for signing, then returns the
        /// display to its stored pen-input state.
        /// </summary>
        private void frmOriginator_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {
                // _isOnLoad is set only at the end of a successful load. If load exited early (no
                // display, wrong driver mode), closing skips the device cleanup below.
                if (_isOnLoad == false)
                {
                    return;
                }

                // count tallies the rows that are neither yellow, green nor red.
                Int32 count = 0;
                if (lvwDocuments.Items.Count > 0)
                {
                    foreach (ListViewItem item in lvwDocuments.Items)
                    {
                        // Rows coloured yellow, green or red are finished. Any other row is a
                        // document still out for signing, and closing must ask before abandoning
                        // it.
                        if (!(item.BackColor == Color.FromArgb(255, 255, 102) || item.BackColor == Color.FromArgb(113, 212, 69) || item.BackColor == Color.FromArgb(243, 78, 78)))
                        {
                            count++;
                        }
                    }

                        if (count > 0)
                        {
                            DialogResult dlgResult = MessageBox.Show(MSG_CLOSE_DOCLIST, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (dlgResult == DialogResult.Yes)
                            {
                                foreach (ListViewItem item in lvwDocuments.Items)
                                {
                                    if (!(item.BackColor == Color.FromArgb(255, 255, 102) || item.BackColor == Color.FromArgb(113, 212, 69) || item.BackColor == Color.FromArgb(243, 78, 78)))
                                    {
                                        // A ListViewItem always has at least its first subitem, so
                                        // this test passes for every row reaching it.
                                        ListViewItem.ListViewSubItemCollection item_Collection = item.SubItems;
                                        if (item_Collection.Count > 0)
                                        {
                                            // Stops the tablet-display app and keyboard and
                                            // restores the display state before deleting the
                                            // working copy, so the files are no longer held by the
                                            // signer.
                                            DisableTheGV();
                                            StopTabletDisplayScreen();
                                            // Only the latest push's working copy is known, so
                                            // that single file and its XML are deleted however
                                            // many rows are unfinished.
                                            if (File.Exists(_fileCreatedPath))
                                            {
                                                File.Delete(_fileCreatedPath);
                                                // The audit XML has the same path as the working PDF
                                                // with ".xml" instead of the extension.
                                                string xmlFilePath = _fileCreatedPath.Remove(_fileCreatedPath.LastIndexOf('.'));
                                                if (File.Exists(xmlFilePath + ".xml"))
                                                {
                                                    // The 500 ms pause comes after the process kills and
                                                    // before the XML is removed.
                                                    System.Threading.Thread.Sleep(500);
                                                    File.Delete(xmlFilePath + ".xml");
                                                }
                                            }
                                        }
                                    }
                                }
                                // The product subfolder under %TEMP% is cleared once, after the
                                // loop.
                                DeleteTempFiles();
                            }
                            else
                            {
                                // "No" keeps the window open, and the unfinished sessions keep
                                // running.
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                        {
                            // Every row is finished, so the display is restored without a prompt.
                            DisableTheGV();
                            StopTabletDisplayScreen();
                        }
                }
                else
                {
                    // An empty status list also needs no prompt.
                    DisableTheGV();
                    StopTabletDisplayScreen();
                }
                
                // On exit the display is left in the pen-input state stored in the registry,
                // regardless of how this run set it.
                bool inputOption = ReadPenInputOption();
                if (inputOption == true)
                {
                    _gvEnableDisable.EnableGemView();
                }
                else
                {
                    _gvEnableDisable.DisableGemView();
                }
                // A short pause lets the pen-input switch take effect before the window goes away.
                System.Threading.Thread.Sleep(500);
            }
            catch (Exception ex)
            {
                // Errors here are shown in a message box rather than logged.
                ShowMessage(ex.Message, true);
            }
        }

        #endregion

        #region Button Click Event

        /// <summary>
        /// Adds a chosen PDF to the top of the recent-documents list and saves it to the config in
        /// the same position.
        /// </summary>
        private void btnDocBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // Only .pdf files are offered, starting in the configured selection folder.
                openFileDialog.Filter = "PDF Files|*.pdf";
                openFileDialog.Title = "Select a file";
                openFileDialog.InitialDirectory = _selectionFolderPath;
                DialogResult result = openFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    FileInfo fileinfo = new FileInfo(openFileDialog.FileName);
                    // Read-only files are refused here. The same check is repeated at push time.
                    if (fileinfo.IsReadOnly == true)
                    {
                        ShowMessage(MSG_DOCUMENT_READONLY, true);
                    }
                    else
                    {
                        string fileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                        // Only the file name without extension is tested for '~'. A folder name
                        // containing it is not checked here.
                        if (fileName.Contains('~'))
                        {
                            ShowMessage(MSG_DOCUMENT_NAME_SPECIAL_CHAR, false);
                            return;
                        }
                        // The first entry is added rather than inserted, since the list is empty.
                        if (lstDocuments.Items.Count == 0)
                        {
                            if (_displayFullPath == true)
                            {
                                pListBoxItem objPListBoxItem = new pListBoxItem();
                                objPListBoxItem.itemText = openFileDialog.FileName;
                                objPListBoxItem.itemValue = openFileDialog.FileName;
                                lstDocuments.Items.Add(objPListBoxItem);
                            }
                            else
                            {
                                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                                pListBoxItem objPListBoxItem = new pListBoxItem();
                                objPListBoxItem.itemText = fileNameWithoutExtension;
                                objPListBoxItem.itemValue = openFileDialog.FileName;
                                lstDocuments.Items.Add(objPListBoxItem);
                            }
                            // false, because the config has no old entry to drop.
                            WriteDocumentToConfig(openFileDialog.FileName, false);
                            lstDocuments.SelectedIndex = 0;
                        }
                        else
                        {
                            // The comparison uses the full path, so the same file is never listed
                            // twice. Same-named files in different folders are allowed.
                            foreach (pListBoxItem obj in lstDocuments.Items)
                            {
                                // The comparison is an exact, case-sensitive string match on the
                                // stored full path.
                                if (openFileDialog.FileName == obj._itemValue)
                                {
                                    ShowMessage("The PDF document with path " + '"' + openFileDialog.FileName + '"' + " already exists in the document list." , false);
                                    return;
                                }
                            }

                            // The document list holds at most 25 entries, newest first.
                            if (lstDocuments.Items.Count < 25)
                            {
                                if (_displayFullPath == true)
                                {
                                    pListBoxItem objPListBoxItem = new pListBoxItem();
                                    objPListBoxItem.itemText = openFileDialog.FileName;
                                    objPListBoxItem.itemValue = openFileDialog.FileName;
                                    // Inserting at 0 keeps the newest entry first, matching the
                                    // insert at child 0 in WriteDocumentToConfig.
                                    lstDocuments.Items.Insert(0, objPListBoxItem);
                                }
                                else
                                {
                                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                                    pListBoxItem objPListBoxItem = new pListBoxItem();
                                    objPListBoxItem.itemText = fileNameWithoutExtension;
                                    objPListBoxItem.itemValue = openFileDialog.FileName;
                                    lstDocuments.Items.Insert(0, objPListBoxItem);
                                }
                                WriteDocumentToConfig(openFileDialog.FileName, false);
                                lstDocuments.SelectedIndex = 0;
                            }
                            else if (lstDocuments.Items.Count >= 25)
                            {
                                // At the limit, the last (oldest) entry is dropped and the new one
                                // goes to the top. Passing true makes the config drop its last
                                // entry too, so both lists keep the same order.
                                lstDocuments.Items.RemoveAt(lstDocuments.Items.Count - 1);
                                if (_displayFullPath == true)
                                {
                                    pListBoxItem objPListBoxItem = new pListBoxItem();
                                    objPListBoxItem.itemText = openFileDialog.FileName;
                                    objPListBoxItem.itemValue = openFileDialog.FileName;
                                    lstDocuments.Items.Insert(0, objPListBoxItem);
                                }
                                else
                                {
                                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                                    pListBoxItem objPListBoxItem = new pListBoxItem();
                                    objPListBoxItem.itemText = fileNameWithoutExtension;
                                    objPListBoxItem.itemValue = openFileDialog.FileName;
                                    lstDocuments.Items.Insert(0, objPListBoxItem);
                                }
                                // Example: with 25 entries, entry 25 is dropped here and in the
                                // config, and the new path becomes entry 1 in both.
                                WriteDocumentToConfig(openFileDialog.FileName, true);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are only logged. Nothing is added if the failure comes before the list
                // insert.
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOrigination :: Button doc browser :: EXCEPTION :" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Validates the selected PDF and the naming input, copies the PDF into the working folder,
        /// and may add signature fields. It then starts the tablet-display app, sends it the job
        /// over a pipe, records the status row and starts the timeout.
        /// </summary>
        private void btnPushDoc_Click(object sender, EventArgs e)
        {
            // Declared outside the try, so the catch at the end can close it.
            NamedPipeServerStream pipeServer = null;
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: in PushDoc");
                }
                
                // With nothing selected, the push stops before any pipe is created.
                if (lstDocuments.SelectedItem == null)
                {
                    ShowMessage(MSG_DOCUMENT_SELECT_NULL, false);
                    return;
                }

                // Stays empty unless the operator-text mode is active.
                String _addOperatorName = string.Empty;
                // Mode "1" adds optional operator text to the name. In "both" mode ("1") the text
                // is required. In modes "1" and "2" it must not exceed _maxLength, where 0 means
                // unlimited.
                if (_fileNamingOption == "1")
                {
                    if (_addOperatorNameOption == "1")
                    {
                        // The trimmed text is what both the length check and the storage name use.
                        _addOperatorName = txtAddOperatorName.Text.Trim();

                        //Both case 
                        if (_showTextOnFileName == "1" && string.IsNullOrEmpty(txtAddOperatorName.Text.Trim()))
                        {
                            ShowMessage(MSG_FIELDREQ_MISSING, true);
                            return;
                        }
                        else if ((_showTextOnFileName == "1" || _showTextOnFileName == "2") && (_maxLength > 0 && _addOperatorName.Length > _maxLength))
                        {
                            // Example: _maxLength 10 and the text "ABCDEFGHIJK" (11 characters)
                            // fail here. With _maxLength 0 any length passes.
                            ShowMessage(MSG_TEXT_LENGTH_SIZE_EXCEED, true);
                            return;
                        }
                    }
                }
                else if (_fileNamingOption == "2")
                {
                    // Each field with a non-empty label is required, and its trimmed value is
                    // stored for naming.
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

                // itemValue holds the full path even when the list shows only the file name.
                pListBoxItem obj = lstDocuments.SelectedItem as pListBoxItem;
                string PDFFilePath = obj._itemValue;
                // A missing file also clears the selection, so the next push needs a fresh choice.
                if (!File.Exists(PDFFilePath))
                {
                    ShowMessage(MSG_NOT_EXIST_DOCUMENT_PATH, false);
                    lstDocuments.SelectedItems.Clear();
                    return;
                }

                // The attributes are read from disk again rather than trusted from the browse
                // check.
                Boolean ReadOnly = (File.GetAttributes(PDFFilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                if (ReadOnly == true)
                {
                    ShowMessage(MSG_DOCUMENT_READONLY, false);
                    lstDocuments.SelectedItems.Clear();
                    return;
                }

                Boolean Hidden = (File.GetAttributes(PDFFilePath) & FileAttributes.Hidden) == FileAttributes.Hidden;
                if (Hidden == true)
                {
                    ShowMessage(MSG_DOCUMENT_HIDDEN, false);
                    lstDocuments.SelectedItems.Clear();
                    return;
                }

                // The strings table must exist in the product's common application data folder
                // before anything is sent.
                string strAssemblyPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                strAssemblyPath = strAssemblyPath + "\\" + _productMode + "\\pDocSignerDuoTD_Strings.xml";
                if (!File.Exists(strAssemblyPath))
                {
                    ShowMessage(MSG_NOT_EXIST_STRINGS_TABLE_FILE, false);
                    return;
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("PushDoc :: Call NamedPipeServerStream for reading pDoc Signer Status");
                }

                //NamedPipe Thread
                pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, -1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                if (log.IsDebugEnabled)
                {
                    log.Debug("PushDoc :: Wait for NamedPipeServer callback ");
                }
                // The reply server is opened before the request is sent, so the signer can connect
                // as soon as it finishes. -1 asks for the maximum number of server instances.
                // WaitForConnectionCallBack runs when the signer connects.
                pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), pipeServer);

                // Cleared, so a stale app name from an earlier query cannot mark the display as
                // busy.
                _runningAppName = string.Empty;
                // The first push of this run skips the busy query. _firstPush is set to false only
                // after a push completes.
                if (_firstPush == false)
                {
                    if (CheckClientBusyStatus())
                    {
                        ShowMessage(MSG_CLIENT_BUSY, true);
                        // The server created above is closed on every early return, so the pipe
                        // name is free for the next push.
                        pipeServer.Close();
                        return;
                    }
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: PushDoc :: Tablet display available");
                }

                // Working files live under Documents in the product's common application data
                // folder, which is created on first use.
                string _assemblyPath = GetApplicationPath() + "\\Documents";
                if (!Directory.Exists(_assemblyPath))
                {
                    Directory.CreateDirectory(_assemblyPath);
                }

                DirectoryInfo _assemblyPathObj = new DirectoryInfo(_assemblyPath);

                string _assemblyAppPath = _assemblyPathObj + "\\Push Documents";
                try
                {
                    if (!Directory.Exists(_assemblyAppPath))
                    {
                        Directory.CreateDirectory(_assemblyAppPath);
                    }
                }
                catch (System.Exception exp)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + _assemblyAppPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    // If the "Push Documents" folder cannot be created, the working copy goes
                    // directly into the Documents folder.
                    _assemblyAppPath = _assemblyPath;
                }

                string _pdfName = string.Empty;

                // The name chosen here is only a base. UpdatePDFFileName may later add a time
                // stamp or serial, or replace it after an overwrite prompt.
                if (_fileNamingOption == "1")
                {
                    if (_standardDocNameOption == "2")
                    {
                        if (!string.IsNullOrEmpty(_stdDocumentName))
                        {
                            _pdfName = _stdDocumentName;
                        }
                        else
                        {
                            // An empty StandardDocName falls back to the source file name.
                            _pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                        }
                    }
                    else
                    {
                        _pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                    }

                    if (_addOperatorNameOption == "1")
                    {
                        // With _maxLength 0 the operator text is ignored and the original file
                        // name is used.
                        if (_maxLength > 0)
                        {
                            if (!string.IsNullOrEmpty(_addOperatorName))
                            {
                                if (_fileNamePosition == "0")
                                {
                                    // Example: base "Consent", text "JD" and position "0" give
                                    // "Consent-JD". Position "1" gives "JD-Consent".
                                    _pdfName = _pdfName + "-" + _addOperatorName;
                                }
                                else if (_fileNamePosition == "1")
                                {
                                    _pdfName = _addOperatorName + "-" + _pdfName;
                                }
                                // The text box is cleared only when its text was used.
                                txtAddOperatorName.Text = string.Empty;
                            }
                        }
                        else
                        {
                            _pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                        }
                    }
                }
                else if (_fileNamingOption == "2")
                {
                    string tempFileName = string.Empty;

                    // Name fields are joined with '-' in first, last, room order. The combination
                    // of last name alone is not listed, so that case falls back to the original
                    // file name.
                    if (!string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        // Example: "Ann", "Lee" and "12" give "Ann-Lee-12". "Ann" with room "12"
                        // and no last name gives "Ann-12".
                        tempFileName = _firstName + "-" + _lastName + "-" + _roomNumber;
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_roomNumber))
                    {
                        tempFileName = _firstName + "-" + _lastName;
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_roomNumber))
                    {
                        tempFileName = _firstName;
                    }
                    else if (string.IsNullOrEmpty(_firstName) && !string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        tempFileName = _lastName + "-" + _roomNumber;
                    }
                    else if (!string.IsNullOrEmpty(_firstName) && string.IsNullOrEmpty(_lastName) && !string.IsNullOrEmpty(_roomNumber))
                    {
                        tempFileName = _firstName + "-" + _roomNumber;
                    }

                    if (!string.IsNullOrEmpty(tempFileName))
                    {
                        _pdfName = tempFileName;
                    }
                    else
                    {
                        _pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                    }
                }
                else
                {
                    // With no naming mode configured, the source file name is kept.
                    _pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                }

                // The working copy keeps the original file name. _pdfName is stored in the row and
                // used only when the result is filed.
                string _NewpdfName = Path.GetFileNameWithoutExtension(PDFFilePath);
                // The working copy goes into "Push Documents", or into Documents when that folder
                // could not be created.
                string _transferPDFPath = _assemblyAppPath + "\\" + _NewpdfName + ".pdf";

                //Copy to Documents folder
                if (!Path.GetFullPath(PDFFilePath).Equals(Path.GetFullPath(_transferPDFPath)))
                {
                    //Copies .pdf file to Documents folder
                    File.Copy(PDFFilePath, _transferPDFPath, true);

                    // The copy above is skipped when the selected file already is the working
                    // copy, since File.Copy onto itself fails. Only a real copy updates
                    // _fileCreatedPath.
                    _fileCreatedPath = string.Empty;
                    _fileCreatedPath = _transferPDFPath;
                }

                // Refreshes the field-insertion settings from the config, so the check below uses
                // current values.
                LoadFieldDefFilesFolderPath();

                if (_enableAutosigInsert)
                {
                    String _dir, _xmlfilePath, _destDocDir;

                    // A cancelled password prompt, a certified file or a secured file stops the
                    // push before anything is sent.
                    if (!CheckForSecurityAttributes(PDFFilePath))
                    {
                        pipeServer.Close();
                        return;
                    }

                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Before adding signature field.");
                    }

                    var filename = Path.GetFileNameWithoutExtension(PDFFilePath);


                    // The co-located definition XML shares the source PDF's folder and name, with
                    // the extension ".XML".
                    _dir = Path.GetDirectoryName(PDFFilePath) + @"\";
                    _xmlfilePath = _dir + filename + ".XML";// the XML file specifying sig field meta data
                    // The insertion library writes into the working copy's folder.
                    _destDocDir = Path.GetDirectoryName(_transferPDFPath) + @"\";
                    _listSignatureProperties = new List<string>();

                    // An XML next to the source PDF with the same name takes priority over the
                    // identifier lookup.
                    if (!File.Exists(_xmlfilePath))
                    {
                        // The identifier map is rebuilt from disk for each lookup.
                        LoadUniqueIdentifiers();

                        // Example: the key "CONSENT" matches the file "PatientConsent2" after
                        // upper-casing, and its value is joined to _FieldDefFilePath to form the
                        // definition path.
                        var queries = _uniqueIden.Where(i => filename.ToUpper().Contains(i.Key.ToUpper())).ToList();
                        if (queries != null && queries.Count > 0)
                        {
                            _xmlfilePath = _FieldDefFilePath + @"\" + queries[0].Value;
                        }

                        // Without a match the co-located path remains, and it is already known not
                        // to exist, so the push goes on without fields.
                        if (File.Exists(_xmlfilePath))
                        {
                            pDocAutoFieldsInsert.AddFieldsToPDF onj = new pDocAutoFieldsInsert.AddFieldsToPDF();
                            // Fields are added to the working copy, not the source PDF. The
                            // password captured by CheckForSecurityAttributes is passed in case
                            // the file is protected.
                            if (!onj.AddFieldToPDF(_transferPDFPath, _xmlfilePath, _destDocDir,_openPassword))
                            {
                                // The library's own log text is preferred. Otherwise a generic
                                // line is written.
                                if (!string.IsNullOrEmpty(onj.logMessage))
                                {
                                    LogSkippedFlds(onj.logMessage);
                                }
                                else
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Unable add the signature fields to selected PDF document");
                                    }
                                }

                                // The library's ErrorMessage is shown when set, otherwise the
                                // generic unexpected-error text. The push then stops and the reply
                                // server is closed.
                                if (!string.IsNullOrEmpty(onj.ErrorMessage))
                                {
                                    ShowMessage(onj.ErrorMessage, false);
                                }
                                else
                                {
                                    ShowMessage(MSG_UNEXPECTED_ERROR, false);
                                }
                                pipeServer.Close();
                                return;
                            }

                            // Fields that could not be added are only logged, and the push
                            // continues.
                            if (!string.IsNullOrEmpty(onj.fldAddFailMsg))
                            {
                                LogSkippedFlds(onj.fldAddFailMsg);
                            }

                            // The returned entries feed the seventh pipe field.
                            _listSignatureProperties = onj._SignatureFieldsList;
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Could not find  field definition file in specified path");
                            }
                        }
                    }
                    else
                    {
                        // Same insertion using the co-located definition file. A failure ends the
                        // push the same way.
                        pDocAutoFieldsInsert.AddFieldsToPDF onj = new pDocAutoFieldsInsert.AddFieldsToPDF();
                        if (!onj.AddFieldToPDF(_transferPDFPath, _xmlfilePath, _destDocDir,_openPassword))
                        {
                            if (!string.IsNullOrEmpty(onj.logMessage))
                            {
                                LogSkippedFlds(onj.logMessage);
                            }
                            if (!string.IsNullOrEmpty(onj.ErrorMessage))
                            {
                                ShowMessage(onj.ErrorMessage, false);
                            }
                            else
                            {
                                ShowMessage(MSG_UNEXPECTED_ERROR, false);
                            }
                            pipeServer.Close();
                            return;
                        }

                        _listSignatureProperties = onj._SignatureFieldsList;

                        if (!string.IsNullOrEmpty(onj.fldAddFailMsg))
                        {
                            LogSkippedFlds(onj.fldAddFailMsg);
                        }
                    }
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: PushDoc :: Before calling PushPDF");
                }

                //Generate Temporary Filename 
                string tempfilepath = System.IO.Path.GetTempPath();
                // This is the file name with extension (text after the last '\'). The extension is
                // stripped on the next line.
                string finalstring = _transferPDFPath.Substring(_transferPDFPath.LastIndexOf("\\") + 1);
                // The temp copy name is the file name without extension, a space, the tick count,
                // and ".tmp". For example, "Form" at tick 123456 gives "%TEMP%\Form 123456.tmp".
                // The tick count keeps repeated pushes of the same form from colliding.
                tempfilepath = tempfilepath + finalstring.Remove(finalstring.LastIndexOf(".")) + " " + System.Environment.TickCount.ToString() + ".tmp";
                // The temp copy is what the read-only viewer opens, so the working copy stays free
                // for the signer.
                System.IO.File.Copy(_transferPDFPath, tempfilepath, true);

                //Tablet Display App file path
                string _tabletDisplayAppPath = Assembly.GetEntryAssembly().Location;
                _tabletDisplayAppPath = Path.GetDirectoryName(_tabletDisplayAppPath);
                _tabletDisplayAppPath = Path.Combine(_tabletDisplayAppPath, _tabletDisplayAppName + ".exe");
                // The tablet-display exe must sit next to the entry assembly. If it is missing,
                // the push stops before any display change.
                if (!File.Exists(_tabletDisplayAppPath))
                {
                    ShowMessage(_msg_TD_missing, true);
                    pipeServer.Close();
                    return;
                }

                // Idle type "4" switches the display back on for signing. The 16-inch model gets
                // an extra 3000 ms before the signer starts.
                if (_IdleScreenType == "4")
                {
                    // A new enable/disable object is created and initialised before use, as
                    // everywhere else in this form.
                    _ttcGVEnableDisable = new TTCGVEnableDisable();
                    _ttcGVEnableDisable.CreateGVObject();
                    bool enableGemView = _ttcGVEnableDisable.EnableGV();
                    // A successful enable records that the display is no longer disabled, which
                    // DisableTheGV reads on exit.
                    if (enableGemView == true)
                    {
                        _disableGemView = false;
                    }

                    if (_tabletDisplayName == "GemView 16 Tablet Display")
                    {
                        System.Threading.Thread.Sleep(3000);
                    }
                }

                //Enable the GV disable pen in input
                if (_disablePenInput == true)
                {
                    // With pen input disabled while idle, the pen is re-enabled for the length of
                    // the signing session. SetGemViewConnection disables it again when the session
                    // ends.
                    _gvEnableDisable.EnableGemView();
                    System.Threading.Thread.Sleep(200);
                }
                
                // This starts the tablet-display app only if it is not already running, before the
                // pipe connect that needs it.
                StartIdleScreen();

                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: PushDoc :: Screen number = " + _ScreenNumber.ToString());
                }

                // Declared outside the try, so the timeout handler can inspect it.
                NamedPipeClientStream pipeClient = null;
                try
                {
                    pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                    // Connect waits up to 10 × 1000 = 10000 ms and throws TimeoutException if the
                    // tablet-display app has not opened its pipe. That case returns without adding
                    // a list row or starting the timer.
                    pipeClient.Connect(10 * 1000);
                    byte[] buffer = null;
                    //Send sytaNor PDF filename and necessary inputs

                    string _signatureProperties = string.Empty;
                    foreach (var item in _listSignatureProperties)
                    {
                        // Each signature property is followed by ':', so the joined text ends with
                        // a trailing ':'. For example, two entries A and B become "A:B:". An empty
                        // list produces an empty field between the two '~' separators.
                        _signatureProperties = _signatureProperties + item + ":";
                    }

                    // The pipe message is a fixed, ordered list of fields joined by '~': PDF path,
                    // tablet-in-use flag, display name, serial number, screen number, on-screen
                    // keyboard value, signature properties, and a trailing "1". The receiving side
                    // splits on '~', so field order must not change, and no field may contain '~'.
                    // This is why file names with '~' are rejected in the browse handler.
                    string _pipeString = _transferPDFPath + "~" + _useTabletDisplay.ToString() + "~" + _tabletDisplayName + "~" + _tabletDisplaySerialNumber + "~" + _ScreenNumber.ToString() + "~" + _OskValue.ToString()+ "~" + _signatureProperties + "~1";
                    buffer = Encoding.UTF8.GetBytes(_pipeString);
                    // The write completes asynchronously. AsyncSend ends, flushes and disposes the
                    // client stream.
                    pipeClient.BeginWrite(buffer, 0, buffer.Length, new AsyncCallback(AsyncSend), pipeClient);
                }
                catch (TimeoutException ex)
                {
                    // The event is reset so a later busy query does not see a stale signal.
                    _oSignalEvent.Reset();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PushDoc  :: NamedPipe EXCEPTION = " + ex.Message);
                    }

                    // Only a connected client needs flushing and closing. The reply server is
                    // closed in every case.
                    if (pipeClient.IsConnected)
                    {
                        pipeClient.Flush();
                        pipeClient.Close();
                        pipeClient.Dispose();
                    }

                    pipeServer.Close();
                    return;
                }

                // The name fields are locked while a document is out. UpdateDocSignedList unlocks
                // and clears them.
                if (_fileNamingOption == "2")
                {
                    if (!string.IsNullOrEmpty(_firstNameLabel))
                    {
                        txtFirstName.Enabled = false;
                    }

                    if (!string.IsNullOrEmpty(_lastNameLabel))
                    {
                        txtLastName.Enabled = false;
                    }

                    if (!string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        txtRoomNumber.Enabled = false;
                    }
                }
                
                if (_displayPushPDF == "1")
                {
                    string _fileName = Path.GetFileNameWithoutExtension(_transferPDFPath);
                    // The viewer receives the temp copy and the display name without extension.
                    DisplayPushPDFInReadOnly(tempfilepath, _fileName);
                }
                // The invariant culture keeps this text identical to the sentTime that
                // UpdateDocSignedList later compares against.
                _sendingTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                _sentPDFFileName = _transferPDFPath;
                // The row holds the working name, the send time and the storage name. The list
                // view has only two columns, so the storage name is kept but not shown.
                ListViewItem item1 = new ListViewItem(new String[] { _NewpdfName, _sendingTime, _pdfName });
                ListViewItem listItem = lvwDocuments.Items.Insert(0, item1);
                // New rows start unchecked and uncoloured, which marks them as still being signed.
                listItem.Checked = false;
                if (lvwDocuments.Items.Count == 0)
                {
                    chkboxSelectAll.Enabled = false;
                    btnConfirm.Enabled = false;
                }
                else
                {
                    chkboxSelectAll.Enabled = true;
                }

                if (_signingTimeout != 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("TIMER STARTING TIME = " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    }
                    // The timer fires once: the due time is the session timeout and the period is
                    // Infinite, so OnSigningTimeout runs at most once per push. It is disposed
                    // when a reply arrives, on terminate, or when push fails.
                    _timer = new System.Threading.Timer(OnSigningTimeout, null, _signingTimeout, System.Threading.Timeout.Infinite);
                }

                Cursor.Current = Cursors.Default;
                
                if (lvwDocuments.Items.Count > 0)
                {
                    chkboxSelectAll.Enabled = true;
                }

                // Terminate becomes available only now that a session exists.
                btnTerminateSigningSession.Enabled = true;

                // Later pushes query the app for its busy status first.
                _firstPush = false;

                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: Out PushDoc");
                }

            }
            catch (Exception exp)
            {
                // Any exception closes the reply server and cancels a timer started by this push.
                if (pipeServer != null)
                {
                    pipeServer.Close();
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("PushDoc :: Exception = " + exp.Message);
                }
                if (_signingTimeout != 0)
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("ProceedForSigning :: Timer cancelled.");
                    }
                }

            }
        }

        /// <summary>
        /// Writes multi-line library output to the debug log one trimmed line at a time. Callers
        /// pass only non-empty text.
        /// </summary>
        private void LogSkippedFlds(string logs)
        {
            if (!string.IsNullOrEmpty(logs))
            {
                logs = logs.Trim();
            }
            // Splitting on '\n' leaves any '\r' at the line ends, which the per-line Trim removes.
            string[] logarr = logs.Split('\n');
            if (logarr.Length > 0)
            {
                for (int i = 0; i < logarr.Length; i++)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(logarr[i].Trim());
                    }
                }
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread when the signer connects to the reply server, and handles
        /// exactly one reply per connection.
        /// </summary>
        void WaitForConnectionCallBack(IAsyncResult iar)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("in WaitForConnectionCallBack");
                }

                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
                // EndWaitForConnection completes the connection. A failure here throws into the
                // catch, and the reply is lost.
                pipeServer.EndWaitForConnection(iar);//Flush the pipe if we read from it.

                // The reply is read 50 bytes at a time until the signer closes its end, so a
                // long "status~password" reply arrives whole. The pipe is closed afterwards.
                byte[] pipeBuffer = new byte[50];

                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: Before pipeServer reading");
                }

                // The reply is gathered into this stream chunk by chunk before it is decoded.
                MemoryTributary pipeBufferTemp = new MemoryTributary();
                // The first read blocks until data arrives or the writer closes its end.
                int noBytesRead = pipeServer.Read(pipeBuffer, 0, pipeBuffer.Length);

                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: Data length read from pDoc Signer is " + noBytesRead.ToString());
                }

                if (log.IsDebugEnabled)
                {
                    // Logs only the part before '~', so a password that follows the status is not
                    // written to the log.
                    log.Debug("WaitForConnectionCallBack :: Data received from pDoc Signer is " + Encoding.UTF8.GetString(pipeBuffer).Split('~')[0]);
                }

                // Only the bytes actually read are kept, not the whole 50-byte buffer.
                pipeBufferTemp.Write(pipeBuffer, 0, noBytesRead);
                // The noBytesRead > 0 guard skips further reads when the first read already
                // reached end of stream.
                while (noBytesRead > 0 && (noBytesRead = pipeServer.Read(pipeBuffer, 0, pipeBuffer.Length)) > 0)
                {
                    pipeBufferTemp.Write(pipeBuffer, 0, noBytesRead);
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: Before pipeServer close");
                }

                // A 200 ms pause comes before the server end is closed.
                System.Threading.Thread.Sleep(200);
                pipeServer.Close();
                pipeServer = null;

                string receivedMessage = string.Empty;
                if (pipeBufferTemp.Length <= 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: No response received from pDoc Signer. Before sending the ERROR status to the server.");
                    }
                    // An empty read is treated as an ERROR outcome. The event is set in every case
                    // so a caller blocked in CheckClientBusyStatus is released.
                    _oSignalEvent.Set();
                    receivedMessage = "ERROR";
                }
                else
                {
                    // The 50-byte buffer is zero-filled past the data, so NUL characters are
                    // stripped before the text is compared with the status strings.
                    receivedMessage = Encoding.UTF8.GetString(pipeBufferTemp.ToArray()).Replace("\0", string.Empty);
                }
                pipeBufferTemp.Close();

                // Setting the event again after an empty reply changes nothing, because a
                // manual-reset event simply stays signalled.
                _oSignalEvent.Set();
                // TDAPP and HSAPP are replies to the "APPNAME" query sent by
                // CheckClientBusyStatus, not signing outcomes. After one is recorded, a fresh
                // server is opened on the same pipe name so the later session result can still be
                // received.
                if (receivedMessage == "TDAPP" || receivedMessage == "HSAPP")
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: App name received = " + receivedMessage);
                    }
                    // CheckClientBusyStatus reads this after its wait. Only "TDAPP" counts as
                    // busy.
                    _runningAppName = receivedMessage;
                    pipeServer = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, -1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("WaitForConnectionCallBack :: Wait for NamedPipeServer callback ");
                    }
                    pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), pipeServer);
                }
                else
                {
                    // Any reply other than an app name ends the session. The timeout timer is
                    // disposed so OnSigningTimeout does not report a second outcome for the same
                    // document.
                    if (_signingTimeout != 0)
                    {
                        if (_timer != null)
                        {
                            _timer.Dispose();
                        }
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("WaitForConnectionCallBack :: Timer cancelled.");
                        }
                    }
                    // Pen input is switched to its idle state before the row is updated.
                    SetGemViewConnection();
                    // This callback runs on a thread-pool thread, so the list update is marshalled
                    // to the UI thread with BeginInvoke rather than touching controls directly.
                    _ = this.BeginInvoke((Delegate)new UpdateDocumentList(UpdateDocSignedList),
                    new object[] { _sentPDFFileName, _sendingTime, receivedMessage });
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack EXCEPTION = " + exp.Message);
                }
            }

        }

        /// <summary>
        /// Timer callback for an unanswered session. It sends the terminate code to the signer,
        /// marks the row TIMEDOUT and kills the on-screen keyboard.
        /// </summary>
        void OnSigningTimeout(object obj)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("in OnSigningTimeout");
                    log.Debug("TIMER OUT TIME = " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                }

                // The timer's period is Infinite, so it never fires again. Disposing it releases
                // its resources.
                if (_timer != null)
                {
                    _timer.Dispose();
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("OnSigningTimeout :: Before terminating the pDocSigner application in the Tablet Display");
                }

                NamedPipeClientStream pipeClient = null;
                try
                {
                    pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                    pipeClient.Connect(10 * 1000);
                    byte[] buffer = null;
                    //Terminate the signing session
                    string _pipeString = "0";
                    // The terminate request is the single character "0". The Terminate button
                    // sends the same code.
                    buffer = Encoding.UTF8.GetBytes(_pipeString);
                    pipeClient.BeginWrite(buffer, 0, buffer.Length, new AsyncCallback(AsyncSend), pipeClient);
                    // The 500 ms pause gives the asynchronous "0" (terminate) write time to
                    // complete before the list is updated and processes are killed.
                    System.Threading.Thread.Sleep(500);
                }

                catch (TimeoutException ex)
                {
                    // If the signer cannot be reached within 10 s, nothing is updated, and the row
                    // stays uncoloured.
                    _oSignalEvent.Reset();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("OnSigningTimeout  :: NamedPipe EXCEPTION = " + ex.Message);
                    }

                    if (pipeClient.IsConnected)
                    {
                        pipeClient.Flush();
                        pipeClient.Close();
                        pipeClient.Dispose();
                    }

                    return;
                }

                SetGemViewConnection();
                // BeginInvoke moves the list update to the UI thread, because this callback runs
                // on a pool thread.
                _ = this.BeginInvoke((Delegate)new UpdateDocumentList(UpdateDocSignedList),
                new object[] { _sentPDFFileName, _sendingTime, "TIMEDOUT" });

                // Every on-screen keyboard process is killed after the timeout, whichever program
                // started it.
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("OnSigningTimeout :: Before closing OSK");
                    }

                    //Get the instance of the process and Kill all the instances of the process
                    foreach (Process proks in Process.GetProcessesByName("osk"))
                    {
                        proks.Kill();
                    }
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("Out OnSigningTimeout");
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("OnSigningTimeout EXCEPTION = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, sends "0" to the signer, cancels the timeout and marks the row
        /// TERMINATED.
        /// </summary>
        private void btnTerminateSigningSession_Click(object sender, EventArgs e)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: in TerminateSigningSession");
                }
                // Terminating is offered only while the tablet-display process is running.
                // Otherwise there is no session to end.
                if (Process.GetProcessesByName(_tabletDisplayAppName).Length > 0)
                {
                    if (MessageBox.Show(MSG_TER_SIGNING_SESSION, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }

                    NamedPipeClientStream pipeClient = null;

                    try
                    {
                        pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                        pipeClient.Connect(10 * 1000);

                        byte[] buffer = null;
                        //Terminate the signing session
                        string _pipeString = "0";
                        buffer = Encoding.UTF8.GetBytes(_pipeString);
                        // AsyncSend closes the client when the write completes, so this handler
                        // does not close it on success.
                        pipeClient.BeginWrite(buffer, 0, buffer.Length, new AsyncCallback(AsyncSend), pipeClient);
                        // The 500 ms pause gives the asynchronous write time to finish before the
                        // row is updated.
                        System.Threading.Thread.Sleep(500);
                    }

                    catch (TimeoutException ex)
                    {
                        // On a connect timeout the row is left unchanged, and the timeout timer
                        // keeps running.
                        _oSignalEvent.Reset();
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("PushDoc  :: NamedPipe EXCEPTION = " + ex.Message);
                        }

                        if (pipeClient.IsConnected)
                        {
                            pipeClient.Flush();
                            pipeClient.Close();
                            pipeClient.Dispose();
                        }

                        return;
                    }

                    // The timer is disposed only after the terminate code has been sent.
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    // Called directly because this handler already runs on the UI thread. The
                    // timer and pipe callbacks use BeginInvoke instead.
                    UpdateDocSignedList(_sentPDFFileName, _sendingTime, "TERMINATED");
                }
                else
                {
                    ShowMessage(MSG_TER_SIGNING_SESSION_NOT_RUNNING, true);
                    return;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("btnTerminateSigningSession_Click :: EXCEPTION :" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Limits checks to finished rows and ties Confirm's enabled state to whether any row is
        /// checked.
        /// </summary>
        private void lvwDocuments_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked == true)
            {
                // Only finished rows (yellow, green or red) may be checked. A check on a row still
                // being signed is undone at once.
                if (e.Item.BackColor == Color.FromArgb(255, 255, 102) || e.Item.BackColor == Color.FromArgb(113, 212, 69) || e.Item.BackColor == Color.FromArgb(243, 78, 78))
                {
                    e.Item.Checked = true;
                }
                else
                {
                    e.Item.Checked = false;
                }
            }
            // CheckedItems is read after the correction above, so a refused check does not enable
            // Confirm.
            ListView.CheckedListViewItemCollection items = lvwDocuments.CheckedItems;
            if (items.Count > 0)
            {
                btnConfirm.Enabled = true;
            }
            else
            {
                btnConfirm.Enabled = false;
            }
        }

        /// <summary>
        /// Checks every finished row, or unchecks all rows, and sets Confirm to match.
        /// </summary>
        private void chkboxSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkboxSelectAll.Checked == true)
                {
                    foreach (ListViewItem item in lvwDocuments.Items)
                    {
                        // Unfinished rows are explicitly unchecked.
                        if (item.BackColor == Color.FromArgb(255, 255, 102) || item.BackColor == Color.FromArgb(113, 212, 69) || item.BackColor == Color.FromArgb(243, 78, 78))
                        {
                            item.Checked = true;
                        }
                        else
                        {
                            item.Checked = false;
                        }
                    }
                    ListView.CheckedListViewItemCollection items = lvwDocuments.CheckedItems;
                    if (items.Count > 0)
                    {
                        btnConfirm.Enabled = true;
                    }
                    else
                    {
                        btnConfirm.Enabled = false;
                    }
                }
                else
                {
                    // Unchecking needs no colour test.
                    foreach (ListViewItem item in lvwDocuments.Items)
                    {
                        item.Checked = false;
                    }
                    btnConfirm.Enabled = false;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ChkboxSelectAll_Click :: EXCEPTION :" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Logs and removes every checked row after confirmation, then resets the select-all box.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvwDocuments.Items.Count > 0)
                {
                    ListView.CheckedListViewItemCollection items = lvwDocuments.CheckedItems;
                    if (items.Count > 0)
                    {
                        DialogResult dlgResult = MessageBox.Show(MSG_DEL_DOCLIST, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dlgResult == DialogResult.Yes)
                        {
                            // Each confirmed row is logged as a "Confirm" activity before it is
                            // removed, so the log keeps the name and time shown in the row.
                            foreach (ListViewItem item in items)
                            {
                                // The row's current first and second columns (the stored name and
                                // the finish time) are written with the type "Confirm".
                                WriteActivityLogFile(item, "Confirm", null);
                                item.Remove();
                            }

                            btnConfirm.Enabled = false;
                            // count is 1 when rows remain and 0 otherwise. It only decides whether
                            // select-all stays enabled.
                            Int32 count = 0;
                            if (lvwDocuments.Items.Count > 0)
                            {
                                count = 1;
                            }

                            if (count > 0)
                            {
                                chkboxSelectAll.Checked = false;
                                chkboxSelectAll.Enabled = true;
                            }
                            else
                            {
                                chkboxSelectAll.Checked = false;
                                chkboxSelectAll.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Rows exist but none of them is checked.
                        ShowMessage(MSG_DELETE_DOCUMENT_ERROR, false);
                        return;
                    }
                }
                else
                {
                    btnConfirm.Enabled = false;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Originator btnConfirm :: EXCEPTION :" + exp.Message);
                }
            }
        }

        #endregion

        #region TextBox KeyPress Event

        /// <summary>
        /// Accepts letters, digits, whitespace, control keys such as Backspace, and the listed
        /// punctuation. Any other typed character is swallowed.
        /// </summary>
        private void txtFirstName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!Char.IsLetter(e.KeyChar))
                 && (!Char.IsControl(e.KeyChar))
                 && (!Char.IsDigit(e.KeyChar))
                 && (!Char.IsWhiteSpace(e.KeyChar))
                 && e.KeyChar != '`'
                 && e.KeyChar != '!'
                 && e.KeyChar != '@'
                 && e.KeyChar != '#'
                 && e.KeyChar != '$'
                 && e.KeyChar != '%'
                 && e.KeyChar != '^'
                 && e.KeyChar != '&'
                 && e.KeyChar != '('
                 && e.KeyChar != ')'
                 && e.KeyChar != '-'
                 && e.KeyChar != '_'
                 && e.KeyChar != '+'
                 && e.KeyChar != '='
                 && e.KeyChar != '['
                 && e.KeyChar != ']'
                 && e.KeyChar != '{'
                 && e.KeyChar != '}'
                 && e.KeyChar != '\''
                 && e.KeyChar != ','
                 && e.KeyChar != '.')
            {
                // Handled = true drops the key, so characters such as '~', '/', backslash, ':',
                // '*', '?', double quote, '<', '>', '|' and ';' never reach the box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as the first-name box, applied to the last name.
        /// </summary>
        private void txtLastName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!Char.IsLetter(e.KeyChar))
                 && (!Char.IsControl(e.KeyChar))
                 && (!Char.IsDigit(e.KeyChar))
                 && (!Char.IsWhiteSpace(e.KeyChar))
                 && e.KeyChar != '`'
                 && e.KeyChar != '!'
                 && e.KeyChar != '@'
                 && e.KeyChar != '#'
                 && e.KeyChar != '$'
                 && e.KeyChar != '%'
                 && e.KeyChar != '^'
                 && e.KeyChar != '&'
                 && e.KeyChar != '('
                 && e.KeyChar != ')'
                 && e.KeyChar != '-'
                 && e.KeyChar != '_'
                 && e.KeyChar != '+'
                 && e.KeyChar != '='
                 && e.KeyChar != '['
                 && e.KeyChar != ']'
                 && e.KeyChar != '{'
                 && e.KeyChar != '}'
                 && e.KeyChar != '\''
                 && e.KeyChar != ','
                 && e.KeyChar != '.')
            {
                // Rejects the same characters, including the '~' that separates pipe fields.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter, applied to the room number.
        /// </summary>
        private void txtRoomNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!Char.IsLetter(e.KeyChar))
                 && (!Char.IsControl(e.KeyChar))
                 && (!Char.IsDigit(e.KeyChar))
                 && (!Char.IsWhiteSpace(e.KeyChar))
                 && e.KeyChar != '`'
                 && e.KeyChar != '!'
                 && e.KeyChar != '@'
                 && e.KeyChar != '#'
                 && e.KeyChar != '$'
                 && e.KeyChar != '%'
                 && e.KeyChar != '^'
                 && e.KeyChar != '&'
                 && e.KeyChar != '('
                 && e.KeyChar != ')'
                 && e.KeyChar != '-'
                 && e.KeyChar != '_'
                 && e.KeyChar != '+'
                 && e.KeyChar != '='
                 && e.KeyChar != '['
                 && e.KeyChar != ']'
                 && e.KeyChar != '{'
                 && e.KeyChar != '}'
                 && e.KeyChar != '\''
                 && e.KeyChar != ','
                 && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter, applied to the operator text that is added to the storage name.
        /// </summary>
        private void txtTextToAddToFileName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!Char.IsLetter(e.KeyChar))
                 && (!Char.IsControl(e.KeyChar))
                 && (!Char.IsDigit(e.KeyChar))
                 && (!Char.IsWhiteSpace(e.KeyChar))
                 && e.KeyChar != '`'
                 && e.KeyChar != '!'
                 && e.KeyChar != '@'
                 && e.KeyChar != '#'
                 && e.KeyChar != '$'
                 && e.KeyChar != '%'
                 && e.KeyChar != '^'
                 && e.KeyChar != '&'
                 && e.KeyChar != '('
                 && e.KeyChar != ')'
                 && e.KeyChar != '-'
                 && e.KeyChar != '_'
                 && e.KeyChar != '+'
                 && e.KeyChar != '='
                 && e.KeyChar != '['
                 && e.KeyChar != ']'
                 && e.KeyChar != '{'
                 && e.KeyChar != '}'
                 && e.KeyChar != '\''
                 && e.KeyChar != ','
                 && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Set File Naming Option

        /// <summary>
        /// Shows the controls for the configured naming mode. It closes the gaps left by hidden
        /// controls by moving the lower controls up and shrinking the form.
        /// </summary>
        private void SetFileNamingOptions()
        {
            try
            {
                if (_fileNamingOption == "1")
                {
                    if (_standardDocNameOption == "1" || _standardDocNameOption == "2")
                    {
                        if (_addOperatorNameOption == "1")
                        {
                            // Operator-text mode hides the name-field group and shows the single
                            // text row.
                            grpFieldRequired.Visible = false;
                            txtAddOperatorName.Visible = true;
                            lblAddOperatorName.Visible = true;
                            lblTextMaxLength.Visible = true;

                            // Example: _maxLength 16 shows "(max 16)".
                            lblTextMaxLength.Text = "(max " + _maxLength + ")";
                            // MaxLength stops typing past the limit. Push checks the length again.
                            txtAddOperatorName.MaxLength = _maxLength;

                            // On the scaled DPIs the lower controls move up by _xScale, which
                            // ResizeForm set to 80.
                            if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                            {
                                btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - _xScale);
                                btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - _xScale);
                                lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - _xScale);
                                btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - _xScale);
                                chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - _xScale);
                                lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - _xScale);
                                // The operator row is placed relative to the moved Push button.
                                // For example, with Push at y 199, the label sits at 156 and the
                                // box at 154.
                                lblAddOperatorName.Location = new Point(lblAddOperatorName.Location.X, btnPushDoc.Location.Y - 43);
                                txtAddOperatorName.Location = new Point(txtAddOperatorName.Location.X, btnPushDoc.Location.Y - 45);
                                lblTextMaxLength.Location = new Point(lblTextMaxLength.Location.X, btnPushDoc.Location.Y - 43);
                                // The form shrinks by a fixed 80 px in both branches.
                                this.Height = this.Height - 80;
                            }
                            else
                            {
                                // At normal DPI the shift is a fixed 80 px, so, for example, Push
                                // moves from 279 to 199.
                                btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 80);
                                btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                                lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 80);
                                btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 80);
                                chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 80);
                                lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 80);
                                lblAddOperatorName.Location = new Point(lblAddOperatorName.Location.X, btnPushDoc.Location.Y - 43);
                                txtAddOperatorName.Location = new Point(txtAddOperatorName.Location.X, btnPushDoc.Location.Y - 45);
                                lblTextMaxLength.Location = new Point(lblTextMaxLength.Location.X, btnPushDoc.Location.Y - 43);
                                this.Height = this.Height - 80;
                            }
                        }
                        else
                        {
                            txtAddOperatorName.Visible = false;
                            lblAddOperatorName.Visible = false;
                            lblTextMaxLength.Visible = false;
                            grpFieldRequired.Visible = false;
                            // With no operator text and no name fields, the whole 130 px field
                            // area is collapsed and every control below moves up by that amount.
                            btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 130);
                            btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                            lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 130);
                            btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 130);
                            chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 130);
                            lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 130);
                            // Example: a designer Push button at y 279 ends at 149.
                            this.Height = this.Height - 130;
                        }
                    }
                    else
                    {
                        // Any StandardDocNameOption other than "1" or "2" collapses the area the
                        // same way, with no operator text.
                        txtAddOperatorName.Visible = false;
                        lblAddOperatorName.Visible = false;
                        lblTextMaxLength.Visible = false;
                        grpFieldRequired.Visible = false;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 130);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 130);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 130);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 130);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 130);
                        this.Height = this.Height - 130;
                    }
                }

                else if (_fileNamingOption == "2")
                {
                    // Name-field mode never uses the operator-text row.
                    txtAddOperatorName.Visible = false;
                    lblAddOperatorName.Visible = false;
                    lblTextMaxLength.Visible = false;

                    if (string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        // With no labels configured, the whole 130 px group is hidden, and nothing
                        // is required at push.
                        grpFieldRequired.Visible = false;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 130);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 130);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 130);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 130);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 130);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 130);
                        this.Height = this.Height - 130;
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        // All three fields keep their designer rows. Only the captions change.
                        lblFirstName.Text = _firstNameLabel + ":";
                        lblLastName.Text = _lastNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblLastName.Visible = false;
                        txtLastName.Visible = false;
                        lblLastNameMaxLimit.Visible = false;

                        lblRoomNumber.Visible = false;
                        txtRoomNumber.Visible = false;
                        lblRoomNumMaxLimit.Visible = false;

                        lblFirstName.Text = _firstNameLabel + ":";

                        // With one name field showing, two rows of 40 px are removed (80 px). With
                        // two fields, one row (40 px) is removed.
                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        // Example: a group height of 130 becomes 50, and Push moves from 279 to
                        // 199.
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 80);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 80);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 80);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 80);

                        this.Height = this.Height - 80;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false;
                        txtFirstName.Visible = false;
                        lblFirstNameMaxLimit.Visible = false;

                        lblRoomNumber.Visible = false;
                        txtRoomNumber.Visible = false;
                        lblRoomNumMaxLimit.Visible = false;

                        lblLastName.Text = _lastNameLabel + ":";

                        // The remaining field moves into the first row's place so no gap is left
                        // at the top of the group.
                        lblLastName.Location = lblFirstName.Location;
                        txtLastName.Location = txtFirstName.Location;
                        lblLastNameMaxLimit.Location = lblFirstNameMaxLimit.Location;

                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 80);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 80);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 80);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 80);

                        this.Height = this.Height - 80;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false;
                        txtFirstName.Visible = false;
                        lblFirstNameMaxLimit.Visible = false;

                        lblLastName.Visible = false;
                        txtLastName.Visible = false;
                        lblLastNameMaxLimit.Visible = false;

                        lblRoomNumber.Text = _roomNumberLabel + ":";
                        // The room number takes the first row's position.
                        lblRoomNumber.Location = new Point(lblFirstName.Location.X, lblFirstName.Location.Y);
                        txtRoomNumber.Location = txtFirstName.Location;
                        lblRoomNumMaxLimit.Location = lblFirstNameMaxLimit.Location;

                        grpFieldRequired.Height = grpFieldRequired.Height - 80;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 80);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 80);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 80);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 80);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 80);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 80);

                        this.Height = this.Height - 80;
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblRoomNumber.Visible = false;
                        txtRoomNumber.Visible = false;
                        lblRoomNumMaxLimit.Visible = false;

                        lblFirstName.Text = _firstNameLabel + ":";
                        lblLastName.Text = _lastNameLabel + ":";

                        // Example: a group height of 130 becomes 90, and Push moves from 279 to
                        // 239.
                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 40);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 40);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 40);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 40);

                        this.Height = this.Height - 40;
                    }
                    else if (string.IsNullOrEmpty(_firstNameLabel) && !string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblFirstName.Visible = false;
                        txtFirstName.Visible = false;
                        lblFirstNameMaxLimit.Visible = false;

                        lblLastName.Text = _lastNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";

                        // Room number takes the second row and last name the first. Room number
                        // reads the old last-name position first, before last name is moved.
                        lblRoomNumber.Location = new Point(lblLastName.Location.X, lblLastName.Location.Y);
                        txtRoomNumber.Location = txtLastName.Location;
                        lblRoomNumMaxLimit.Location = lblLastNameMaxLimit.Location;

                        lblLastName.Location = lblFirstName.Location;
                        txtLastName.Location = txtFirstName.Location;
                        lblLastNameMaxLimit.Location = lblFirstNameMaxLimit.Location;

                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 40);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 40);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 40);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 40);

                        this.Height = this.Height - 40;
                    }
                    else if (!string.IsNullOrEmpty(_firstNameLabel) && string.IsNullOrEmpty(_lastNameLabel) && !string.IsNullOrEmpty(_roomNumberLabel))
                    {
                        lblLastName.Visible = false;
                        txtLastName.Visible = false;
                        lblLastNameMaxLimit.Visible = false;

                        lblFirstName.Text = _firstNameLabel + ":";
                        lblRoomNumber.Text = _roomNumberLabel + ":";

                        // The room number takes the hidden last-name row. The first name stays in
                        // its own row.
                        lblRoomNumber.Location = new Point(lblLastName.Location.X, lblLastName.Location.Y);
                        txtRoomNumber.Location = txtLastName.Location;
                        lblRoomNumMaxLimit.Location = lblLastNameMaxLimit.Location;

                        grpFieldRequired.Height = grpFieldRequired.Height - 40;
                        btnPushDoc.Location = new Point(btnPushDoc.Location.X, btnPushDoc.Location.Y - 40);
                        btnTerminateSigningSession.Location = new Point(btnTerminateSigningSession.Location.X, btnTerminateSigningSession.Location.Y - 40);
                        lblDocumentsBeingSigned.Location = new Point(lblDocumentsBeingSigned.Location.X, lblDocumentsBeingSigned.Location.Y - 40);
                        btnConfirm.Location = new Point(btnConfirm.Location.X, btnConfirm.Location.Y - 40);
                        chkboxSelectAll.Location = new Point(chkboxSelectAll.Location.X, chkboxSelectAll.Location.Y - 40);
                        lvwDocuments.Location = new Point(lvwDocuments.Location.X, lvwDocuments.Location.Y - 40);

                        this.Height = this.Height - 40;
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: SetFileNamingOption EXCEPTION =" + exp.Message);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts the tablet-display app when no process of that name is running. Failures are only
        /// logged.
        /// </summary>
        private void StartIdleScreen()
        {
            try
            {
                Process[] tabletdisplayscreenname = System.Diagnostics.Process.GetProcessesByName(_tabletDisplayAppName);
                // An already-running instance is left as it is, so a push reuses it.
                if (tabletdisplayscreenname.Length <= 0)
                {
                    //Tablet Display App file path
                    string _tabletDisplayAppPath = Assembly.GetEntryAssembly().Location;
                    _tabletDisplayAppPath = Path.GetDirectoryName(_tabletDisplayAppPath);
                    _tabletDisplayAppPath = Path.Combine(_tabletDisplayAppPath, _tabletDisplayAppName + ".exe");

                    // Under Mono a started .exe runs in the starting runtime and takes its process
                    // name; the runtime copy named after the signer (run\sytaNor, laid out by the
                    // start command) keeps the name the lookups by _tabletDisplayAppName use.
                    string runtimeCopy = Path.Combine(Path.GetDirectoryName(_tabletDisplayAppPath), "run", _tabletDisplayAppName);
                    if (File.Exists(runtimeCopy))
                    {
                        // The runtime copy receives the exe path, quoted for spaces, as its
                        // argument.
                        System.Diagnostics.Process.Start(runtimeCopy, '"' + _tabletDisplayAppPath + '"');
                    }
                    else if (File.Exists(_tabletDisplayAppPath))
                    {
                        // Without a runtime copy the exe is started directly. If neither exists,
                        // nothing starts.
                        System.Diagnostics.Process.Start(_tabletDisplayAppPath);
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StartIdleScreen :: EXCEPTION :" + exp.Message);
                }
            }
        }
 
        /// <summary>
        /// Opens the pushed document's temp copy in a separate viewer process under the startup
        /// folder. Errors are only logged.
        /// </summary>
        private void DisplayPushPDFInReadOnly(String _tempFilePath, String filename)
        {
            try
            {
                System.Diagnostics.Process pDocSignerUI = new System.Diagnostics.Process();
                
                pDocSignerUI.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\pDoc Signer\\pDoc Signer.exe";
                // The arguments are the temp path, two flags set to "true", and the display name.
                // Quotes keep paths with spaces as single arguments.
                pDocSignerUI.StartInfo.Arguments = '"' + _tempFilePath + '"' + " " + "true" + " " + "true" + " " + '"' + filename + '"';
                // Start does not wait for the viewer to exit.
                pDocSignerUI.Start();
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayPushPDFInReadOnly ::" + exp.Message);
                }
            }
        }

        #region Check Client Busy Status

        /// <summary>
        /// Asks the running tablet-display app which application is active, and returns true only
        /// when it answers "TDAPP".
        /// </summary>
        private Boolean CheckClientBusyStatus()
        {
            // No running tablet-display process means nothing can be busy, so no query is sent.
            if (Process.GetProcessesByName(_tabletDisplayAppName).Length > 0)
            {
                NamedPipeClientStream pipeClient = null;
                try
                {
                    pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out, PipeOptions.Asynchronous);
                    // Connect waits up to 10 s. A timeout is handled below as not busy.
                    pipeClient.Connect(10 * 1000);
                    byte[] buffer = null;
                    //Ask sytaNor for the running application name
                    buffer = Encoding.UTF8.GetBytes("APPNAME");
                    // The reply to "APPNAME" arrives on the server that push opened on pDocNPIPE1,
                    // and its callback fills _runningAppName.
                    pipeClient.BeginWrite(buffer, 0, buffer.Length, new AsyncCallback(AsyncSend), pipeClient);

                    // A fixed 1000 ms pause comes before the wait, so every busy query takes at
                    // least one second.
                    System.Threading.Thread.Sleep(1000);
                    // Blocks the UI thread until WaitForConnectionCallBack sets the event after a
                    // reply arrives, or for 10 s when none comes (then not busy). The Reset
                    // afterwards re-arms it for the next query.
                    _oSignalEvent.WaitOne(10 * 1000);
                    _oSignalEvent.Reset();
                }

                catch (TimeoutException ex)
                {
                    _oSignalEvent.Reset();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("CheckClientBusyStatus :: EXCEPTION = " + ex.Message);
                    }
                    if (pipeClient.IsConnected)
                    {
                        pipeClient.Flush();
                        pipeClient.Close();
                        pipeClient.Dispose();
                    }
                    // An app that cannot be reached is reported as not busy.
                    return false;
                }
                // The callback sets the event before it stores the app name, so this 300 ms pause
                // gives it time to do so.
                System.Threading.Thread.Sleep(300);

                if (log.IsDebugEnabled)
                {
                    log.Debug("CheckClientBusyStatus :: Application name received from client = " + _runningAppName);
                }

                // "HSAPP", an empty name or any other text counts as not busy.
                if (_runningAppName == "TDAPP")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            else
            {
                return false;
            }
        }

        /// <summary>
        /// Completion callback for every pipe write in this form. It ends the write, then flushes,
        /// closes and disposes the client, so callers never close it themselves on success.
        /// </summary>
        void AsyncSend(IAsyncResult iar)
        {
            try
            {
                NamedPipeClientStream pipeClient = (NamedPipeClientStream)iar.AsyncState;
                pipeClient.EndWrite(iar);
                pipeClient.Flush();
                pipeClient.Close();
                pipeClient.Dispose();
            }

            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("AsynSend :: EXCEPTION = " + exp.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the files in %TEMP%\&lt;product&gt;\. A failure is logged and stops the loop at
        /// that file.
        /// </summary>
        private void DeleteTempFiles()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ORIGINATOR :: Before Deleting Temp Files");
                }

                string tempFilePath = System.IO.Path.GetTempPath();
                // Only the product's own subfolder under %TEMP% is cleared. The push and print
                // ".tmp" copies sit directly in %TEMP% and are not touched here.
                string tempFilePathToDelete = tempFilePath + _productMode + "\\";
                if (Directory.Exists(tempFilePathToDelete))
                {
                    DirectoryInfo di = new DirectoryInfo(tempFilePathToDelete);

                    // Read-only temp files are made normal first, because File.Delete refuses
                    // read-only files.
                    foreach (FileInfo file in di.GetFiles())
                    {
                        if (file.IsReadOnly)
                        {
                            // The attribute is reset through the full path built from the folder
                            // and the file name.
                            File.SetAttributes(tempFilePathToDelete + file.Name, FileAttributes.Normal);
                        }
                        file.Delete();
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DeleteTempFiles :: EXCEPTION = " + exp.Message);
                }
            }
        }

        #region Xml Handling

        /// <summary>
        /// Reads ConfigurationData.xml into the form's fields and fills the recent-documents list
        /// box. An exception stops the read at that point and is shown to the user.
        /// </summary>
        private void LoadInformationFromConfig()
        {
            try
            {
                // The config lives at <common app data>\<product>\ConfigurationData.xml.
                string configPath = GetApplicationPath() + "\\ConfigurationData.xml";
                Boolean isExists = false;
                isExists = File.Exists(configPath);
                if (!isExists)
                {
                    // A missing config is created with defaults before reading. If that fails,
                    // nothing is loaded.
                    isExists = _config.CreateConfigurationFile();
                }

                if (!isExists)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Could not find the config file.");
                    }
                    return;
                }

                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops the document from fetching external DTDs or entities
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configPath);

                // The XPaths below start at the root element pDocDuoInformation.
                string _selectionFolderPathNode = "pDocDuoInformation/DocumentOptions/SelectionFolderPath";
                string _storageFolderPathNode = "pDocDuoInformation/DocumentOptions/StorageFolderPath";
                string _displayDocFullPathNode = "pDocDuoInformation/DocumentOptions/DisplayDocFullPath";
                string _defaultDocPathforOriginatorNode = "pDocDuoInformation/DocumentOptions/OriginatorDefaultDocPath";

                string _storeSignDocNode = "pDocDuoInformation/DocumentOptions/StoreSignedDocument";
                string _auditXMLFilesNode = "pDocDuoInformation/DocumentOptions/IncludeAuditXMLFiles";

                string _OriginatorFileNamingOptionNode = "pDocDuoInformation/FileNaming/FileNamingOption";
                string _firstNameLabelNode = "pDocDuoInformation/FileNaming/FirstNameLabel";
                string _lastNameLabelNode = "pDocDuoInformation/FileNaming/LastNameLabel";
                string _roomNumberLabelNode = "pDocDuoInformation/FileNaming/RoomNumberLabel";

                string _stdDocumentNameNode = "pDocDuoInformation/FileNaming/StandardDocName";
                string _stdDocumentNameOptionNode = "pDocDuoInformation/FileNaming/StandardDocNameOption";
                string _addOperatorNameOptionNode = "pDocDuoInformation/FileNaming/AddOperatorNameOption";
                string _showOperatorOnFileNameNode = "pDocDuoInformation/FileNaming/ShowTextOnFileName";
                string _fileNamePositionNode = "pDocDuoInformation/FileNaming/PositionInFileName";
                string _maxLengthNode = "pDocDuoInformation/FileNaming/TextFldMaxLength";
                string _appendDateTimeNode = "pDocDuoInformation/FileNaming/AppendDateAndTime";

                string _displayPushPDFNode = "pDocDuoInformation/Operator/DisplayPushPDF";
                string _displayReceivedPDFNode = "pDocDuoInformation/Operator/DisplayReceivedPDF";
                string _documentListNode = "pDocDuoInformation/Documents";

                string _signingSessionTimeOutNode = "pDocDuoInformation/Signer/SigningSessionTimeOutInMinutes";
                string _IdleScreenTypeNode = "pDocDuoInformation/Signer/IdleDisplayType";
                string _OskValueNode = "pDocDuoInformation/Signer/OnScreenKeyboard";

                string _operatorPrintOption = "pDocDuoInformation/Operator/DocumentPrintOption";
                string _operatorDisplayPrintDialog = "pDocDuoInformation/Operator/DisplayPrintDialog";

                string _operatorCheckPrinterStatus = "pDocDuoInformation/Operator/PrinterStatus";
                string _operatorNumCopiesToPrint = "pDocDuoInformation/Operator/NumCopiesToPrint";

                string _enableAutosigInsertNode = "pDocDuoInformation/AddFields/AddSignaturefields";
                string _fieldDefFilePathKeyword = "pDocDuoInformation/AddFields/FieldDefinitionFolderPath";
                string _disablePenInputNode = "pDocDuoInformation/IdleDisplayPresentation/DisablePenInput";
                string _operatePenIndependently = "pDocDuoInformation/Signer/OperatePenIndependently";
                string _gvSelectedMonitorNumberNode = "pDocDuoInformation/Signer/GVTDMonitorNumber";

                string _showSignatureStampNode = "pDocDuoInformation/AddFields/ShowSignatureStamp";

                string _disableGemViewWhenExiting = "pDocDuoInformation/IdleDisplayPresentation/DisableGemViewWhenExiting";

                // Read StorageFolderPath node
                XmlNode xNode = xmlDoc.SelectSingleNode(_storageFolderPathNode);
                if (xNode != null)
                {
                    // The stored text is kept unexpanded, so each use expands it again.
                    _storageFolderPath = xNode.InnerText;
                }
                else
                {
                    _storageFolderPath = "%USERPROFILE%\\Documents\\" + _productMode + "\\";
                }
                // The storage root is created at load if it is missing. A failure to create it
                // ends the rest of the config read.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables(_storageFolderPath)))
                {
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables(_storageFolderPath));
                }

                // Read SelectionFolderPath node
                XmlNode selectionNode = xmlDoc.SelectSingleNode(_selectionFolderPathNode);
                if (selectionNode != null)
                {
                    _selectionFolderPath = selectionNode.InnerText;
                }
                else
                {
                    // This fallback has no trailing separator, unlike the load default.
                    _selectionFolderPath = GetApplicationPath() + "\\Standard Forms";
                }

                // Read OriginatorDefaultDocPath node
                string _defaultDocPath = string.Empty;
                XmlNode defDocPathNode = xmlDoc.SelectSingleNode(_defaultDocPathforOriginatorNode);
                if (defDocPathNode != null)
                {
                    _defaultDocPath = defDocPathNode.InnerText;
                }
                else
                {
                    // The default document path is built from the selection folder.
                    _defaultDocPath = _selectionFolderPath + "\\" + _productMode + " Sample Document.pdf";
                }

                // Read DisplayDocFullPath node
                _displayFullPath = false;
                XmlNode dispDocFPNode = xmlDoc.SelectSingleNode(_displayDocFullPathNode);
                // Only "0" turns full-path display off. Any other text turns it on.
                if (dispDocFPNode.InnerText == "0")
                {
                    _displayFullPath = false;
                }
                else
                {
                    _displayFullPath = true;
                }

                XmlNode storeSignDocNode = xmlDoc.SelectSingleNode(_storeSignDocNode);
                // Only "1" turns on storing copies under Documents.
                if (storeSignDocNode.InnerText == "1")
                {
                    _storeSignDoc = true;
                }
                else
                {
                    _storeSignDoc = false;
                }
                XmlNode auditXMLFilesNode = xmlDoc.SelectSingleNode(_auditXMLFilesNode);
                // Only "1" turns on copying the audit XML.
                if (auditXMLFilesNode.InnerText == "1")
                {
                    _auditXMLFiles = true;
                }
                else
                {
                    _auditXMLFiles = false;
                }

                // Read OriginatorFileNamingOption node
                XmlNode oFileNamNode = xmlDoc.SelectSingleNode(_OriginatorFileNamingOptionNode);
                if (oFileNamNode != null)
                {
                    // Any value other than "1", including empty, selects option "2", the
                    // name-field mode.
                    if (oFileNamNode.InnerText == "1")
                    {
                        _fileNamingOption = "1";
                    }
                    else
                    {
                        _fileNamingOption = "2";
                    }
                }

                // Read StandardDocNameOption node
                XmlNode stdDocINameOpNode = xmlDoc.SelectSingleNode(_stdDocumentNameOptionNode);
                if (stdDocINameOpNode != null)
                {
                    _standardDocNameOption = stdDocINameOpNode.InnerText;
                }

                // Read AddOperatorNameOption node
                XmlNode addOpINameOpNode = xmlDoc.SelectSingleNode(_addOperatorNameOptionNode);
                if (addOpINameOpNode != null)
                {
                    _addOperatorNameOption = addOpINameOpNode.InnerText;
                }

                // Read ShowTextOnFileName node
                XmlNode _showOperatorOnFileNameNode1 = xmlDoc.SelectSingleNode(_showOperatorOnFileNameNode);
                if (_showOperatorOnFileNameNode1 != null)
                {
                    _showTextOnFileName = _showOperatorOnFileNameNode1.InnerText;
                }

                // Read PositionInFileName node
                XmlNode posInFileNameNode = xmlDoc.SelectSingleNode(_fileNamePositionNode);
                if (posInFileNameNode != null)
                {
                    _fileNamePosition = posInFileNameNode.InnerText;
                }

                // Read Text MaxLength node
                XmlNode maxLenNode = xmlDoc.SelectSingleNode(_maxLengthNode);
                // This node has no null check. A missing TextFldMaxLength node throws and ends the
                // rest of the config read.
                _maxLength = Convert.ToInt32(maxLenNode.InnerText);

                // Read Standard Doc Name node
                XmlNode stdDocNameNode = xmlDoc.SelectSingleNode(_stdDocumentNameNode);
                if (stdDocNameNode != null)
                {
                    _stdDocumentName = stdDocNameNode.InnerText;
                }


                // Read FirstNameLabel node
                XmlNode firstNameNode = xmlDoc.SelectSingleNode(_firstNameLabelNode);
                if (firstNameNode != null)
                {
                    _firstNameLabel = firstNameNode.InnerText;
                }

                // Read LastNameLabel node
                XmlNode lastNameNode = xmlDoc.SelectSingleNode(_lastNameLabelNode);
                if (lastNameNode != null)
                {
                    _lastNameLabel = lastNameNode.InnerText;
                }

                // Read RoomNumberLabel node
                XmlNode roomNumberNode = xmlDoc.SelectSingleNode(_roomNumberLabelNode);
                if (roomNumberNode != null)
                {
                    _roomNumberLabel = roomNumberNode.InnerText;
                }

                XmlNode appDTNode = xmlDoc.SelectSingleNode(_appendDateTimeNode);
                if (appDTNode != null)
                {
                    // Example: "1" turns on date/time appending, "2" turns on only serial
                    // appending, and any other value turns on neither.
                    if (appDTNode.InnerText == "1")
                    {
                        _appendDateTime = true;
                    }
                    else
                    {
                        _appendDateTime = false;
                    }

                    if (appDTNode.InnerText == "2")
                    {
                        _appendDateSerialNo = true;
                    }
                }

                XmlNode displayPushNode = xmlDoc.SelectSingleNode(_displayPushPDFNode);
                if (displayPushNode != null)
                {
                    _displayPushPDF = Convert.ToString(displayPushNode.InnerText);
                }

                XmlNode displayRxNode = xmlDoc.SelectSingleNode(_displayReceivedPDFNode);
                if (displayRxNode != null)
                {
                    _displayReceivedPDF = Convert.ToString(displayRxNode.InnerText);
                }

                XmlNode operatorPrintOptionNode = xmlDoc.SelectSingleNode(_operatorPrintOption);
                if (operatorPrintOptionNode != null)
                {
                    _printOption = Convert.ToString(operatorPrintOptionNode.InnerText);
                }

                XmlNode operatorDisplayPrintDialogNode = xmlDoc.SelectSingleNode(_operatorDisplayPrintDialog);
                if (operatorDisplayPrintDialogNode != null)
                {
                    // Only "1" shows the print dialog.
                    if (operatorDisplayPrintDialogNode.InnerText == "1")
                        _displayPrintDialog = true;
                    else
                        _displayPrintDialog = false;
                }

                XmlNode operatorCheckPrinterStatusNode = xmlDoc.SelectSingleNode(_operatorCheckPrinterStatus);
                if (operatorCheckPrinterStatusNode != null)
                {
                    // Only "1" asks PdfPrint to check the printer status.
                    if (operatorCheckPrinterStatusNode.InnerText == "1")
                        _checkPrinterStatus = true;
                    else
                        _checkPrinterStatus = false;
                }

                XmlNode operatorNumCopiesToPrintNode = xmlDoc.SelectSingleNode(_operatorNumCopiesToPrint);
                if (operatorNumCopiesToPrintNode != null)
                {
                    _numCopiesToPrint = Convert.ToString(operatorNumCopiesToPrintNode.InnerText);
                }

                XmlNode signingSessionTimeOutNode = xmlDoc.SelectSingleNode(_signingSessionTimeOutNode);
                if (signingSessionTimeOutNode != null)
                {
                    // The config stores minutes and the timer needs milliseconds. For example, 10
                    // minutes × 60 × 1000 = 600000 ms, which is the same as the default. A value
                    // of 0 disables the timer, because push only starts the timer when
                    // _signingTimeout is not 0. Convert.ToUInt32 throws on negative or non-numeric
                    // text, and the outer catch in this method then ends the load.
                    _signingTimeout = Convert.ToUInt32(signingSessionTimeOutNode.InnerText) * 60 * 1000;
                }

                XmlNode OSKKeyBoardNode = xmlDoc.SelectSingleNode(_OskValueNode);
                if (OSKKeyBoardNode != null)
                {
                    _OskValue = OSKKeyBoardNode.InnerText;
                }

                XmlNode gvSelectedMonitorNode = xmlDoc.SelectSingleNode(_gvSelectedMonitorNumberNode);
                if (gvSelectedMonitorNode != null)
                {
                    // Convert.ToInt32 throws on non-numeric text, which ends the read here.
                    _gvSelectedMonitorNumber = Convert.ToInt32(gvSelectedMonitorNode.InnerText);
                }

                XmlNode penIndependentlyNode = xmlDoc.SelectSingleNode(_operatePenIndependently);
                if (penIndependentlyNode != null)
                {
                    // Only "1" selects pen-independent mode.
                    if (penIndependentlyNode.InnerText == "1")
                    {
                        _noDriverMode = true;
                    }
                    else
                    {
                        _noDriverMode = false;
                    }
                }

                XmlNode idleScreenTypeNode = xmlDoc.SelectSingleNode(_IdleScreenTypeNode);
                if (idleScreenTypeNode != null)
                {
                    // An empty value keeps the previous one, which is null on first load.
                    if (!string.IsNullOrEmpty(idleScreenTypeNode.InnerText))
                    {
                        _IdleScreenType = idleScreenTypeNode.InnerText;
                    }
                }

                XmlNode disablePenInputNode = xmlDoc.SelectSingleNode(_disablePenInputNode);
                if (disablePenInputNode != null)
                {
                    if (disablePenInputNode.InnerText == "1")
                    {
                        _disablePenInput = true;
                    }
                    else
                    {
                        _disablePenInput = false;
                    }
                }

                XmlNode _gemviewDisable = xmlDoc.SelectSingleNode(_disableGemViewWhenExiting);
                if (_gemviewDisable != null)
                {
                    if (_gemviewDisable.InnerText == "1")
                    {
                        _disGemviewWhenExiting = true;
                    }
                    else
                    {
                        _disGemviewWhenExiting = false;
                    }
                }

                // Read DocumentList node
                XmlNode docListNode = xmlDoc.SelectSingleNode(_documentListNode);

                // Each child of Documents is one saved path, newest first.
                if (docListNode.HasChildNodes)
                {
                    // With DisplayDocFullPath off, the list shows the file name alone, but
                    // itemValue always keeps the full path used by push.
                    for (int node = 0; node < docListNode.ChildNodes.Count; node++)
                    {
                        XmlNode innerNode = docListNode.ChildNodes[node];

                        if (_displayFullPath == true)
                        {
                            pListBoxItem objPListBoxItem = new pListBoxItem();
                            // In full-path mode the shown text and the value are both the stored
                            // path.
                            objPListBoxItem.itemText = innerNode.InnerText;
                            objPListBoxItem.itemValue = innerNode.InnerText;
                            lstDocuments.Items.Add(objPListBoxItem);
                        }
                        else
                        {
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(innerNode.InnerText);

                            pListBoxItem objPListBoxItem = new pListBoxItem();
                            objPListBoxItem.itemText = fileNameWithoutExtension;
                            objPListBoxItem.itemValue = innerNode.InnerText;
                            lstDocuments.Items.Add(objPListBoxItem);
                        }
                    }
                }
                else
                {
                    // An empty stored list is seeded with the default document path. That path is
                    // not written back to the config here.
                    if (!string.IsNullOrEmpty(_defaultDocPath))
                    {
                        if (_displayFullPath == true)
                        {
                            pListBoxItem objPListBoxItem = new pListBoxItem();
                            objPListBoxItem.itemText = _defaultDocPath;
                            objPListBoxItem.itemValue = _defaultDocPath;
                            lstDocuments.Items.Add(objPListBoxItem);
                        }
                        else
                        {
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(_defaultDocPath);

                            pListBoxItem objPListBoxItem = new pListBoxItem();
                            objPListBoxItem.itemText = fileNameWithoutExtension;
                            objPListBoxItem.itemValue = _defaultDocPath;
                            lstDocuments.Items.Add(objPListBoxItem);
                        }
                    }
                }

                XmlNode enableAutosigInsert = xmlDoc.SelectSingleNode(_enableAutosigInsertNode);
                if (enableAutosigInsert != null)
                {
                    // The value must be an integer: "0" means off and any other number means on.
                    // Text such as "true" throws.
                    _enableAutosigInsert = Convert.ToBoolean(Convert.ToInt32(enableAutosigInsert.InnerText));
                }

                XmlNode fldDefFilePath = xmlDoc.SelectSingleNode(_fieldDefFilePathKeyword);
                if (fldDefFilePath != null)
                {
                    _FieldDefFilePath = Convert.ToString(fldDefFilePath.InnerText);
                }

                XmlNode _showSignatureStampNode1 = xmlDoc.SelectSingleNode(_showSignatureStampNode);
                if (_showSignatureStampNode1 != null)
                {
                    _showSignatureStamp = Convert.ToBoolean(Convert.ToInt32(_showSignatureStampNode1.InnerText));
                }

                // This assumes at least one entry exists. An empty list throws here, and the
                // exception is shown as an error message.
                lstDocuments.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                // Because the whole read is one try block, a failure leaves every later setting at
                // its previous value.
                ShowMessage(exp.Message, true);
            }
        }

        /// <summary>
        /// Saves a newly chosen path as the first child of Documents. When blnRemove is true, it
        /// also drops the last child, so the config mirrors the 25-entry list box.
        /// </summary>
        private void WriteDocumentToConfig(string strDocPath, Boolean blnRemove)
        {
            try
            {
                string configPath = GetApplicationPath() + "\\ConfigurationData.xml";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // The file is loaded again on each call, so the save starts from what is on disk
                // now.
                xmlDoc.Load(configPath);

                string _documentListNode = "pDocDuoInformation/Documents";
                XmlNode xNode = xmlDoc.SelectSingleNode(_documentListNode);

                if (xNode.HasChildNodes)
                {
                    XmlElement root = xmlDoc.CreateElement("Document");
                    root.InnerText = strDocPath; ;
                    // New entries go first, mirroring the list box where new items are inserted at
                    // index 0. RemoveDocumentFromConfig relies on list index and child index
                    // referring to the same document.
                    xNode.InsertBefore(root, xNode.ChildNodes[0]);
                    if (blnRemove)
                    {
                        // Removal happens after the insert, so with at least one older child
                        // present, the new node is never the one dropped.
                        xNode.RemoveChild(xNode.ChildNodes[xNode.ChildNodes.Count - 1]);
                    }
                }
                else
                {
                    XmlElement root = xmlDoc.CreateElement("Document");
                    root.InnerText = strDocPath; ;
                    // An empty Documents node simply receives the first child.
                    xNode.AppendChild(root);
                }
                // Errors are shown to the user. The list box keeps the entry either way.
                xmlDoc.Save(configPath);
            }
            catch (Exception exp)
            {
                ShowMessage(exp.Message, true);
            }
        }

        /// <summary>
        /// Deletes the Documents child at the same index as the list box entry being removed.
        /// </summary>
        private void RemoveDocumentFromConfig(int documentIndex)
        {
            try
            {
                string configPath = GetApplicationPath() + "\\ConfigurationData.xml";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configPath);

                string _documentListNode = "pDocDuoInformation/Documents";
                XmlNode xNode = xmlDoc.SelectSingleNode(_documentListNode);

                if (xNode.HasChildNodes)
                {
                    // documentIndex must be the list box index, because the config children are
                    // kept in the same order as the list.
                    xNode.RemoveChild(xNode.ChildNodes[documentIndex]);
                }
                // The file is saved even when there was nothing to remove.
                xmlDoc.Save(configPath);
            }
            catch (Exception exp)
            {
                ShowMessage(exp.Message, true);
            }
        }

        #endregion

        #region Path

        /// <summary>
        /// Returns &lt;common app data&gt;\&lt;product&gt; with no trailing separator, so callers
        /// add "\\…" themselves.
        /// </summary>
        string GetApplicationPath()
        {
            string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            strPath = strPath + "\\" + _productMode;
            return strPath;
        }

        #endregion

        #region XML Activity Log

        /// <summary>
        /// Adds a row of name, machine name, send time and "Info" at the top of the status list for
        /// the selected document.
        /// </summary>
        private void UpdateSignedDocumentsList(string sendingTime)
        {
            try
            {
                pListBoxItem obj = lstDocuments.SelectedItem as pListBoxItem;
                string PDFFilePath = obj._itemValue;

                String pdfName = String.Empty;

                pdfName = Path.GetFileNameWithoutExtension(PDFFilePath);

                ListViewItem item = new ListViewItem(new String[] { pdfName, System.Environment.MachineName, sendingTime, "Info" });
                ListViewItem listItem = lvwDocuments.Items.Insert(0, item);

                listItem.Checked = false;

                if (lvwDocuments.Items.Count == 0)
                {
                    chkboxSelectAll.Enabled = false;
                    btnConfirm.Enabled = false;
                }
                else
                {
                    chkboxSelectAll.Enabled = true;
                }
            }
            catch (Exception exp)
            {
                ShowMessage(exp.Message, true);
            }
        }

        /// <summary>
        /// Works out the final storage name for a reply. It picks the outcome folder, then applies
        /// serial numbering, an overwrite prompt or a time stamp, depending on the config.
        /// </summary>
        private string UpdatePDFFileName(string receivedTime, string sentPDFFilePath, string updatedFileName, string receivedMessage)
        {
            string pdfFileName = updatedFileName;
            // "D" followed by eight date digits. The serial-number naming below uses it to find
            // today's files and appends it as "-<todayDate>-NNN".
            string todayDate = System.DateTime.Now.ToString("DyyyyMMdd", CultureInfo.InvariantCulture);

            try
            {
                // Stays empty for any message not handled below.
                string storagePath = string.Empty;

                // DONE and FORMUNCHANGED are filed as Signed or Unsigned, based on DocumentSigned
                // in the XML next to the sent PDF. Any value other than "1", including a missing
                // file or node, counts as Unsigned.
                if (receivedMessage == "DONE" || receivedMessage == "FORMUNCHANGED")
                {
                    //Signed or Unsigned
                    string _NewxmlFilePath = Path.ChangeExtension(sentPDFFilePath, ".xml");
                    string signedStatus = GetSignStatusFromparameterfile(_NewxmlFilePath);

                    if (signedStatus == "1")
                    {
                        storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Signed\\";
                    }
                    else
                    {
                        storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Unsigned\\";
                    }

                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(storagePath)))
                        {
                            Directory.CreateDirectory(storagePath);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + storagePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        // If the subfolder cannot be created, the unexpanded configured root is
                        // used. Any %VAR% in it is not expanded here.
                        storagePath = _storageFolderPath;
                    }
                }
                else if (receivedMessage == "CANCEL")
                {
                    // Each outcome folder below follows the same pattern under its own name.
                    storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Cancelled\\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(storagePath)))
                        {
                            Directory.CreateDirectory(storagePath);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + storagePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        storagePath = _storageFolderPath;
                    }
                }
                else if (receivedMessage == "TERMINATED")
                {
                    storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Terminated\\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(storagePath)))
                        {
                            Directory.CreateDirectory(storagePath);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + storagePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        storagePath = _storageFolderPath;
                    }
                }
                else if (receivedMessage == "ERROR")
                {
                    storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Error\\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(storagePath)))
                        {
                            Directory.CreateDirectory(storagePath);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + storagePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        storagePath = _storageFolderPath;
                    }
                }
                else if (receivedMessage == "TIMEDOUT")
                {
                    storagePath = System.Environment.ExpandEnvironmentVariables(_storageFolderPath) + "Timedout\\";
                    try
                    {
                        if (!Directory.Exists(Environment.ExpandEnvironmentVariables(storagePath)))
                        {
                            Directory.CreateDirectory(storagePath);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(MSG_UNABLE_TO_CREATE + " " + storagePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                        }
                        storagePath = _storageFolderPath;
                    }
                }

                // Serial numbering takes precedence over both the overwrite prompt and time
                // stamping.
                if (_appendDateSerialNo)
                {
                    Int32 appendSerialNo = 1;
                    Boolean fileExistWOAppendSerialNo = false;

                    // storagePath ends with '\', so removing from the last '\' gives the folder
                    // itself to list "*.pdf" files in.
                    var directory = storagePath.Remove(storagePath.LastIndexOf('\\'));
                    // Only files already in the outcome folder are scanned. The Documents copies
                    // are not.
                    var files = Directory.GetFiles(directory, "*.pdf");
                    List<string> fileName = new List<string>();

                    foreach (var file in files)
                    {
                        fileName.Add(Path.GetFileNameWithoutExtension(file));
                    }

                    foreach (var item in fileName)
                    {
                        // Only names containing both a '-' and today's "D…" date are candidates
                        // for the serial scan. Files from other days do not affect the count, so
                        // the count restarts at 001 each day.
                        if (item.Contains('-') && (item.Contains(todayDate)))
                        {
                            // LastIndexOf picks the last occurrence of the date when a name
                            // contains it more than once.
                            var IndexOfTodaysDate = item.LastIndexOf(todayDate);
                            // The text after the last occurrence of today's date is expected to be
                            // "-NNN". Anything that does not parse as an integer after dropping
                            // the '-' is ignored.
                            var date = item.Substring(IndexOfTodaysDate + todayDate.Length);
                            if (date.Contains('-'))
                            {
                                // The leading '-' is dropped, so, for example, "-007" becomes
                                // "007", which parses to 7.
                                date = date.Substring(1);
                                Int32 dateInt = 0;
                                if (Int32.TryParse(date, out dateInt))
                                {
                                    // This parses the same text that TryParse just accepted.
                                    Int32 FileInteger = Convert.ToInt32(date);
                                    if (FileInteger > appendSerialNo)
                                    {
                                        appendSerialNo = FileInteger;
                                    }
                                    // The flag records that at least one serial for today was
                                    // found.
                                    fileExistWOAppendSerialNo = true;
                                }
                            }
                        }
                    }

                    // The highest serial found is incremented. For example, if files ending "-007"
                    // and "-003" exist, the next name ends "-008". If no dated file exists, the
                    // serial stays at 1 and becomes "-001". If only "-001" exists, the next is
                    // "-002".
                    if (fileExistWOAppendSerialNo)
                    {
                        appendSerialNo++;
                    }
                    // PadLeft(3,'0') gives at least three digits: 8 → "008", 1234 → "1234".
                    pdfFileName = pdfFileName + "-" + todayDate + "-" + appendSerialNo.ToString().PadLeft(3, '0');
                }
                else if (!_appendDateTime)
                {
                    // Without date/time appending, an existing file of the same name prompts the
                    // user. "Yes" keeps the name and the copy overwrites. "No" asks for a new name
                    // through frmFileName.
                    if (CheckForFileExists(storagePath, pdfFileName))
                    {
                        // Cleared first, so it is true only when this call prompted for a new
                        // name.
                        _userConfirmAppendDateTime = false;
                        if (MessageBox.Show(MSG_FILEOVERWRITE, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            // The dialog is given the outcome folder. The name it returns becomes
                            // the storage name.
                            frmFileName fmf = new frmFileName();
                            fmf._screenDPIX = _screenDPIX;
                            fmf.storagePath = storagePath;
                            fmf.ShowDialog(this);
                            // Whatever name the dialog returns is used as it is.
                            pdfFileName = fmf.fileName;
                            _userConfirmAppendDateTime = true;
                        }
                    }
                }
                else
                {
                    // The old stamp is removed before appending the new one, so a name carries one
                    // stamp rather than growing on each save.
                    pdfFileName = RemoveTimeStamp(pdfFileName);
                    // Example: "Consent-D<8 digits>T<6 digits>" from an earlier save loses that
                    // stamp and gets the current one, so it still carries one stamp.
                    pdfFileName = pdfFileName + "-" + receivedTime;
                }
                return pdfFileName;
            }
            catch (System.Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(exp.Message);
                }
                // On any failure the caller gets the unmodified name back, so the document is
                // still filed under its plain name.
                return updatedFileName;
            }
        }

        /// <summary>
        /// Applies a signer outcome to the matching status row and files the document. It runs on
        /// the UI thread, called directly by Terminate and through BeginInvoke by the pipe callback
        /// and the timer.
        /// </summary>
        private void UpdateDocSignedList(string sentPDFFileName, string sentTime, string receivedMessage)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("In UpdateDocSignedList");
            }
            // The pointer is moved to a fixed screen point, and the cursor is reset to the arrow.
            Cursor.Position = new Point(840, 500);
            Cursor.Current = Cursors.Arrow;

            // Idle type "4": the signer app is killed and the display disabled again. DisableGV's
            // result is kept for the exit logic.
            if (_IdleScreenType == "4")
            {
                StopTabletDisplayScreen();
                _ttcGVEnableDisable = new TTCGVEnableDisable();
                _ttcGVEnableDisable.CreateGVObject();
                _disableGemView = _ttcGVEnableDisable.DisableGV();
            }

            string _sentPDFFileNameWithOutExtension = Path.GetFileNameWithoutExtension(sentPDFFileName);
            // Time the row is marked finished. It replaces the send time in the row.
            string _updatedSendingTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // Produces a 16-character stamp "D" + 8 date digits + "T" + 6 time digits.
            // RemoveTimeStamp and CheckForTimeStampString depend on this exact layout.
            string _currentDateTime = System.DateTime.Now.ToString("DyyyyMMddTHHmmss", CultureInfo.InvariantCulture);

            // A reply may carry "status~password". The password is kept in _openPwd so a protected
            // signed PDF can be opened for printing. Anything other than exactly two parts leaves
            // the message unchanged and matches no status case.
            if (receivedMessage.Contains('~'))
            {
                string[] splitArray = receivedMessage.Split('~');
                if (splitArray.Length == 2)
                {
                    receivedMessage = splitArray[0];
                    _openPwd = splitArray[1];
                }
            }

            // The session is over, so Terminate is disabled before any filing work.
            btnTerminateSigningSession.Enabled = false;

            if (_fileNamingOption == "2")
            {
                if (!string.IsNullOrEmpty(_firstNameLabel))
                {
                    txtFirstName.Enabled = true;
                    txtFirstName.Text = string.Empty;
                }
                if (!string.IsNullOrEmpty(_lastNameLabel))
                {
                    txtLastName.Enabled = true;
                    txtLastName.Text = string.Empty;
                }
                if (!string.IsNullOrEmpty(_roomNumberLabel))
                {
                    txtRoomNumber.Enabled = true;
                    txtRoomNumber.Text = string.Empty;
                }
            }

            try
            {
                foreach (ListViewItem item in lvwDocuments.Items)
                {
                    // The row is found by file name (case-insensitive) plus the send-time text
                    // stored at push, so two pushes of the same form are told apart by their send
                    // time.
                    if (item.SubItems[0].Text.ToLower() == Path.GetFileNameWithoutExtension(sentPDFFileName).ToLower() && item.SubItems[1].Text == sentTime)
                    {
                        // Any status not listed here leaves the row unchanged and still
                        // uncoloured.
                        switch (receivedMessage)
                        {
                            case "DONE":
                            case "FORMUNCHANGED":
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("WaitForConnectionCallBack :: Received DONE or FORMUNCHANGED.");
                                    }
                                    // The sign status comes from the working XML, which has the
                                    // PDF's path with the extension changed to .xml.
                                    string _NewxmlFilePath = Path.ChangeExtension(sentPDFFileName, ".xml");
                                    string signStatus = GetSignStatusFromparameterfile(_NewxmlFilePath);
                                    // Documents under the app data folder holds the optional
                                    // second copy.
                                    string docPath = GetApplicationPath() + "\\Documents";
                                    if (!Directory.Exists(docPath))
                                    {
                                        Directory.CreateDirectory(docPath);
                                    }
                                    string pdfFilePath = string.Empty;
                                    // SubItems[2] holds the storage name built at push time
                                    // (standard name, operator text or name fields). The saved
                                    // file takes that name, not the original file name.
                                    string _NewFileName = UpdatePDFFileName(_currentDateTime, sentPDFFileName, item.SubItems[2].Text, receivedMessage);

                                    // Removing from the last backslash gives the working folder.
                                    string pdfStorageFilename = sentPDFFileName.Remove(sentPDFFileName.LastIndexOf('\\'));
                                    // This is the same file as _NewxmlFilePath, built from the
                                    // folder and the base name.
                                    string xmlFilePath = pdfStorageFilename + "\\" + _sentPDFFileNameWithOutExtension + ".xml";

                                    string pdfStoragePath = string.Empty;

                                    var path = System.Environment.ExpandEnvironmentVariables(_storageFolderPath);

                                    if (signStatus == "1")
                                    {
                                        pdfStoragePath = path + "Signed\\";
                                    }
                                    else
                                    {
                                        pdfStoragePath = path + "Unsigned\\";
                                    }

                                    try
                                    {
                                        if (!Directory.Exists(pdfStoragePath))
                                        {
                                            Directory.CreateDirectory(pdfStoragePath);
                                        }
                                    }
                                    catch (System.Exception exp)
                                    {
                                        if (log.IsDebugEnabled)
                                        {
                                            log.Debug(MSG_UNABLE_TO_CREATE + " " + pdfStoragePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                                        }
                                        // The fallback is the unexpanded storage root.
                                        pdfStoragePath = _storageFolderPath;
                                    }

                                    // The final stored path is the Signed or Unsigned folder plus
                                    // the resolved name plus ".pdf".
                                    pdfStoragePath = pdfStoragePath + _NewFileName + ".pdf";

                                    // The audit XML's target has the stored PDF's path with .xml.
                                    string _pdfStoragePath_NewxmlFilePath = Path.ChangeExtension(pdfStoragePath, ".xml");

                                    if (signStatus == "1")
                                    {
                                        try
                                        {
                                            // Each path copies the working PDF and, when audit
                                            // files are on, its XML into storage, with a 200 ms
                                            // pause before each copy.
                                            if (_appendDateTime || _appendDateSerialNo)
                                            {
                                                if (File.Exists(sentPDFFileName))
                                                {
                                                    // The copy is skipped when source and target are the
                                                    // same path, since copying a file onto itself would
                                                    // fail.
                                                    if (!string.Equals(sentPDFFileName, pdfStoragePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(sentPDFFileName, pdfStoragePath, true);
                                                    }
                                                }

                                                if (_auditXMLFiles == true)
                                                {
                                                    if (File.Exists(xmlFilePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(xmlFilePath, _pdfStoragePath_NewxmlFilePath, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (File.Exists(sentPDFFileName))
                                                {
                                                    if (!string.Equals(sentPDFFileName, pdfStoragePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(sentPDFFileName, pdfStoragePath, true);
                                                    }
                                                }

                                                if (_auditXMLFiles == true)
                                                {
                                                    if (File.Exists(xmlFilePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(xmlFilePath, _pdfStoragePath_NewxmlFilePath, true);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            if (log.IsDebugEnabled)
                                            {
                                                log.Debug("WaitForConnectionCallBack :: PDF storage path error = " + exp.Message);
                                            }
                                            // A failed copy into storage marks the row as finished
                                            // with the red colour and "(Error)" and stops handling
                                            // the message, so nothing is printed or displayed.
                                            item.SubItems[0].Text = item.SubItems[0].Text + " (Error)";
                                            item.SubItems[1].Text = _updatedSendingTime;
                                            item.BackColor = Color.FromArgb(243, 78, 78);
                                            DeleteTempFiles();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            if (_appendDateTime || _appendDateSerialNo)
                                            {
                                                if (File.Exists(sentPDFFileName))
                                                {
                                                    if (!string.Equals(sentPDFFileName, pdfStoragePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(sentPDFFileName, pdfStoragePath, true);
                                                    }
                                                }

                                                if (_auditXMLFiles == true)
                                                {
                                                    if (File.Exists(xmlFilePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(xmlFilePath, _pdfStoragePath_NewxmlFilePath, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (File.Exists(sentPDFFileName))
                                                {
                                                    if (!string.Equals(sentPDFFileName, pdfStoragePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(sentPDFFileName, pdfStoragePath, true);
                                                    }
                                                }

                                                if (_auditXMLFiles == true)
                                                {
                                                    if (File.Exists(xmlFilePath))
                                                    {
                                                        System.Threading.Thread.Sleep(200);
                                                        File.Copy(xmlFilePath, _pdfStoragePath_NewxmlFilePath, true);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            if (log.IsDebugEnabled)
                                            {
                                                log.Debug("WaitForConnectionCallBack :: PDF storage path error = " + exp.Message);
                                            }
                                            item.SubItems[0].Text = item.SubItems[0].Text + " (Error)";
                                            item.SubItems[1].Text = _updatedSendingTime;
                                            item.BackColor = Color.FromArgb(243, 78, 78);
                                            DeleteTempFiles();
                                            return;
                                        }
                                    }
                                    // With StoreSignedDocument on, the working files are copied
                                    // into Documents\Signed or Documents\Unsigned and then
                                    // deleted.
                                    if (_storeSignDoc == true)
                                    {
                                        if (signStatus == "1")
                                        {
                                            pdfFilePath = docPath + "\\Signed";
                                        }
                                        else
                                        {
                                            pdfFilePath = docPath + "\\Unsigned";
                                        }

                                        try
                                        {
                                            if (!Directory.Exists(pdfFilePath))
                                            {
                                                Directory.CreateDirectory(pdfFilePath);
                                            }
                                        }
                                        catch (System.Exception exp)
                                        {
                                            if (log.IsDebugEnabled)
                                            {
                                                log.Debug(MSG_UNABLE_TO_CREATE + " " + pdfFilePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                                            }
                                            pdfFilePath = docPath;
                                        }
                                        // The Documents copy uses the same resolved name as the
                                        // storage copy.
                                        pdfFilePath = pdfFilePath + "\\" + _NewFileName + ".pdf";
                                        string newxmlFilePath = Path.ChangeExtension(pdfFilePath, ".xml");

                                        if (File.Exists(sentPDFFileName))
                                        {
                                            if (!string.Equals(sentPDFFileName, pdfFilePath))
                                            {
                                                // The working PDF is removed only after its copy has
                                                // succeeded. A failed delete is only logged.
                                                File.Copy(sentPDFFileName, pdfFilePath, true);
                                                try
                                                {
                                                    System.Threading.Thread.Sleep(200);
                                                    File.Delete(sentPDFFileName);
                                                }
                                                catch (System.Exception exp)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug("UpdateDocSignedList:" + exp.Message);
                                                    }
                                                }
                                            }
                                        }

                                        if (File.Exists(xmlFilePath))
                                        {
                                            if (!string.Equals(xmlFilePath, newxmlFilePath))
                                            {
                                                File.Copy(xmlFilePath, newxmlFilePath, true);
                                                try
                                                {
                                                    System.Threading.Thread.Sleep(200);
                                                    File.Delete(xmlFilePath);
                                                }
                                                catch (System.Exception exp)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug("UpdateDocSignedList:" + exp.Message);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without the second copy, the working PDF and XML are
                                        // deleted directly. A failure here jumps to the method's
                                        // catch and skips colouring and printing.
                                        System.Threading.Thread.Sleep(200);
                                        File.Delete(sentPDFFileName);
                                        File.Delete(xmlFilePath);
                                    }

                                    // The row colour records the outcome: green is signed, yellow
                                    // is unsigned, red is cancelled, terminated, error or timed
                                    // out. Other handlers use these three colours to tell finished
                                    // rows from rows still being signed.
                                    if (signStatus == "1")
                                    {
                                        item.BackColor = Color.FromArgb(113, 212, 69);
                                    }
                                    else
                                    {
                                        item.BackColor = Color.FromArgb(255, 255, 102);
                                    }

                                    // The first column now shows the storage name instead of the
                                    // working file name.
                                    item.SubItems[0].Text = _NewFileName;
                                    item.SubItems[1].Text = _updatedSendingTime;

                                    //if pdffile to print is in use by another application
                                    string tempfilepath = System.IO.Path.GetTempPath();
                                    // The temp name is the stored name, then the tick count, then
                                    // ".tmp". For example, "Consent" at tick 5000 gives
                                    // "Consent5000.tmp".
                                    tempfilepath = tempfilepath + "\\" + Path.GetFileNameWithoutExtension(pdfStoragePath) + System.Environment.TickCount.ToString() + ".tmp";

                                    // Printing works on a temp copy, so the stored file is not
                                    // held open by the printer path.
                                    System.IO.File.Copy(pdfStoragePath, tempfilepath, true);
                                    System.Threading.Thread.Sleep(200);
                                    // Printing needs the window handle. It is marshalled when
                                    // called off the UI thread and skipped if the form has no
                                    // handle.
                                    if (this.IsHandleCreated)
                                    {
                                        if (this.InvokeRequired)
                                        {
                                            _ = this.BeginInvoke((Delegate)new InvokePrint(PrintPDFDocument), new object[] { tempfilepath });
                                        }
                                        else
                                        {
                                            this.PrintPDFDocument(tempfilepath);
                                        }
                                    }

                                    if (_displayReceivedPDF == "1")
                                    {
                                        DisplayRecievedDocument(pdfStoragePath);
                                    }

                                    // Temp files are cleared only after the print copy has been
                                    // handed to PrintPDFDocument.
                                    DeleteTempFiles();
                                    break;
                                }
                            case "CANCEL":
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("WaitForConnectionCallBack :: Received CANCEL.");
                                    }
                                    // The other outcomes all follow the same steps: resolve the
                                    // name, file a copy under the outcome's folder, mark the row
                                    // red with a suffix, and remove the working copy.
                                    string _NewFileName = UpdatePDFFileName(_currentDateTime, sentPDFFileName, item.SubItems[2].Text, receivedMessage);
                                    // The copy is filed under Cancelled and, when storing is on,
                                    // under Documents\Cancelled.
                                    SavedCancelledPDFFile(sentPDFFileName, _NewFileName);
                                    item.SubItems[0].Text = _NewFileName + " (Cancelled)";
                                    item.SubItems[1].Text = _updatedSendingTime;
                                    item.BackColor = Color.FromArgb(243, 78, 78);

                                    DeleteTempFiles();
                                    // DeleteFile removes any remaining working PDF and its XML.
                                    DeleteFile(sentPDFFileName);
                                    break;
                                }
                            case "TERMINATED":
                                {
                                    string _NewFileName = UpdatePDFFileName(_currentDateTime, sentPDFFileName, item.SubItems[2].Text, receivedMessage);
                                    // With StoreSignedDocument on, SavedTerminatedPDFFile leaves
                                    // the working copy in place, so the DeleteFile call below
                                    // removes it.
                                    SavedTerminatedPDFFile(sentPDFFileName, _NewFileName);
                                    item.SubItems[0].Text = _NewFileName + " (Terminated)";
                                    item.SubItems[1].Text = _updatedSendingTime;
                                    item.BackColor = Color.FromArgb(243, 78, 78);
                                    DeleteTempFiles();
                                    DeleteFile(sentPDFFileName);
                                    break;
                                }
                            case "ERROR":
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("WaitForConnectionCallBack :: Received ERROR.");
                                    }
                                    string _NewFileName = UpdatePDFFileName(_currentDateTime, sentPDFFileName, item.SubItems[2].Text, receivedMessage);
                                    // Same flow, filed under Error.
                                    SavedErrorPDFFile(sentPDFFileName, _NewFileName);
                                    item.SubItems[0].Text = _NewFileName + " (Error)";
                                    item.SubItems[1].Text = _updatedSendingTime;
                                    item.BackColor = Color.FromArgb(243, 78, 78);
                                    DeleteTempFiles();
                                    DeleteFile(sentPDFFileName);
                                    break;
                                }
                            case "TIMEDOUT":
                                {
                                    string _NewFileName = UpdatePDFFileName(_currentDateTime, sentPDFFileName, item.SubItems[2].Text, receivedMessage);
                                    // Same flow, filed under Timedout.
                                    SavedTimedoutPDFFile(sentPDFFileName, _NewFileName);
                                    item.SubItems[0].Text = _NewFileName + " (Timed Out)";
                                    item.SubItems[1].Text = _updatedSendingTime;
                                    item.BackColor = Color.FromArgb(243, 78, 78);
                                    DeleteTempFiles();
                                    DeleteFile(sentPDFFileName);
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("WaitForConnectionCallBack :: EXCEPTION = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Opens the temp print copy to read its encryption, permissions and page count, closes it,
        /// and then prints according to the configured option.
        /// </summary>
        private void PrintPDFDocument(string pdfPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(_printOption))
                {
                    try
                    {
                        _reader = new PdfReader(pdfPath);
                    }
                    catch (System.Exception exp)
                    {
                        // A password-protected file is retried with the password that came back in
                        // the status reply.
                        if (exp.Message == "Bad user password")
                        {
                            // The password bytes come from _encoding, the UTF-8 encoder created at
                            // load.
                            _reader = new PdfReader(pdfPath, _encoding.GetBytes(_openPwd));
                        }
                    }

                    if (_reader == null)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Print :: PdfReader object is empty. Hence return from Print!!!!!!!!!!!!. ");
                        }
                        return;
                    }

                    if (_reader.IsEncrypted())
                    {
                        // Printing requires both full and degraded printing to be permitted. If
                        // either is denied, printing is skipped.
                        if (PdfEncryptor.IsPrintingAllowed(_reader.Permissions) == false || PdfEncryptor.IsDegradedPrintingAllowed(_reader.Permissions) == false)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Print :: Printing not allowed. ");
                            }
                            return;
                        }
                    }

                    // The page count is read before the reader is closed. It sets the default page
                    // range (1 to pageCount) when no dialog is shown.
                    int pageCount = _reader.NumberOfPages;

                    if (_reader != null)
                    {
                        _reader.Close();
                    }
                    
                    // The print options are "1" never, "2" ask first, and "3" always. Any other
                    // value prints nothing.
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

                        if (MessageBox.Show(this, MSG_ASK_BEFORE_PRINT, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }

                        if (_displayPrintDialog)
                        {
                            // true shows PrintForm, and false prints every page directly.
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

                        if (_displayPrintDialog)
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
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PrintDocument :: EXCEPTION = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Prints pdfPath either through PrintForm, where the user chooses pages and copies, or
        /// directly over all pages.
        /// </summary>
        private void Print(string pdfPath, Boolean showPrintDialog, Int32 pageCount)
        {
            try
            {
                if (showPrintDialog)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Print :: Show print dialog before printing the document.");
                    }

                    PrintForm frmPrint = new PrintForm();
                    frmPrint._caption = _caption;
                    
                    frmPrint._numCopiesToPrint = _numCopiesToPrint;

                    // The dialog opens at the top-left of the first screen's working area.
                    frmPrint.Location = Screen.AllScreens[0].WorkingArea.Location;
                    frmPrint.PageCount = pageCount;
                    DialogResult result = frmPrint.ShowDialog();
                    {
                        // Any result other than OK prints nothing.
                        if (result == DialogResult.OK)
                        {
                            // PdfPrint receives the chosen page range and the password from the
                            // reply.
                            PdfPrint printObj = new PdfPrint(pdfPath, frmPrint.FromPage, frmPrint.ToPage, _openPwd);
                            try
                            {
                                printObj._numCopiesToPrint = frmPrint._numCopiesToPrint;
                                printObj.Print(_checkPrinterStatus);
                            }
                            catch (System.Exception exp)
                            {
                                // A print failure is only logged. The signed file is already
                                // stored, so the filing result does not change.
                                if (exp.Message == "The RPC server is unavailable")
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
                                        log.Debug(exp.Message);
                                    }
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
                    // Without the dialog, the range is 1 to pageCount, and the copies come from
                    // the config.
                    PdfPrint printObj = new PdfPrint(pdfPath, 1, pageCount, _openPwd);
                    try
                    {
                        printObj._numCopiesToPrint = _numCopiesToPrint;
                        printObj.Print(_checkPrinterStatus);
                    }
                    catch (System.Exception exp)
                    {
                        if (exp.Message == "The RPC server is unavailable")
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
                                log.Debug(exp.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Print :: EXCEPTION = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Returns true with no checks.
        /// </summary>
        private Boolean IsPrintingAllowed()
        {
            
            return true;
        }


        /// <summary>
        /// Opens the stored result in the viewer process with both flags "false" and the file name
        /// with its extension.
        /// </summary>
        private void DisplayRecievedDocument(String pdfPath)
        {
            try
            {
                string filename = Path.GetFileName(pdfPath);

                System.Diagnostics.Process pDocSignerUI = new System.Diagnostics.Process();

                pDocSignerUI.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\pDoc Signer\\pDoc Signer.exe";
                // The same viewer is called with both flags "false" for the stored result.
                pDocSignerUI.StartInfo.Arguments = '"' + pdfPath + '"' + " " + "false" + " " + "false" + " " + '"' + filename + '"';
                pDocSignerUI.Start();
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayRecievedDocumentInReadOnly :: Exception = " + exp.Message);
                }
            }
        }

        /// <summary>
        /// Returns the DocumentSigned text from the working XML: the node's text, an empty string
        /// when the node is missing, or null when the file cannot be loaded. Callers only compare
        /// it with "1".
        /// </summary>
        private string GetSignStatusFromparameterfile(string _NewxmlFilePath)
        {
            string strSignStatus = string.Empty;
            try
            {
                XmlDocument _XmlDoc = new XmlDocument();
                _XmlDoc.XmlResolver = null;
                _XmlDoc.Load(_NewxmlFilePath);
                if (_XmlDoc != null)
                {
                    XmlNode xNode = _XmlDoc.SelectSingleNode("pDocSignerDuo/DocumentSigned");
                    if (xNode != null)
                    {
                        strSignStatus = xNode.InnerText;
                    }
                }
                return strSignStatus;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(exp.Message);
                }
                return null;
            }
        }

        #endregion XML

        #region Activity Log

        /// <summary>
        /// Appends one activity entry (type, document name, row time and current time) to today's
        /// activity log in the product's app data folder.
        /// </summary>
        private void WriteActivityLogFile(ListViewItem item, string type, string[] data)
        {
            string pdfFileName = string.Empty;
            string pdfFilePath = string.Empty;
            string dateModified = string.Empty;
            ListViewItem.ListViewSubItemCollection collection;

            if (item != null)
            {
                // When a row is given, its first two columns supply the name and the time.
                collection = item.SubItems;
                pdfFileName = collection[0].Text;
                dateModified = collection[1].Text;
            }
            else if (data != null)
            {
                // Only used when item is null. data must then hold name, path and time at indexes
                // 0–2.
                if (data[0] != null)
                {
                    pdfFileName = data[0];
                }
                if (pdfFilePath != null)
                {
                    pdfFilePath = data[1];
                }
                if (dateModified != null)
                {
                    dateModified = data[2];
                }
            }

            // One activity log per day. The first activity of a day creates the file with its root
            // element, and later ones are appended.
            string strXmlName = "ActivityLog." + System.DateTime.Now.ToString("yyyy-MM-dd") + ".xml";
            // Example: a Confirm on a given day writes to ActivityLog.<yyyy-MM-dd>.xml in that
            // folder.
            string strXmlPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\" + strXmlName;

            // Every element is created in this namespace, so the root lookup on later appends
            // finds it.
            string _XMLNS = "http://www.talvatix.com/pDocProServer";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                if (!File.Exists(strXmlPath))
                {
                    StringBuilder bufferString = new StringBuilder();
                    XmlWriter writer = XmlWriter.Create(bufferString);
                    // Disposing the writer ends the document and closes the open Activity and root
                    // elements, so the buffer holds complete XML.
                    using (writer)
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement("OriginatorActivity", _XMLNS);

                        writer.WriteStartElement("Activity");

                        writer.WriteAttributeString("Type", type);

                        writer.WriteStartElement("DocumentName");
                        writer.WriteString(pdfFileName);
                        writer.WriteEndElement();

                        writer.WriteStartElement("TimeStamp");
                        writer.WriteString(dateModified);
                        writer.WriteEndElement();

                        writer.WriteStartElement("ActivityTimeStamp");
                        writer.WriteString(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        writer.WriteEndElement();
                    }
                    // The text is loaded into the XmlDocument so that Save writes it to disk.
                    xmlDoc.LoadXml(bufferString.ToString());
                    xmlDoc.Save(strXmlPath);
                }
                else
                {
                    xmlDoc.Load(strXmlPath);
                    XmlNodeList originatorActivityNodeCollection = xmlDoc.GetElementsByTagName("OriginatorActivity", _XMLNS);
                    XmlNode rootNode = originatorActivityNodeCollection[0];

                    // A file without the OriginatorActivity root in this namespace is left
                    // unchanged.
                    if (rootNode != null)
                    {
                        XmlElement activityNode = xmlDoc.CreateElement("Activity", _XMLNS);
                        XmlAttribute attrType = xmlDoc.CreateAttribute("Type");
                        // The type is set through InnerXml, so it must be plain text without
                        // markup. The only caller here passes "Confirm".
                        attrType.InnerXml = type;
                        activityNode.Attributes.Append(attrType);

                        XmlElement nameNode = xmlDoc.CreateElement("DocumentName", _XMLNS);
                        nameNode.InnerText = pdfFileName;

                        XmlElement timeStampNode = xmlDoc.CreateElement("TimeStamp", _XMLNS);
                        timeStampNode.InnerText = dateModified;

                        XmlElement activityTimeStampNode = xmlDoc.CreateElement("ActivityTimeStamp", _XMLNS);
                        activityTimeStampNode.InnerText = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        activityNode.AppendChild(nameNode);
                        activityNode.AppendChild(timeStampNode);
                        activityNode.AppendChild(activityTimeStampNode);

                        // The new entry goes at the end of the root, so entries stay in time
                        // order.
                        rootNode.AppendChild(activityNode);

                        xmlDoc.Save(strXmlPath);
                    }
                }
            }
            catch (XmlException exp)
            {
                // Only XML errors are caught and shown. File errors reach the caller.
                ShowMessage(exp.Message, true);
            }
        }
        #endregion Xml

        #region Private Methods

        /// <summary>
        /// Stop TD screen
        /// </summary>
        private void StopTabletDisplayScreen()
        {
            try
            {
                // Every process with the tablet-display name is killed, then every on-screen
                // keyboard. Errors are only logged.
                if (Process.GetProcessesByName(_tabletDisplayAppName).Length > 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(" Before terminating idle screen display");
                    }
                    //Get the instance of the process and Kill all the instances of the process
                    foreach (Process proTD1 in Process.GetProcessesByName(_tabletDisplayAppName))
                    {
                        proTD1.Kill();
                    }
                }
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    //Get the instance of the process and Kill all the instances of the process
                    foreach (Process proks in Process.GetProcessesByName("osk"))
                    {
                        proks.Kill();
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StopTabletDisplayScreen :: EXCEPTION :" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Remove Date TimeStamp from the FileName
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string RemoveTimeStamp(string fileName)
        {
            // This removes a stamp of the form "-DyyyyMMddTHHmmss" that was appended earlier. That
            // is '-' plus 16 characters, so 17 characters are removed starting at "-D". This keeps
            // a name from collecting a new stamp on every save when date/time appending is on.
            if (fileName.Contains("-D"))
            {
                // timeStamp starts at the 'D' after the first "-D".
                string timeStamp = fileName.Substring(fileName.IndexOf("-D") + 1);
                // The candidate stamp starts at the 'D' (IndexOf + 1) and must be at least 16
                // characters long, the length of "DyyyyMMddTHHmmss". Shorter tails are left in the
                // name.
                if (timeStamp.Length >= 16)
                {
                    // Only the 16 characters after the first "-" are tested. Anything after them
                    // stays in the name.
                    timeStamp = timeStamp.Substring(0, 16);
                    if (CheckForTimeStampString(timeStamp))
                    {
                        // Removes from the first "-D" onward. If an earlier "-D" exists in the
                        // name that is not a stamp, the check above fails and nothing is removed.
                        fileName = fileName.Remove(fileName.IndexOf("-D"), 17);
                    }
                }
            }
            // Names without "-D", or with a tail that is not a valid stamp, come back unchanged.
            return fileName;
        }

        /// <summary>
        /// Check timestamp
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        private Boolean CheckForTimeStampString(string timeStamp)
        {
            // Index 0 is the 'D' and is not checked. Index 9 must be the 'T' between date and
            // time. Indexes 1–8 and 10–15 must be digits, matching "DyyyyMMddTHHmmss".
            for (int i = 1; i < timeStamp.Length; i++)
            {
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

        /// <summary>
        /// This method load and show the message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isError"></param>
        private void ShowMessage(string message, bool isError)
        {
            // Error messages use the Hand icon and others the Asterisk icon. Any failure to show
            // the box is ignored.
            try
            {
                if (isError)
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {

            }
        }

        private void LoadUniqueIdentifiers()
        {
            try
            {
                // A new map is made on each call. It stays empty when the identifiers file is
                // missing or fails to load.
                _uniqueIden = new Dictionary<string, string>();

                string path = GetApplicationPath() + @"\pDocUniqueIdentifiers.xml";
                if (File.Exists(path))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(path);

                    // PDFDocument elements are found at any depth.
                    XmlNodeList _pdfDocumentNodesCollection = xmldoc.GetElementsByTagName("PDFDocument");

                    foreach (XmlNode nodeC in _pdfDocumentNodesCollection)
                    {
                        // Each PDFDocument entry maps its first child (identifier) to its second
                        // (field-definition file name). A repeated identifier keeps the last
                        // value.
                        if (nodeC.ChildNodes[0] != null && nodeC.ChildNodes[1] != null)
                        {
                            // XmlNodeList's indexer returns null past the end, so the check above
                            // skips an entry with fewer than two child nodes.
                            _uniqueIden[nodeC.ChildNodes[0].InnerText] = nodeC.ChildNodes[1].InnerText;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: LoadUniqueIdentifiers EXCEPTION =" + exp.Message);
                }
            }
        }

        private void LoadFieldDefFilesFolderPath()
        {
            try
            {
                string configPath = GetApplicationPath() + "\\ConfigurationData.xml";
                Boolean isExists = false;
                isExists = File.Exists(configPath);
                // A missing config leaves the previously loaded values in place.
                if (isExists)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(configPath);

                    string fieldDefFilePathKeywordNode = "pDocDuoInformation/AddFields/FieldDefinitionFolderPath";
                    string enableAutosigInsertNode = "pDocDuoInformation/AddFields/AddSignaturefields";

                    string showSignatureStampNode = "pDocDuoInformation/AddFields/ShowSignatureStamp";
                    
                    // These settings are re-read on every push, so changes made in the
                    // administrator tool apply without restarting.
                    XmlNode enableAutosigInsert = xmlDoc.SelectSingleNode(enableAutosigInsertNode);
                    if (enableAutosigInsert != null)
                    {
                        _enableAutosigInsert = Convert.ToBoolean(Convert.ToInt32(enableAutosigInsert.InnerText));
                    }

                    XmlNode fldDefFilePath = xmlDoc.SelectSingleNode(fieldDefFilePathKeywordNode);
                    if (fldDefFilePath != null)
                    {
                        _FieldDefFilePath = Convert.ToString(fldDefFilePath.InnerText);
                    }

                    XmlNode showSignatureStamp = xmlDoc.SelectSingleNode(showSignatureStampNode);
                    if (showSignatureStamp != null)
                    {
                        _showSignatureStamp = Convert.ToBoolean(Convert.ToInt32(showSignatureStamp.InnerText));
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: LoadFieldDefFilesFolderPath EXCEPTION =" + exp.Message);
                }
            }
        }

        /// <summary>
        /// This method checks whether signature fields can be added to the document.
        /// </summary>
        /// <param name="pdfFilePath"></param>
        /// <returns></returns>
        private Boolean CheckForSecurityAttributes(String pdfFilePath)
        {
            PdfReader reader = null;
            // This is cleared on every check, so a password from an earlier document is never
            // reused.
            _openPassword = string.Empty;

            try
            {
                UTF8Encoding enc = new UTF8Encoding();

                try
                {
                    // A first open without a password succeeds for unprotected files.
                    reader = new PdfReader(pdfFilePath);
                }
                catch (System.Exception exp)
                {
                    if (exp.Message == "Bad user password")
                    {
                        // The prompt repeats until the right password is entered or the dialog is
                        // cancelled. A failure other than a wrong password leaves the loop.
                        while (true)
                        {
                            SecureForm frmset = new SecureForm();
                            frmset._screenDPIX = _screenDPIX;
                            DialogResult result = frmset.ShowDialog();
                            // A one-second pause follows the dialog before the password is tried.
                            System.Threading.Thread.Sleep(1000);
                            if (result == DialogResult.OK)
                            {
                                _openPassword = frmset.SecurePwd;
                                try
                                {
                                    reader = null;
                                    // The typed password is tried as UTF-8 bytes. Success leaves
                                    // the loop with the reader open.
                                    reader = new PdfReader(pdfFilePath, enc.GetBytes(_openPassword));
                                    break;
                                }
                                catch (System.Exception exp1)
                                {
                                    if (exp1.Message == "Bad user password")
                                    {
                                        ShowMessage(MSG_OPEN_PWD_INVALID, false);
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("User cancelled the Open password dialog.");
                                }
                                return false;
                            }
                        }
                    }
                }

                //Check up the pdf is already cerified or not.
                if (reader.GetCertificationLevel() != 0)
                {
                    // Any certification level other than 0 refuses field insertion.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("The document has been certified.");
                    }
                    ShowMessage(MSG_DOCUMENT_CERTIFIED, false);
                    return false;
                }
                if (reader.IsEncrypted())
                {
                    // Six permission flags are read from the encrypted document. Four of them
                    // decide the refusal below.
                    Boolean modifyContent = PdfEncryptor.IsModifyContentsAllowed(reader.Permissions);
                    Boolean assemblyDocument = PdfEncryptor.IsAssemblyAllowed(reader.Permissions);
                    Boolean copyContent = PdfEncryptor.IsCopyAllowed(reader.Permissions);
                    Boolean fillFromField = PdfEncryptor.IsFillInAllowed(reader.Permissions);
                    Boolean addAnnotation = PdfEncryptor.IsModifyAnnotationsAllowed(reader.Permissions);
                    Boolean extractText = PdfEncryptor.IsScreenReadersAllowed(reader.Permissions);
                    // A document is refused as secured when contents, form fill-in and annotations
                    // are all denied while assembly is allowed.
                    if ((modifyContent == false) && (assemblyDocument == true) && (fillFromField == false) && (addAnnotation == false))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("The document has been secured.");
                        }
                        ShowMessage(MSG_DOCUMENT_SECURED, false);
                        return false;
                    }
                }
                if (reader != null)
                {
                    reader.Close();
                }
                return true;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Runs the driver check tool and reports whether the Tablet Display Manager drivers are installed.
        /// </summary>
        /// <returns></returns>
        private Boolean CheckForTDMDrivers()
        {
            try
            {
                string checkToolPath = Assembly.GetEntryAssembly().Location;
                checkToolPath = Path.GetDirectoryName(checkToolPath);
                checkToolPath = Path.Combine(checkToolPath, "pDocCheckForGVTDDrivers.exe");
                ProcessStartInfo startInfo = new ProcessStartInfo(checkToolPath);
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Only this last WindowStyle assignment takes effect.
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                Process checkProcess = Process.Start(startInfo);
                // Blocks until the check tool exits. Exit code 1 means the display manager drivers
                // are present. Any other code, or failure to start the tool, counts as absent.
                checkProcess.WaitForExit();
                int exitCode = checkProcess.ExitCode;
                if (exitCode == 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CheckForTDMDrivers :: EXCEPTION = " + exp.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the pen-input preference through UpdateRegistry. Any error counts as false, so
        /// closing then disables pen input.
        /// </summary>
        private Boolean ReadPenInputOption()
        {
            try
            {
                UpdateRegistry registry = new UpdateRegistry();
                bool penInputOption = registry.GetPenInputOption();
                if (penInputOption)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ReadPenInputOption :: EXCEPTION = " + exp.Message);
                }
                return false;
            }
        }

        private void SetGemViewConnection()
        {
            // Pen input off while idle means the display is disabled between sessions, and enabled
            // otherwise.
            if (_disablePenInput)
            {
                // Called from the pipe callback and the timer thread as well as at load.
                _gvEnableDisable.DisableGemView();
                return;
            }
            _gvEnableDisable.EnableGemView();
        }
        #endregion Private Methods

        #region GUI Options

        /// <summary>
        /// Check for file exists.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
		private Boolean CheckForFileExists(string filePath, string fileName)
        {
            // filePath must end with a separator. For example, "...\Signed\" and "Consent" give
            // "...\Signed\Consent.pdf".
            String _fileName = filePath + fileName + ".pdf";
            if (File.Exists(_fileName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete Temp PDF and XML files.
        /// </summary>
        /// <param name="pdfFilePath"></param>
        private void DeleteFile(string pdfFilePath)
        {
            // When the PDF is missing, nothing is deleted, not even its XML.
            if (File.Exists(pdfFilePath))
            {
                try
                {
                    System.Threading.Thread.Sleep(500);
                    File.Delete(pdfFilePath);
                    // The audit XML has the PDF's path with ".xml" instead of the extension, and
                    // it is removed only after the PDF.
                    string xmlFilePath = pdfFilePath.Remove(pdfFilePath.LastIndexOf('.'));
                    if (File.Exists(xmlFilePath + ".xml"))
                    {
                        System.Threading.Thread.Sleep(500);
                        File.Delete(xmlFilePath + ".xml");
                    }
                }
                catch (System.Exception exp)
                {
                    // Errors are logged. A failure on the PDF also skips the XML.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("UpdateDocSignedList:" + exp.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Saving Cancelled PDF files in a respective Folder.
        /// </summary>
        /// <param name="sentPDFFileName"></param>
        private string SavedCancelledPDFFile(string sentPDFFileName, string PDFFileName)
        {
            // Returns the Documents path computed below, or an empty string when the working copy
            // no longer exists. UpdateDocSignedList ignores the value.
            string savedPDFFilePath = string.Empty;
            try
            {
                var path = System.Environment.ExpandEnvironmentVariables(_storageFolderPath);
                // There is no trailing separator here. "\\" is added when the file name is
                // appended.
                string receivedFilePath = path + @"Cancelled";
                try
                {
                    if (!Directory.Exists(receivedFilePath))
                    {
                        Directory.CreateDirectory(receivedFilePath);
                    }
                }
                catch (System.Exception exp)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + receivedFilePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    // If Cancelled cannot be created, the expanded storage root is used.
                    receivedFilePath = path;
                }

                // The file goes into the outcome folder, or into the storage root if the folder
                // could not be created.
                receivedFilePath = receivedFilePath + "\\" + PDFFileName + ".pdf";

                if (File.Exists(sentPDFFileName))
                {
                    // Copying a file onto itself is skipped.
                    if (!string.Equals(sentPDFFileName, receivedFilePath))
                    {
                        File.Copy(sentPDFFileName, receivedFilePath, true);
                    }

                    string docPath = GetApplicationPath() + @"\Documents\Cancelled";
                    
                    // With StoreSignedDocument on, a second copy goes under Documents\<outcome> in
                    // the app data folder. Otherwise the working copy is deleted.
                    if (_storeSignDoc == true)
                    {
                        try
                        {
                            if (!Directory.Exists(docPath))
                            {
                                Directory.CreateDirectory(docPath);
                            }
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + docPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string pdfSavedPath = GetApplicationPath() + @"\Documents";
                            docPath = pdfSavedPath;
                        }

                        docPath = docPath + "\\" + PDFFileName + ".pdf";

                        if (!string.Equals(sentPDFFileName, docPath))
                        {
                            // The working copy is moved: copied into Documents, then deleted.
                            File.Copy(sentPDFFileName, docPath, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFFileName);
                            }
                            catch (System.Exception exp)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + exp.Message);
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
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + exp.Message);
                            }
                        }
                    }

                    // When storing is off, this is the Documents\Cancelled folder path, not a file
                    // path.
                    savedPDFFilePath = docPath;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: SavedCancelledPDFFile :" + exp.Message);
                }
            }
            return savedPDFFilePath;
        }

        /// <summary>
        /// Saving Terminated PDF files in a respective Folder.
        /// </summary>
        /// <param name="sentPDFFileName"></param>
        private string SavedTerminatedPDFFile(string sentPDFFileName, string PDFFileName)
        {
            // Same as SavedCancelledPDFFile, but for Terminated.
            string savedPDFFilePath = string.Empty;
            try
            {
                var path = System.Environment.ExpandEnvironmentVariables(_storageFolderPath);
                string receivedFilePath = path + @"Terminated";
                try
                {
                    if (!Directory.Exists(receivedFilePath))
                    {
                        Directory.CreateDirectory(receivedFilePath);
                    }
                }
                catch (System.Exception exp)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + receivedFilePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    // Terminated falls back to the unexpanded storage root.
                    receivedFilePath = _storageFolderPath;
                }

                receivedFilePath = receivedFilePath + "\\" + PDFFileName + ".pdf";

                if (File.Exists(sentPDFFileName))
                {
                    if (!string.Equals(sentPDFFileName, receivedFilePath))
                    {
                        File.Copy(sentPDFFileName, receivedFilePath, true);
                    }

                    string docPath = GetApplicationPath() + @"\Documents\Terminated";

                    if (_storeSignDoc == true)
                    {
                        try
                        {
                            if (!Directory.Exists(docPath))
                            {
                                Directory.CreateDirectory(docPath);
                            }
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + docPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string pdfSavedPath = GetApplicationPath() + @"\Documents";
                            docPath = pdfSavedPath;
                        }

                        docPath = docPath + "\\" + PDFFileName + ".pdf";

                        if (!string.Equals(sentPDFFileName, docPath))
                        {
                            // Here the working copy is copied but not deleted. UpdateDocSignedList
                            // deletes it afterwards with DeleteFile.
                            File.Copy(sentPDFFileName, docPath, true);
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + exp.Message);
                            }
                        }
                    }
                    savedPDFFilePath = docPath;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: SavedTerminatedPDFFile :" + exp.Message);
                }
            }
            return savedPDFFilePath;
        }

        /// <summary>
        /// Saving Error PDF files in respective Folder.
        /// </summary>
        /// <param name="sentPDFFileName"></param>
        private string SavedErrorPDFFile(string sentPDFFileName, string PDFFileName)
        {
            // Same pattern, for Error.
            string savedPDFFilePath = string.Empty;
            try
            {
                var path = System.Environment.ExpandEnvironmentVariables(_storageFolderPath);
                string receivedFilePath = path + @"Error";
                try
                {
                    if (!Directory.Exists(receivedFilePath))
                    {
                        Directory.CreateDirectory(receivedFilePath);
                    }
                }
                catch (System.Exception exp)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + receivedFilePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    receivedFilePath = _storageFolderPath;
                }

                receivedFilePath = receivedFilePath + "\\" + PDFFileName + ".pdf";

                if (File.Exists(sentPDFFileName))
                {
                    if (!string.Equals(sentPDFFileName, receivedFilePath))
                    {
                        File.Copy(sentPDFFileName, receivedFilePath, true);
                    }

                    string docPath = GetApplicationPath() + @"\Documents\Error";

                    if (_storeSignDoc == true)
                    {
                        try
                        {
                            if (!Directory.Exists(docPath))
                            {
                                Directory.CreateDirectory(docPath);
                            }
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + docPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string pdfSavedPath = GetApplicationPath() + @"\Documents";
                            docPath = pdfSavedPath;
                        }

                        docPath = docPath + "\\" + PDFFileName + ".pdf";

                        if (!string.Equals(sentPDFFileName, docPath))
                        {
                            // As with Terminated, the working copy stays until DeleteFile runs.
                            File.Copy(sentPDFFileName, docPath, true);
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(500);
                            File.Delete(sentPDFFileName);
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + exp.Message);
                            }
                        }
                    }
                    savedPDFFilePath = docPath;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: SavedErrorPDFFile :" + exp.Message);
                }
            }
            return savedPDFFilePath;
        }

        /// <summary>
        /// Saving Timedout PDF files in respective Folder.
        /// </summary>
        /// <param name="sentPDFFileName"></param>
        private string SavedTimedoutPDFFile(string sentPDFFileName, string PDFFileName)
        {
            // Same pattern for Timedout, which moves the working copy as Cancelled does.
            string savedPDFFilePath = string.Empty;
            try
            {
                var path = System.Environment.ExpandEnvironmentVariables(_storageFolderPath);
                string receivedFilePath = path + @"Timedout";
                try
                {
                    if (!Directory.Exists(receivedFilePath))
                    {
                        Directory.CreateDirectory(receivedFilePath);
                    }
                }
                catch (System.Exception exp)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(MSG_UNABLE_TO_CREATE + " " + receivedFilePath + ". " + MSG_STORE_ROOT_DIRECTORY);
                    }
                    receivedFilePath = _storageFolderPath;
                }

                receivedFilePath = receivedFilePath + "\\" + PDFFileName + ".pdf";

                if (File.Exists(sentPDFFileName))
                {
                    if (!string.Equals(sentPDFFileName, receivedFilePath))
                    {
                        File.Copy(sentPDFFileName, receivedFilePath, true);
                    }

                    string docPath = GetApplicationPath() + @"\Documents\Timedout";

                    if (_storeSignDoc == true)
                    {
                        try
                        {
                            if (!Directory.Exists(docPath))
                            {
                                Directory.CreateDirectory(docPath);
                            }
                        }
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(MSG_UNABLE_TO_CREATE + " " + docPath + ". " + MSG_STORE_ROOT_DIRECTORY);
                            }
                            string pdfSavedPath = GetApplicationPath() + @"\Documents";
                            docPath = pdfSavedPath;
                        }

                        docPath = docPath + "\\" + PDFFileName + ".pdf";

                        if (!string.Equals(sentPDFFileName, docPath))
                        {
                            File.Copy(sentPDFFileName, docPath, true);
                            try
                            {
                                System.Threading.Thread.Sleep(500);
                                File.Delete(sentPDFFileName);
                            }
                            catch (System.Exception exp)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("UpdateDocSignedList:" + exp.Message);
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
                        catch (System.Exception exp)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("UpdateDocSignedList:" + exp.Message);
                            }
                        }
                    }
                    savedPDFFilePath = docPath;
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmpDocManualOriginator :: SavedTimedoutPDFFile :" + exp.Message);
                }
            }
            return savedPDFFilePath;
        }

        private void LoadConfigurationDataFromXMLFile()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadConfigurationDataFromXMLFile");
                }
                // The configuration data is fetched first. LoadInformationFromConfig then reads
                // ConfigurationData.xml directly for every setting this form uses.
                _configValues = _config.GetConfigurationData();
                LoadInformationFromConfig();
            }
            catch(Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadConfigurationDataFromXMLFile :: Exception :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Restores the display on exit for idle type "4". Other idle types are left to the
        /// registry step in FormClosing.
        /// </summary>
        private void DisableTheGV()
        {
            try
            {
                if (_IdleScreenType == "4")
                {
                    _ttcGVEnableDisable = new TTCGVEnableDisable();
                    _ttcGVEnableDisable.CreateGVObject();

                    Boolean isMoreMonitorsAvailable = false;
                    // With "disable on exit" set, the display is turned off unless it is the only
                    // monitor. Otherwise it is switched back on if it was off.
                    if (_disGemviewWhenExiting)
                    {
                        // _disableGemView false means the display is still on, so it is switched
                        // off.
                        if (!_disableGemView)
                        {
                            _ttcGVEnableDisable.DisableGV();
                        }
                        else
                        {
                            // When the display was recorded as disabled, it is disabled again only
                            // if another monitor exists. On one monitor the flag stays true.
                            Screen[] screens = Screen.AllScreens;
                            if (screens.Length > 1)
                            {
                                isMoreMonitorsAvailable = true;
                                if (isMoreMonitorsAvailable)
                                {
                                    _ttcGVEnableDisable.DisableGV();
                                }
                            }
                            else
                            {
                                _disableGemView = true;
                            }
                        }
                    }
                    else
                    {
                        Screen[] screens = Screen.AllScreens;
                        // Without the exit setting, a display found off is switched back on.
                        if (!IsGemViewEnabled())
                        {
                            _ttcGVEnableDisable.EnableGV();
                        }
                        else
                        {
                            isMoreMonitorsAvailable = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisableTheGV :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Prepares the display at load. Idle type "4" disables it when another monitor remains.
        /// Otherwise it is enabled, the tablet-display app is started and pen input is set.
        /// </summary>
        private void CheckForDeviceEnableDisable()
        {
            try
            {
                Screen[] screens = Screen.AllScreens;
                if (log.IsDebugEnabled)
                {
                    log.Debug("Main :: Check for device enable desible");
                }
                _ttcGVEnableDisable = new TTCGVEnableDisable();
                _ttcGVEnableDisable.CreateGVObject();

                if (_IdleScreenType == "4")
                {
                    if (IsGemViewEnabled())
                    {
                        // Bounds of the chosen monitor. An out-of-range _ScreenNumber throws and
                        // is logged.
                        int height = Screen.AllScreens[_ScreenNumber].Bounds.Height;
                        int width = Screen.AllScreens[_ScreenNumber].Bounds.Width;
                        // Idle type "4" is refused in portrait, where the width is less than the
                        // height. The form closes.
                        if (width < height)
                        {
                            DialogResult dlgResult = MessageBox.Show(MSG_DISABLE_GV_OPTION_SELECTED, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            if (dlgResult == System.Windows.Forms.DialogResult.OK)
                            {
                                this.Close();
                                Application.Exit();
                                return;
                            }
                        }
                    }

                    // The display is disabled only when another monitor remains. On a single
                    // monitor it stays on, and _disableGemView is set to true.
                    if (screens.Length > 1)
                    {
                        if (IsGemViewEnabled())
                        {
                            _ttcGVEnableDisable = new TTCGVEnableDisable();
                            _ttcGVEnableDisable.CreateGVObject();
                            // The result of DisableGV is kept for the later enable in push and for
                            // the exit logic.
                            _disableGemView = _ttcGVEnableDisable.DisableGV();
                            
                        }
                    }
                    else
                    {
                        // Single Monitor
                        _disableGemView = true;
                    }
                }
                else
                {
                    if (!IsGemViewEnabled())
                    {
                        _ttcGVEnableDisable.EnableGV();
                    }
                    // For other idle types, the tablet-display app starts at load and keeps
                    // running between sessions.
                    StartIdleScreen();
                    SetGemViewConnection();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CheckForDeviceEnableDisable :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Creates and initialises a new enable/disable object on each call and returns its state.
        /// Any exception counts as disabled.
        /// </summary>
        private Boolean IsGemViewEnabled()
        {
            try
            { 
                _ttcGVEnableDisable = new TTCGVEnableDisable();
                _ttcGVEnableDisable.CreateGVObject();
                Boolean _isGVEnabled = _ttcGVEnableDisable.IsGemViewEnabled();
                return _isGVEnabled;
            }
            catch(Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("IsGemViewEnabled :: EXCEPTION :" + ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Scales the form and its controls to a size derived from the primary working area for the
        /// supported DPI values, and sets _xScale.
        /// </summary>
        private void ResizeForm()
        {
            try
            {
                float formHeight = Screen.PrimaryScreen.WorkingArea.Height;
                float formWidth = Screen.PrimaryScreen.WorkingArea.Width;

                if (_screenDPIX == 120)
                {
                    // Example at 120 DPI on a 1920 × 1040 working area: the targets are 1020 wide
                    // and 690 high.
                    formHeight -= 350;
                    formWidth -= 900;
                    // _xScale (80) is the upward shift SetFileNamingOptions uses in the high-DPI
                    // layout.
                    _xScale = 80;
                }
                else if (_screenDPIX == 144)
                {
                    formHeight -= 250;
                    formWidth -= 750;
                    _xScale = 80;
                }
                else if (_screenDPIX == 168)
                {
                    formHeight -= 150;
                    formWidth -= 600;
                    _xScale = 80;
                }
                else if (_screenDPIX == 192)
                {
                    formHeight -= 1;
                    // At 192 DPI the height target is the working height less 1 px.
                    formWidth -= 500;
                    _xScale = 80;
                }
                else if (_screenDPIX > 192)
                {
                    // Above 192 DPI the height target is the full working height, and the width
                    // target is 50 px less than the working width.
                    formHeight = Screen.PrimaryScreen.WorkingArea.Height;
                    formWidth -= 50;
                    _xScale = 80;
                }

                // The form is scaled to a target size taken from the working area. For example, at
                // 120 DPI on a 1080-high working area the height target is 1080 − 350 = 730, and
                // the ratio is 730 / form height.
                float heightRatio = formHeight / this.Height;
                float widthRatio = formWidth / this.Width;
                // Automatic scaling is turned off before the manual Scale, so Windows Forms does
                // not scale the controls a second time.
                this.AutoScaleMode = AutoScaleMode.None;
                SizeF scaleFactor = new SizeF(widthRatio, heightRatio);
                // Scale multiplies the sizes and positions of the form and its controls by the two
                // ratios.
                this.Scale(scaleFactor);

                foreach (Control control in this.Controls)
                {
                    if (control.HasChildren)
                    {
                        ResizeControlStore(control);
                    }
                    else
                    {
                        // The font is recreated with the same face and size and character set 0,
                        // so text size does not follow the form scale.
                        control.Font = new Font(control.Font.FontFamily, control.Font.Size, control.Font.Style, control.Font.Unit, 0);
                    }
                    // Column sizing runs once for each top-level control in the loop.
                    ColumnHeaderResizeLV();
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeForm :: EXCEPTION =" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Fits the status list's columns, first by header text and then by content, then widens
        /// the Document column by a DPI-dependent amount.
        /// </summary>
        private void ColumnHeaderResizeLV()
        {
            try
            {
                lvwDocuments.BeginUpdate();
                Dictionary<int, int> headerWidths = new Dictionary<int, int>();
                // The header-fit widths are recorded before the content fit overwrites them.
                lvwDocuments.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                foreach (ColumnHeader column in lvwDocuments.Columns)
                {
                    headerWidths.Add(column.Index, column.Width);
                }

                lvwDocuments.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                foreach (ColumnHeader column in lvwDocuments.Columns)
                {
                    int headerWidth;
                    if (headerWidths.TryGetValue(column.Index, out headerWidth))
                    {
                        // Column 0 (the document name) gets the extra width, so the name column is
                        // widest. The other columns keep at least their content width.
                        if (column.Index == 0)
                        {
                            if (_screenDPIX == 120)
                            {
                                // Example at 120 DPI: a 100 px header gives the Document column at
                                // least 480 px.
                                column.Width = Math.Max(headerWidth + 380, column.Width);
                            }
                            else if (_screenDPIX == 144)
                            {
                                column.Width = Math.Max(headerWidth + 450, column.Width);
                            }
                            else if (_screenDPIX == 168)
                            {
                                column.Width = Math.Max(headerWidth + 500, column.Width);
                            }
                            else
                            {
                                column.Width = Math.Max(headerWidth + 580, column.Width);
                            }
                        }
                        else if (_screenDPIX == 120)
                        {
                            // For the other columns, headerWidth − 380 is below zero for any
                            // header narrower than 380 px, so the content width wins.
                            column.Width = Math.Max(headerWidth - 380, column.Width);
                        }
                        else if (_screenDPIX == 144)
                        {
                            column.Width = Math.Max(headerWidth - 450, column.Width);
                        }
                        else if (_screenDPIX == 168)
                        {
                            column.Width = Math.Max(headerWidth - 500, column.Width);
                        }
                        else
                        {
                            column.Width = Math.Max(headerWidth - 580, column.Width);
                        }
                    }
                    else
                    {
                        column.Width = Math.Max(150, column.Width);
                    }
                }
                // EndUpdate repaints once after all widths are set.
                lvwDocuments.EndUpdate();
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ColumnHeaderResizeLV :: EXCEPTION =" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Walks a container's children recursively, recreating each leaf font and then the
        /// container's own font with character set 0.
        /// </summary>
        private void ResizeControlStore(Control objCtl)
        {
            try
            {
                if (objCtl.HasChildren)
                {
                    foreach (Control childControl in objCtl.Controls)
                    {
                        if (childControl.HasChildren)
                        {
                            ResizeControlStore(childControl);
                        }
                        else
                        {
                            childControl.Font = new Font(childControl.Font.FontFamily, childControl.Font.Size, childControl.Font.Style, childControl.Font.Unit, 0);
                        }
                    }
                    objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size, objCtl.Font.Style, objCtl.Font.Unit, 0);
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeControlStore :: EXCEPTION =" + exp.Message);
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components such as cLvwMenu, so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Its positions (field group at y 136, Push and Terminate at y 279,
        /// status list at y 355) are the base values that SetFileNamingOptions and the load handler
        /// shift. The name boxes accept at most 50 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmpDocManualOriginator));
            this.btnDocBrowse = new System.Windows.Forms.Button();
            this.lblSelectDoc = new System.Windows.Forms.Label();
            this.lvwDocuments = new System.Windows.Forms.ListView();
            this.clnDocument = new System.Windows.Forms.ColumnHeader();
            this.clnTime = new System.Windows.Forms.ColumnHeader();
            this.btnPushDoc = new System.Windows.Forms.Button();
            this.cLvwMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cLvwView = new System.Windows.Forms.ToolStripMenuItem();
            this.cLvwStore = new System.Windows.Forms.ToolStripMenuItem();
            this.cLvwResend = new System.Windows.Forms.ToolStripMenuItem();
            this.cLvwDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDocumentsBeingSigned = new System.Windows.Forms.Label();
            this.lstDocuments = new System.Windows.Forms.ListBox();
            this.chkboxSelectAll = new System.Windows.Forms.CheckBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnTerminateSigningSession = new System.Windows.Forms.Button();
            this.grpFieldRequired = new System.Windows.Forms.GroupBox();
            this.lblRoomNumMaxLimit = new System.Windows.Forms.Label();
            this.lblLastNameMaxLimit = new System.Windows.Forms.Label();
            this.lblFirstNameMaxLimit = new System.Windows.Forms.Label();
            this.txtRoomNumber = new System.Windows.Forms.TextBox();
            this.lblRoomNumber = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtAddOperatorName = new System.Windows.Forms.TextBox();
            this.lblTextMaxLength = new System.Windows.Forms.Label();
            this.lblAddOperatorName = new System.Windows.Forms.Label();
            this.cLvwMenu.SuspendLayout();
            this.grpFieldRequired.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDocBrowse
            // 
            this.btnDocBrowse.Location = new System.Drawing.Point(488, 35);
            this.btnDocBrowse.Name = "btnDocBrowse";
            this.btnDocBrowse.Size = new System.Drawing.Size(87, 24);
            this.btnDocBrowse.TabIndex = 12;
            this.btnDocBrowse.Text = "Browse";
            this.btnDocBrowse.UseVisualStyleBackColor = true;
            this.btnDocBrowse.Click += new System.EventHandler(this.btnDocBrowse_Click);
            // 
            // lblSelectDoc
            // 
            this.lblSelectDoc.AutoSize = true;
            this.lblSelectDoc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectDoc.Location = new System.Drawing.Point(15, 14);
            this.lblSelectDoc.Name = "lblSelectDoc";
            this.lblSelectDoc.Size = new System.Drawing.Size(166, 13);
            this.lblSelectDoc.TabIndex = 11;
            this.lblSelectDoc.Text = "Select Document for Signing";
            // 
            // lvwDocuments
            // 
            this.lvwDocuments.CheckBoxes = true;
            this.lvwDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clnDocument,
            this.clnTime});
            this.lvwDocuments.FullRowSelect = true;
            this.lvwDocuments.GridLines = true;
            this.lvwDocuments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwDocuments.Location = new System.Drawing.Point(15, 355);
            this.lvwDocuments.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lvwDocuments.MultiSelect = false;
            this.lvwDocuments.Name = "lvwDocuments";
            this.lvwDocuments.Size = new System.Drawing.Size(560, 221);
            this.lvwDocuments.TabIndex = 23;
            this.lvwDocuments.UseCompatibleStateImageBehavior = false;
            this.lvwDocuments.View = System.Windows.Forms.View.Details;
            this.lvwDocuments.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwDocuments_ItemChecked);
            // 
            // clnDocument
            // 
            this.clnDocument.Text = "     Document";
            this.clnDocument.Width = 302;
            // 
            // clnTime
            // 
            this.clnTime.Text = "Time";
            this.clnTime.Width = 254;
            // 
            // btnPushDoc
            // 
            this.btnPushDoc.Location = new System.Drawing.Point(15, 279);
            this.btnPushDoc.Name = "btnPushDoc";
            this.btnPushDoc.Size = new System.Drawing.Size(221, 24);
            this.btnPushDoc.TabIndex = 19;
            this.btnPushDoc.Text = "Push Document to GemView Display";
            this.btnPushDoc.UseVisualStyleBackColor = true;
            this.btnPushDoc.Click += new System.EventHandler(this.btnPushDoc_Click);
            // 
            // cLvwMenu
            // 
            this.cLvwMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cLvwView,
            this.cLvwStore,
            this.cLvwResend,
            this.cLvwDelete});
            this.cLvwMenu.Name = "cLvwMenu";
            this.cLvwMenu.Size = new System.Drawing.Size(113, 92);
            // 
            // cLvwView
            // 
            this.cLvwView.Name = "cLvwView";
            this.cLvwView.Size = new System.Drawing.Size(112, 22);
            this.cLvwView.Text = "View";
            // 
            // cLvwStore
            // 
            this.cLvwStore.Name = "cLvwStore";
            this.cLvwStore.Size = new System.Drawing.Size(112, 22);
            this.cLvwStore.Text = "Store";
            // 
            // cLvwResend
            // 
            this.cLvwResend.Name = "cLvwResend";
            this.cLvwResend.Size = new System.Drawing.Size(112, 22);
            this.cLvwResend.Text = "Resend";
            // 
            // cLvwDelete
            // 
            this.cLvwDelete.Name = "cLvwDelete";
            this.cLvwDelete.Size = new System.Drawing.Size(112, 22);
            this.cLvwDelete.Text = "Delete";
            // 
            // lblDocumentsBeingSigned
            // 
            this.lblDocumentsBeingSigned.AutoSize = true;
            this.lblDocumentsBeingSigned.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDocumentsBeingSigned.Location = new System.Drawing.Point(15, 313);
            this.lblDocumentsBeingSigned.Name = "lblDocumentsBeingSigned";
            this.lblDocumentsBeingSigned.Size = new System.Drawing.Size(146, 13);
            this.lblDocumentsBeingSigned.TabIndex = 14;
            this.lblDocumentsBeingSigned.Text = "Documents Being Signed";
            // 
            // lstDocuments
            // 
            this.lstDocuments.FormattingEnabled = true;
            this.lstDocuments.HorizontalScrollbar = true;
            this.lstDocuments.Location = new System.Drawing.Point(15, 35);
            this.lstDocuments.Name = "lstDocuments";
            this.lstDocuments.Size = new System.Drawing.Size(467, 95);
            this.lstDocuments.TabIndex = 17;
            // 
            // chkboxSelectAll
            // 
            this.chkboxSelectAll.AutoSize = true;
            this.chkboxSelectAll.Location = new System.Drawing.Point(15, 333);
            this.chkboxSelectAll.Name = "chkboxSelectAll";
            this.chkboxSelectAll.Size = new System.Drawing.Size(68, 17);
            this.chkboxSelectAll.TabIndex = 21;
            this.chkboxSelectAll.Text = "Select all";
            this.chkboxSelectAll.UseVisualStyleBackColor = true;
            this.chkboxSelectAll.Click += new System.EventHandler(this.chkboxSelectAll_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(482, 313);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(93, 26);
            this.btnConfirm.TabIndex = 22;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnTerminateSigningSession
            // 
            this.btnTerminateSigningSession.Location = new System.Drawing.Point(306, 279);
            this.btnTerminateSigningSession.Name = "btnTerminateSigningSession";
            this.btnTerminateSigningSession.Size = new System.Drawing.Size(176, 24);
            this.btnTerminateSigningSession.TabIndex = 20;
            this.btnTerminateSigningSession.Text = "Terminate Signing Session";
            this.btnTerminateSigningSession.UseVisualStyleBackColor = true;
            this.btnTerminateSigningSession.Click += new System.EventHandler(this.btnTerminateSigningSession_Click);
            // 
            // grpFieldRequired
            // 
            this.grpFieldRequired.Controls.Add(this.lblRoomNumMaxLimit);
            this.grpFieldRequired.Controls.Add(this.lblLastNameMaxLimit);
            this.grpFieldRequired.Controls.Add(this.lblFirstNameMaxLimit);
            this.grpFieldRequired.Controls.Add(this.txtRoomNumber);
            this.grpFieldRequired.Controls.Add(this.lblRoomNumber);
            this.grpFieldRequired.Controls.Add(this.txtLastName);
            this.grpFieldRequired.Controls.Add(this.lblLastName);
            this.grpFieldRequired.Controls.Add(this.txtFirstName);
            this.grpFieldRequired.Controls.Add(this.lblFirstName);
            this.grpFieldRequired.Location = new System.Drawing.Point(15, 136);
            this.grpFieldRequired.Name = "grpFieldRequired";
            this.grpFieldRequired.Size = new System.Drawing.Size(560, 130);
            this.grpFieldRequired.TabIndex = 24;
            this.grpFieldRequired.TabStop = false;
            this.grpFieldRequired.Text = "Fields Required";
            // 
            // lblRoomNumMaxLimit
            // 
            this.lblRoomNumMaxLimit.AutoSize = true;
            this.lblRoomNumMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRoomNumMaxLimit.Location = new System.Drawing.Point(493, 99);
            this.lblRoomNumMaxLimit.Name = "lblRoomNumMaxLimit";
            this.lblRoomNumMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblRoomNumMaxLimit.TabIndex = 8;
            this.lblRoomNumMaxLimit.Text = "(max 50)";
            // 
            // lblLastNameMaxLimit
            // 
            this.lblLastNameMaxLimit.AutoSize = true;
            this.lblLastNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastNameMaxLimit.Location = new System.Drawing.Point(492, 62);
            this.lblLastNameMaxLimit.Name = "lblLastNameMaxLimit";
            this.lblLastNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblLastNameMaxLimit.TabIndex = 7;
            this.lblLastNameMaxLimit.Text = "(max 50)";
            // 
            // lblFirstNameMaxLimit
            // 
            this.lblFirstNameMaxLimit.AutoSize = true;
            this.lblFirstNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstNameMaxLimit.Location = new System.Drawing.Point(492, 26);
            this.lblFirstNameMaxLimit.Name = "lblFirstNameMaxLimit";
            this.lblFirstNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblFirstNameMaxLimit.TabIndex = 6;
            this.lblFirstNameMaxLimit.Text = "(max 50)";
            // 
            // txtRoomNumber
            // 
            this.txtRoomNumber.Location = new System.Drawing.Point(131, 95);
            this.txtRoomNumber.MaxLength = 50;
            this.txtRoomNumber.Name = "txtRoomNumber";
            this.txtRoomNumber.Size = new System.Drawing.Size(359, 21);
            this.txtRoomNumber.TabIndex = 3;
            this.txtRoomNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRoomNumber_KeyPress);
            // 
            // lblRoomNumber
            // 
            this.lblRoomNumber.Location = new System.Drawing.Point(8, 99);
            this.lblRoomNumber.Name = "lblRoomNumber";
            this.lblRoomNumber.Size = new System.Drawing.Size(120, 21);
            this.lblRoomNumber.TabIndex = 4;
            this.lblRoomNumber.Text = "Room Number:";
            this.lblRoomNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(131, 58);
            this.txtLastName.MaxLength = 50;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(359, 21);
            this.txtLastName.TabIndex = 2;
            this.txtLastName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLastName_KeyPress);
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(8, 62);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(120, 21);
            this.lblLastName.TabIndex = 2;
            this.lblLastName.Text = "Last Name:";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(131, 22);
            this.txtFirstName.MaxLength = 50;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(359, 21);
            this.txtFirstName.TabIndex = 1;
            this.txtFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstName_KeyPress);
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(8, 26);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(120, 21);
            this.lblFirstName.TabIndex = 0;
            this.lblFirstName.Text = "First Name:";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAddOperatorName
            // 
            this.txtAddOperatorName.Location = new System.Drawing.Point(203, 251);
            this.txtAddOperatorName.Name = "txtAddOperatorName";
            this.txtAddOperatorName.Size = new System.Drawing.Size(311, 21);
            this.txtAddOperatorName.TabIndex = 26;
            this.txtAddOperatorName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTextToAddToFileName_KeyPress);
            // 
            // lblTextMaxLength
            // 
            this.lblTextMaxLength.AutoSize = true;
            this.lblTextMaxLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextMaxLength.Location = new System.Drawing.Point(519, 255);
            this.lblTextMaxLength.Name = "lblTextMaxLength";
            this.lblTextMaxLength.Size = new System.Drawing.Size(59, 13);
            this.lblTextMaxLength.TabIndex = 27;
            this.lblTextMaxLength.Text = "(max 10)";
            // 
            // lblAddOperatorName
            // 
            this.lblAddOperatorName.AutoSize = true;
            this.lblAddOperatorName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddOperatorName.Location = new System.Drawing.Point(12, 255);
            this.lblAddOperatorName.Name = "lblAddOperatorName";
            this.lblAddOperatorName.Size = new System.Drawing.Size(187, 13);
            this.lblAddOperatorName.TabIndex = 25;
            this.lblAddOperatorName.Text = "Text to Add to Document Name:";
            // 
            // frmpDocManualOriginator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 589);
            this.Controls.Add(this.txtAddOperatorName);
            this.Controls.Add(this.lblTextMaxLength);
            this.Controls.Add(this.lblAddOperatorName);
            this.Controls.Add(this.grpFieldRequired);
            this.Controls.Add(this.lstDocuments);
            this.Controls.Add(this.btnTerminateSigningSession);
            this.Controls.Add(this.chkboxSelectAll);
            this.Controls.Add(this.lblDocumentsBeingSigned);
            this.Controls.Add(this.btnPushDoc);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.lblSelectDoc);
            this.Controls.Add(this.btnDocBrowse);
            this.Controls.Add(this.lvwDocuments);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmpDocManualOriginator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "pDoc Duo Manual Originator";
            this.Load += new System.EventHandler(this.frmOriginator_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOriginator_FormClosing);
            this.cLvwMenu.ResumeLayout(false);
            this.grpFieldRequired.ResumeLayout(false);
            this.grpFieldRequired.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnDocBrowse;
        private System.Windows.Forms.Label lblSelectDoc;
        /// <summary>
        /// Status list of pushed documents. Each row's BackColor records whether that document is
        /// finished.
        /// </summary>
        private System.Windows.Forms.ListView lvwDocuments;
        private System.Windows.Forms.ColumnHeader clnDocument;
        private System.Windows.Forms.ColumnHeader clnTime;
        private System.Windows.Forms.Button btnPushDoc;
        private System.Windows.Forms.ContextMenuStrip cLvwMenu;
        private System.Windows.Forms.ToolStripMenuItem cLvwView;
        private System.Windows.Forms.ToolStripMenuItem cLvwStore;
        private System.Windows.Forms.ToolStripMenuItem cLvwResend;
        private System.Windows.Forms.ToolStripMenuItem cLvwDelete;
        private System.Windows.Forms.Label lblDocumentsBeingSigned;
        /// <summary>
        /// Recent documents. Each item is a pListBoxItem holding display text and the full path.
        /// </summary>
        private System.Windows.Forms.ListBox lstDocuments;
        private System.Windows.Forms.CheckBox chkboxSelectAll;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnTerminateSigningSession;
        /// <summary>
        /// Holds the three name rows used in naming mode "2".
        /// </summary>
        private System.Windows.Forms.GroupBox grpFieldRequired;
        private System.Windows.Forms.Label lblRoomNumMaxLimit;
        private System.Windows.Forms.Label lblLastNameMaxLimit;
        private System.Windows.Forms.Label lblFirstNameMaxLimit;
        private System.Windows.Forms.TextBox txtRoomNumber;
        private System.Windows.Forms.Label lblRoomNumber;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblFirstName;
        /// <summary>
        /// Operator text box used in naming mode "1".
        /// </summary>
        private System.Windows.Forms.TextBox txtAddOperatorName;
        private System.Windows.Forms.Label lblTextMaxLength;
        private System.Windows.Forms.Label lblAddOperatorName;

        #endregion
    }
}
