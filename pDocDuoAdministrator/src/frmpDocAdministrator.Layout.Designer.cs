using System;
using System.Drawing;
using System.Windows.Forms;

namespace pDocDuoAdministrator
{
    partial class frmpDocAdministrator
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmpDocAdministrator));
            this.tabDocumentOptions = new System.Windows.Forms.TabPage();
            this.grpDocOptions = new System.Windows.Forms.GroupBox();
            this.chkIncludeAuditXMLFile = new System.Windows.Forms.CheckBox();
            this.chkStoreSignDoc = new System.Windows.Forms.CheckBox();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.pollingNumericDropDown = new System.Windows.Forms.NumericUpDown();
            this.rdbPolling = new System.Windows.Forms.RadioButton();
            this.rdbAutomaticMonitoring = new System.Windows.Forms.RadioButton();
            this.lblInputFolder = new System.Windows.Forms.Label();
            this.txtInputFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseChkAutoOperation = new System.Windows.Forms.Button();
            this.chkDocFullPath = new System.Windows.Forms.CheckBox();
            this.lblDefaultDocForOriginator = new System.Windows.Forms.Label();
            this.lblSelectionFolder = new System.Windows.Forms.Label();
            this.txtDefaultDocForOriginator = new System.Windows.Forms.TextBox();
            this.btnDefaultDocForOriginator = new System.Windows.Forms.Button();
            this.txtSelectionFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseSelectFolder = new System.Windows.Forms.Button();
            this.lblStorageFolder = new System.Windows.Forms.Label();
            this.txtSaveFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseSaveFolder = new System.Windows.Forms.Button();
            this.tabAdministrator = new System.Windows.Forms.TabControl();
            this.tabFileNaming = new System.Windows.Forms.TabPage();
            this.grpAppendToFileName = new System.Windows.Forms.GroupBox();
            this.rdoDateSerialNum = new System.Windows.Forms.RadioButton();
            this.rdoDateTime = new System.Windows.Forms.RadioButton();
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.grpStandardName = new System.Windows.Forms.GroupBox();
            this.grpTextToAdd = new System.Windows.Forms.GroupBox();
            this.grpPositionInFileName = new System.Windows.Forms.GroupBox();
            this.rdoPrepend = new System.Windows.Forms.RadioButton();
            this.rdoAppend = new System.Windows.Forms.RadioButton();
            this.txtFieldLength = new System.Windows.Forms.TextBox();
            this.lblTextBoxLength = new System.Windows.Forms.Label();
            this.rdoOptional = new System.Windows.Forms.RadioButton();
            this.rdoRequired = new System.Windows.Forms.RadioButton();
            this.chkAddOperatorText = new System.Windows.Forms.CheckBox();
            this.rdoDocName = new System.Windows.Forms.RadioButton();
            this.rdoOrgDocName = new System.Windows.Forms.RadioButton();
            this.lblDocNameMaxLimit = new System.Windows.Forms.Label();
            this.txtDocName = new System.Windows.Forms.TextBox();
            this.lblRoomNumMaxLimit = new System.Windows.Forms.Label();
            this.lblLastNameMaxLimit = new System.Windows.Forms.Label();
            this.lblFirstNameMaxLimit = new System.Windows.Forms.Label();
            this.lblFieldRequired = new System.Windows.Forms.Label();
            this.txtRoomNumber = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.rdoStandardName = new System.Windows.Forms.RadioButton();
            this.rdoOperatorEnter = new System.Windows.Forms.RadioButton();
            this.tabOperator = new System.Windows.Forms.TabPage();
            this.grpOptConfirmation = new System.Windows.Forms.GroupBox();
            this.chkCancelledDocument = new System.Windows.Forms.CheckBox();
            this.rdoOptHide = new System.Windows.Forms.RadioButton();
            this.rdoOptAuto = new System.Windows.Forms.RadioButton();
            this.rdoOptManual = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.grpDocPrinting = new System.Windows.Forms.GroupBox();
            this.lblCopies = new System.Windows.Forms.Label();
            this.numUpDownCopies = new System.Windows.Forms.NumericUpDown();
            this.chkPrinterStatus = new System.Windows.Forms.CheckBox();
            this.chkDisplayPrintDialog = new System.Windows.Forms.CheckBox();
            this.rdoPrintAlways = new System.Windows.Forms.RadioButton();
            this.rdoPrintAsk = new System.Windows.Forms.RadioButton();
            this.rdoPrintNever = new System.Windows.Forms.RadioButton();
            this.grpDocDisplayOption = new System.Windows.Forms.GroupBox();
            this.chkDisreceivedPDF = new System.Windows.Forms.CheckBox();
            this.chkDisplayPushedPDF = new System.Windows.Forms.CheckBox();
            this.tabSigner = new System.Windows.Forms.TabPage();
            this.grpPenOperation = new System.Windows.Forms.GroupBox();
            this.lblPenOpNote = new System.Windows.Forms.Label();
            this.cmbGVTDMonitorNumber = new System.Windows.Forms.ComboBox();
            this.lblGVTDMonitorNumber = new System.Windows.Forms.Label();
            this.chkMakePenIndipendent = new System.Windows.Forms.CheckBox();
            this.grpReqSigFieldsSign = new System.Windows.Forms.GroupBox();
            this.chkReqSign = new System.Windows.Forms.CheckBox();
            this.grpOSK = new System.Windows.Forms.GroupBox();
            this.rdoOSKNotAvailable = new System.Windows.Forms.RadioButton();
            this.rdoOSKAvailable = new System.Windows.Forms.RadioButton();
            this.grpSignCaptureParameters = new System.Windows.Forms.GroupBox();
            this.rdoEnhanced = new System.Windows.Forms.RadioButton();
            this.rdoStandard = new System.Windows.Forms.RadioButton();
            this.lblSignatureFieldPresentation = new System.Windows.Forms.Label();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.numUpDownFontSize = new System.Windows.Forms.NumericUpDown();
            this.numUpDownInkThickness = new System.Windows.Forms.NumericUpDown();
            this.lblInkThickness = new System.Windows.Forms.Label();
            this.btnSignInkColor = new System.Windows.Forms.Button();
            this.lblSignInkColor = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.cmbSignPosition = new System.Windows.Forms.ComboBox();
            this.lblSignPosition = new System.Windows.Forms.Label();
            this.grpScrollBarWidth = new System.Windows.Forms.GroupBox();
            this.lblReboot = new System.Windows.Forms.Label();
            this.rdoNoScroll = new System.Windows.Forms.RadioButton();
            this.txtScrollWidth = new System.Windows.Forms.TextBox();
            this.rdoScrollWidth = new System.Windows.Forms.RadioButton();
            this.rdoScrollDefaultWidth = new System.Windows.Forms.RadioButton();
            this.grpSigningSession = new System.Windows.Forms.GroupBox();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.txtSigningSessionTimeOut = new System.Windows.Forms.TextBox();
            this.lblSigningSession = new System.Windows.Forms.Label();
            this.grpConfirmation = new System.Windows.Forms.GroupBox();
            this.lblDisplayConfirmMessage = new System.Windows.Forms.Label();
            this.rdoDuringSigning = new System.Windows.Forms.RadioButton();
            this.rdoDONESigning = new System.Windows.Forms.RadioButton();
            this.chkAutomaticConfirmSign = new System.Windows.Forms.CheckBox();
            this.txtConfirmationMsg = new System.Windows.Forms.TextBox();
            this.grpPencil = new System.Windows.Forms.GroupBox();
            this.numUpDownLineWidth = new System.Windows.Forms.NumericUpDown();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.btnInkColor = new System.Windows.Forms.Button();
            this.lblLineInkColor = new System.Windows.Forms.Label();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.tabMultipleLanguageSupport = new System.Windows.Forms.TabPage();
            this.chkOtherLangSupport = new System.Windows.Forms.CheckBox();
            this.grpMultipleLangSupport = new System.Windows.Forms.GroupBox();
            this.tabIdleDisplay = new System.Windows.Forms.TabPage();
            this.grpDisablePenInput = new System.Windows.Forms.GroupBox();
            this.chkDisablePenInput = new System.Windows.Forms.CheckBox();
            this.grpDisplay = new System.Windows.Forms.GroupBox();
            this.rdoDisableGemViewDisplay = new System.Windows.Forms.RadioButton();
            this.chkDisableGemViewWhenExit = new System.Windows.Forms.CheckBox();
            this.chkDisplayTopazlogo = new System.Windows.Forms.CheckBox();
            this.txtImageFolderPath = new System.Windows.Forms.TextBox();
            this.chkDisplayVideoPlayerBar = new System.Windows.Forms.CheckBox();
            this.txtImagesTimeInterval = new System.Windows.Forms.TextBox();
            this.lblDisplayTimePeriod = new System.Windows.Forms.Label();
            this.btnBrowseVideo = new System.Windows.Forms.Button();
            this.txtVideoPath = new System.Windows.Forms.TextBox();
            this.rdoVideoScreen = new System.Windows.Forms.RadioButton();
            this.btnBrowseImages = new System.Windows.Forms.Button();
            this.rdoImageScreen = new System.Windows.Forms.RadioButton();
            this.rdoInfoScreen = new System.Windows.Forms.RadioButton();
            this.tabAddFields = new System.Windows.Forms.TabPage();
            this.grpSignatureStamp = new System.Windows.Forms.GroupBox();
            this.chkShowSignatureStamp = new System.Windows.Forms.CheckBox();
            this.grpLookupXml = new System.Windows.Forms.GroupBox();
            this.btnBrowseFileName = new System.Windows.Forms.Button();
            this.lstFielddefPairs = new System.Windows.Forms.ListView();
            this.ClnUniqueIdentifier = new System.Windows.Forms.ColumnHeader();
            this.clnFielddefinitionFile = new System.Windows.Forms.ColumnHeader();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBrowseFieldDefFile = new System.Windows.Forms.Button();
            this.txtStaticxmlpath = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.txtuniqueIdentifier = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpAutoSignOptions = new System.Windows.Forms.GroupBox();
            this.btnBrowseFieldDefFolder = new System.Windows.Forms.Button();
            this.txtFieldDefFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkAddSignField = new System.Windows.Forms.CheckBox();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.grpVersionDetails = new System.Windows.Forms.GroupBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.re_FormLoad = new System.Windows.Forms.Timer(this.components);
            this.tabDocumentOptions.SuspendLayout();
            this.grpDocOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollingNumericDropDown)).BeginInit();
            this.tabAdministrator.SuspendLayout();
            this.tabFileNaming.SuspendLayout();
            this.grpAppendToFileName.SuspendLayout();
            this.grpStandardName.SuspendLayout();
            this.grpTextToAdd.SuspendLayout();
            this.grpPositionInFileName.SuspendLayout();
            this.tabOperator.SuspendLayout();
            this.grpOptConfirmation.SuspendLayout();
            this.grpDocPrinting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownCopies)).BeginInit();
            this.grpDocDisplayOption.SuspendLayout();
            this.tabSigner.SuspendLayout();
            this.grpPenOperation.SuspendLayout();
            this.grpReqSigFieldsSign.SuspendLayout();
            this.grpOSK.SuspendLayout();
            this.grpSignCaptureParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownInkThickness)).BeginInit();
            this.grpScrollBarWidth.SuspendLayout();
            this.grpSigningSession.SuspendLayout();
            this.grpConfirmation.SuspendLayout();
            this.grpPencil.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownLineWidth)).BeginInit();
            this.tabMultipleLanguageSupport.SuspendLayout();
            this.tabIdleDisplay.SuspendLayout();
            this.grpDisablePenInput.SuspendLayout();
            this.grpDisplay.SuspendLayout();
            this.tabAddFields.SuspendLayout();
            this.grpSignatureStamp.SuspendLayout();
            this.grpLookupXml.SuspendLayout();
            this.grpAutoSignOptions.SuspendLayout();
            this.tabAbout.SuspendLayout();
            this.grpVersionDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDocumentOptions
            // 
            this.tabDocumentOptions.Controls.Add(this.grpDocOptions);
            this.tabDocumentOptions.Location = new System.Drawing.Point(4, 22);
            this.tabDocumentOptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabDocumentOptions.Name = "tabDocumentOptions";
            this.tabDocumentOptions.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabDocumentOptions.Size = new System.Drawing.Size(568, 620);
            this.tabDocumentOptions.TabIndex = 0;
            this.tabDocumentOptions.Text = "Document Options";
            this.tabDocumentOptions.UseVisualStyleBackColor = true;
            // 
            // grpDocOptions
            // 
            this.grpDocOptions.Controls.Add(this.chkIncludeAuditXMLFile);
            this.grpDocOptions.Controls.Add(this.chkStoreSignDoc);
            this.grpDocOptions.Controls.Add(this.lblSeconds);
            this.grpDocOptions.Controls.Add(this.pollingNumericDropDown);
            this.grpDocOptions.Controls.Add(this.rdbPolling);
            this.grpDocOptions.Controls.Add(this.rdbAutomaticMonitoring);
            this.grpDocOptions.Controls.Add(this.lblInputFolder);
            this.grpDocOptions.Controls.Add(this.txtInputFolder);
            this.grpDocOptions.Controls.Add(this.btnBrowseChkAutoOperation);
            this.grpDocOptions.Controls.Add(this.chkDocFullPath);
            this.grpDocOptions.Controls.Add(this.lblDefaultDocForOriginator);
            this.grpDocOptions.Controls.Add(this.lblSelectionFolder);
            this.grpDocOptions.Controls.Add(this.txtDefaultDocForOriginator);
            this.grpDocOptions.Controls.Add(this.btnDefaultDocForOriginator);
            this.grpDocOptions.Controls.Add(this.txtSelectionFolder);
            this.grpDocOptions.Controls.Add(this.btnBrowseSelectFolder);
            this.grpDocOptions.Controls.Add(this.lblStorageFolder);
            this.grpDocOptions.Controls.Add(this.txtSaveFolder);
            this.grpDocOptions.Controls.Add(this.btnBrowseSaveFolder);
            this.grpDocOptions.Location = new System.Drawing.Point(38, 14);
            this.grpDocOptions.Name = "grpDocOptions";
            this.grpDocOptions.Size = new System.Drawing.Size(491, 450);
            this.grpDocOptions.TabIndex = 6;
            this.grpDocOptions.TabStop = false;
            // 
            // chkIncludeAuditXMLFile
            // 
            this.chkIncludeAuditXMLFile.AutoSize = true;
            this.chkIncludeAuditXMLFile.Location = new System.Drawing.Point(24, 82);
            this.chkIncludeAuditXMLFile.Name = "chkIncludeAuditXMLFile";
            this.chkIncludeAuditXMLFile.Size = new System.Drawing.Size(172, 17);
            this.chkIncludeAuditXMLFile.TabIndex = 33;
            this.chkIncludeAuditXMLFile.Text = "Include the audit trail XML files";
            this.chkIncludeAuditXMLFile.UseVisualStyleBackColor = true;
            // 
            // chkStoreSignDoc
            // 
            this.chkStoreSignDoc.AutoSize = true;
            this.chkStoreSignDoc.Location = new System.Drawing.Point(24, 114);
            this.chkStoreSignDoc.Name = "chkStoreSignDoc";
            this.chkStoreSignDoc.Size = new System.Drawing.Size(345, 17);
            this.chkStoreSignDoc.TabIndex = 32;
            this.chkStoreSignDoc.Text = "Save a copy of completed documents in the internal storage folder";
            this.chkStoreSignDoc.UseVisualStyleBackColor = true;
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(121, 403);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(46, 13);
            this.lblSeconds.TabIndex = 28;
            this.lblSeconds.Text = "seconds";
            // 
            // pollingNumericDropDown
            // 
            this.pollingNumericDropDown.Enabled = false;
            this.pollingNumericDropDown.Location = new System.Drawing.Point(80, 400);
            this.pollingNumericDropDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.pollingNumericDropDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pollingNumericDropDown.Name = "pollingNumericDropDown";
            this.pollingNumericDropDown.ReadOnly = true;
            this.pollingNumericDropDown.Size = new System.Drawing.Size(35, 21);
            this.pollingNumericDropDown.TabIndex = 11;
            this.pollingNumericDropDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // rdbPolling
            // 
            this.rdbPolling.AutoSize = true;
            this.rdbPolling.Location = new System.Drawing.Point(24, 399);
            this.rdbPolling.Name = "rdbPolling";
            this.rdbPolling.Size = new System.Drawing.Size(55, 17);
            this.rdbPolling.TabIndex = 10;
            this.rdbPolling.Text = "Polling";
            this.rdbPolling.UseVisualStyleBackColor = true;
            this.rdbPolling.CheckedChanged += new System.EventHandler(this.rdbPolling_CheckedChanged);
            // 
            // rdbAutomaticMonitoring
            // 
            this.rdbAutomaticMonitoring.AutoSize = true;
            this.rdbAutomaticMonitoring.Checked = true;
            this.rdbAutomaticMonitoring.Location = new System.Drawing.Point(24, 371);
            this.rdbAutomaticMonitoring.Name = "rdbAutomaticMonitoring";
            this.rdbAutomaticMonitoring.Size = new System.Drawing.Size(126, 17);
            this.rdbAutomaticMonitoring.TabIndex = 9;
            this.rdbAutomaticMonitoring.TabStop = true;
            this.rdbAutomaticMonitoring.Text = "Automatic monitoring";
            this.rdbAutomaticMonitoring.UseVisualStyleBackColor = true;
            // 
            // lblInputFolder
            // 
            this.lblInputFolder.AutoSize = true;
            this.lblInputFolder.Location = new System.Drawing.Point(12, 309);
            this.lblInputFolder.Name = "lblInputFolder";
            this.lblInputFolder.Size = new System.Drawing.Size(227, 13);
            this.lblInputFolder.TabIndex = 24;
            this.lblInputFolder.Text = "Input folder to check for automatic operation:";
            // 
            // txtInputFolder
            // 
            this.txtInputFolder.Location = new System.Drawing.Point(11, 333);
            this.txtInputFolder.Name = "txtInputFolder";
            this.txtInputFolder.Size = new System.Drawing.Size(301, 21);
            this.txtInputFolder.TabIndex = 7;
            // 
            // btnBrowseChkAutoOperation
            // 
            this.btnBrowseChkAutoOperation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBrowseChkAutoOperation.Location = new System.Drawing.Point(321, 332);
            this.btnBrowseChkAutoOperation.Name = "btnBrowseChkAutoOperation";
            this.btnBrowseChkAutoOperation.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseChkAutoOperation.TabIndex = 8;
            this.btnBrowseChkAutoOperation.Text = "Browse";
            this.btnBrowseChkAutoOperation.UseVisualStyleBackColor = true;
            this.btnBrowseChkAutoOperation.Click += new System.EventHandler(this.btnBrowseChkAutoOperation_Click);
            // 
            // chkDocFullPath
            // 
            this.chkDocFullPath.AutoSize = true;
            this.chkDocFullPath.Location = new System.Drawing.Point(24, 273);
            this.chkDocFullPath.MaximumSize = new System.Drawing.Size(0, 60);
            this.chkDocFullPath.Name = "chkDocFullPath";
            this.chkDocFullPath.Size = new System.Drawing.Size(251, 17);
            this.chkDocFullPath.TabIndex = 12;
            this.chkDocFullPath.Text = "Display full document path in Manual Originator";
            this.chkDocFullPath.UseVisualStyleBackColor = true;
            // 
            // lblDefaultDocForOriginator
            // 
            this.lblDefaultDocForOriginator.AutoSize = true;
            this.lblDefaultDocForOriginator.Location = new System.Drawing.Point(11, 216);
            this.lblDefaultDocForOriginator.Name = "lblDefaultDocForOriginator";
            this.lblDefaultDocForOriginator.Size = new System.Drawing.Size(286, 13);
            this.lblDefaultDocForOriginator.TabIndex = 15;
            this.lblDefaultDocForOriginator.Text = "Default document in selection folder for manual operation:";
            // 
            // lblSelectionFolder
            // 
            this.lblSelectionFolder.AutoSize = true;
            this.lblSelectionFolder.Location = new System.Drawing.Point(11, 151);
            this.lblSelectionFolder.Name = "lblSelectionFolder";
            this.lblSelectionFolder.Size = new System.Drawing.Size(188, 13);
            this.lblSelectionFolder.TabIndex = 15;
            this.lblSelectionFolder.Text = "Selection folder for manual operation:";
            // 
            // txtDefaultDocForOriginator
            // 
            this.txtDefaultDocForOriginator.Location = new System.Drawing.Point(11, 238);
            this.txtDefaultDocForOriginator.Name = "txtDefaultDocForOriginator";
            this.txtDefaultDocForOriginator.ReadOnly = true;
            this.txtDefaultDocForOriginator.Size = new System.Drawing.Size(301, 21);
            this.txtDefaultDocForOriginator.TabIndex = 5;
            // 
            // btnDefaultDocForOriginator
            // 
            this.btnDefaultDocForOriginator.Location = new System.Drawing.Point(321, 237);
            this.btnDefaultDocForOriginator.Name = "btnDefaultDocForOriginator";
            this.btnDefaultDocForOriginator.Size = new System.Drawing.Size(85, 23);
            this.btnDefaultDocForOriginator.TabIndex = 6;
            this.btnDefaultDocForOriginator.Text = "Browse";
            this.btnDefaultDocForOriginator.UseVisualStyleBackColor = true;
            this.btnDefaultDocForOriginator.Click += new System.EventHandler(this.btnSelDefaultOriginator_Click);
            // 
            // txtSelectionFolder
            // 
            this.txtSelectionFolder.Location = new System.Drawing.Point(11, 174);
            this.txtSelectionFolder.Name = "txtSelectionFolder";
            this.txtSelectionFolder.ReadOnly = true;
            this.txtSelectionFolder.Size = new System.Drawing.Size(301, 21);
            this.txtSelectionFolder.TabIndex = 3;
            // 
            // btnBrowseSelectFolder
            // 
            this.btnBrowseSelectFolder.Location = new System.Drawing.Point(320, 173);
            this.btnBrowseSelectFolder.Name = "btnBrowseSelectFolder";
            this.btnBrowseSelectFolder.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseSelectFolder.TabIndex = 4;
            this.btnBrowseSelectFolder.Text = "Browse";
            this.btnBrowseSelectFolder.UseVisualStyleBackColor = true;
            this.btnBrowseSelectFolder.Click += new System.EventHandler(this.btnBrowseSelectFolder_Click);
            // 
            // lblStorageFolder
            // 
            this.lblStorageFolder.AutoSize = true;
            this.lblStorageFolder.Location = new System.Drawing.Point(11, 25);
            this.lblStorageFolder.Name = "lblStorageFolder";
            this.lblStorageFolder.Size = new System.Drawing.Size(204, 13);
            this.lblStorageFolder.TabIndex = 12;
            this.lblStorageFolder.Text = "Storage folder for completed documents:";
            // 
            // txtSaveFolder
            // 
            this.txtSaveFolder.Location = new System.Drawing.Point(11, 48);
            this.txtSaveFolder.Name = "txtSaveFolder";
            this.txtSaveFolder.Size = new System.Drawing.Size(301, 21);
            this.txtSaveFolder.TabIndex = 1;
            // 
            // btnBrowseSaveFolder
            // 
            this.btnBrowseSaveFolder.Location = new System.Drawing.Point(320, 47);
            this.btnBrowseSaveFolder.Name = "btnBrowseSaveFolder";
            this.btnBrowseSaveFolder.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseSaveFolder.TabIndex = 2;
            this.btnBrowseSaveFolder.Text = "Browse";
            this.btnBrowseSaveFolder.UseVisualStyleBackColor = true;
            this.btnBrowseSaveFolder.Click += new System.EventHandler(this.btnBrowseSaveFolder_Click);
            // 
            // tabAdministrator
            // 
            this.tabAdministrator.Controls.Add(this.tabDocumentOptions);
            this.tabAdministrator.Controls.Add(this.tabFileNaming);
            this.tabAdministrator.Controls.Add(this.tabOperator);
            this.tabAdministrator.Controls.Add(this.tabSigner);
            this.tabAdministrator.Controls.Add(this.tabMultipleLanguageSupport);
            this.tabAdministrator.Controls.Add(this.tabIdleDisplay);
            this.tabAdministrator.Controls.Add(this.tabAddFields);
            this.tabAdministrator.Controls.Add(this.tabAbout);
            this.tabAdministrator.Location = new System.Drawing.Point(15, 9);
            this.tabAdministrator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabAdministrator.Name = "tabAdministrator";
            this.tabAdministrator.SelectedIndex = 0;
            this.tabAdministrator.Size = new System.Drawing.Size(576, 646);
            this.tabAdministrator.TabIndex = 1;
            // 
            // tabFileNaming
            // 
            this.tabFileNaming.Controls.Add(this.grpAppendToFileName);
            this.tabFileNaming.Controls.Add(this.label6);
            this.tabFileNaming.Controls.Add(this.label5);
            this.tabFileNaming.Controls.Add(this.label4);
            this.tabFileNaming.Controls.Add(this.grpStandardName);
            this.tabFileNaming.Controls.Add(this.lblRoomNumMaxLimit);
            this.tabFileNaming.Controls.Add(this.lblLastNameMaxLimit);
            this.tabFileNaming.Controls.Add(this.lblFirstNameMaxLimit);
            this.tabFileNaming.Controls.Add(this.lblFieldRequired);
            this.tabFileNaming.Controls.Add(this.txtRoomNumber);
            this.tabFileNaming.Controls.Add(this.txtLastName);
            this.tabFileNaming.Controls.Add(this.txtFirstName);
            this.tabFileNaming.Controls.Add(this.rdoStandardName);
            this.tabFileNaming.Controls.Add(this.rdoOperatorEnter);
            this.tabFileNaming.Location = new System.Drawing.Point(4, 22);
            this.tabFileNaming.Name = "tabFileNaming";
            this.tabFileNaming.Size = new System.Drawing.Size(568, 620);
            this.tabFileNaming.TabIndex = 5;
            this.tabFileNaming.Text = "File Naming";
            this.tabFileNaming.UseVisualStyleBackColor = true;
            // 
            // grpAppendToFileName
            // 
            this.grpAppendToFileName.Controls.Add(this.rdoDateSerialNum);
            this.grpAppendToFileName.Controls.Add(this.rdoDateTime);
            this.grpAppendToFileName.Controls.Add(this.rdoNone);
            this.grpAppendToFileName.Location = new System.Drawing.Point(56, 460);
            this.grpAppendToFileName.Name = "grpAppendToFileName";
            this.grpAppendToFileName.Size = new System.Drawing.Size(445, 119);
            this.grpAppendToFileName.TabIndex = 18;
            this.grpAppendToFileName.TabStop = false;
            this.grpAppendToFileName.Text = "Information to Append to File Name";
            // 
            // rdoDateSerialNum
            // 
            this.rdoDateSerialNum.AutoSize = true;
            this.rdoDateSerialNum.Location = new System.Drawing.Point(17, 77);
            this.rdoDateSerialNum.Name = "rdoDateSerialNum";
            this.rdoDateSerialNum.Size = new System.Drawing.Size(136, 17);
            this.rdoDateSerialNum.TabIndex = 21;
            this.rdoDateSerialNum.Text = "Date and serial number";
            this.rdoDateSerialNum.UseVisualStyleBackColor = true;
            this.rdoDateSerialNum.Click += new System.EventHandler(this.rdoDateSerialNum_Click);
            // 
            // rdoDateTime
            // 
            this.rdoDateTime.AutoSize = true;
            this.rdoDateTime.Checked = true;
            this.rdoDateTime.Location = new System.Drawing.Point(17, 50);
            this.rdoDateTime.Name = "rdoDateTime";
            this.rdoDateTime.Size = new System.Drawing.Size(92, 17);
            this.rdoDateTime.TabIndex = 20;
            this.rdoDateTime.TabStop = true;
            this.rdoDateTime.Text = "Date and time";
            this.rdoDateTime.UseVisualStyleBackColor = true;
            this.rdoDateTime.Click += new System.EventHandler(this.rdoDateTime_Click);
            // 
            // rdoNone
            // 
            this.rdoNone.AutoSize = true;
            this.rdoNone.Location = new System.Drawing.Point(17, 23);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Size = new System.Drawing.Size(50, 17);
            this.rdoNone.TabIndex = 19;
            this.rdoNone.Text = "None";
            this.rdoNone.UseVisualStyleBackColor = true;
            this.rdoNone.CheckedChanged += new System.EventHandler(this.rdoNone_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(80, 416);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 49;
            this.label6.Text = "Field 3:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(80, 379);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 48;
            this.label5.Text = "Field 2:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(80, 345);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 47;
            this.label4.Text = "Field 1:";
            // 
            // grpStandardName
            // 
            this.grpStandardName.Controls.Add(this.grpTextToAdd);
            this.grpStandardName.Controls.Add(this.chkAddOperatorText);
            this.grpStandardName.Controls.Add(this.rdoDocName);
            this.grpStandardName.Controls.Add(this.rdoOrgDocName);
            this.grpStandardName.Controls.Add(this.lblDocNameMaxLimit);
            this.grpStandardName.Controls.Add(this.txtDocName);
            this.grpStandardName.Location = new System.Drawing.Point(83, 43);
            this.grpStandardName.Name = "grpStandardName";
            this.grpStandardName.Size = new System.Drawing.Size(416, 230);
            this.grpStandardName.TabIndex = 2;
            this.grpStandardName.TabStop = false;
            // 
            // grpTextToAdd
            // 
            this.grpTextToAdd.Controls.Add(this.grpPositionInFileName);
            this.grpTextToAdd.Controls.Add(this.txtFieldLength);
            this.grpTextToAdd.Controls.Add(this.lblTextBoxLength);
            this.grpTextToAdd.Controls.Add(this.rdoOptional);
            this.grpTextToAdd.Controls.Add(this.rdoRequired);
            this.grpTextToAdd.Location = new System.Drawing.Point(54, 94);
            this.grpTextToAdd.Name = "grpTextToAdd";
            this.grpTextToAdd.Size = new System.Drawing.Size(255, 126);
            this.grpTextToAdd.TabIndex = 7;
            this.grpTextToAdd.TabStop = false;
            // 
            // grpPositionInFileName
            // 
            this.grpPositionInFileName.Controls.Add(this.rdoPrepend);
            this.grpPositionInFileName.Controls.Add(this.rdoAppend);
            this.grpPositionInFileName.Location = new System.Drawing.Point(14, 65);
            this.grpPositionInFileName.Name = "grpPositionInFileName";
            this.grpPositionInFileName.Size = new System.Drawing.Size(226, 52);
            this.grpPositionInFileName.TabIndex = 11;
            this.grpPositionInFileName.TabStop = false;
            this.grpPositionInFileName.Text = "Position In Document Name";
            // 
            // rdoPrepend
            // 
            this.rdoPrepend.AutoSize = true;
            this.rdoPrepend.Location = new System.Drawing.Point(139, 21);
            this.rdoPrepend.Name = "rdoPrepend";
            this.rdoPrepend.Size = new System.Drawing.Size(65, 17);
            this.rdoPrepend.TabIndex = 13;
            this.rdoPrepend.Text = "Prepend";
            this.rdoPrepend.UseVisualStyleBackColor = true;
            // 
            // rdoAppend
            // 
            this.rdoAppend.AutoSize = true;
            this.rdoAppend.Location = new System.Drawing.Point(31, 21);
            this.rdoAppend.Name = "rdoAppend";
            this.rdoAppend.Size = new System.Drawing.Size(62, 17);
            this.rdoAppend.TabIndex = 12;
            this.rdoAppend.Text = "Append";
            this.rdoAppend.UseVisualStyleBackColor = true;
            // 
            // txtFieldLength
            // 
            this.txtFieldLength.Location = new System.Drawing.Point(160, 40);
            this.txtFieldLength.MaxLength = 2;
            this.txtFieldLength.Name = "txtFieldLength";
            this.txtFieldLength.Size = new System.Drawing.Size(33, 21);
            this.txtFieldLength.TabIndex = 10;
            this.txtFieldLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFieldLength_KeyPress);
            // 
            // lblTextBoxLength
            // 
            this.lblTextBoxLength.AutoSize = true;
            this.lblTextBoxLength.Location = new System.Drawing.Point(11, 43);
            this.lblTextBoxLength.Name = "lblTextBoxLength";
            this.lblTextBoxLength.Size = new System.Drawing.Size(147, 13);
            this.lblTextBoxLength.TabIndex = 3;
            this.lblTextBoxLength.Text = "Maximum length of text field:";
            // 
            // rdoOptional
            // 
            this.rdoOptional.AutoSize = true;
            this.rdoOptional.Location = new System.Drawing.Point(110, 17);
            this.rdoOptional.Name = "rdoOptional";
            this.rdoOptional.Size = new System.Drawing.Size(65, 17);
            this.rdoOptional.TabIndex = 9;
            this.rdoOptional.Text = "Optional";
            this.rdoOptional.UseVisualStyleBackColor = true;
            this.rdoOptional.CheckedChanged += new System.EventHandler(this.rdoOptional_CheckedChanged);
            // 
            // rdoRequired
            // 
            this.rdoRequired.AutoSize = true;
            this.rdoRequired.Location = new System.Drawing.Point(14, 17);
            this.rdoRequired.Name = "rdoRequired";
            this.rdoRequired.Size = new System.Drawing.Size(68, 17);
            this.rdoRequired.TabIndex = 8;
            this.rdoRequired.Text = "Required";
            this.rdoRequired.UseVisualStyleBackColor = true;
            this.rdoRequired.CheckedChanged += new System.EventHandler(this.rdoRequired_CheckedChanged);
            // 
            // chkAddOperatorText
            // 
            this.chkAddOperatorText.AutoSize = true;
            this.chkAddOperatorText.Location = new System.Drawing.Point(11, 71);
            this.chkAddOperatorText.Name = "chkAddOperatorText";
            this.chkAddOperatorText.Size = new System.Drawing.Size(250, 17);
            this.chkAddOperatorText.TabIndex = 6;
            this.chkAddOperatorText.Text = "Add operator specified text to document name";
            this.chkAddOperatorText.UseVisualStyleBackColor = true;
            this.chkAddOperatorText.CheckedChanged += new System.EventHandler(this.chkAddOperatorText_CheckedChanged);
            // 
            // rdoDocName
            // 
            this.rdoDocName.AutoSize = true;
            this.rdoDocName.Location = new System.Drawing.Point(11, 40);
            this.rdoDocName.Name = "rdoDocName";
            this.rdoDocName.Size = new System.Drawing.Size(142, 17);
            this.rdoDocName.TabIndex = 4;
            this.rdoDocName.Text = "Use this document name";
            this.rdoDocName.UseVisualStyleBackColor = true;
            this.rdoDocName.CheckedChanged += new System.EventHandler(this.rdoDocName_CheckedChanged);
            // 
            // rdoOrgDocName
            // 
            this.rdoOrgDocName.AutoSize = true;
            this.rdoOrgDocName.Location = new System.Drawing.Point(11, 14);
            this.rdoOrgDocName.Name = "rdoOrgDocName";
            this.rdoOrgDocName.Size = new System.Drawing.Size(159, 17);
            this.rdoOrgDocName.TabIndex = 3;
            this.rdoOrgDocName.Text = "Use original document name";
            this.rdoOrgDocName.UseVisualStyleBackColor = true;
            this.rdoOrgDocName.CheckedChanged += new System.EventHandler(this.rdoOrgDocName_CheckedChanged);
            // 
            // lblDocNameMaxLimit
            // 
            this.lblDocNameMaxLimit.AutoSize = true;
            this.lblDocNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDocNameMaxLimit.Location = new System.Drawing.Point(346, 41);
            this.lblDocNameMaxLimit.Name = "lblDocNameMaxLimit";
            this.lblDocNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblDocNameMaxLimit.TabIndex = 40;
            this.lblDocNameMaxLimit.Text = "(max 50)";
            // 
            // txtDocName
            // 
            this.txtDocName.Location = new System.Drawing.Point(156, 38);
            this.txtDocName.MaxLength = 50;
            this.txtDocName.Name = "txtDocName";
            this.txtDocName.Size = new System.Drawing.Size(188, 21);
            this.txtDocName.TabIndex = 5;
            this.txtDocName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocName_KeyPress);
            // 
            // lblRoomNumMaxLimit
            // 
            this.lblRoomNumMaxLimit.AutoSize = true;
            this.lblRoomNumMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRoomNumMaxLimit.Location = new System.Drawing.Point(389, 416);
            this.lblRoomNumMaxLimit.Name = "lblRoomNumMaxLimit";
            this.lblRoomNumMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblRoomNumMaxLimit.TabIndex = 39;
            this.lblRoomNumMaxLimit.Text = "(max 15)";
            // 
            // lblLastNameMaxLimit
            // 
            this.lblLastNameMaxLimit.AutoSize = true;
            this.lblLastNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastNameMaxLimit.Location = new System.Drawing.Point(389, 379);
            this.lblLastNameMaxLimit.Name = "lblLastNameMaxLimit";
            this.lblLastNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblLastNameMaxLimit.TabIndex = 38;
            this.lblLastNameMaxLimit.Text = "(max 15)";
            // 
            // lblFirstNameMaxLimit
            // 
            this.lblFirstNameMaxLimit.AutoSize = true;
            this.lblFirstNameMaxLimit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstNameMaxLimit.Location = new System.Drawing.Point(389, 345);
            this.lblFirstNameMaxLimit.Name = "lblFirstNameMaxLimit";
            this.lblFirstNameMaxLimit.Size = new System.Drawing.Size(59, 13);
            this.lblFirstNameMaxLimit.TabIndex = 37;
            this.lblFirstNameMaxLimit.Text = "(max 15)";
            // 
            // lblFieldRequired
            // 
            this.lblFieldRequired.AutoSize = true;
            this.lblFieldRequired.Location = new System.Drawing.Point(71, 320);
            this.lblFieldRequired.Name = "lblFieldRequired";
            this.lblFieldRequired.Size = new System.Drawing.Size(155, 13);
            this.lblFieldRequired.TabIndex = 36;
            this.lblFieldRequired.Text = "Fields required to name the file";
            // 
            // txtRoomNumber
            // 
            this.txtRoomNumber.Location = new System.Drawing.Point(125, 414);
            this.txtRoomNumber.MaxLength = 15;
            this.txtRoomNumber.Name = "txtRoomNumber";
            this.txtRoomNumber.Size = new System.Drawing.Size(258, 21);
            this.txtRoomNumber.TabIndex = 17;
            this.txtRoomNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRoomNumber_KeyPress);
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(125, 377);
            this.txtLastName.MaxLength = 15;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(258, 21);
            this.txtLastName.TabIndex = 16;
            this.txtLastName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLastName_KeyPress);
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(125, 343);
            this.txtFirstName.MaxLength = 15;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(258, 21);
            this.txtFirstName.TabIndex = 15;
            this.txtFirstName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFirstName_KeyPress);
            // 
            // rdoStandardName
            // 
            this.rdoStandardName.AutoSize = true;
            this.rdoStandardName.Location = new System.Drawing.Point(54, 20);
            this.rdoStandardName.Name = "rdoStandardName";
            this.rdoStandardName.Size = new System.Drawing.Size(193, 17);
            this.rdoStandardName.TabIndex = 1;
            this.rdoStandardName.Text = "Use standard name for each signer";
            this.rdoStandardName.UseVisualStyleBackColor = true;
            this.rdoStandardName.CheckedChanged += new System.EventHandler(this.rdoStandardName_CheckedChanged);
            // 
            // rdoOperatorEnter
            // 
            this.rdoOperatorEnter.AutoSize = true;
            this.rdoOperatorEnter.Location = new System.Drawing.Point(54, 290);
            this.rdoOperatorEnter.Name = "rdoOperatorEnter";
            this.rdoOperatorEnter.Size = new System.Drawing.Size(235, 17);
            this.rdoOperatorEnter.TabIndex = 14;
            this.rdoOperatorEnter.Text = "Operator enters information for each signer";
            this.rdoOperatorEnter.UseVisualStyleBackColor = true;
            this.rdoOperatorEnter.CheckedChanged += new System.EventHandler(this.rdoOperatorEnter_CheckedChanged);
            // 
            // tabOperator
            // 
            this.tabOperator.Controls.Add(this.grpOptConfirmation);
            this.tabOperator.Controls.Add(this.grpDocPrinting);
            this.tabOperator.Controls.Add(this.grpDocDisplayOption);
            this.tabOperator.Location = new System.Drawing.Point(4, 22);
            this.tabOperator.Name = "tabOperator";
            this.tabOperator.Size = new System.Drawing.Size(568, 620);
            this.tabOperator.TabIndex = 6;
            this.tabOperator.Text = "Operator";
            this.tabOperator.UseVisualStyleBackColor = true;
            // 
            // grpOptConfirmation
            // 
            this.grpOptConfirmation.Controls.Add(this.chkCancelledDocument);
            this.grpOptConfirmation.Controls.Add(this.rdoOptHide);
            this.grpOptConfirmation.Controls.Add(this.rdoOptAuto);
            this.grpOptConfirmation.Controls.Add(this.rdoOptManual);
            this.grpOptConfirmation.Controls.Add(this.label7);
            this.grpOptConfirmation.Location = new System.Drawing.Point(38, 369);
            this.grpOptConfirmation.Name = "grpOptConfirmation";
            this.grpOptConfirmation.Size = new System.Drawing.Size(491, 214);
            this.grpOptConfirmation.TabIndex = 9;
            this.grpOptConfirmation.TabStop = false;
            this.grpOptConfirmation.Text = "Operator Confirmation";
            // 
            // chkCancelledDocument
            // 
            this.chkCancelledDocument.AutoSize = true;
            this.chkCancelledDocument.Location = new System.Drawing.Point(25, 169);
            this.chkCancelledDocument.Name = "chkCancelledDocument";
            this.chkCancelledDocument.Size = new System.Drawing.Size(322, 17);
            this.chkCancelledDocument.TabIndex = 13;
            this.chkCancelledDocument.Text = "Require manual operator confirmation of cancelled documents";
            this.chkCancelledDocument.UseVisualStyleBackColor = true;
            // 
            // rdoOptHide
            // 
            this.rdoOptHide.AutoSize = true;
            this.rdoOptHide.Location = new System.Drawing.Point(25, 128);
            this.rdoOptHide.Name = "rdoOptHide";
            this.rdoOptHide.Size = new System.Drawing.Size(368, 17);
            this.rdoOptHide.TabIndex = 12;
            this.rdoOptHide.TabStop = true;
            this.rdoOptHide.Text = "Do not display operator confirmation window, and confirm automatically";
            this.rdoOptHide.UseVisualStyleBackColor = true;
            // 
            // rdoOptAuto
            // 
            this.rdoOptAuto.AutoSize = true;
            this.rdoOptAuto.Location = new System.Drawing.Point(25, 101);
            this.rdoOptAuto.Name = "rdoOptAuto";
            this.rdoOptAuto.Size = new System.Drawing.Size(334, 17);
            this.rdoOptAuto.TabIndex = 11;
            this.rdoOptAuto.TabStop = true;
            this.rdoOptAuto.Text = "Display operator confirmation window, and confirm automatically";
            this.rdoOptAuto.UseVisualStyleBackColor = true;
            // 
            // rdoOptManual
            // 
            this.rdoOptManual.AutoSize = true;
            this.rdoOptManual.Location = new System.Drawing.Point(25, 74);
            this.rdoOptManual.Name = "rdoOptManual";
            this.rdoOptManual.Size = new System.Drawing.Size(411, 17);
            this.rdoOptManual.TabIndex = 10;
            this.rdoOptManual.TabStop = true;
            this.rdoOptManual.Text = "Display operator confirmation window, and require manual operator confirmation";
            this.rdoOptManual.UseVisualStyleBackColor = true;
            this.rdoOptManual.CheckedChanged += new System.EventHandler(this.rdoOptManual_CheckedChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(22, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(409, 44);
            this.label7.TabIndex = 0;
            this.label7.Text = "When using the Automatic Originator in the case where no other operator entry is " +
                "required after the signer completes the document";
            // 
            // grpDocPrinting
            // 
            this.grpDocPrinting.Controls.Add(this.lblCopies);
            this.grpDocPrinting.Controls.Add(this.numUpDownCopies);
            this.grpDocPrinting.Controls.Add(this.chkPrinterStatus);
            this.grpDocPrinting.Controls.Add(this.chkDisplayPrintDialog);
            this.grpDocPrinting.Controls.Add(this.rdoPrintAlways);
            this.grpDocPrinting.Controls.Add(this.rdoPrintAsk);
            this.grpDocPrinting.Controls.Add(this.rdoPrintNever);
            this.grpDocPrinting.Location = new System.Drawing.Point(38, 128);
            this.grpDocPrinting.Name = "grpDocPrinting";
            this.grpDocPrinting.Size = new System.Drawing.Size(491, 221);
            this.grpDocPrinting.TabIndex = 4;
            this.grpDocPrinting.TabStop = false;
            this.grpDocPrinting.Text = "Document Printing";
            // 
            // lblCopies
            // 
            this.lblCopies.AutoSize = true;
            this.lblCopies.Location = new System.Drawing.Point(66, 123);
            this.lblCopies.Name = "lblCopies";
            this.lblCopies.Size = new System.Drawing.Size(128, 13);
            this.lblCopies.TabIndex = 15;
            this.lblCopies.Text = "Number of copies to print";
            // 
            // numUpDownCopies
            // 
            this.numUpDownCopies.Location = new System.Drawing.Point(25, 120);
            this.numUpDownCopies.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUpDownCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownCopies.Name = "numUpDownCopies";
            this.numUpDownCopies.ReadOnly = true;
            this.numUpDownCopies.Size = new System.Drawing.Size(35, 21);
            this.numUpDownCopies.TabIndex = 14;
            this.numUpDownCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkPrinterStatus
            // 
            this.chkPrinterStatus.AutoSize = true;
            this.chkPrinterStatus.Location = new System.Drawing.Point(25, 182);
            this.chkPrinterStatus.Name = "chkPrinterStatus";
            this.chkPrinterStatus.Size = new System.Drawing.Size(123, 17);
            this.chkPrinterStatus.TabIndex = 12;
            this.chkPrinterStatus.Text = "Check printer status";
            this.chkPrinterStatus.UseVisualStyleBackColor = true;
            // 
            // chkDisplayPrintDialog
            // 
            this.chkDisplayPrintDialog.AutoSize = true;
            this.chkDisplayPrintDialog.Location = new System.Drawing.Point(25, 155);
            this.chkDisplayPrintDialog.Name = "chkDisplayPrintDialog";
            this.chkDisplayPrintDialog.Size = new System.Drawing.Size(190, 17);
            this.chkDisplayPrintDialog.TabIndex = 8;
            this.chkDisplayPrintDialog.Text = "Display print dialog before printing";
            this.chkDisplayPrintDialog.UseVisualStyleBackColor = true;
            // 
            // rdoPrintAlways
            // 
            this.rdoPrintAlways.AutoSize = true;
            this.rdoPrintAlways.Location = new System.Drawing.Point(25, 87);
            this.rdoPrintAlways.Name = "rdoPrintAlways";
            this.rdoPrintAlways.Size = new System.Drawing.Size(168, 17);
            this.rdoPrintAlways.TabIndex = 7;
            this.rdoPrintAlways.TabStop = true;
            this.rdoPrintAlways.Text = "Always print signed document";
            this.rdoPrintAlways.UseVisualStyleBackColor = true;
            this.rdoPrintAlways.CheckedChanged += new System.EventHandler(this.rdoPrintAlways_CheckedChanged);
            // 
            // rdoPrintAsk
            // 
            this.rdoPrintAsk.AutoSize = true;
            this.rdoPrintAsk.Location = new System.Drawing.Point(25, 60);
            this.rdoPrintAsk.Name = "rdoPrintAsk";
            this.rdoPrintAsk.Size = new System.Drawing.Size(243, 17);
            this.rdoPrintAsk.TabIndex = 6;
            this.rdoPrintAsk.TabStop = true;
            this.rdoPrintAsk.Text = "Ask Operator about printing signed document";
            this.rdoPrintAsk.UseVisualStyleBackColor = true;
            this.rdoPrintAsk.CheckedChanged += new System.EventHandler(this.rdoPrintAsk_CheckedChanged);
            // 
            // rdoPrintNever
            // 
            this.rdoPrintNever.AutoSize = true;
            this.rdoPrintNever.Location = new System.Drawing.Point(25, 32);
            this.rdoPrintNever.Name = "rdoPrintNever";
            this.rdoPrintNever.Size = new System.Drawing.Size(163, 17);
            this.rdoPrintNever.TabIndex = 5;
            this.rdoPrintNever.TabStop = true;
            this.rdoPrintNever.Text = "Never print signed document";
            this.rdoPrintNever.UseVisualStyleBackColor = true;
            this.rdoPrintNever.CheckedChanged += new System.EventHandler(this.rdoPrintNever_CheckedChanged);
            // 
            // grpDocDisplayOption
            // 
            this.grpDocDisplayOption.Controls.Add(this.chkDisreceivedPDF);
            this.grpDocDisplayOption.Controls.Add(this.chkDisplayPushedPDF);
            this.grpDocDisplayOption.Location = new System.Drawing.Point(38, 15);
            this.grpDocDisplayOption.Name = "grpDocDisplayOption";
            this.grpDocDisplayOption.Size = new System.Drawing.Size(491, 92);
            this.grpDocDisplayOption.TabIndex = 1;
            this.grpDocDisplayOption.TabStop = false;
            this.grpDocDisplayOption.Text = "Document Display on Operator Screen";
            // 
            // chkDisreceivedPDF
            // 
            this.chkDisreceivedPDF.AutoSize = true;
            this.chkDisreceivedPDF.Location = new System.Drawing.Point(25, 55);
            this.chkDisreceivedPDF.Name = "chkDisreceivedPDF";
            this.chkDisreceivedPDF.Size = new System.Drawing.Size(246, 17);
            this.chkDisreceivedPDF.TabIndex = 3;
            this.chkDisreceivedPDF.Text = "Display received PDF in read-only pDoc Signer";
            this.chkDisreceivedPDF.UseVisualStyleBackColor = true;
            // 
            // chkDisplayPushedPDF
            // 
            this.chkDisplayPushedPDF.AutoSize = true;
            this.chkDisplayPushedPDF.Location = new System.Drawing.Point(25, 29);
            this.chkDisplayPushedPDF.Name = "chkDisplayPushedPDF";
            this.chkDisplayPushedPDF.Size = new System.Drawing.Size(240, 17);
            this.chkDisplayPushedPDF.TabIndex = 2;
            this.chkDisplayPushedPDF.Text = "Display pushed PDF in read-only pDoc Signer";
            this.chkDisplayPushedPDF.UseVisualStyleBackColor = true;
            // 
            // tabSigner
            // 
            this.tabSigner.Controls.Add(this.grpPenOperation);
            this.tabSigner.Controls.Add(this.grpReqSigFieldsSign);
            this.tabSigner.Controls.Add(this.grpOSK);
            this.tabSigner.Controls.Add(this.grpSignCaptureParameters);
            this.tabSigner.Controls.Add(this.grpScrollBarWidth);
            this.tabSigner.Controls.Add(this.grpSigningSession);
            this.tabSigner.Controls.Add(this.grpConfirmation);
            this.tabSigner.Controls.Add(this.grpPencil);
            this.tabSigner.Location = new System.Drawing.Point(4, 22);
            this.tabSigner.Name = "tabSigner";
            this.tabSigner.Padding = new System.Windows.Forms.Padding(3);
            this.tabSigner.Size = new System.Drawing.Size(568, 620);
            this.tabSigner.TabIndex = 3;
            this.tabSigner.Text = "Signer";
            this.tabSigner.UseVisualStyleBackColor = true;
            // 
            // grpPenOperation
            // 
            this.grpPenOperation.Controls.Add(this.lblPenOpNote);
            this.grpPenOperation.Controls.Add(this.cmbGVTDMonitorNumber);
            this.grpPenOperation.Controls.Add(this.lblGVTDMonitorNumber);
            this.grpPenOperation.Controls.Add(this.chkMakePenIndipendent);
            this.grpPenOperation.Location = new System.Drawing.Point(37, 472);
            this.grpPenOperation.Name = "grpPenOperation";
            this.grpPenOperation.Size = new System.Drawing.Size(491, 138);
            this.grpPenOperation.TabIndex = 20;
            this.grpPenOperation.TabStop = false;
            this.grpPenOperation.Text = "Pen Operation";
            // 
            // lblPenOpNote
            // 
            this.lblPenOpNote.Location = new System.Drawing.Point(12, 76);
            this.lblPenOpNote.Name = "lblPenOpNote";
            this.lblPenOpNote.Size = new System.Drawing.Size(435, 57);
            this.lblPenOpNote.TabIndex = 16;
            this.lblPenOpNote.Text = resources.GetString("lblPenOpNote.Text");
            // 
            // cmbGVTDMonitorNumber
            // 
            this.cmbGVTDMonitorNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGVTDMonitorNumber.FormattingEnabled = true;
            this.cmbGVTDMonitorNumber.Location = new System.Drawing.Point(224, 46);
            this.cmbGVTDMonitorNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbGVTDMonitorNumber.Name = "cmbGVTDMonitorNumber";
            this.cmbGVTDMonitorNumber.Size = new System.Drawing.Size(139, 21);
            this.cmbGVTDMonitorNumber.TabIndex = 22;
            // 
            // lblGVTDMonitorNumber
            // 
            this.lblGVTDMonitorNumber.AutoSize = true;
            this.lblGVTDMonitorNumber.Location = new System.Drawing.Point(12, 46);
            this.lblGVTDMonitorNumber.Name = "lblGVTDMonitorNumber";
            this.lblGVTDMonitorNumber.Size = new System.Drawing.Size(203, 13);
            this.lblGVTDMonitorNumber.TabIndex = 14;
            this.lblGVTDMonitorNumber.Text = "GemView Tablet Display Monitor Number:";
            // 
            // chkMakePenIndipendent
            // 
            this.chkMakePenIndipendent.Location = new System.Drawing.Point(15, 12);
            this.chkMakePenIndipendent.Name = "chkMakePenIndipendent";
            this.chkMakePenIndipendent.Size = new System.Drawing.Size(415, 34);
            this.chkMakePenIndipendent.TabIndex = 21;
            this.chkMakePenIndipendent.Text = "Make the pen operate independently of the mouse for signing*";
            this.chkMakePenIndipendent.UseVisualStyleBackColor = true;
            this.chkMakePenIndipendent.CheckedChanged += new System.EventHandler(this.chkMakePenIndipendent_CheckedChanged);
            // 
            // grpReqSigFieldsSign
            // 
            this.grpReqSigFieldsSign.Controls.Add(this.chkReqSign);
            this.grpReqSigFieldsSign.Location = new System.Drawing.Point(36, 421);
            this.grpReqSigFieldsSign.Name = "grpReqSigFieldsSign";
            this.grpReqSigFieldsSign.Size = new System.Drawing.Size(491, 48);
            this.grpReqSigFieldsSign.TabIndex = 18;
            this.grpReqSigFieldsSign.TabStop = false;
            this.grpReqSigFieldsSign.Text = "Require All Signature Fields To Be Signed";
            // 
            // chkReqSign
            // 
            this.chkReqSign.Location = new System.Drawing.Point(17, 15);
            this.chkReqSign.Name = "chkReqSign";
            this.chkReqSign.Size = new System.Drawing.Size(415, 34);
            this.chkReqSign.TabIndex = 19;
            this.chkReqSign.Text = "Require the signer to sign all signature fields before completing the document";
            this.chkReqSign.UseVisualStyleBackColor = true;
            // 
            // grpOSK
            // 
            this.grpOSK.Controls.Add(this.rdoOSKNotAvailable);
            this.grpOSK.Controls.Add(this.rdoOSKAvailable);
            this.grpOSK.Location = new System.Drawing.Point(36, 385);
            this.grpOSK.Name = "grpOSK";
            this.grpOSK.Size = new System.Drawing.Size(491, 48);
            this.grpOSK.TabIndex = 5;
            this.grpOSK.TabStop = false;
            this.grpOSK.Text = "On-Screen Keyboard";
            // 
            // rdoOSKNotAvailable
            // 
            this.rdoOSKNotAvailable.AutoSize = true;
            this.rdoOSKNotAvailable.Location = new System.Drawing.Point(180, 19);
            this.rdoOSKNotAvailable.Name = "rdoOSKNotAvailable";
            this.rdoOSKNotAvailable.Size = new System.Drawing.Size(156, 17);
            this.rdoOSKNotAvailable.TabIndex = 7;
            this.rdoOSKNotAvailable.TabStop = true;
            this.rdoOSKNotAvailable.Text = "Not available for form filling";
            this.rdoOSKNotAvailable.UseVisualStyleBackColor = true;
            // 
            // rdoOSKAvailable
            // 
            this.rdoOSKAvailable.AutoSize = true;
            this.rdoOSKAvailable.Location = new System.Drawing.Point(17, 19);
            this.rdoOSKAvailable.Name = "rdoOSKAvailable";
            this.rdoOSKAvailable.Size = new System.Drawing.Size(137, 17);
            this.rdoOSKAvailable.TabIndex = 6;
            this.rdoOSKAvailable.TabStop = true;
            this.rdoOSKAvailable.Text = "Available for form filling";
            this.rdoOSKAvailable.UseVisualStyleBackColor = true;
            // 
            // grpSignCaptureParameters
            // 
            this.grpSignCaptureParameters.Controls.Add(this.rdoEnhanced);
            this.grpSignCaptureParameters.Controls.Add(this.rdoStandard);
            this.grpSignCaptureParameters.Controls.Add(this.lblSignatureFieldPresentation);
            this.grpSignCaptureParameters.Controls.Add(this.lblFontSize);
            this.grpSignCaptureParameters.Controls.Add(this.numUpDownFontSize);
            this.grpSignCaptureParameters.Controls.Add(this.numUpDownInkThickness);
            this.grpSignCaptureParameters.Controls.Add(this.lblInkThickness);
            this.grpSignCaptureParameters.Controls.Add(this.btnSignInkColor);
            this.grpSignCaptureParameters.Controls.Add(this.lblSignInkColor);
            this.grpSignCaptureParameters.Controls.Add(this.lblColor);
            this.grpSignCaptureParameters.Controls.Add(this.cmbSignPosition);
            this.grpSignCaptureParameters.Controls.Add(this.lblSignPosition);
            this.grpSignCaptureParameters.Location = new System.Drawing.Point(36, 57);
            this.grpSignCaptureParameters.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpSignCaptureParameters.Name = "grpSignCaptureParameters";
            this.grpSignCaptureParameters.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpSignCaptureParameters.Size = new System.Drawing.Size(491, 97);
            this.grpSignCaptureParameters.TabIndex = 1;
            this.grpSignCaptureParameters.TabStop = false;
            this.grpSignCaptureParameters.Text = "Signature ";
            // 
            // rdoEnhanced
            // 
            this.rdoEnhanced.AutoSize = true;
            this.rdoEnhanced.Location = new System.Drawing.Point(244, 16);
            this.rdoEnhanced.Name = "rdoEnhanced";
            this.rdoEnhanced.Size = new System.Drawing.Size(72, 17);
            this.rdoEnhanced.TabIndex = 22;
            this.rdoEnhanced.TabStop = true;
            this.rdoEnhanced.Text = "Enhanced";
            this.rdoEnhanced.UseVisualStyleBackColor = true;
            // 
            // rdoStandard
            // 
            this.rdoStandard.AutoSize = true;
            this.rdoStandard.Location = new System.Drawing.Point(166, 15);
            this.rdoStandard.Name = "rdoStandard";
            this.rdoStandard.Size = new System.Drawing.Size(69, 17);
            this.rdoStandard.TabIndex = 21;
            this.rdoStandard.TabStop = true;
            this.rdoStandard.Text = "Standard";
            this.rdoStandard.UseVisualStyleBackColor = true;
            // 
            // lblSignatureFieldPresentation
            // 
            this.lblSignatureFieldPresentation.AutoSize = true;
            this.lblSignatureFieldPresentation.Location = new System.Drawing.Point(14, 17);
            this.lblSignatureFieldPresentation.Name = "lblSignatureFieldPresentation";
            this.lblSignatureFieldPresentation.Size = new System.Drawing.Size(146, 13);
            this.lblSignatureFieldPresentation.TabIndex = 20;
            this.lblSignatureFieldPresentation.Text = "Signature Field Presentation:";
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new System.Drawing.Point(327, 42);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(55, 13);
            this.lblFontSize.TabIndex = 19;
            this.lblFontSize.Text = "Font Size:";
            // 
            // numUpDownFontSize
            // 
            this.numUpDownFontSize.AccessibleRole = System.Windows.Forms.AccessibleRole.Alert;
            this.numUpDownFontSize.Location = new System.Drawing.Point(384, 40);
            this.numUpDownFontSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUpDownFontSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numUpDownFontSize.Name = "numUpDownFontSize";
            this.numUpDownFontSize.ReadOnly = true;
            this.numUpDownFontSize.Size = new System.Drawing.Size(35, 21);
            this.numUpDownFontSize.TabIndex = 18;
            this.numUpDownFontSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // numUpDownInkThickness
            // 
            this.numUpDownInkThickness.BackColor = System.Drawing.SystemColors.Control;
            this.numUpDownInkThickness.Location = new System.Drawing.Point(298, 69);
            this.numUpDownInkThickness.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUpDownInkThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownInkThickness.Name = "numUpDownInkThickness";
            this.numUpDownInkThickness.ReadOnly = true;
            this.numUpDownInkThickness.Size = new System.Drawing.Size(40, 21);
            this.numUpDownInkThickness.TabIndex = 5;
            this.numUpDownInkThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblInkThickness
            // 
            this.lblInkThickness.AutoSize = true;
            this.lblInkThickness.Location = new System.Drawing.Point(217, 72);
            this.lblInkThickness.Name = "lblInkThickness";
            this.lblInkThickness.Size = new System.Drawing.Size(75, 13);
            this.lblInkThickness.TabIndex = 15;
            this.lblInkThickness.Text = "Ink Thickness:";
            // 
            // btnSignInkColor
            // 
            this.btnSignInkColor.Location = new System.Drawing.Point(132, 67);
            this.btnSignInkColor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSignInkColor.Name = "btnSignInkColor";
            this.btnSignInkColor.Size = new System.Drawing.Size(53, 23);
            this.btnSignInkColor.TabIndex = 4;
            this.btnSignInkColor.Text = "Color";
            this.btnSignInkColor.UseVisualStyleBackColor = true;
            this.btnSignInkColor.Click += new System.EventHandler(this.btnSignInkColor_Click);
            // 
            // lblSignInkColor
            // 
            this.lblSignInkColor.BackColor = System.Drawing.Color.Blue;
            this.lblSignInkColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSignInkColor.Location = new System.Drawing.Point(90, 70);
            this.lblSignInkColor.Name = "lblSignInkColor";
            this.lblSignInkColor.Size = new System.Drawing.Size(28, 17);
            this.lblSignInkColor.TabIndex = 3;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(14, 72);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(54, 13);
            this.lblColor.TabIndex = 13;
            this.lblColor.Text = "Ink Color:";
            // 
            // cmbSignPosition
            // 
            this.cmbSignPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSignPosition.FormattingEnabled = true;
            this.cmbSignPosition.Items.AddRange(new object[] {
            "Behind",
            "Beside",
            "Image Only",
            "Automatic",
            "Below (single line)"});
            this.cmbSignPosition.Location = new System.Drawing.Point(132, 39);
            this.cmbSignPosition.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbSignPosition.Name = "cmbSignPosition";
            this.cmbSignPosition.Size = new System.Drawing.Size(186, 21);
            this.cmbSignPosition.TabIndex = 2;
            this.cmbSignPosition.SelectedIndexChanged += new System.EventHandler(this.cmbSignPosition_SelectedIndexChanged);
            // 
            // lblSignPosition
            // 
            this.lblSignPosition.AutoSize = true;
            this.lblSignPosition.Location = new System.Drawing.Point(14, 43);
            this.lblSignPosition.Name = "lblSignPosition";
            this.lblSignPosition.Size = new System.Drawing.Size(97, 13);
            this.lblSignPosition.TabIndex = 11;
            this.lblSignPosition.Text = "Signature Position:";
            // 
            // grpScrollBarWidth
            // 
            this.grpScrollBarWidth.Controls.Add(this.lblReboot);
            this.grpScrollBarWidth.Controls.Add(this.rdoNoScroll);
            this.grpScrollBarWidth.Controls.Add(this.txtScrollWidth);
            this.grpScrollBarWidth.Controls.Add(this.rdoScrollWidth);
            this.grpScrollBarWidth.Controls.Add(this.rdoScrollDefaultWidth);
            this.grpScrollBarWidth.Location = new System.Drawing.Point(36, 141);
            this.grpScrollBarWidth.Name = "grpScrollBarWidth";
            this.grpScrollBarWidth.Size = new System.Drawing.Size(491, 70);
            this.grpScrollBarWidth.TabIndex = 8;
            this.grpScrollBarWidth.TabStop = false;
            this.grpScrollBarWidth.Text = "Scroll Bar Options";
            // 
            // lblReboot
            // 
            this.lblReboot.AutoSize = true;
            this.lblReboot.Location = new System.Drawing.Point(208, 45);
            this.lblReboot.Name = "lblReboot";
            this.lblReboot.Size = new System.Drawing.Size(152, 13);
            this.lblReboot.TabIndex = 5;
            this.lblReboot.Text = "(requires restarting computer)";
            // 
            // rdoNoScroll
            // 
            this.rdoNoScroll.AutoSize = true;
            this.rdoNoScroll.Location = new System.Drawing.Point(22, 19);
            this.rdoNoScroll.Name = "rdoNoScroll";
            this.rdoNoScroll.Size = new System.Drawing.Size(189, 17);
            this.rdoNoScroll.TabIndex = 9;
            this.rdoNoScroll.TabStop = true;
            this.rdoNoScroll.Text = "No scroll bar (use scroll icons only)";
            this.rdoNoScroll.UseVisualStyleBackColor = true;
            this.rdoNoScroll.CheckedChanged += new System.EventHandler(this.rdoNoScroll_CheckedChanged);
            // 
            // txtScrollWidth
            // 
            this.txtScrollWidth.Location = new System.Drawing.Point(173, 42);
            this.txtScrollWidth.MaxLength = 2;
            this.txtScrollWidth.Name = "txtScrollWidth";
            this.txtScrollWidth.Size = new System.Drawing.Size(32, 21);
            this.txtScrollWidth.TabIndex = 12;
            this.txtScrollWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScrollWidth_KeyPress);
            // 
            // rdoScrollWidth
            // 
            this.rdoScrollWidth.AutoSize = true;
            this.rdoScrollWidth.Location = new System.Drawing.Point(22, 44);
            this.rdoScrollWidth.Name = "rdoScrollWidth";
            this.rdoScrollWidth.Size = new System.Drawing.Size(151, 17);
            this.rdoScrollWidth.TabIndex = 11;
            this.rdoScrollWidth.TabStop = true;
            this.rdoScrollWidth.Text = "Scroll bar width (in pixels):";
            this.rdoScrollWidth.UseVisualStyleBackColor = true;
            this.rdoScrollWidth.CheckedChanged += new System.EventHandler(this.rdoScrollWidth_CheckedChanged);
            // 
            // rdoScrollDefaultWidth
            // 
            this.rdoScrollDefaultWidth.AutoSize = true;
            this.rdoScrollDefaultWidth.Location = new System.Drawing.Point(217, 20);
            this.rdoScrollDefaultWidth.Name = "rdoScrollDefaultWidth";
            this.rdoScrollDefaultWidth.Size = new System.Drawing.Size(142, 17);
            this.rdoScrollDefaultWidth.TabIndex = 10;
            this.rdoScrollDefaultWidth.TabStop = true;
            this.rdoScrollDefaultWidth.Text = "Default width (17 pixels)";
            this.rdoScrollDefaultWidth.UseVisualStyleBackColor = true;
            this.rdoScrollDefaultWidth.CheckedChanged += new System.EventHandler(this.rdoScrollDefaultWidth_CheckedChanged);
            // 
            // grpSigningSession
            // 
            this.grpSigningSession.Controls.Add(this.lblMinutes);
            this.grpSigningSession.Controls.Add(this.txtSigningSessionTimeOut);
            this.grpSigningSession.Controls.Add(this.lblSigningSession);
            this.grpSigningSession.Location = new System.Drawing.Point(36, 216);
            this.grpSigningSession.Name = "grpSigningSession";
            this.grpSigningSession.Size = new System.Drawing.Size(491, 50);
            this.grpSigningSession.TabIndex = 13;
            this.grpSigningSession.TabStop = false;
            this.grpSigningSession.Text = "Signing Session";
            // 
            // lblMinutes
            // 
            this.lblMinutes.AutoSize = true;
            this.lblMinutes.Location = new System.Drawing.Point(362, 23);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(44, 13);
            this.lblMinutes.TabIndex = 23;
            this.lblMinutes.Text = "Minutes";
            // 
            // txtSigningSessionTimeOut
            // 
            this.txtSigningSessionTimeOut.Location = new System.Drawing.Point(322, 19);
            this.txtSigningSessionTimeOut.MaxLength = 3;
            this.txtSigningSessionTimeOut.Name = "txtSigningSessionTimeOut";
            this.txtSigningSessionTimeOut.Size = new System.Drawing.Size(31, 21);
            this.txtSigningSessionTimeOut.TabIndex = 14;
            // 
            // lblSigningSession
            // 
            this.lblSigningSession.AutoSize = true;
            this.lblSigningSession.Location = new System.Drawing.Point(24, 23);
            this.lblSigningSession.Name = "lblSigningSession";
            this.lblSigningSession.Size = new System.Drawing.Size(288, 13);
            this.lblSigningSession.TabIndex = 22;
            this.lblSigningSession.Text = "Signing session timeout period for GemView Tablet Display:";
            // 
            // grpConfirmation
            // 
            this.grpConfirmation.Controls.Add(this.lblDisplayConfirmMessage);
            this.grpConfirmation.Controls.Add(this.rdoDuringSigning);
            this.grpConfirmation.Controls.Add(this.rdoDONESigning);
            this.grpConfirmation.Controls.Add(this.chkAutomaticConfirmSign);
            this.grpConfirmation.Controls.Add(this.txtConfirmationMsg);
            this.grpConfirmation.Location = new System.Drawing.Point(36, 272);
            this.grpConfirmation.Name = "grpConfirmation";
            this.grpConfirmation.Size = new System.Drawing.Size(491, 129);
            this.grpConfirmation.TabIndex = 15;
            this.grpConfirmation.TabStop = false;
            this.grpConfirmation.Text = "Confirmation";
            // 
            // lblDisplayConfirmMessage
            // 
            this.lblDisplayConfirmMessage.AutoSize = true;
            this.lblDisplayConfirmMessage.Location = new System.Drawing.Point(14, 23);
            this.lblDisplayConfirmMessage.Name = "lblDisplayConfirmMessage";
            this.lblDisplayConfirmMessage.Size = new System.Drawing.Size(152, 13);
            this.lblDisplayConfirmMessage.TabIndex = 21;
            this.lblDisplayConfirmMessage.Text = "Display confirmation Message:";
            // 
            // rdoDuringSigning
            // 
            this.rdoDuringSigning.AutoSize = true;
            this.rdoDuringSigning.Location = new System.Drawing.Point(294, 21);
            this.rdoDuringSigning.Name = "rdoDuringSigning";
            this.rdoDuringSigning.Size = new System.Drawing.Size(93, 17);
            this.rdoDuringSigning.TabIndex = 21;
            this.rdoDuringSigning.TabStop = true;
            this.rdoDuringSigning.Text = "During Signing";
            this.rdoDuringSigning.UseVisualStyleBackColor = true;
            // 
            // rdoDONESigning
            // 
            this.rdoDONESigning.AutoSize = true;
            this.rdoDONESigning.Location = new System.Drawing.Point(168, 21);
            this.rdoDONESigning.Name = "rdoDONESigning";
            this.rdoDONESigning.Size = new System.Drawing.Size(121, 17);
            this.rdoDONESigning.TabIndex = 20;
            this.rdoDONESigning.TabStop = true;
            this.rdoDONESigning.Text = "When DONE Signing";
            this.rdoDONESigning.UseVisualStyleBackColor = true;
            // 
            // chkAutomaticConfirmSign
            // 
            this.chkAutomaticConfirmSign.AutoSize = true;
            this.chkAutomaticConfirmSign.Location = new System.Drawing.Point(16, 50);
            this.chkAutomaticConfirmSign.Name = "chkAutomaticConfirmSign";
            this.chkAutomaticConfirmSign.Size = new System.Drawing.Size(400, 17);
            this.chkAutomaticConfirmSign.TabIndex = 19;
            this.chkAutomaticConfirmSign.Text = "Automatically confirm agreement when the signer approves the first signature";
            this.chkAutomaticConfirmSign.UseVisualStyleBackColor = true;
            // 
            // txtConfirmationMsg
            // 
            this.txtConfirmationMsg.Enabled = false;
            this.txtConfirmationMsg.Location = new System.Drawing.Point(16, 77);
            this.txtConfirmationMsg.MaxLength = 150;
            this.txtConfirmationMsg.Multiline = true;
            this.txtConfirmationMsg.Name = "txtConfirmationMsg";
            this.txtConfirmationMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtConfirmationMsg.Size = new System.Drawing.Size(393, 42);
            this.txtConfirmationMsg.TabIndex = 17;
            this.txtConfirmationMsg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtConfirmationMsg_KeyPress);
            // 
            // grpPencil
            // 
            this.grpPencil.Controls.Add(this.numUpDownLineWidth);
            this.grpPencil.Controls.Add(this.lblLineWidth);
            this.grpPencil.Controls.Add(this.btnInkColor);
            this.grpPencil.Controls.Add(this.lblLineInkColor);
            this.grpPencil.Controls.Add(this.lblLineColor);
            this.grpPencil.Location = new System.Drawing.Point(36, 14);
            this.grpPencil.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpPencil.Name = "grpPencil";
            this.grpPencil.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpPencil.Size = new System.Drawing.Size(491, 62);
            this.grpPencil.TabIndex = 1;
            this.grpPencil.TabStop = false;
            this.grpPencil.Text = "Pencil";
            // 
            // numUpDownLineWidth
            // 
            this.numUpDownLineWidth.BackColor = System.Drawing.SystemColors.Control;
            this.numUpDownLineWidth.Location = new System.Drawing.Point(291, 25);
            this.numUpDownLineWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numUpDownLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDownLineWidth.Name = "numUpDownLineWidth";
            this.numUpDownLineWidth.Size = new System.Drawing.Size(40, 21);
            this.numUpDownLineWidth.TabIndex = 4;
            this.numUpDownLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.AutoSize = true;
            this.lblLineWidth.Location = new System.Drawing.Point(230, 29);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.Size = new System.Drawing.Size(61, 13);
            this.lblLineWidth.TabIndex = 15;
            this.lblLineWidth.Text = "Line Width:";
            // 
            // btnInkColor
            // 
            this.btnInkColor.Location = new System.Drawing.Point(132, 24);
            this.btnInkColor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnInkColor.Name = "btnInkColor";
            this.btnInkColor.Size = new System.Drawing.Size(53, 23);
            this.btnInkColor.TabIndex = 3;
            this.btnInkColor.Text = "Color";
            this.btnInkColor.UseVisualStyleBackColor = true;
            this.btnInkColor.Click += new System.EventHandler(this.btnInkColor_Click);
            // 
            // lblLineInkColor
            // 
            this.lblLineInkColor.BackColor = System.Drawing.Color.Blue;
            this.lblLineInkColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLineInkColor.Location = new System.Drawing.Point(90, 27);
            this.lblLineInkColor.Name = "lblLineInkColor";
            this.lblLineInkColor.Size = new System.Drawing.Size(28, 17);
            this.lblLineInkColor.TabIndex = 2;
            // 
            // lblLineColor
            // 
            this.lblLineColor.AutoSize = true;
            this.lblLineColor.Location = new System.Drawing.Point(21, 29);
            this.lblLineColor.Name = "lblLineColor";
            this.lblLineColor.Size = new System.Drawing.Size(58, 13);
            this.lblLineColor.TabIndex = 13;
            this.lblLineColor.Text = "Line Color:";
            // 
            // tabMultipleLanguageSupport
            // 
            this.tabMultipleLanguageSupport.Controls.Add(this.chkOtherLangSupport);
            this.tabMultipleLanguageSupport.Controls.Add(this.grpMultipleLangSupport);
            this.tabMultipleLanguageSupport.Location = new System.Drawing.Point(4, 22);
            this.tabMultipleLanguageSupport.Name = "tabMultipleLanguageSupport";
            this.tabMultipleLanguageSupport.Size = new System.Drawing.Size(568, 620);
            this.tabMultipleLanguageSupport.TabIndex = 9;
            this.tabMultipleLanguageSupport.Text = "Multiple Language Support";
            this.tabMultipleLanguageSupport.UseVisualStyleBackColor = true;
            // 
            // chkOtherLangSupport
            // 
            this.chkOtherLangSupport.AutoSize = true;
            this.chkOtherLangSupport.Location = new System.Drawing.Point(65, 47);
            this.chkOtherLangSupport.Name = "chkOtherLangSupport";
            this.chkOtherLangSupport.Size = new System.Drawing.Size(264, 17);
            this.chkOtherLangSupport.TabIndex = 1;
            this.chkOtherLangSupport.Text = "Check for configuration file using other languages";
            this.chkOtherLangSupport.UseVisualStyleBackColor = true;
            // 
            // grpMultipleLangSupport
            // 
            this.grpMultipleLangSupport.Location = new System.Drawing.Point(36, 17);
            this.grpMultipleLangSupport.Name = "grpMultipleLangSupport";
            this.grpMultipleLangSupport.Size = new System.Drawing.Size(491, 67);
            this.grpMultipleLangSupport.TabIndex = 0;
            this.grpMultipleLangSupport.TabStop = false;
            // 
            // tabIdleDisplay
            // 
            this.tabIdleDisplay.Controls.Add(this.grpDisablePenInput);
            this.tabIdleDisplay.Controls.Add(this.grpDisplay);
            this.tabIdleDisplay.Location = new System.Drawing.Point(4, 22);
            this.tabIdleDisplay.Name = "tabIdleDisplay";
            this.tabIdleDisplay.Size = new System.Drawing.Size(568, 620);
            this.tabIdleDisplay.TabIndex = 7;
            this.tabIdleDisplay.Text = "Idle Display";
            this.tabIdleDisplay.UseVisualStyleBackColor = true;
            // 
            // grpDisablePenInput
            // 
            this.grpDisablePenInput.Controls.Add(this.chkDisablePenInput);
            this.grpDisablePenInput.Location = new System.Drawing.Point(37, 375);
            this.grpDisablePenInput.Name = "grpDisablePenInput";
            this.grpDisablePenInput.Size = new System.Drawing.Size(491, 65);
            this.grpDisablePenInput.TabIndex = 11;
            this.grpDisablePenInput.TabStop = false;
            this.grpDisablePenInput.Text = "Disable Pen Input";
            // 
            // chkDisablePenInput
            // 
            this.chkDisablePenInput.Location = new System.Drawing.Point(22, 20);
            this.chkDisablePenInput.Name = "chkDisablePenInput";
            this.chkDisablePenInput.Size = new System.Drawing.Size(415, 34);
            this.chkDisablePenInput.TabIndex = 12;
            this.chkDisablePenInput.Text = "Disable pen input when the GemView Tablet Display is in idle mode";
            this.chkDisablePenInput.UseVisualStyleBackColor = true;
            // 
            // grpDisplay
            // 
            this.grpDisplay.Controls.Add(this.rdoDisableGemViewDisplay);
            this.grpDisplay.Controls.Add(this.chkDisableGemViewWhenExit);
            this.grpDisplay.Controls.Add(this.chkDisplayTopazlogo);
            this.grpDisplay.Controls.Add(this.txtImageFolderPath);
            this.grpDisplay.Controls.Add(this.chkDisplayVideoPlayerBar);
            this.grpDisplay.Controls.Add(this.txtImagesTimeInterval);
            this.grpDisplay.Controls.Add(this.lblDisplayTimePeriod);
            this.grpDisplay.Controls.Add(this.btnBrowseVideo);
            this.grpDisplay.Controls.Add(this.txtVideoPath);
            this.grpDisplay.Controls.Add(this.rdoVideoScreen);
            this.grpDisplay.Controls.Add(this.btnBrowseImages);
            this.grpDisplay.Controls.Add(this.rdoImageScreen);
            this.grpDisplay.Controls.Add(this.rdoInfoScreen);
            this.grpDisplay.Location = new System.Drawing.Point(37, 13);
            this.grpDisplay.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpDisplay.Name = "grpDisplay";
            this.grpDisplay.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grpDisplay.Size = new System.Drawing.Size(491, 352);
            this.grpDisplay.TabIndex = 1;
            this.grpDisplay.TabStop = false;
            this.grpDisplay.Text = "Idle Display Presentation";
            // 
            // rdoDisableGemViewDisplay
            // 
            this.rdoDisableGemViewDisplay.AutoSize = true;
            this.rdoDisableGemViewDisplay.Location = new System.Drawing.Point(22, 240);
            this.rdoDisableGemViewDisplay.Name = "rdoDisableGemViewDisplay";
            this.rdoDisableGemViewDisplay.Size = new System.Drawing.Size(141, 17);
            this.rdoDisableGemViewDisplay.TabIndex = 16;
            this.rdoDisableGemViewDisplay.TabStop = true;
            this.rdoDisableGemViewDisplay.Text = "Disable GemView display";
            this.rdoDisableGemViewDisplay.UseVisualStyleBackColor = true;
            this.rdoDisableGemViewDisplay.CheckedChanged += new System.EventHandler(this.rdoDisableGemViewDisplay_CheckedChanged);
            // 
            // chkDisableGemViewWhenExit
            // 
            this.chkDisableGemViewWhenExit.AutoSize = true;
            this.chkDisableGemViewWhenExit.Location = new System.Drawing.Point(69, 269);
            this.chkDisableGemViewWhenExit.Name = "chkDisableGemViewWhenExit";
            this.chkDisableGemViewWhenExit.Size = new System.Drawing.Size(288, 17);
            this.chkDisableGemViewWhenExit.TabIndex = 15;
            this.chkDisableGemViewWhenExit.Text = "Disable GemView display when exiting pDoc Signer Duo";
            this.chkDisableGemViewWhenExit.UseVisualStyleBackColor = true;
            // 
            // chkDisplayTopazlogo
            // 
            this.chkDisplayTopazlogo.AutoSize = true;
            this.chkDisplayTopazlogo.Checked = true;
            this.chkDisplayTopazlogo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisplayTopazlogo.Location = new System.Drawing.Point(22, 310);
            this.chkDisplayTopazlogo.Name = "chkDisplayTopazlogo";
            this.chkDisplayTopazlogo.Size = new System.Drawing.Size(115, 17);
            this.chkDisplayTopazlogo.TabIndex = 14;
            this.chkDisplayTopazlogo.Text = "Display Topaz logo";
            this.chkDisplayTopazlogo.UseVisualStyleBackColor = true;
            // 
            // txtImageFolderPath
            // 
            this.txtImageFolderPath.AcceptsReturn = true;
            this.txtImageFolderPath.BackColor = System.Drawing.SystemColors.Control;
            this.txtImageFolderPath.Enabled = false;
            this.txtImageFolderPath.Location = new System.Drawing.Point(22, 79);
            this.txtImageFolderPath.Name = "txtImageFolderPath";
            this.txtImageFolderPath.Size = new System.Drawing.Size(311, 21);
            this.txtImageFolderPath.TabIndex = 4;
            this.txtImageFolderPath.TabStop = false;
            // 
            // chkDisplayVideoPlayerBar
            // 
            this.chkDisplayVideoPlayerBar.AutoSize = true;
            this.chkDisplayVideoPlayerBar.Checked = true;
            this.chkDisplayVideoPlayerBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisplayVideoPlayerBar.Enabled = false;
            this.chkDisplayVideoPlayerBar.Location = new System.Drawing.Point(69, 206);
            this.chkDisplayVideoPlayerBar.Name = "chkDisplayVideoPlayerBar";
            this.chkDisplayVideoPlayerBar.Size = new System.Drawing.Size(141, 17);
            this.chkDisplayVideoPlayerBar.TabIndex = 10;
            this.chkDisplayVideoPlayerBar.Text = "Display video player bar";
            this.chkDisplayVideoPlayerBar.UseVisualStyleBackColor = true;
            // 
            // txtImagesTimeInterval
            // 
            this.txtImagesTimeInterval.Location = new System.Drawing.Point(301, 109);
            this.txtImagesTimeInterval.MaxLength = 3;
            this.txtImagesTimeInterval.Name = "txtImagesTimeInterval";
            this.txtImagesTimeInterval.Size = new System.Drawing.Size(32, 21);
            this.txtImagesTimeInterval.TabIndex = 6;
            this.txtImagesTimeInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtImagesTimeInterval_KeyPress);
            // 
            // lblDisplayTimePeriod
            // 
            this.lblDisplayTimePeriod.AutoSize = true;
            this.lblDisplayTimePeriod.Location = new System.Drawing.Point(66, 112);
            this.lblDisplayTimePeriod.Name = "lblDisplayTimePeriod";
            this.lblDisplayTimePeriod.Size = new System.Drawing.Size(229, 13);
            this.lblDisplayTimePeriod.TabIndex = 13;
            this.lblDisplayTimePeriod.Text = "Time period to display each image (in seconds)";
            // 
            // btnBrowseVideo
            // 
            this.btnBrowseVideo.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBrowseVideo.Enabled = false;
            this.btnBrowseVideo.Location = new System.Drawing.Point(344, 173);
            this.btnBrowseVideo.Name = "btnBrowseVideo";
            this.btnBrowseVideo.Size = new System.Drawing.Size(74, 25);
            this.btnBrowseVideo.TabIndex = 9;
            this.btnBrowseVideo.Text = "Browse";
            this.btnBrowseVideo.UseVisualStyleBackColor = true;
            this.btnBrowseVideo.Click += new System.EventHandler(this.btnBrowseVideo_Click);
            // 
            // txtVideoPath
            // 
            this.txtVideoPath.Enabled = false;
            this.txtVideoPath.Location = new System.Drawing.Point(22, 175);
            this.txtVideoPath.Name = "txtVideoPath";
            this.txtVideoPath.ReadOnly = true;
            this.txtVideoPath.Size = new System.Drawing.Size(311, 21);
            this.txtVideoPath.TabIndex = 8;
            this.txtVideoPath.TabStop = false;
            // 
            // rdoVideoScreen
            // 
            this.rdoVideoScreen.AutoSize = true;
            this.rdoVideoScreen.Location = new System.Drawing.Point(22, 148);
            this.rdoVideoScreen.Name = "rdoVideoScreen";
            this.rdoVideoScreen.Size = new System.Drawing.Size(51, 17);
            this.rdoVideoScreen.TabIndex = 7;
            this.rdoVideoScreen.Text = "Video";
            this.rdoVideoScreen.UseVisualStyleBackColor = true;
            this.rdoVideoScreen.CheckedChanged += new System.EventHandler(this.rdoVideoScreen_CheckedChanged);
            // 
            // btnBrowseImages
            // 
            this.btnBrowseImages.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBrowseImages.Location = new System.Drawing.Point(344, 77);
            this.btnBrowseImages.Name = "btnBrowseImages";
            this.btnBrowseImages.Size = new System.Drawing.Size(74, 25);
            this.btnBrowseImages.TabIndex = 5;
            this.btnBrowseImages.Text = "Browse";
            this.btnBrowseImages.UseVisualStyleBackColor = true;
            this.btnBrowseImages.Click += new System.EventHandler(this.btnBrowseImages_Click);
            // 
            // rdoImageScreen
            // 
            this.rdoImageScreen.AutoSize = true;
            this.rdoImageScreen.Checked = true;
            this.rdoImageScreen.Location = new System.Drawing.Point(22, 52);
            this.rdoImageScreen.Name = "rdoImageScreen";
            this.rdoImageScreen.Size = new System.Drawing.Size(60, 17);
            this.rdoImageScreen.TabIndex = 3;
            this.rdoImageScreen.TabStop = true;
            this.rdoImageScreen.Text = "Images";
            this.rdoImageScreen.UseVisualStyleBackColor = true;
            this.rdoImageScreen.CheckedChanged += new System.EventHandler(this.rdoImageScreen_CheckedChanged);
            // 
            // rdoInfoScreen
            // 
            this.rdoInfoScreen.AutoSize = true;
            this.rdoInfoScreen.Location = new System.Drawing.Point(22, 25);
            this.rdoInfoScreen.Name = "rdoInfoScreen";
            this.rdoInfoScreen.Size = new System.Drawing.Size(117, 17);
            this.rdoInfoScreen.TabIndex = 2;
            this.rdoInfoScreen.Text = "Information Screen";
            this.rdoInfoScreen.UseVisualStyleBackColor = true;
            this.rdoInfoScreen.CheckedChanged += new System.EventHandler(this.rdoInfoScreen_CheckedChanged);
            // 
            // tabAddFields
            // 
            this.tabAddFields.Controls.Add(this.grpSignatureStamp);
            this.tabAddFields.Controls.Add(this.grpLookupXml);
            this.tabAddFields.Controls.Add(this.grpAutoSignOptions);
            this.tabAddFields.Location = new System.Drawing.Point(4, 22);
            this.tabAddFields.Name = "tabAddFields";
            this.tabAddFields.Size = new System.Drawing.Size(568, 620);
            this.tabAddFields.TabIndex = 8;
            this.tabAddFields.Text = "Add Fields";
            this.tabAddFields.UseVisualStyleBackColor = true;
            // 
            // grpSignatureStamp
            // 
            this.grpSignatureStamp.Controls.Add(this.chkShowSignatureStamp);
            this.grpSignatureStamp.Location = new System.Drawing.Point(37, 528);
            this.grpSignatureStamp.Name = "grpSignatureStamp";
            this.grpSignatureStamp.Size = new System.Drawing.Size(491, 66);
            this.grpSignatureStamp.TabIndex = 12;
            this.grpSignatureStamp.TabStop = false;
            this.grpSignatureStamp.Text = "Signature Stamp";
            // 
            // chkShowSignatureStamp
            // 
            this.chkShowSignatureStamp.AutoSize = true;
            this.chkShowSignatureStamp.Location = new System.Drawing.Point(10, 28);
            this.chkShowSignatureStamp.Name = "chkShowSignatureStamp";
            this.chkShowSignatureStamp.Size = new System.Drawing.Size(134, 17);
            this.chkShowSignatureStamp.TabIndex = 1;
            this.chkShowSignatureStamp.Text = "Show Signature Stamp";
            this.chkShowSignatureStamp.UseVisualStyleBackColor = true;
            // 
            // grpLookupXml
            // 
            this.grpLookupXml.Controls.Add(this.btnBrowseFileName);
            this.grpLookupXml.Controls.Add(this.lstFielddefPairs);
            this.grpLookupXml.Controls.Add(this.btnClear);
            this.grpLookupXml.Controls.Add(this.btnBrowseFieldDefFile);
            this.grpLookupXml.Controls.Add(this.txtStaticxmlpath);
            this.grpLookupXml.Controls.Add(this.btnAdd);
            this.grpLookupXml.Controls.Add(this.txtuniqueIdentifier);
            this.grpLookupXml.Controls.Add(this.label3);
            this.grpLookupXml.Controls.Add(this.label2);
            this.grpLookupXml.Location = new System.Drawing.Point(37, 144);
            this.grpLookupXml.Name = "grpLookupXml";
            this.grpLookupXml.Size = new System.Drawing.Size(491, 377);
            this.grpLookupXml.TabIndex = 5;
            this.grpLookupXml.TabStop = false;
            this.grpLookupXml.Text = "Select Field Definition Files for PDF Documents";
            // 
            // btnBrowseFileName
            // 
            this.btnBrowseFileName.Location = new System.Drawing.Point(340, 41);
            this.btnBrowseFileName.Name = "btnBrowseFileName";
            this.btnBrowseFileName.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseFileName.TabIndex = 7;
            this.btnBrowseFileName.Text = "Browse";
            this.btnBrowseFileName.UseVisualStyleBackColor = true;
            this.btnBrowseFileName.Click += new System.EventHandler(this.btnBrowseFileName_Click);
            // 
            // lstFielddefPairs
            // 
            this.lstFielddefPairs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ClnUniqueIdentifier,
            this.clnFielddefinitionFile});
            this.lstFielddefPairs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstFielddefPairs.FullRowSelect = true;
            this.lstFielddefPairs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstFielddefPairs.HideSelection = false;
            this.lstFielddefPairs.Location = new System.Drawing.Point(18, 172);
            this.lstFielddefPairs.MultiSelect = false;
            this.lstFielddefPairs.Name = "lstFielddefPairs";
            this.lstFielddefPairs.Size = new System.Drawing.Size(416, 198);
            this.lstFielddefPairs.TabIndex = 12;
            this.lstFielddefPairs.UseCompatibleStateImageBehavior = false;
            this.lstFielddefPairs.View = System.Windows.Forms.View.Details;
            this.lstFielddefPairs.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lstFielddefPairs_DrawColumnHeader);
            this.lstFielddefPairs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstFielddefPairs_MouseClick);
            this.lstFielddefPairs.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstFielddefPairs_DrawSubItem);
            // 
            // ClnUniqueIdentifier
            // 
            this.ClnUniqueIdentifier.Text = " PDF Document Identifier";
            this.ClnUniqueIdentifier.Width = 210;
            // 
            // clnFielddefinitionFile
            // 
            this.clnFielddefinitionFile.Text = "  Corresponding Field Definition File";
            this.clnFielddefinitionFile.Width = 217;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(219, 136);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(98, 23);
            this.btnClear.TabIndex = 11;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBrowseFieldDefFile
            // 
            this.btnBrowseFieldDefFile.Location = new System.Drawing.Point(340, 103);
            this.btnBrowseFieldDefFile.Name = "btnBrowseFieldDefFile";
            this.btnBrowseFieldDefFile.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseFieldDefFile.TabIndex = 9;
            this.btnBrowseFieldDefFile.Text = "Browse";
            this.btnBrowseFieldDefFile.UseVisualStyleBackColor = true;
            this.btnBrowseFieldDefFile.Click += new System.EventHandler(this.btnBrowseFieldDefFile_Click);
            // 
            // txtStaticxmlpath
            // 
            this.txtStaticxmlpath.Location = new System.Drawing.Point(17, 105);
            this.txtStaticxmlpath.Name = "txtStaticxmlpath";
            this.txtStaticxmlpath.ReadOnly = true;
            this.txtStaticxmlpath.Size = new System.Drawing.Size(317, 21);
            this.txtStaticxmlpath.TabIndex = 8;
            this.txtStaticxmlpath.TextChanged += new System.EventHandler(this.txtuniqueIdentifier_TextChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(74, 136);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(98, 23);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtuniqueIdentifier
            // 
            this.txtuniqueIdentifier.Location = new System.Drawing.Point(17, 43);
            this.txtuniqueIdentifier.Name = "txtuniqueIdentifier";
            this.txtuniqueIdentifier.Size = new System.Drawing.Size(317, 21);
            this.txtuniqueIdentifier.TabIndex = 6;
            this.txtuniqueIdentifier.TextChanged += new System.EventHandler(this.txtuniqueIdentifier_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(352, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Specify a unique identifier for the PDF document (a part of its file name)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(236, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Select Field Definition File for the PDF document";
            // 
            // grpAutoSignOptions
            // 
            this.grpAutoSignOptions.Controls.Add(this.btnBrowseFieldDefFolder);
            this.grpAutoSignOptions.Controls.Add(this.txtFieldDefFolder);
            this.grpAutoSignOptions.Controls.Add(this.label1);
            this.grpAutoSignOptions.Controls.Add(this.chkAddSignField);
            this.grpAutoSignOptions.Location = new System.Drawing.Point(37, 3);
            this.grpAutoSignOptions.Name = "grpAutoSignOptions";
            this.grpAutoSignOptions.Size = new System.Drawing.Size(491, 132);
            this.grpAutoSignOptions.TabIndex = 1;
            this.grpAutoSignOptions.TabStop = false;
            // 
            // btnBrowseFieldDefFolder
            // 
            this.btnBrowseFieldDefFolder.Location = new System.Drawing.Point(339, 92);
            this.btnBrowseFieldDefFolder.Name = "btnBrowseFieldDefFolder";
            this.btnBrowseFieldDefFolder.Size = new System.Drawing.Size(85, 23);
            this.btnBrowseFieldDefFolder.TabIndex = 4;
            this.btnBrowseFieldDefFolder.Text = "Browse";
            this.btnBrowseFieldDefFolder.UseVisualStyleBackColor = true;
            this.btnBrowseFieldDefFolder.Click += new System.EventHandler(this.btnBrowseFieldDefFolder_Click);
            // 
            // txtFieldDefFolder
            // 
            this.txtFieldDefFolder.Location = new System.Drawing.Point(15, 92);
            this.txtFieldDefFolder.Name = "txtFieldDefFolder";
            this.txtFieldDefFolder.ReadOnly = true;
            this.txtFieldDefFolder.Size = new System.Drawing.Size(317, 21);
            this.txtFieldDefFolder.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(318, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select folder for the field definition files for static PDF documents";
            // 
            // chkAddSignField
            // 
            this.chkAddSignField.Location = new System.Drawing.Point(10, 16);
            this.chkAddSignField.Name = "chkAddSignField";
            this.chkAddSignField.Size = new System.Drawing.Size(426, 49);
            this.chkAddSignField.TabIndex = 2;
            this.chkAddSignField.Text = "Automatically add signature fields and other form fields to PDF documents being p" +
                "ushed to the GemView Tablet Display for signing";
            this.chkAddSignField.UseVisualStyleBackColor = true;
            this.chkAddSignField.CheckedChanged += new System.EventHandler(this.chkAddSignField_CheckedChanged);
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.grpVersionDetails);
            this.tabAbout.Location = new System.Drawing.Point(4, 22);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tabAbout.Size = new System.Drawing.Size(568, 620);
            this.tabAbout.TabIndex = 4;
            this.tabAbout.Text = "About";
            this.tabAbout.UseVisualStyleBackColor = true;
            // 
            // grpVersionDetails
            // 
            this.grpVersionDetails.Controls.Add(this.lblVersion);
            this.grpVersionDetails.Controls.Add(this.lblCopyRight);
            this.grpVersionDetails.Controls.Add(this.lblProductName);
            this.grpVersionDetails.Location = new System.Drawing.Point(35, 15);
            this.grpVersionDetails.Name = "grpVersionDetails";
            this.grpVersionDetails.Size = new System.Drawing.Size(491, 162);
            this.grpVersionDetails.TabIndex = 0;
            this.grpVersionDetails.TabStop = false;
            this.grpVersionDetails.Text = "Information";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(40, 63);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(56, 16);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "Version:";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.AutoSize = true;
            this.lblCopyRight.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyRight.Location = new System.Drawing.Point(40, 88);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(78, 16);
            this.lblCopyRight.TabIndex = 2;
            this.lblCopyRight.Text = "lblCopyRight";
            this.lblCopyRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(40, 37);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(141, 16);
            this.lblProductName.TabIndex = 0;
            this.lblProductName.Text = "pDoc Annotator Duo";
            this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(114, 663);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(96, 28);
            this.btnApply.TabIndex = 26;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 663);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 28);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(396, 663);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 28);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmpDocAdministrator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 700);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tabAdministrator);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmpDocAdministrator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "pDoc Duo Administrator";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Load += new System.EventHandler(this.frmAdministrator_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmpDocAdministrator_FormClosing);
            this.tabDocumentOptions.ResumeLayout(false);
            this.grpDocOptions.ResumeLayout(false);
            this.grpDocOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollingNumericDropDown)).EndInit();
            this.tabAdministrator.ResumeLayout(false);
            this.tabFileNaming.ResumeLayout(false);
            this.tabFileNaming.PerformLayout();
            this.grpAppendToFileName.ResumeLayout(false);
            this.grpAppendToFileName.PerformLayout();
            this.grpStandardName.ResumeLayout(false);
            this.grpStandardName.PerformLayout();
            this.grpTextToAdd.ResumeLayout(false);
            this.grpTextToAdd.PerformLayout();
            this.grpPositionInFileName.ResumeLayout(false);
            this.grpPositionInFileName.PerformLayout();
            this.tabOperator.ResumeLayout(false);
            this.grpOptConfirmation.ResumeLayout(false);
            this.grpOptConfirmation.PerformLayout();
            this.grpDocPrinting.ResumeLayout(false);
            this.grpDocPrinting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownCopies)).EndInit();
            this.grpDocDisplayOption.ResumeLayout(false);
            this.grpDocDisplayOption.PerformLayout();
            this.tabSigner.ResumeLayout(false);
            this.grpPenOperation.ResumeLayout(false);
            this.grpPenOperation.PerformLayout();
            this.grpReqSigFieldsSign.ResumeLayout(false);
            this.grpOSK.ResumeLayout(false);
            this.grpOSK.PerformLayout();
            this.grpSignCaptureParameters.ResumeLayout(false);
            this.grpSignCaptureParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownInkThickness)).EndInit();
            this.grpScrollBarWidth.ResumeLayout(false);
            this.grpScrollBarWidth.PerformLayout();
            this.grpSigningSession.ResumeLayout(false);
            this.grpSigningSession.PerformLayout();
            this.grpConfirmation.ResumeLayout(false);
            this.grpConfirmation.PerformLayout();
            this.grpPencil.ResumeLayout(false);
            this.grpPencil.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownLineWidth)).EndInit();
            this.tabMultipleLanguageSupport.ResumeLayout(false);
            this.tabMultipleLanguageSupport.PerformLayout();
            this.tabIdleDisplay.ResumeLayout(false);
            this.grpDisablePenInput.ResumeLayout(false);
            this.grpDisplay.ResumeLayout(false);
            this.grpDisplay.PerformLayout();
            this.tabAddFields.ResumeLayout(false);
            this.grpSignatureStamp.ResumeLayout(false);
            this.grpSignatureStamp.PerformLayout();
            this.grpLookupXml.ResumeLayout(false);
            this.grpLookupXml.PerformLayout();
            this.grpAutoSignOptions.ResumeLayout(false);
            this.grpAutoSignOptions.PerformLayout();
            this.tabAbout.ResumeLayout(false);
            this.grpVersionDetails.ResumeLayout(false);
            this.grpVersionDetails.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
