namespace sytaNor
{
    partial class PDFSigner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFSigner));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblScroll = new System.Windows.Forms.ToolStripLabel();
            this.lblSep1 = new System.Windows.Forms.ToolStripLabel();
            this.lblZoom = new System.Windows.Forms.ToolStripLabel();
            this.lblSep2 = new System.Windows.Forms.ToolStripLabel();
            this.lblPages = new System.Windows.Forms.ToolStripLabel();
            this.lblSep3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnScrollUp = new System.Windows.Forms.ToolStripButton();
            this.btnScrollDown = new System.Windows.Forms.ToolStripButton();
            this.lblSep4 = new System.Windows.Forms.ToolStripLabel();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.lblZoomPercent = new System.Windows.Forms.ToolStripLabel();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.lblSep5 = new System.Windows.Forms.ToolStripLabel();
            this.btnPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.lblPageNo = new System.Windows.Forms.ToolStripLabel();
            this.btnNextPage = new System.Windows.Forms.ToolStripButton();
            this.lblSep6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.lblSep7 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.btnDone = new System.Windows.Forms.ToolStripButton();
            this.lblInformation = new System.Windows.Forms.Label();
            this.txtBoxShowTextAnnotation = new System.Windows.Forms.TextBox();
            this.pnlHomeScreen = new System.Windows.Forms.Panel();
            this.pnlDefaultScreen = new System.Windows.Forms.Panel();
            this.picBoxLogo = new System.Windows.Forms.PictureBox();
            this.lblAppName = new System.Windows.Forms.Label();
            this.lblversion = new System.Windows.Forms.Label();
            this.lblCopryRight = new System.Windows.Forms.Label();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.picGemLogo = new System.Windows.Forms.PictureBox();
            this.timerSlideShow = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.pnlHomeScreen.SuspendLayout();
            this.pnlDefaultScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGemLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblScroll,
            this.lblSep1,
            this.lblZoom,
            this.lblSep2,
            this.lblPages,
            this.lblSep3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1500, 30);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Visible = false;
            // 
            // lblScroll
            // 
            this.lblScroll.AutoSize = false;
            this.lblScroll.Name = "lblScroll";
            this.lblScroll.Size = new System.Drawing.Size(120, 27);
            this.lblScroll.Text = "Scroll";
            // 
            // lblSep1
            // 
            this.lblSep1.AutoSize = false;
            this.lblSep1.Name = "lblSep1";
            this.lblSep1.Size = new System.Drawing.Size(96, 27);
            // 
            // lblZoom
            // 
            this.lblZoom.AutoSize = false;
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(150, 27);
            this.lblZoom.Text = "Zoom";
            // 
            // lblSep2
            // 
            this.lblSep2.AutoSize = false;
            this.lblSep2.Name = "lblSep2";
            this.lblSep2.Size = new System.Drawing.Size(96, 27);
            // 
            // lblPages
            // 
            this.lblPages.AutoSize = false;
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(200, 27);
            this.lblPages.Text = "Pages";
            // 
            // lblSep3
            // 
            this.lblSep3.AutoSize = false;
            this.lblSep3.Name = "lblSep3";
            this.lblSep3.Size = new System.Drawing.Size(96, 27);
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnScrollUp,
            this.btnScrollDown,
            this.lblSep4,
            this.btnZoomOut,
            this.lblZoomPercent,
            this.btnZoomIn,
            this.lblSep5,
            this.btnPreviousPage,
            this.lblPageNo,
            this.btnNextPage,
            this.lblSep6,
            this.toolStripLabel1,
            this.lblSep7});
            this.toolStrip2.Location = new System.Drawing.Point(0, 30);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1500, 40);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Visible = false;
            // 
            // btnScrollUp
            // 
            this.btnScrollUp.AutoSize = false;
            this.btnScrollUp.Name = "btnScrollUp";
            this.btnScrollUp.Size = new System.Drawing.Size(50, 36);
            this.btnScrollUp.Text = "▲";
            this.btnScrollUp.ToolTipText = "Scroll up";
            // 
            // btnScrollDown
            // 
            this.btnScrollDown.AutoSize = false;
            this.btnScrollDown.Name = "btnScrollDown";
            this.btnScrollDown.Size = new System.Drawing.Size(50, 36);
            this.btnScrollDown.Text = "▼";
            this.btnScrollDown.ToolTipText = "Scroll down";
            // 
            // lblSep4
            // 
            this.lblSep4.AutoSize = false;
            this.lblSep4.Name = "lblSep4";
            this.lblSep4.Size = new System.Drawing.Size(96, 36);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.AutoSize = false;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(50, 36);
            this.btnZoomOut.Text = "−";
            this.btnZoomOut.ToolTipText = "Zoom out";
            this.btnZoomOut.MouseHover += new System.EventHandler(this.btnZoomOut_MouseHover);
            // 
            // lblZoomPercent
            // 
            this.lblZoomPercent.AutoSize = false;
            this.lblZoomPercent.Name = "lblZoomPercent";
            this.lblZoomPercent.Size = new System.Drawing.Size(60, 36);
            this.lblZoomPercent.Text = "100%";
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.AutoSize = false;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(50, 36);
            this.btnZoomIn.Text = "+";
            this.btnZoomIn.ToolTipText = "Zoom in";
            // 
            // lblSep5
            // 
            this.lblSep5.AutoSize = false;
            this.lblSep5.Name = "lblSep5";
            this.lblSep5.Size = new System.Drawing.Size(96, 36);
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.AutoSize = false;
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(50, 36);
            this.btnPreviousPage.Text = "◄";
            this.btnPreviousPage.ToolTipText = "Previous page";
            // 
            // lblPageNo
            // 
            this.lblPageNo.AutoSize = false;
            this.lblPageNo.Name = "lblPageNo";
            this.lblPageNo.Size = new System.Drawing.Size(80, 36);
            this.lblPageNo.Text = "1 / 1";
            // 
            // btnNextPage
            // 
            this.btnNextPage.AutoSize = false;
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(50, 36);
            this.btnNextPage.Text = "►";
            this.btnNextPage.ToolTipText = "Next page";
            // 
            // lblSep6
            // 
            this.lblSep6.AutoSize = false;
            this.lblSep6.Name = "lblSep6";
            this.lblSep6.Size = new System.Drawing.Size(96, 36);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(20, 36);
            // 
            // lblSep7
            // 
            this.lblSep7.AutoSize = false;
            this.lblSep7.Name = "lblSep7";
            this.lblSep7.Size = new System.Drawing.Size(40, 36);
            // 
            // toolStrip3
            // 
            this.toolStrip3.AutoSize = false;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnClear,
            this.btnCancel,
            this.btnDone});
            this.toolStrip3.Location = new System.Drawing.Point(1500, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(370, 70);
            this.toolStrip3.TabIndex = 2;
            this.toolStrip3.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.AutoSize = false;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(120, 66);
            this.btnClear.Text = "Clear";
            this.btnClear.ToolTipText = "Clear";
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 66);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTipText = "Cancel";
            // 
            // btnDone
            // 
            this.btnDone.AutoSize = false;
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(120, 66);
            this.btnDone.Text = "Done";
            this.btnDone.ToolTipText = "Done";
            // 
            // lblInformation
            // 
            this.lblInformation.BackColor = System.Drawing.Color.LightYellow;
            this.lblInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F);
            this.lblInformation.Location = new System.Drawing.Point(0, 70);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(1920, 24);
            this.lblInformation.TabIndex = 3;
            this.lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInformation.Visible = false;
            // 
            // txtBoxShowTextAnnotation
            // 
            this.txtBoxShowTextAnnotation.Location = new System.Drawing.Point(0, 94);
            this.txtBoxShowTextAnnotation.Multiline = true;
            this.txtBoxShowTextAnnotation.Name = "txtBoxShowTextAnnotation";
            this.txtBoxShowTextAnnotation.Size = new System.Drawing.Size(200, 60);
            this.txtBoxShowTextAnnotation.TabIndex = 4;
            this.txtBoxShowTextAnnotation.Visible = false;
            this.txtBoxShowTextAnnotation.GotFocus += new System.EventHandler(this.txtBoxShowTextAnnotation_GotFocus);
            this.txtBoxShowTextAnnotation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAnnot_KeyDown);
            // 
            // pnlHomeScreen
            // 
            this.pnlHomeScreen.BackColor = System.Drawing.Color.White;
            this.pnlHomeScreen.Controls.Add(this.pnlDefaultScreen);
            this.pnlHomeScreen.Location = new System.Drawing.Point(0, 0);
            this.pnlHomeScreen.Name = "pnlHomeScreen";
            this.pnlHomeScreen.Size = new System.Drawing.Size(1920, 1000);
            this.pnlHomeScreen.TabIndex = 5;
            // 
            // pnlDefaultScreen
            // 
            this.pnlDefaultScreen.BackColor = System.Drawing.Color.White;
            this.pnlDefaultScreen.Controls.Add(this.picBoxLogo);
            this.pnlDefaultScreen.Controls.Add(this.lblAppName);
            this.pnlDefaultScreen.Controls.Add(this.lblversion);
            this.pnlDefaultScreen.Controls.Add(this.lblCopryRight);
            this.pnlDefaultScreen.Controls.Add(this.axWindowsMediaPlayer1);
            this.pnlDefaultScreen.Location = new System.Drawing.Point(0, 0);
            this.pnlDefaultScreen.Name = "pnlDefaultScreen";
            this.pnlDefaultScreen.Size = new System.Drawing.Size(1920, 1000);
            this.pnlDefaultScreen.TabIndex = 0;
            // 
            // picBoxLogo
            // 
            this.picBoxLogo.Location = new System.Drawing.Point(760, 200);
            this.picBoxLogo.Name = "picBoxLogo";
            this.picBoxLogo.Size = new System.Drawing.Size(400, 150);
            this.picBoxLogo.TabIndex = 0;
            this.picBoxLogo.TabStop = false;
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.lblAppName.Location = new System.Drawing.Point(760, 380);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.TabIndex = 1;
            // 
            // lblversion
            // 
            this.lblversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.lblversion.Location = new System.Drawing.Point(760, 440);
            this.lblversion.Name = "lblversion";
            this.lblversion.Size = new System.Drawing.Size(260, 30);
            this.lblversion.TabIndex = 2;
            this.lblversion.Text = "Version ";
            this.lblversion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCopryRight
            // 
            this.lblCopryRight.AutoSize = true;
            this.lblCopryRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.lblCopryRight.Location = new System.Drawing.Point(760, 500);
            this.lblCopryRight.Name = "lblCopryRight";
            this.lblCopryRight.TabIndex = 3;
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(5, 0);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(1910, 1000);
            this.axWindowsMediaPlayer1.TabIndex = 4;
            this.axWindowsMediaPlayer1.Visible = false;
            // 
            // picGemLogo
            // 
            this.picGemLogo.Image = global::sytaNor.Properties.Resources.TopazLogo;
            this.picGemLogo.Location = new System.Drawing.Point(1755, 1005);
            this.picGemLogo.Name = "picGemLogo";
            this.picGemLogo.Size = new System.Drawing.Size(160, 60);
            this.picGemLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picGemLogo.TabIndex = 6;
            this.picGemLogo.TabStop = false;
            this.picGemLogo.DoubleClick += new System.EventHandler(this.picGemLogo_DoubleClick);
            // 
            // timerSlideShow
            // 
            this.timerSlideShow.Interval = 5000;
            this.timerSlideShow.Tick += new System.EventHandler(this.timerSlideShow_Tick);
            // 
            // PDFSigner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.picGemLogo);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.txtBoxShowTextAnnotation);
            this.Controls.Add(this.pnlHomeScreen);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PDFSigner";
            this.ShowInTaskbar = true;
            this.Text = "pDoc Signer Duo";
            this.Load += new System.EventHandler(this.PDFSigner_Load);
            this.Resize += new System.EventHandler(this.PDFSigner_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PDFSigner_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PDFSigner_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.pnlDefaultScreen.ResumeLayout(false);
            this.pnlDefaultScreen.PerformLayout();
            this.pnlHomeScreen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGemLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lblScroll;
        private System.Windows.Forms.ToolStripLabel lblSep1;
        private System.Windows.Forms.ToolStripLabel lblZoom;
        private System.Windows.Forms.ToolStripLabel lblSep2;
        private System.Windows.Forms.ToolStripLabel lblPages;
        private System.Windows.Forms.ToolStripLabel lblSep3;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnScrollUp;
        private System.Windows.Forms.ToolStripButton btnScrollDown;
        private System.Windows.Forms.ToolStripLabel lblSep4;
        private System.Windows.Forms.ToolStripButton btnZoomOut;
        private System.Windows.Forms.ToolStripLabel lblZoomPercent;
        private System.Windows.Forms.ToolStripButton btnZoomIn;
        private System.Windows.Forms.ToolStripLabel lblSep5;
        private System.Windows.Forms.ToolStripButton btnPreviousPage;
        private System.Windows.Forms.ToolStripLabel lblPageNo;
        private System.Windows.Forms.ToolStripButton btnNextPage;
        private System.Windows.Forms.ToolStripLabel lblSep6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel lblSep7;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnDone;
        private System.Windows.Forms.Label lblInformation;
        private System.Windows.Forms.TextBox txtBoxShowTextAnnotation;
        private System.Windows.Forms.Panel pnlHomeScreen;
        private System.Windows.Forms.Panel pnlDefaultScreen;
        private System.Windows.Forms.PictureBox picBoxLogo;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblversion;
        private System.Windows.Forms.Label lblCopryRight;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.PictureBox picGemLogo;
        private System.Windows.Forms.Timer timerSlideShow;

        #region Fields
        // Set by Program before the form is shown.
        internal string _tabletDisplayName = string.Empty;
        internal int _ScreenNum;
        internal bool _SigningScreen;
        internal bool _showConfigMsgOption;
        internal bool _CheckSignatureSpots;
        internal bool _automaticallyConfirmSign;
        internal bool _standard;
        internal int _fontSize;
        internal bool _noDriverMode;
        internal string _configurationFilePath;
        internal bool _enableAutosigInsert;
        internal bool _showSignatureStamp;

        // Product, paths and settings.
        private string _caption;
        private string _productMode;
        private string _configFileDir;
        private string _videoFolderPath;
        private string _imageFolderPath;
        private string _timeSpan;
        private string _displayvideobar;
        private string _maxEnlargeFactorValue;
        private bool _isDedicated;
        private bool _isNotPC;
        private bool _isCustimizedImage;
        private bool _isMinimized;
        private bool _isStatusBarPresent;
        private int _selected;
        private System.Globalization.CultureInfo _pDocCulture;

        // Session, pipe and dialogs.
        private string _orgPDFFile;
        private string _pdfFile;
        private string _fileName;
        private string _OskValue;
        private string _tabletDisplaySerialNumber;
        private bool _useTabletDisplay;
        private System.IO.Pipes.NamedPipeServerStream _pipeServer;
        private System.Threading.Timer _timer;
        private int _confirmationTimeout;
        private bool _CheckUserClose;
        private string _errorMessage;
        private frmMessageBox _dlgMessage;
        private pDocDuoAutomaticOriginator.SecureForm _secureFrm;
        private ShowCommentsForm _showCommentsFrm;
        private TopazTabletCapture.frmSignatureCapture _sigCapDlg;

        // The document.
        private iTextSharp.text.pdf.PdfReader _reader;
        private iTextSharp.text.pdf.PdfStamper _stamper;
        private iTextSharp.text.pdf.XfaForm _xfaform;
        private System.IO.MemoryStream _memoryStream;
        private System.Text.Encoding _encoding;
        private Topaz.MultiPlatformSDK.Embed.PDFDocuments.PDFDocument _pdfDocument;
        private object _certDetails;
        private string _openPwd;
        private bool _openPwdDlg;
        private bool _secureWithOpenPwd;
        private bool _openWithPermissions;
        private bool _setpermissionfail;
        private bool _XFAPresent;
        private SecureOptions _secureOptions;
        private int _currentPageNumber;
        private int _pageNumber;
        private int _totalPagesCount;
        private int _signFieldCount;
        private string _signatureVerificationResult;
        private string _signedDate;
        private string _verifiedDate;
        private string _signerFirstName;
        private string _signerLastName;
        private string _signerEmail;

        // Page drawing and layout.
        private System.Windows.Forms.PictureBox _innerpic;
        private System.Windows.Forms.Panel _pnlDefaultPanel;
        private System.Drawing.Bitmap _Bmp;
        private System.Drawing.Rectangle _borderRect;
        private float _screenDPIX;
        private float _screenDPIY;
        private float _imageDPI;
        private double curPageWidth;
        private double curPageHeight;
        private float pageWidthIn72DPI;
        private float pageHeightIn72DPI;
        private float _picBoxWidth;
        private float _picBoxHeight;
        private float _maxFontSize;
        private int _scrollBarWidth;
        private int _toolStrip3Width;
        private int _orglblScrollWidth;
        private int _orglblZoomWidth;
        private int _orglblPagesWidth;
        private int _orgLlblSep7Width;
        private int _cursorYPos;
        private int _tabIndex;

        // Fields, edits and audit.
        private bool _dirty;
        private bool _formDirty;
        private bool _textBoxDirty;
        private bool _chkBoxDirty;
        private bool _radioBtnDirty;
        private bool _listBoxDirty;
        private bool _comboBoxDirty;
        private bool _textAnnotDirty;
        private bool _lstMultiSelect;
        private bool _createListBoxCtrl;
        private bool _createComboBoxCtrl;
        private string _ControlAuditData;

        // Signing.
        private bool _isSigning;
        private bool _isDocumentSigned;
        private bool _findBlankSignFld;
        private bool _IsClearSign;
        private bool _signTransparency;
        private bool _signMaxEnlargeFactor;
        private float _signFldWidth;
        private float _signFldHeight;
        private float _signFldWidthLimit;
        private float _signFldHeightLimit;
        private int _sigX0;
        private int _sigX1;
        private int _sigY0;
        private int _sigY1;
        private int _X1;
        private int _Y1;
        private float _X2;
        private float _Y2;
        private System.Drawing.Point startP;
        private System.Drawing.Point endP;
        private bool bInnerPicMouseDown;
        private bool bInnerPicMouseMove;
        private bool bDefaultPanelMouseDown;
        private bool bDefaultPanelMouseMove;

        // Pencil ink.
        private bool _IsPencilDraw;
        private bool _isDrawing;
        private Curve _curve;
        private float _pencilWidth;
        private System.DateTime _dateStartTime;
        private System.Collections.Generic.List<System.Drawing.Point[]> _pencilLines;
        private System.Drawing.Point[] _pencilPoints;

        // Pen input without the tablet driver.
        private bool g_bExitThread;
        private bool _btnClickInProgress;
        private System.Threading.Thread tt;
        private RECT captRct;
        private AXIS m_Axis_X;
        private AXIS m_Axis_Y;
        private int m_MaxScreenHeight;
        private int ScreenWidth;
        private int ScreenHeight;
        private int ScreenX;
        private int ScreenY;
        private System.Drawing.Rectangle scrolldown_btn_rect;
        private System.Drawing.Rectangle scrollup_btn_rect;
        private System.Drawing.Rectangle zoomout_btn_rect;
        private System.Drawing.Rectangle zoomin_btn_rect;
        private System.Drawing.Rectangle prevpage_btn_rect;
        private System.Drawing.Rectangle nextpage_btn_rect;
        private System.Drawing.Rectangle clear_btn_rect;
        private System.Drawing.Rectangle cancel_btn_rect;
        private System.Drawing.Rectangle done_btn_rect;
        private System.Drawing.Rectangle inner_pic_rect;

        // Strings from the string table (pDocSignerDuoTD_Strings.xml).
        private string _txtBeforeSign = string.Empty;
        private string _txtAfterSign = string.Empty;
        private string _doneMessageText = string.Empty;
        private string _doneContinue = string.Empty;
        private string _doneCancel = string.Empty;
        private string _cancelMessageText = string.Empty;
        private string _cancelYes = string.Empty;
        private string _cancelNo = string.Empty;
        private string _clearMessageTxt = string.Empty;
        private string _clearYes = string.Empty;
        private string _clearNo = string.Empty;
        private string _startSigning = string.Empty;
        private string _signWindowMessageTxt = string.Empty;
        private string _okSignWindow = string.Empty;
        private string _okBtn = string.Empty;
        private string _clearBtn = string.Empty;
        private string _cancelBtn = string.Empty;
        private string _stringOne = string.Empty;
        private string _stringTwo = string.Empty;
        private string _singleSign = string.Empty;
        private string _okTxtMsg = string.Empty;
        private string _openPwdTitle = string.Empty;
        private string _displayTxtProtectDoc = string.Empty;
        private string _okFrmBtn = string.Empty;
        private string _okButTxt = string.Empty;
        private string _cancelFrmBtn = string.Empty;
        private string _blankPwdTxt = string.Empty;
        private string _wrongPwdTxt = string.Empty;
        private string _promptToSign = string.Empty;
        private string _preSign = string.Empty;
        #endregion
    }
}
