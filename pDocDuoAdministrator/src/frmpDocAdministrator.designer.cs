namespace pDocDuoAdministrator
{
    partial class frmpDocAdministrator
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.TabPage tabDocumentOptions;
        private System.Windows.Forms.TabControl tabAdministrator;
        private System.Windows.Forms.TabPage tabSigner;
        private System.Windows.Forms.GroupBox grpPencil;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.GroupBox grpVersionDetails;
        private System.Windows.Forms.Label lblCopyRight;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.TabPage tabFileNaming;
        private System.Windows.Forms.GroupBox grpConfirmation;
        private System.Windows.Forms.TextBox txtConfirmationMsg;
        private System.Windows.Forms.GroupBox grpDocOptions;
        private System.Windows.Forms.CheckBox chkDocFullPath;
        private System.Windows.Forms.Label lblDefaultDocForOriginator;
        private System.Windows.Forms.Label lblSelectionFolder;
        private System.Windows.Forms.TextBox txtDefaultDocForOriginator;
        private System.Windows.Forms.Button btnDefaultDocForOriginator;
        private System.Windows.Forms.TextBox txtSelectionFolder;
        private System.Windows.Forms.Button btnBrowseSelectFolder;
        private System.Windows.Forms.Label lblStorageFolder;
        private System.Windows.Forms.TextBox txtSaveFolder;
        private System.Windows.Forms.Button btnBrowseSaveFolder;
        private System.Windows.Forms.Label lblInputFolder;
        private System.Windows.Forms.TextBox txtInputFolder;
        private System.Windows.Forms.Button btnBrowseChkAutoOperation;
        private System.Windows.Forms.GroupBox grpSigningSession;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.TextBox txtSigningSessionTimeOut;
        private System.Windows.Forms.Label lblSigningSession;
        private System.Windows.Forms.Button btnInkColor;
        private System.Windows.Forms.Label lblLineInkColor;
        private System.Windows.Forms.Label lblLineColor;
        private System.Windows.Forms.TextBox txtDocName;
        private System.Windows.Forms.RadioButton rdoStandardName;
        private System.Windows.Forms.RadioButton rdoOperatorEnter;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.Label lblFieldRequired;
        private System.Windows.Forms.TextBox txtRoomNumber;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.NumericUpDown numUpDownLineWidth;
        private System.Windows.Forms.Label lblFirstNameMaxLimit;
        private System.Windows.Forms.Label lblDocNameMaxLimit;
        private System.Windows.Forms.Label lblRoomNumMaxLimit;
        private System.Windows.Forms.Label lblLastNameMaxLimit;
        private System.Windows.Forms.TabPage tabOperator;
        private System.Windows.Forms.GroupBox grpDocDisplayOption;
        private System.Windows.Forms.GroupBox grpDocPrinting;
        private System.Windows.Forms.RadioButton rdoPrintNever;
        private System.Windows.Forms.CheckBox chkDisreceivedPDF;
        private System.Windows.Forms.CheckBox chkDisplayPushedPDF;
        private System.Windows.Forms.RadioButton rdoPrintAlways;
        private System.Windows.Forms.RadioButton rdoPrintAsk;
        private System.Windows.Forms.CheckBox chkDisplayPrintDialog;
        private System.Windows.Forms.GroupBox grpScrollBarWidth;
        private System.Windows.Forms.RadioButton rdoScrollWidth;
        private System.Windows.Forms.RadioButton rdoScrollDefaultWidth;
        private System.Windows.Forms.TextBox txtScrollWidth;
        private System.Windows.Forms.RadioButton rdoNoScroll;
        private System.Windows.Forms.Label lblReboot;
        private System.Windows.Forms.TabPage tabIdleDisplay;
        private System.Windows.Forms.GroupBox grpDisplay;
        private System.Windows.Forms.TextBox txtImageFolderPath;
        private System.Windows.Forms.CheckBox chkDisplayVideoPlayerBar;
        private System.Windows.Forms.TextBox txtImagesTimeInterval;
        private System.Windows.Forms.Label lblDisplayTimePeriod;
        private System.Windows.Forms.Button btnBrowseVideo;
        private System.Windows.Forms.TextBox txtVideoPath;
        private System.Windows.Forms.RadioButton rdoVideoScreen;
        private System.Windows.Forms.Button btnBrowseImages;
        private System.Windows.Forms.RadioButton rdoImageScreen;
        private System.Windows.Forms.RadioButton rdoInfoScreen;
        private System.Windows.Forms.GroupBox grpSignCaptureParameters;
        private System.Windows.Forms.Button btnSignInkColor;
        private System.Windows.Forms.Label lblSignInkColor;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.ComboBox cmbSignPosition;
        private System.Windows.Forms.Label lblSignPosition;
        private System.Windows.Forms.GroupBox grpOSK;
        private System.Windows.Forms.RadioButton rdoOSKNotAvailable;
        private System.Windows.Forms.RadioButton rdoOSKAvailable;
        private System.Windows.Forms.GroupBox grpTextToAdd;
        private System.Windows.Forms.GroupBox grpPositionInFileName;
        private System.Windows.Forms.RadioButton rdoPrepend;
        private System.Windows.Forms.RadioButton rdoAppend;
        private System.Windows.Forms.TextBox txtFieldLength;
        private System.Windows.Forms.Label lblTextBoxLength;
        private System.Windows.Forms.RadioButton rdoOptional;
        private System.Windows.Forms.RadioButton rdoRequired;
        private System.Windows.Forms.Label lblInkThickness;
        private System.Windows.Forms.NumericUpDown numUpDownInkThickness;
        private System.Windows.Forms.RadioButton rdoOrgDocName;
        private System.Windows.Forms.RadioButton rdoDocName;
        private System.Windows.Forms.CheckBox chkAddOperatorText;
        private System.Windows.Forms.GroupBox grpStandardName;
        private System.Windows.Forms.TabPage tabAddFields;
        private System.Windows.Forms.GroupBox grpLookupXml;
        private System.Windows.Forms.ListView lstFielddefPairs;
        private System.Windows.Forms.ColumnHeader ClnUniqueIdentifier;
        private System.Windows.Forms.ColumnHeader clnFielddefinitionFile;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnBrowseFieldDefFile;
        private System.Windows.Forms.TextBox txtStaticxmlpath;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtuniqueIdentifier;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grpAutoSignOptions;
        private System.Windows.Forms.Button btnBrowseFieldDefFolder;
        private System.Windows.Forms.TextBox txtFieldDefFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkAddSignField;
        private System.Windows.Forms.Button btnBrowseFileName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox grpOptConfirmation;
        private System.Windows.Forms.RadioButton rdoOptAuto;
        private System.Windows.Forms.RadioButton rdoOptManual;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox grpReqSigFieldsSign;
        private System.Windows.Forms.CheckBox chkReqSign;
        private System.Windows.Forms.GroupBox grpPenOperation;
        private System.Windows.Forms.CheckBox chkMakePenIndipendent;
        private System.Windows.Forms.GroupBox grpDisablePenInput;
        private System.Windows.Forms.CheckBox chkDisablePenInput;
        private System.Windows.Forms.ComboBox cmbGVTDMonitorNumber;
        private System.Windows.Forms.Label lblGVTDMonitorNumber;
        private System.Windows.Forms.Label lblPenOpNote;
        private System.Windows.Forms.RadioButton rdoOptHide;
        private System.Windows.Forms.RadioButton rdbPolling;
        private System.Windows.Forms.RadioButton rdbAutomaticMonitoring;
        private System.Windows.Forms.NumericUpDown pollingNumericDropDown;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.GroupBox grpAppendToFileName;
        private System.Windows.Forms.RadioButton rdoDateSerialNum;
        private System.Windows.Forms.RadioButton rdoDateTime;
        private System.Windows.Forms.RadioButton rdoNone;
        private System.Windows.Forms.CheckBox chkAutomaticConfirmSign;
        private System.Windows.Forms.CheckBox chkDisplayTopazlogo;
        private System.Windows.Forms.CheckBox chkPrinterStatus;
        private System.Windows.Forms.CheckBox chkCancelledDocument;
        private System.Windows.Forms.Label lblCopies;
        private System.Windows.Forms.NumericUpDown numUpDownCopies;
        private System.Windows.Forms.RadioButton rdoDuringSigning;
        private System.Windows.Forms.RadioButton rdoDONESigning;
        private System.Windows.Forms.Label lblDisplayConfirmMessage;
        private System.Windows.Forms.GroupBox grpSignatureStamp;
        private System.Windows.Forms.CheckBox chkShowSignatureStamp;
        private System.Windows.Forms.Label lblFontSize;
        protected internal System.Windows.Forms.NumericUpDown numUpDownFontSize;
        private System.Windows.Forms.RadioButton rdoEnhanced;
        private System.Windows.Forms.RadioButton rdoStandard;
        private System.Windows.Forms.Label lblSignatureFieldPresentation;
        private System.Windows.Forms.TabPage tabMultipleLanguageSupport;
        private System.Windows.Forms.CheckBox chkOtherLangSupport;
        private System.Windows.Forms.GroupBox grpMultipleLangSupport;
        private System.Windows.Forms.RadioButton rdoDisableGemViewDisplay;
        private System.Windows.Forms.CheckBox chkDisableGemViewWhenExit;
        private System.Windows.Forms.CheckBox chkStoreSignDoc;
        private System.Windows.Forms.CheckBox chkIncludeAuditXMLFile;
        private System.Windows.Forms.Timer re_FormLoad;
        private System.Windows.Forms.ToolStripItem _deleteImage;
        private System.Windows.Forms.ToolStripItem _deleteMnu;
        private System.Windows.Forms.ContextMenuStrip _contextImageMnuStrip;
        private System.Windows.Forms.ContextMenuStrip _contextMnuStrip;
    }
}
