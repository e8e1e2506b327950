/*
 * Handles the administrator window's lifecycle and control events. The constructor rescales and
 * centers the form on wide, high-DPI screens. Load builds the data folder paths, reads saved
 * settings and starts a one-shot timer, and FormClosing may switch off the pen display when no
 * originator window is found. Most handlers enable or disable related controls, using _isOnLoad to
 * separate settings being loaded from user clicks and _rdoDisableGVChecked to remember that the
 * display-disable option was just left. Apply and OK both go through SaveInformation, and the Add
 * handler maintains an XML file that maps unique identifiers to field definition file names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Diagnostics;
using System.Net.NetworkInformation;
using pDocDuoConfigurationData;
using TopazTabletCapture;
using SigUtil;

namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {
        /// <summary>
        /// Upper bound in bytes for a video accepted by btnBrowseVideo_Click; the check there uses
        /// &lt;=, so a file of exactly this size is still copied.
        /// </summary>
        private long _maxVideoSize = 524288000; //500MB, = 500*1024*1024
        /// <summary>
        /// Shared by btnInkColor_Click and btnSignInkColor_Click: whichever color dialog was
        /// confirmed last sets it, while each handler paints only its own label.
        /// </summary>
        private Color _inkBckColor = Color.Blue;
        private List<string> _removedImagesList = new List<string>();
        /// <summary>
        /// Cleared at the start of Load, so every form load begins with no image entries.
        /// </summary>
        private List<string> _lstImageItems = new List<string>();
        /// <summary>
        /// Set in Load to the sample PDF inside the standard forms folder under the common
        /// application data folder.
        /// </summary>
        private string _defaultDocPathforOriginator = string.Empty;
        private string _StringTableFilePath = string.Empty;
        /// <summary>
        /// Reads the window's DPI through a temporary Graphics object, disposed in finally even if
        /// reading fails. The width test passes for 1680 pixels or more. The DPI test passes for
        /// exactly 120, 144, 168 or 192, or anything above 192, so 96 DPI or an unlisted value such
        /// as 130 keeps the design size. After ResizeForm the form is centered in the working area:
        /// for a 0..1920 by 1040 area and a 1200 by 800 form, x = 960 - 600 = 360 and y = 520 - 400
        /// = 120.
        /// </summary>
        public frmpDocAdministrator()
        {
            InitializeComponent();
            _caption = "pDoc Signer Duo Administrator";
            _productMode = "pDoc Signer Duo";
            //161214 To find resolution.
            Int32 ScreenWidth = Screen.PrimaryScreen.Bounds.Width;
            Graphics g = this.CreateGraphics();    // g is the Graphics object for your window
            try
            {
                _screenDPIX = g.DpiX;
                _screenDPIY = g.DpiY;
            }
            finally
            {
                g.Dispose();
            }
            // 160116 To fix the default UI for higher resolution
            // To check whether it is 1080p or 2k or 4k or higher then call resizing applicaiton based onscreen resolution and DPI.
            if (ScreenWidth == 1680 || ScreenWidth > 1680)
            {
                if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                {
                    ResizeForm();
                    Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
                    int y = (workingRectangle.Height / 2) - (this.Height / 2);
                    this.Location = new Point((workingRectangle.Left + workingRectangle.Right) / 2 - (this.Width / 2), y);
                }
            }
        }

        /// <summary>
        /// Runs once when the form is shown. _isOnLoad stays true across LoadConfigurationData, so
        /// the CheckedChanged handlers it triggers skip their messages and checkbox resets; it is
        /// cleared only at the end. If any step throws, the catch logs the message and _isOnLoad is
        /// left true.
        /// </summary>
        private void frmAdministrator_Load(object sender, EventArgs e)
        {
            try
            {
                _customScrollWidth = false;
                _isFirstInstance = true;
                _isOnLoad = true;
                _contextMnuStrip = new ContextMenuStrip();
                _contextMnuStrip.ItemClicked += new ToolStripItemClickedEventHandler(contextMnuStrip_clicked);
                _deleteMnu = _contextMnuStrip.Items.Add("Delete");

                // The %USERPROFILE% token stays unexpanded; nothing here replaces it with the real
                // profile path.
                _storagePath = "%USERPROFILE%\\Documents\\" + _productMode + "\\";


                // Each folder path below is built under the common application data folder and
                // ends with a separator, so a file name can be appended directly, as
                // btnBrowseVideo_Click does; the configuration path names a file instead.
                _selectionFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Standard Forms\\";
                _inputFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Monitor\\";
                _defaultDocPathforOriginator = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Standard Forms\\" + _productMode + " Sample Document.pdf";
                _configurationFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\ConfigurationData.xml";
                _imageFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Idle Display\\Images\\";
                _videoFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Idle Display\\Video\\";
                //202414
                SetSignerTab();
                this.Text = _caption;
                btnClear.Enabled = false;
                _lstImageItems.Clear();
                CheckForDeviceEnableDisable();
                GetMonitorList();
                LoadConfigurationData();
                _contextImageMnuStrip = new ContextMenuStrip();
                _deleteImage = _contextImageMnuStrip.Items.Add("Delete Image(s)");
                LoadAboutTabDetails();
                // With OwnerDraw set, the ListView raises DrawColumnHeader, DrawItem and
                // DrawSubItem and shows only what their handlers paint.
                lstFielddefPairs.OwnerDraw = true;
                // 068432 load the actuall pDF unique identifiers from pDocUniqueIdentifier.xml file.
                PopulatePDFUniqueIdentifiers();
                // The portrait check is deferred to a 50 ms timer tick so that it runs after Load
                // returns; the tick handler stops the timer first, so it fires once.
                re_FormLoad.Interval = 50;
                re_FormLoad.Tick += re_FormLoad_Tick;
                re_FormLoad.Start();
                _isOnLoad = false;
            }
            catch (Exception ex)
            {
                // Failures anywhere in loading are written only when debug logging is on; the form
                // still opens with whatever was set before the failure.
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator_Load :: EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Disables the display-disable option and its on-exit checkbox when the screen at
        /// _ScreenNumber is taller than it is wide, for example a 1080 by 1920 portrait screen. An
        /// index past the end of Screen.AllScreens throws and is only logged, which leaves both
        /// controls enabled.
        /// </summary>
        private void re_FormLoad_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping before the work keeps a slow or failing check from repeating on the
                // next interval.
                re_FormLoad.Stop();
                Int32 ScreenHeight = Screen.AllScreens[_ScreenNumber].Bounds.Height;
                Int32 ScreenWidth = Screen.AllScreens[_ScreenNumber].Bounds.Width;
                if (ScreenWidth < ScreenHeight)
                {
                    rdoDisableGemViewDisplay.Enabled = false;
                    chkDisableGemViewWhenExit.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator :: re_LoadForm :: EXCEPTION = " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Runs on every close path, including Cancel and OK, so the display may be switched off
        /// even when nothing was saved. The work is skipped when the enable flag tested first is
        /// false or when an originator window is found.
        /// </summary>
        private void frmpDocAdministrator_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_enableGemView)
                {
                    //066272-We use Servicelocator by looking for the existence of Orginator Window.
                    // Since originator is not running as a service, if the user logs individually as pDoc originator 
                    // the gemview restriction should not be applicable. Only if Monitor is running with no window handle then onlythe restriction should be enabled when the Administrator is shutdown.
                    bool OriginatorStatus = CheckForOriginatorRunning();
                    if (!OriginatorStatus)
                    {

                        // The encrypted SDK configuration is read from the folder holding this
                        // executable; its TabletDisplays list tells PenDisplay which displays to
                        // look for.
                        string AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        string outEncFile = AssemblyPath + "\\pDocSDKConfig.enc";
                        ReadConfig readConfig = new ReadConfig();
                        readConfig.ReadConfigInfo(outEncFile, "<config-passphrase>");

                        PenDisplay manager = new PenDisplay();
                        manager.IsPenDisplayConnected(readConfig.TabletDisplays);

                        // Overwrites the shared _ScreenNumber with the monitor that PenDisplay
                        // reports; re_FormLoad_Tick indexes Screen.AllScreens with the same field.
                        _ScreenNumber = manager.GetTDMonitorNumber();
                        int intScreenCount = GetScreenCount();
                        string strManufacturer = manager.ManfacturerName;

                        // With a single screen nothing is disabled; otherwise the manufacturer
                        // name and that screen's pixel width and height decide whether the display
                        // is switched off.
                        if (intScreenCount != 1)
                        {
                            if (isGemView(strManufacturer, Screen.AllScreens[_ScreenNumber].Bounds.Width, Screen.AllScreens[_ScreenNumber].Bounds.Height) == true)
                            {
                                _ttcGVEnableDisable = new TTCGVEnableDisable();
                                _ttcGVEnableDisable.CreateGVObject();
                                _ttcGVEnableDisable.DisableGemView();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator_Closing :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Choosing the display-disable option clears and locks the logo and pen-input options;
        /// after load it also enables the on-exit checkbox and shows an information message.
        /// Leaving the option sets _rdoDisableGVChecked.
        /// </summary>
        private void rdoDisableGemViewDisplay_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoDisableGemViewDisplay.Checked)
                {
                    chkDisplayTopazlogo.Checked = false;
                    chkDisplayTopazlogo.Enabled = false;
                    grpDisablePenInput.Enabled = false;
                    chkDisablePenInput.Checked = false;
                    // Skipped during load, so restoring a saved setting neither shows a message
                    // nor enables the on-exit checkbox.
                    if (!_isOnLoad)
                    {
                        chkDisableGemViewWhenExit.Enabled = true;
                        MessageBox.Show(MSG_DISABLE_PEN_INPUT, _caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Unchecking gives the logo option back to the user but leaves its value and
                    // pen input as they were; the handler of the newly chosen screen restores them
                    // when it is clicked after load.
                    chkDisableGemViewWhenExit.Enabled = false;
                    chkDisplayTopazlogo.Enabled = true;
                    // Read and reset by the info, video and image screen handlers.
                    _rdoDisableGVChecked = true;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("rdoDisableTheGemview_checkedChanged :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The stored path always ends with a backslash, so C:\Out becomes C:\Out\, and a drive
        /// root such as C:\ ends with two. Cancelling leaves the text unchanged.
        /// </summary>
        private void btnBrowseSelectFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlgSelectFolder = new FolderBrowserDialog();
            DialogResult result = dlgSelectFolder.ShowDialog();
            if (result == DialogResult.OK)
            {
                txtSelectionFolder.Text = dlgSelectFolder.SelectedPath + "\\";
            }
        }

        /// <summary>
        /// Same trailing-backslash rule as the selection folder; errors raised by the dialog are
        /// only logged.
        /// </summary>
        private void btnBrowseSaveFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dlgSaveFolder = new FolderBrowserDialog();
                DialogResult result = dlgSaveFolder.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtSaveFolder.Text = dlgSaveFolder.SelectedPath + "\\";
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("btnBrowseSaveFolder :: EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The confirmed color goes to both _inkBckColor and the line ink label; cancelling keeps
        /// the previous color.
        /// </summary>
        private void btnInkColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorInkDlg = new ColorDialog();
            DialogResult colorResult = colorInkDlg.ShowDialog();
            if (colorResult == DialogResult.OK)
            {
                _inkBckColor = colorInkDlg.Color;
                lblLineInkColor.BackColor = colorInkDlg.Color;
            }
        }

        /// <summary>
        /// Lets control keys such as Backspace through and blocks every other non-digit.
        /// Char.IsDigit also accepts Unicode decimal digits from other scripts, not only 0-9.
        /// </summary>
        private void txtImagesTimeInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }
            if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit-only filter as the image interval box.
        /// </summary>
        private void txtScrollWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }
            if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens at the current image folder, or at an Images folder beside the executable when the
        /// text is empty. Unlike the folder pickers above, the chosen path is stored without a
        /// trailing backslash.
        /// </summary>
        private void btnBrowseImages_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialogOne = new FolderBrowserDialog();
                folderBrowserDialogOne.Description = "Select Image Folder";
                folderBrowserDialogOne.ShowNewFolderButton = false;
                if (!string.IsNullOrEmpty(txtImageFolderPath.Text))
                {
                    // FullName turns a relative entry into an absolute path based on the current
                    // directory; characters that are invalid in a path make this throw, and the
                    // catch only logs it.
                    DirectoryInfo imgFolderPath = new DirectoryInfo(txtImageFolderPath.Text);
                    folderBrowserDialogOne.SelectedPath = imgFolderPath.FullName;
                }
                else
                {
                    folderBrowserDialogOne.SelectedPath = Application.StartupPath + "\\Images";
                }
                DialogResult result = folderBrowserDialogOne.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtImageFolderPath.Text = folderBrowserDialogOne.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR:: Browse Images EXCEPTION:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checking info locks the image folder box and unlocks the logo and pen-input options.
        /// </summary>
        private void rdoInfoScreen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoInfoScreen.Checked)
                {
                    txtImageFolderPath.Enabled = false;
                    chkDisplayTopazlogo.Enabled = true;
                    chkDisableGemViewWhenExit.Enabled = false;
                    grpDisablePenInput.Enabled = true;
                    // After load, returning from the display-disable option restores the logo
                    // check and clears pen input once, then clears the flag; during load the saved
                    // values are kept.
                    if ((!_isOnLoad) && _rdoDisableGVChecked)
                    {
                        _rdoDisableGVChecked = false;
                        chkDisplayTopazlogo.Checked = true;
                        chkDisablePenInput.Checked = false;
                    }
                }
                else
                {
                    // Unchecking info enables the image folder box; the video and image handlers
                    // also set this box, so its final state follows whichever handler runs last.
                    txtImageFolderPath.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator radio info screen :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checking video enables the video path, browse button and player-bar option and locks the
        /// image folder box; unchecking reverses those.
        /// </summary>
        private void rdoVideoScreen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoVideoScreen.Checked)
                {
                    txtImageFolderPath.Enabled = false;
                    btnBrowseVideo.Enabled = true;
                    txtVideoPath.Enabled = true;
                    chkDisplayVideoPlayerBar.Enabled = true;
                    chkDisplayTopazlogo.Enabled = true;
                    chkDisableGemViewWhenExit.Enabled = false;
                    grpDisablePenInput.Enabled = true;
                    // Same one-time restore as in rdoInfoScreen_CheckedChanged.
                    if ((!_isOnLoad) && _rdoDisableGVChecked)
                    {
                        _rdoDisableGVChecked = false;
                        chkDisplayTopazlogo.Checked = true;
                        chkDisablePenInput.Checked = false;
                    }
                }
                else
                {
                    txtImageFolderPath.Enabled = true;
                    txtVideoPath.Enabled = false;
                    btnBrowseVideo.Enabled = false;
                    chkDisplayVideoPlayerBar.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator radio video screen :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checking image enables the interval box, browse button and folder box; unchecking
        /// disables all three.
        /// </summary>
        private void rdoImageScreen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoImageScreen.Checked)
                {
                    txtImagesTimeInterval.Enabled = true;
                    btnBrowseImages.Enabled = true;
                    txtImageFolderPath.Enabled = true;
                    chkDisplayTopazlogo.Enabled = true;
                    chkDisableGemViewWhenExit.Enabled = false;
                    grpDisablePenInput.Enabled = true;
                    // Same one-time restore as in rdoInfoScreen_CheckedChanged.
                    if ((!_isOnLoad) && _rdoDisableGVChecked)
                    {
                        _rdoDisableGVChecked = false;
                        chkDisplayTopazlogo.Checked = true;
                        chkDisablePenInput.Checked = false;
                    }
                }
                else
                {
                    txtImagesTimeInterval.Enabled = false;
                    btnBrowseImages.Enabled = false;
                    txtImageFolderPath.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator radio image screen :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies a chosen video into the video folder, which is emptied first so that it holds
        /// only that file, then shows the copied path rather than the source. The dialog result is
        /// not checked, but a cancel leaves FileName empty, which ends the handler. A read-only
        /// source, a file over _maxVideoSize or a read-only file already in the folder stops with a
        /// message. In the last case, files listed before it have already been deleted.
        /// </summary>
        private void btnBrowseVideo_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileBrowser = new OpenFileDialog();
                // The single filter lists nine extensions, so the dialog shows only those file
                // types by default.
                fileBrowser.Filter = "Video(*.mp4;*.mpeg;*.mpg;*.3gp;*.asf;*.m4v;*.mkv;*.mov;*.wmv)|*.mp4;*.mpeg;*.mpg;*.3gp;*.asf;*.m4v;*.mkv;*.mov;*.wmv";
                fileBrowser.Title = "Select a Video file";
                fileBrowser.InitialDirectory = Application.StartupPath + "\\Video";
                fileBrowser.ShowDialog();
                if (!string.IsNullOrEmpty(fileBrowser.FileName))
                {
                    FileInfo selectedFile = new FileInfo(fileBrowser.FileName);
                    // IsReadOnly reflects the file's read-only attribute; such a file is refused
                    // before any file in the video folder is touched.
                    if (selectedFile.IsReadOnly)
                    {
                        ShowMessage(MSG_VIDEO_FILE_READONLY, true);
                        return;
                    }
                    else
                    {
                        // For example, a 600 MB file is 629145600 bytes, which is above 524288000,
                        // so it is refused.
                        if (selectedFile.Length <= _maxVideoSize)
                        {
                            // Files are examined in the order GetFiles returns them, and each
                            // writable one is deleted at once.
                            DirectoryInfo selectedDir = new DirectoryInfo(_videoFolderPath);
                            foreach (FileInfo dirFile in selectedDir.GetFiles())
                            {
                                // Joining the name with _videoFolderPath gives the full path.
                                // This relies on _videoFolderPath ending with a separator.
                                bool IsReadOnly = (File.GetAttributes(_videoFolderPath + dirFile.Name) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                                if (!IsReadOnly)
                                {
                                    dirFile.Delete();
                                }
                                else
                                {
                                    ShowMessage(MSG_VIDEO_DEL_READONLY, true);
                                    return;
                                }
                            }
                            string strVideoPath = _videoFolderPath + selectedFile.Name;
                            // Overwrite is true, so any file of that name is replaced; the source
                            // file stays where it was.
                            selectedFile.CopyTo(strVideoPath, true);
                            txtVideoPath.Text = strVideoPath;
                        }
                        else
                        {
                            ShowMessage(MSG_VIDEO_FILE_SIZE_EXCEED, true);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: btnBrowse video EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens in the folder of the current default document, or in the standard forms folder
        /// when the box is blank. GetDirectoryName throws on a path with invalid characters, and
        /// that is only logged.
        /// </summary>
        private void btnSelDefaultOriginator_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog orginatorFileBrowser = new OpenFileDialog();
                orginatorFileBrowser.Filter = "PDF Files|*.pdf";
                orginatorFileBrowser.Title = "Select a file";
                if (!string.IsNullOrEmpty(txtDefaultDocForOriginator.Text.Trim()))
                {
                    orginatorFileBrowser.InitialDirectory = Path.GetDirectoryName(txtDefaultDocForOriginator.Text.Trim());
                }
                else
                {
                    orginatorFileBrowser.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + _productMode + "\\Standard Forms\\";
                }
                DialogResult result = orginatorFileBrowser.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtDefaultDocForOriginator.Text = orginatorFileBrowser.FileName;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator btnSelDefault Origination :: EXCEPTION :" + ex.Message);
                }
            }
        }

        //201157
        private void btnBrowseChkAutoOperation_Click(object sender, EventArgs e)
        {
            // Stores the chosen folder in txtInputFolder with a trailing backslash, like the other
            // folder pickers.
            FolderBrowserDialog dlgInputFolder = new FolderBrowserDialog();
            DialogResult result = dlgInputFolder.ShowDialog();
            if (result == DialogResult.OK)
            {
                txtInputFolder.Text = dlgInputFolder.SelectedPath + "\\";
            }
        }

        /// <summary>
        /// Saves and, on success, reloads the configuration so the controls show what was written.
        /// When SaveInformation returns false, the form is left as it is and no further message
        /// comes from here.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                bool status = SaveInformation();
                if (status)
                {
                    ShowMessage(MSG_INFO_UPDATE_SUCCESS, false);
                    // LoadConfigurationData runs again with _isOnLoad false, so the CheckedChanged
                    // handlers it triggers act as they do for user changes, including messages and
                    // checkbox resets.
                    LoadConfigurationData();
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator btnApply :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes only when SaveInformation returns true; closing then raises FormClosing and its
        /// display check.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool status = SaveInformation();
                if (status)
                    this.Close();
                else
                    return;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator btnOk :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes without saving; FormClosing still runs.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Operator entry unlocks the name and room boxes and locks the standard name group.
        /// Neither this handler nor the standard name one acts when its button is unchecked.
        /// </summary>
        private void rdoOperatorEnter_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoOperatorEnter.Checked)
            {
                grpStandardName.Enabled = false;
                txtFirstName.Enabled = true;
                txtLastName.Enabled = true;
                txtRoomNumber.Enabled = true;
            }
        }

        /// <summary>
        /// Checking standard name locks the three entry boxes and unlocks the standard name group.
        /// </summary>
        private void rdoStandardName_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoStandardName.Checked)
            {
                txtFirstName.Enabled = false;
                txtLastName.Enabled = false;
                txtRoomNumber.Enabled = false;
                grpStandardName.Enabled = true;
            }
        }

        /// <summary>
        /// Enables the field length box only while Required is checked. rdoOptional_CheckedChanged
        /// applies the same rule to Optional, so the box's final state comes from whichever handler
        /// runs last.
        /// </summary>
        private void rdoRequired_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoRequired.Checked)
                this.txtFieldLength.Enabled = true;
            else
                this.txtFieldLength.Enabled = false;
        }

        private void rdoOptional_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoOptional.Checked)
                this.txtFieldLength.Enabled = true;
            else
                this.txtFieldLength.Enabled = false;
        }

        /// <summary>
        /// Decides by rdoStandardName rather than by the sender, switching between the doc name box
        /// and the name and room boxes according to the standard name option.
        /// </summary>
        private void rdoDocName_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoStandardName.Checked)
            {
                txtFirstName.Enabled = false;
                txtLastName.Enabled = false;
                txtRoomNumber.Enabled = false;
                txtDocName.Enabled = true;
            }
            else
            {
                txtDocName.Enabled = false;
                txtFirstName.Enabled = true;
                txtLastName.Enabled = true;
                txtRoomNumber.Enabled = true;
            }
        }

        /// <summary>
        /// Print Ask and Print Always each enable the print dialog, printer status and copies
        /// controls while checked. When either is unchecked, its handler disables them.
        /// </summary>
        private void rdoPrintAsk_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoPrintAsk.Checked)
            {
                this.chkDisplayPrintDialog.Enabled = true;
                this.chkPrinterStatus.Enabled = true;
                this.numUpDownCopies.Enabled = true;
                this.lblCopies.Enabled = true;
            }
            else
            {
                this.chkDisplayPrintDialog.Enabled = false;
                this.chkPrinterStatus.Enabled = false;
                this.numUpDownCopies.Enabled = false;
                this.lblCopies.Enabled = false;
            }
        }
        private void rdoPrintAlways_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoPrintAlways.Checked)
            {
                this.chkDisplayPrintDialog.Enabled = true;
                this.chkPrinterStatus.Enabled = true;
                this.numUpDownCopies.Enabled = true;
                this.lblCopies.Enabled = true;
            }
            else
            {
                this.chkDisplayPrintDialog.Enabled = false;
                this.chkPrinterStatus.Enabled = false;
                this.numUpDownCopies.Enabled = false;
                this.lblCopies.Enabled = false;
            }
        }

        /// <summary>
        /// _customScrollWidth becomes true on checking and is not reset when unchecked; only Load
        /// sets it back to false.
        /// </summary>
        private void rdoScrollWidth_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoScrollWidth.Checked)
            {
                txtScrollWidth.Enabled = true;
                _customScrollWidth = true;
            }
            else
            {
                txtScrollWidth.Enabled = false;
            }
        }

        /// <summary>
        /// Accepts letters, digits, whitespace, control keys and the listed punctuation. Anything
        /// else, such as / \ : * ? " &lt; &gt; | ; or ~, is blocked. The same set is used for last
        /// name, room number and document name.
        /// </summary>
        private void txtFirstName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsLetter(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar) || e.KeyChar == '`' || e.KeyChar == '!' || e.KeyChar == '@' || e.KeyChar == '#' || e.KeyChar == '$' || e.KeyChar == '%' || e.KeyChar == '^' || e.KeyChar == '&' || e.KeyChar == '(' || e.KeyChar == ')' || e.KeyChar == '-' || e.KeyChar == '_' || e.KeyChar == '+' || e.KeyChar == '=' || e.KeyChar == '[' || e.KeyChar == ']' || e.KeyChar == '{' || e.KeyChar == '}' || e.KeyChar == '\'' || e.KeyChar == ',' || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same character filter as first name.
        /// </summary>
        private void txtLastName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsLetter(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar) || e.KeyChar == '`' || e.KeyChar == '!' || e.KeyChar == '@' || e.KeyChar == '#' || e.KeyChar == '$' || e.KeyChar == '%' || e.KeyChar == '^' || e.KeyChar == '&' || e.KeyChar == '(' || e.KeyChar == ')' || e.KeyChar == '-' || e.KeyChar == '_' || e.KeyChar == '+' || e.KeyChar == '=' || e.KeyChar == '[' || e.KeyChar == ']' || e.KeyChar == '{' || e.KeyChar == '}' || e.KeyChar == '\'' || e.KeyChar == ',' || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same character filter as first name.
        /// </summary>
        private void txtRoomNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsLetter(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar) || e.KeyChar == '`' || e.KeyChar == '!' || e.KeyChar == '@' || e.KeyChar == '#' || e.KeyChar == '$' || e.KeyChar == '%' || e.KeyChar == '^' || e.KeyChar == '&' || e.KeyChar == '(' || e.KeyChar == ')' || e.KeyChar == '-' || e.KeyChar == '_' || e.KeyChar == '+' || e.KeyChar == '=' || e.KeyChar == '[' || e.KeyChar == ']' || e.KeyChar == '{' || e.KeyChar == '}' || e.KeyChar == '\'' || e.KeyChar == ',' || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same character filter as first name.
        /// </summary>
        private void txtDocName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsLetter(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar) || e.KeyChar == '`' || e.KeyChar == '!' || e.KeyChar == '@' || e.KeyChar == '#' || e.KeyChar == '$' || e.KeyChar == '%' || e.KeyChar == '^' || e.KeyChar == '&' || e.KeyChar == '(' || e.KeyChar == ')' || e.KeyChar == '-' || e.KeyChar == '_' || e.KeyChar == '+' || e.KeyChar == '=' || e.KeyChar == '[' || e.KeyChar == ']' || e.KeyChar == '{' || e.KeyChar == '}' || e.KeyChar == '\'' || e.KeyChar == ',' || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on both check and uncheck, each time locking the width box and restoring
        /// _prevScrollVal, which drops any unsaved custom width.
        /// </summary>
        private void rdoScrollDefaultWidth_CheckedChanged(object sender, EventArgs e)
        {
            txtScrollWidth.Enabled = false;
            txtScrollWidth.Text = _prevScrollVal;
        }

        /// <summary>
        /// Same as the default width handler: locks the box and restores _prevScrollVal.
        /// </summary>
        private void rdoNoScroll_CheckedChanged(object sender, EventArgs e)
        {
            txtScrollWidth.Enabled = false;
            txtScrollWidth.Text = _prevScrollVal;
        }

        /// <summary>
        /// Same color flow as btnInkColor_Click but paints the signature ink label; both write the
        /// one _inkBckColor field.
        /// </summary>
        private void btnSignInkColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorInkDlg = new ColorDialog();
            DialogResult colorResult = colorInkDlg.ShowDialog();
            if (colorResult == DialogResult.OK)
            {
                _inkBckColor = colorInkDlg.Color;
                lblSignInkColor.BackColor = colorInkDlg.Color;
            }
        }

        /// <summary>
        /// Digit-only filter, with the same rule as the other numeric boxes.
        /// </summary>
        private void txtFieldLength_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }
            if (!Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the document name box locked while the original document name option is checked.
        /// </summary>
        private void rdoOrgDocName_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoOrgDocName.Checked)
            {
                txtDocName.Enabled = false;
            }
            else
            {
                txtDocName.Enabled = true;
            }
        }

        private void chkAddOperatorText_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAddOperatorText.Checked)
            {
                grpTextToAdd.Enabled = true;
            }
            else
            {
                grpTextToAdd.Enabled = false;
            }
        }
        /// <summary>
        /// _penOperationChecked mirrors the checkbox on every change.
        /// </summary>
        private void chkMakePenIndipendent_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMakePenIndipendent.Checked)
            {
                _penOperationChecked = true;
            }
            else
            {
                _penOperationChecked = false;
            }
        }

        /// <summary>
        /// Choosing a different folder clears the selected field definition file, because
        /// btnBrowseFieldDefFile_Click accepts only files directly inside this folder; picking the
        /// same folder keeps it.
        /// </summary>
        private void btnBrowseFieldDefFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialogOne = new FolderBrowserDialog();
            DialogResult result = folderBrowserDialogOne.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (txtFieldDefFolder.Text != folderBrowserDialogOne.SelectedPath)
                {
                    txtStaticxmlpath.Text = string.Empty;
                }
                txtFieldDefFolder.Text = folderBrowserDialogOne.SelectedPath;
            }
        }

        /// <summary>
        /// Starts in the field definition folder, or in a fixed folder under common application
        /// data when the box is empty.
        /// </summary>
        private void btnBrowseFieldDefFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileBrowser = new OpenFileDialog();
                fileBrowser.Filter = "XML Files|*.xml";
                fileBrowser.Title = "Select a file";
                if (!string.IsNullOrEmpty(txtFieldDefFolder.Text.Trim()))
                {
                    fileBrowser.InitialDirectory = txtFieldDefFolder.Text.Trim();
                }
                else
                {
                    fileBrowser.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo";
                }
                DialogResult result = fileBrowser.ShowDialog();
                // The file is accepted only if its directory equals the folder text exactly as
                // strings. A trailing backslash or a different letter case in the folder box
                // causes rejection: with the folder C:\Defs\ and the file C:\Defs\a.xml,
                // GetDirectoryName gives C:\Defs and the match fails. A file in a subfolder such
                // as C:\Defs\sub\a.xml also fails.
                if (result == DialogResult.OK)
                {
                    // 141896, to prevent from Path traversals, we have added the new validation to ensure user does selct only from the folder. This will restrict the user from erroneous path.
                    if (txtFieldDefFolder.Text.Replace('\\', Path.DirectorySeparatorChar) == Path.GetDirectoryName(fileBrowser.FileName))
                    {
                        txtStaticxmlpath.Text = fileBrowser.FileName;
                    }
                    else
                    {
                        // A rejected selection leaves txtStaticxmlpath unchanged.
                        ShowMessage(MSG_FIELDDEFFILE_PATH_ERROR, true);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Administrator btnBrowseFieldDefFile :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds or updates a record that pairs a unique identifier with a field definition file
        /// name in an XML file under common application data, then refreshes the list. Identifiers
        /// are compared case-insensitively through ToUpper, so ABC and abc count as the same and
        /// the add is refused; file names are compared exactly. When the file name already has a
        /// record, Yes replaces that record's identifier and No abandons the add.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsFieldUpdated = false;
                //Construct the Absolute file path
                string strPdfUniqueFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\pDocUniqueIdentifiers.xml";
                // Only the trimmed text is tested, so an identifier that is stored keeps any
                // surrounding spaces; a blank or whitespace-only entry is refused and the box
                // cleared.
                if (string.IsNullOrEmpty(txtuniqueIdentifier.Text.Trim()))
                {
                    ShowMessage(MSG_PDFUNIQUE_TEXT_EMPTY, true);
                    txtuniqueIdentifier.Text = string.Empty;
                    txtuniqueIdentifier.Focus();
                    return;
                }
                // Only checks that a file was chosen; whether the file exists is not tested here.
                if (string.IsNullOrEmpty(txtStaticxmlpath.Text))
                {
                    ShowMessage(MSG_FIELDDEFIN_PATH_EMPTY, true);
                    txtStaticxmlpath.Focus();
                    return;
                }
                // An existing file is edited in place; otherwise a new file is created holding
                // only this record.
                if (File.Exists(strPdfUniqueFileName))
                {
                    System.Xml.XmlDocument objPDFUnqDoc = new System.Xml.XmlDocument();
                    // Clearing the resolver stops the loader from fetching external DTDs or
                    // entities that the file references.
                    objPDFUnqDoc.XmlResolver = null;
                    objPDFUnqDoc.Load(strPdfUniqueFileName);
                    System.Xml.XmlElement objPdfUnqRoot = objPDFUnqDoc.DocumentElement;
                    // When the file has no root element, nothing is saved and no message is shown.
                    if (objPdfUnqRoot != null)
                    {
                        // Only the first root information element receives new records; if the
                        // file has none, indexing it throws and the catch only logs the error.
                        System.Xml.XmlNodeList objPdfUnqInfoNodeList = objPDFUnqDoc.GetElementsByTagName("pDocUniqueIdentifierInformation");
                        System.Xml.XmlNodeList objPdfUniqueNodeList = objPDFUnqDoc.GetElementsByTagName("PDFUniqueIdentifier");
                        foreach (System.Xml.XmlNode xmlPdfUnique in objPdfUniqueNodeList)
                        {
                            // A duplicate identifier stops the add with a message and puts focus
                            // back on the box before any file name match is considered.
                            if (xmlPdfUnique.InnerText.ToUpper() == txtuniqueIdentifier.Text.ToUpper())
                            {
                                //069273 Showing MessageBox duplicate value found
                                ShowMessage(MSG_PDFUNIQUE_EXISTS, false);
                                txtuniqueIdentifier.Focus();
                                return;
                            }
                        }
                        System.Xml.XmlNodeList objFieldDefNodeList = objPDFUnqDoc.GetElementsByTagName("FieldDefinitionFile");
                        foreach (System.Xml.XmlNode xmlFieldDef in objFieldDefNodeList)
                        {
                            // The match is by file name only, so a definition of the same name
                            // from another folder counts as the same record.
                            if (xmlFieldDef.InnerText == Path.GetFileName(txtStaticxmlpath.Text))
                            {
                                DialogResult dlgResult = MessageBox.Show(MSG_PDFUNIQUEIDEN_REPLACE, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dlgResult == DialogResult.Yes)
                                {
                                    // Writes the identifier into the record's first child, which
                                    // holds the identifier only if records put the identifier
                                    // first, as both creation paths here do.
                                    xmlFieldDef.ParentNode.ChildNodes[0].InnerText = txtuniqueIdentifier.Text;
                                    IsFieldUpdated = true;
                                    break;
                                }
                                else
                                {
                                    // No keeps the file untouched and skips the list refresh.
                                    return;
                                }
                            }
                        }
                        // 068432 if there is no duplicate then add it to the xml file
                        if (!IsFieldUpdated)
                        {
                            // New record layout: a PDFDocument element holding
                            // PDFUniqueIdentifier, then FieldDefinitionFile, which is the order
                            // the replace branch depends on.
                            System.Xml.XmlElement objPdfuniqueRecRoot = objPDFUnqDoc.CreateElement("PDFDocument");
                            System.Xml.XmlNode objxmlnode = objPDFUnqDoc.CreateElement("PDFUniqueIdentifier");
                            objxmlnode.InnerText = txtuniqueIdentifier.Text;
                            objPdfuniqueRecRoot.AppendChild(objxmlnode);
                            objxmlnode = objPDFUnqDoc.CreateElement("FieldDefinitionFile");
                            objxmlnode.InnerText = Path.GetFileName(txtStaticxmlpath.Text);
                            objPdfuniqueRecRoot.AppendChild(objxmlnode);
                            objPdfUnqInfoNodeList[0].AppendChild(objPdfuniqueRecRoot);
                        }
                        // Saved after either the replace or the append, followed by a success
                        // message; the new-file branch below saves without one.
                        objPDFUnqDoc.Save(strPdfUniqueFileName);
                        ShowMessage(MSG_PDFUNIQUE_INFO_UPADATE, false);
                    }
                }
                else
                {
                    // With no file yet, the XML is built in a StringBuilder, holding the root, one
                    // PDFDocument record and its two children.
                    var newXmlDoc = new XmlDocument();
                    var sb = new StringBuilder();
                    // Disposing the writer at the end of the using block closes the open elements
                    // and flushes them into the StringBuilder before it is read.
                    using (XmlWriter xw = XmlWriter.Create(sb))
                    {
                        xw.WriteStartDocument();
                        xw.WriteStartElement("pDocUniqueIdentifierInformation", String.Empty);
                        xw.WriteStartElement("PDFDocument", String.Empty);
                        CreateNode("PDFUniqueIdentifier", txtuniqueIdentifier.Text, xw);
                        CreateNode("FieldDefinitionFile", Path.GetFileName(txtStaticxmlpath.Text), xw);
                        xw.WriteEndElement();
                        xw.WriteEndElement();
                    }
                    // LoadXml parses the generated text into a document that Save then writes to
                    // the new file.
                    newXmlDoc.LoadXml(sb.ToString());
                    newXmlDoc.Save(strPdfUniqueFileName);
                }
                // Runs after a new file is created or an existing one is saved; the early returns
                // for blanks, duplicates or a No answer skip it.
                PopulatePDFUniqueIdentifiers();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Add field definition :: EXCEPTION = " + ex.Message);
                }
            }
        }

    }
}
