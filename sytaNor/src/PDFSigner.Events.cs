using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Xml;
using System.IO;
using System.Management;
using System.Linq;
using Microsoft.Win32;
using pDocDuoConfigurationData;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        #region Private Methods
        private void WriteDebugLog(string msg)
        {

        }

        /// <summary>
        /// Set SplitterPosition
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetSplitterPosition(int x, int y)
        {
            // Setting AutoScrollPosition takes positive offsets and scrolls the panel so that
            // point sits at the top-left of its visible area; reading the property back gives the
            // same offsets as negative numbers.
            _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(x, y);
        }
        //Invoke Methods
        private void InvokeEvents()
        {
            #region Removes Events
            // Each handler is first detached and then attached, so calling this method several
            // times still leaves exactly one subscription per event; removing a handler that was
            // never added does nothing.
            btnClear.Click -= new System.EventHandler(this.btnClear_Click);
            btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);
            btnDone.Click -= new System.EventHandler(this.btnDone_Click);
            btnScrollDown.Click -= new System.EventHandler(this.btnScrollDown_Click);
            btnScrollUp.Click -= new System.EventHandler(this.btnScrollUp_Click);
            btnZoomOut.Click -= new System.EventHandler(this.btnZoomOut_Click);
            btnZoomIn.Click -= new System.EventHandler(this.btnZoomIn_Click);
            btnPreviousPage.Click -= new System.EventHandler(this.btnPreviousPage_Click);
            btnNextPage.Click -= new System.EventHandler(this.btnNextPage_Click);
            _innerpic.MouseDown -= new System.Windows.Forms.MouseEventHandler(this._innerpic_MouseDown);
            #endregion

            #region Add Events
            // Attaching here, after the removals above, keeps every button and the picture's
            // MouseDown bound once, so one click runs its handler once.
            btnClear.Click += new System.EventHandler(this.btnClear_Click);
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            btnDone.Click += new System.EventHandler(this.btnDone_Click);
            btnScrollDown.Click += new System.EventHandler(this.btnScrollDown_Click);
            btnScrollUp.Click += new System.EventHandler(this.btnScrollUp_Click);
            btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPage_Click);
            btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            _innerpic.MouseDown += new System.Windows.Forms.MouseEventHandler(this._innerpic_MouseDown);
            #endregion
        }
        /// <summary>
        /// Loads Home Screen
        /// </summary>
        private void LoadHomeScreen()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In HomeScreen_Load");
                }
                // The signing view is torn down first so that dialogs, toolstrips and the status
                // bar from a previous signing session are gone before the idle screen is laid out
                // on the same form.
                hideSigningScreen();
                HideSoftKeyBoard();
                // The slideshow timer is started here whatever screen type follows; SliderImages
                // later sets its interval when a folder holds more than one image.
                timerSlideShow.Start();
                lblAppName.Text = _productMode;
                _isMinimized = false;
                if (_displayTopazLogo)
                {
                    picGemLogo.Visible = true;
                }
                else
                {
                    picGemLogo.Visible = false;
                }
                //Disable the Panels
                EnableDisablePanels(false, false, false);
                // Clearing the image list and resetting _selected to 0 makes a later slideshow
                // start from its first name.
                _images.Clear();
                _selected = 0;
                //Display the HomeScreen
                string returnStatus = DisplayHomeScreen();
                // Status convention from DisplayHomeScreen: "0" means the idle display is set to
                // none and "1" means an image folder was missing, both ending the application
                // without a message; any other non-empty text is an error shown to the user before
                // exiting; null or empty means the screen was laid out and the form stays open.
                // For example, a missing video folder returns a sentence rather than "1", so it
                // reaches the message box.
                if (returnStatus == "0")
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("HomeScreen_Load :: Idle Screen display  is NONE ");
                    }
                    // Close is followed by Application.Exit so that any other open forms and the
                    // message loop end as well, not only this form.
                    this.Close();
                    Application.Exit();
                }
                if (returnStatus == "1")
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("HomeScreen_Load :: ImageFolderPath :: Unable to complete the operation. Could not the find the specified path.");
                    }
                    this.Close();
                    Application.Exit();
                }
                // The explicit "0" and "1" tests keep the silent-exit statuses from also being
                // shown as an error message.
                if (!string.IsNullOrEmpty(returnStatus) && returnStatus != "0" && returnStatus != "1")
                {
                    MessageBox.Show(returnStatus, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadHomeScreen :: EXCEPTION = " + ex.Message);
                }
                // Any exception during home screen setup is passed on through SendPDFToSocketApp
                // with these arguments instead of closing the form.
                SendPDFToSocketApp(2, true);
            }
        }
        /// <summary>
        /// Hide Signing screen
        /// </summary>
        private void hideSigningScreen()
        {
            try
            {
                // Clearing _innerpic's child controls drops whatever the signing view placed on
                // the page image; the null check lets this run before that picture exists.
                if (_innerpic != null)
                {
                    _innerpic.Controls.Clear();
                }
                // The three toolstrips and the information label belong to the signing view and
                // are hidden while the home panels below are shown; HideHomeScreen sets the same
                // controls the other way round.
                toolStrip1.Visible = false;
                toolStrip2.Visible = false;
                toolStrip3.Visible = false;

                lblInformation.Visible = false;

                if (_pnlDefaultPanel != null)
                {
                    _pnlDefaultPanel.Visible = false;
                }
                pnlHomeScreen.Visible = true;
                pnlDefaultScreen.Visible = true;

                if (_displayTopazLogo)
                {
                    picGemLogo.Visible = true;
                }
                else
                {
                    picGemLogo.Visible = false;
                }
                // Any signing dialog still open is closed; the fields holding them are left
                // unchanged.
                if (_dlgMessage != null)
                {
                    _dlgMessage.Close();
                }
                if (_sigCapDlg != null)
                {
                    _sigCapDlg.Close();
                }
                if (_secureFrm != null)
                {
                    _secureFrm.Close();
                }
                // The status bar is taken off the form and replaced with new StatusBar and panel
                // objects that are not added to any form, and _isStatusBarPresent is cleared, so
                // the home screen shows no status bar.
                if (mainStatusBar != null)
                {
                    // Remove the status bar from the form.
                    this.Controls.Remove(mainStatusBar);
                    _isStatusBarPresent = false;
                    mainStatusBar = null;
                    statusPanel = null;
                    copyrightpanel = null;
                    oskPanel = null;
                    mainStatusBar = new System.Windows.Forms.StatusBar();
                    statusPanel = new System.Windows.Forms.StatusBarPanel();
                    copyrightpanel = new System.Windows.Forms.StatusBarPanel();
                    oskPanel = new System.Windows.Forms.StatusBarPanel();
                }
                // Resetting the confirmation timeout to 0 and dropping the _timer reference clear
                // signing-session timing state before the next session.
                _confirmationTimeout = 0;
                _timer = null;
            }
            catch (Exception ex)
            {
                // Failures while tearing down are only logged, so LoadHomeScreen continues with
                // the home screen even if a dialog fails to close.
                if (log.IsDebugEnabled)
                {
                    log.Debug("hideSigningScreen :: EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Hide the Home screen
        /// </summary>
        private void HideHomeScreen()
        {
            // Inverse of the visibility changes in hideSigningScreen: the home panels and corner
            // logo go away and the signing toolstrips and information label appear.
            pnlHomeScreen.Visible = false;
            pnlDefaultScreen.Visible = false;
            picGemLogo.Visible = false;
            toolStrip1.Visible = true;
            toolStrip2.Visible = true;
            toolStrip3.Visible = true;
            lblInformation.Visible = true;
        }
        /// <summary>
        /// Start the Home Screen
        /// </summary>
        private void StartHomeScreen()
        {
            try
            {
                // _SigningScreen is cleared before the Load handler runs again, so the handler
                // sees the non-signing state; it is called directly with null sender and
                // arguments, which it must tolerate.
                _SigningScreen = false;
                PDFSigner_Load(null, null);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("StartHomeScreen EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Enable or Disable the panels
        /// </summary>
        /// <param name="firstScreen"></param>
        /// <param name="secondScreen"></param>
        /// <param name="thirdScreen"></param>
        private void EnableDisablePanels(bool firstScreen, bool secondScreen, bool thirdScreen)
        {
            // Every call empties _images first, so switching layouts always discards the slideshow
            // list. Flags are tested in order and the first true one wins: (false, true, true)
            // gives the second layout with the video hidden. All false hides the logo, labels and
            // video together, which LoadHomeScreen uses as a blank starting state.
            _images.Clear();
            if (firstScreen)
            {
                axWindowsMediaPlayer1.Visible = false;
                picBoxLogo.Visible = true;
                lblAppName.Visible = true;
                lblversion.Visible = true;
                lblCopryRight.Visible = true;
                return;
            }
            if (secondScreen)
            {
                // Layout for images: only picBoxLogo is shown, and it is reused as the image
                // surface.
                picBoxLogo.Visible = true;
                axWindowsMediaPlayer1.Visible = false;
                lblAppName.Visible = false;
                lblCopryRight.Visible = false;
                lblversion.Visible = false;
                return;
            }
            if (thirdScreen)
            {
                // Layout for video: only the media player control is visible.
                axWindowsMediaPlayer1.Visible = true;
                picBoxLogo.Visible = false;
                lblAppName.Visible = false;
                lblCopryRight.Visible = false;
                lblversion.Visible = false;
                return;
            }
            axWindowsMediaPlayer1.Visible = false;
            picBoxLogo.Visible = false;
            lblAppName.Visible = false;
            lblCopryRight.Visible = false;
            lblversion.Visible = false;
        }
        /// <summary>
        /// Display the Home Screen
        /// </summary>
        /// <returns></returns>
        private string DisplayHomeScreen()
        {
            try
            {
                // DPI is stored in fields because isGemView compares _screenDPIX against fixed
                // values later in this method; the Graphics object is disposed right after reading
                // it.
                using (Graphics graphics = CreateGraphics())
                {
                    _screenDPIX = graphics.DpiX;
                    _screenDPIY = graphics.DpiY;
                }

                lblCopryRight.Visible = false;

                // Both panels fill the form's width and its height less the corner logo and an 8
                // pixel margin; a 1024 x 600 form with a 40 pixel tall logo gives 1024 x 552
                // panels.
                pnlDefaultScreen.Width = this.Width;
                pnlDefaultScreen.Height = this.Height - picGemLogo.Height - 8;

                pnlHomeScreen.Width = this.Width;
                pnlHomeScreen.Height = this.Height - picGemLogo.Height - 8;
                // Configuration must be loaded before the screenType tests, since it fills
                // screenType, _imageFolderPath, _timeSpan and _displayvideobar; settings absent
                // from the file keep what those fields held before.
                this.GetConfigurationValues();

                // Returning "0" makes LoadHomeScreen close the form and exit the application.
                if (screenType == "0")//None
                {
                    return "0";
                }
                if (screenType == "1")
                {
                    //PDFSigner Logo
                    EnableDisablePanels(true, false, false);//to enable and disable the panels.
                    pnlDefaultScreen.Width = this.Width;
                    pnlDefaultScreen.Height = this.Height - picGemLogo.Height - 8;
                    
                    lblCopryRight.Text = GetCopyrightText();

                    // The version is appended only if the label does not already contain it, so
                    // repeated home screen loads don't add it twice; a null version makes Contains
                    // throw, and the outer catch turns that into a null status.
                    if (!lblversion.Text.Contains(this.ReadpDocAnnotatorDuoVersion()))
                    {
                        lblversion.Text = lblversion.Text + this.ReadpDocAnnotatorDuoVersion();
                    }
                    // A new Bitmap copy of the embedded logo resource is assigned to the picture
                    // box.
                    Bitmap sce = new Bitmap(global::sytaNor.Properties.Resources.TopazLogo);
                    picBoxLogo.Image = sce;
                    // One exact tablet display name gets its own horizontal placement rules; other
                    // names use the default placement below. When the form is wider than the logo
                    // every branch centers it: a 1024 wide form and a 400 wide logo give Left =
                    // 312.
                    if (_tabletDisplayName == "GemView 7 Tablet Display")
                    {
                        if (SystemInformation.ScreenOrientation == ScreenOrientation.Angle0 || SystemInformation.ScreenOrientation == ScreenOrientation.Angle180)
                        {
                            if (this.Width > picBoxLogo.Width)
                            {
                                picBoxLogo.Left = (this.Width - picBoxLogo.Width) / 2;
                            }
                            else
                            {
                                // For that display in a 0 or 180 degree orientation with a logo at
                                // least as wide as the form, Left is the overhang plus 110: a 1100
                                // wide logo on a 1024 wide form gives 186.
                                picBoxLogo.Left = picBoxLogo.Width - this.Width + 110;
                            }
                        }
                        else
                        {
                            if (this.Width > picBoxLogo.Width)
                            {
                                picBoxLogo.Left = (this.Width - picBoxLogo.Width) / 2;
                            }
                            else
                            {
                                // In the rotated orientations the overhang is divided by 5
                                // instead: 1100 and 1024 give 15 after integer division.
                                picBoxLogo.Left = (picBoxLogo.Width - this.Width) / 5;
                            }
                        }
                    }
                    else
                    {
                        if (this.Width > picBoxLogo.Width)
                        {
                            picBoxLogo.Left = (this.Width - picBoxLogo.Width) / 2;
                        }
                        else
                        {
                            // Default overflow placement uses half the overhang: a 1200 wide logo
                            // on a 1024 wide form gives 88.
                            picBoxLogo.Left = (picBoxLogo.Width - this.Width) / 2;
                        }
                    }
                    #region Added to set the Font size based on the GemView Types and Resolution
                    // The last entry of Screen.AllScreens supplies the resolution passed to
                    // isGemView; its return value is not used here, only the label width and font
                    // changes it makes.
                    Screen[] screens = Screen.AllScreens;
                    int screeninHeight = Screen.AllScreens[screens.Length - 1].Bounds.Height;
                    int screeninWidth = Screen.AllScreens[screens.Length - 1].Bounds.Width;
                    isGemView(_tabletDisplayName, screeninWidth, screeninHeight);
                    #endregion
                   
                    // Labels are stacked 30 pixels apart below the logo and each centered on the
                    // form width; isGemView runs first so the widths and fonts it sets are the
                    // ones placed here.
                    lblAppName.Top = picBoxLogo.Bottom + 30;
                    lblversion.Top = lblAppName.Bottom + 30;
                    lblCopryRight.Top = lblversion.Bottom + 30;
                    lblAppName.Left = (this.Width - lblAppName.Width) / 2;
                    lblCopryRight.Left = (this.Width - lblCopryRight.Width) / 2;
                    lblversion.Left = (this.Width - lblversion.Width) / 2;

                    // The corner logo sits 5 pixels in from the form's right and bottom edges.
                    picGemLogo.Left = this.Width - picGemLogo.Width - 5;
                    picGemLogo.Top = this.Height - picGemLogo.Height - 5;
                }
                else if (screenType == "2")
                {
                    try
                    {
                        // The logo image is removed first, so a failed or empty folder search
                        // leaves a blank picture rather than the logo screen's image.
                        picBoxLogo.Image = null;
                        EnableDisablePanels(false, true, false);
                        picBoxLogo.SizeMode = PictureBoxSizeMode.Normal;
                        pnlHomeScreen.Visible = true;
                        picGemLogo.Left = this.Width - picGemLogo.Width - 5;
                        picGemLogo.Top = this.Height - picGemLogo.Height - 2;

                        pnlDefaultScreen.Width = this.Width;
                        // Here the panel takes the full height less the corner logo, with no 8
                        // pixel margin, and picBoxLogo fills it less 5 pixels; the guard skips
                        // that when the form is too short to leave positive space.
                        pnlDefaultScreen.Height = this.Height - picGemLogo.Height;
                        picBoxLogo.Width = pnlDefaultScreen.Width;
                        if (pnlDefaultScreen.Height > 0)
                        {
                            picBoxLogo.Height = pnlDefaultScreen.Height - 5;
                        }
                        //To set the images based on the timing.
                        // Anything but the folder used (a missing folder, no images) is the status.
                        string imageStatus = SelectImageFldPath();
                        // SelectImageFldPath may change _imageFolderPath to a fallback folder and
                        // then returns that changed value, so this comparison is made after the
                        // call against the updated field.
                        if (imageStatus != _imageFolderPath)
                        {
                            return imageStatus;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions in this branch become the returned status, which
                        // LoadHomeScreen shows in a message box before exiting.
                        return ex.Message;
                    }
                }
                else if (screenType == "3")
                {
                    try
                    {
                        EnableDisablePanels(false, false, true);
                        // The media player spans the form width less 10 pixels and the default
                        // panel's height computed above.
                        picGemLogo.Left = this.Width - picGemLogo.Width - 5;
                        picGemLogo.Top = this.Height - picGemLogo.Height - 2;
                        axWindowsMediaPlayer1.Width = this.Width - 10;
                        axWindowsMediaPlayer1.Height = pnlDefaultScreen.Height;
                        // Only the configuration value "1" shows the player's full controls; any
                        // other value, including an unset one, hides them.
                        if (_displayvideobar == "1")
                        {
                            axWindowsMediaPlayer1.uiMode = "full";
                        }
                        else
                        {
                            axWindowsMediaPlayer1.uiMode = "none";
                        }
                        // A missing video folder returns a message string rather than "1", so
                        // LoadHomeScreen displays it before exiting.
                        if (!Directory.Exists(_videoFolderPath))
                        {
                            return "Unable to complete the operation. Could not the find the specified path.";
                        }
                        else
                        {
                            DirectoryInfo dir = new DirectoryInfo(_videoFolderPath);
                            // Files are collected per pattern, subfolders included, in the pattern
                            // order listed, so all .mp4 matches come before .mpeg matches and so
                            // on; the first collected file is the one played.
                            FileInfo[] files = (new string[] { "*.mp4", "*.mpeg", "*.mpg", "*.3gp", "*.asf", "*.m4v", "*.mkv", "*.mov", "*.wmv" }).SelectMany(i => dir.GetFiles(i, SearchOption.AllDirectories)).Distinct().ToArray();
                            if (files.Count() > 0)
                            {
                                // The URL is built from the video folder and the first file's
                                // name; looping mode and stretch-to-fit make that one video repeat
                                // and fill the player.
                                axWindowsMediaPlayer1.URL = dir + "\\" + files[0].Name;
                                axWindowsMediaPlayer1.settings.setMode("loop", true);
                                axWindowsMediaPlayer1.stretchToFit = true;
                            }
                            else
                            {
                                // A folder with no matching videos returns the stored message
                                // constant as the status.
                                return ERROR_MSG_VIDEO_COUNT_ZERO;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                }
                // A null status means success to LoadHomeScreen, which also covers an unrecognised
                // screenType: nothing is laid out and the form stays open.
                return null;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisplayHomeScreen :: EXCEPTION = " + ex.Message);
                }
                // An unexpected failure here is only logged and also returns null, so
                // LoadHomeScreen keeps the form open as if the screen had loaded.
                return null;
            }
        }
        /// <summary>
        /// Set the font size for the GemView tablets with different DPI and Resolutions
        /// </summary>
        /// <param name="_tabletDisplayName"></param>
        /// <param name="ScreenWidth"></param>
        /// <param name="ScreenHeight"></param>
        private bool isGemView(string _tabletDisplayName, int ScreenWidth, int ScreenHeight)
        {
            // Returns true only when the tablet size word and the DPI captured in _screenDPIX
            // select a branch whose resolution range contains the screen.
            bool resolutionFound = false;
            try
            {
                int width = 0;
                int height = 0;
                // Width is normalised to the larger side and height to the smaller, so orientation
                // does not matter: a 600 x 1024 portrait screen is tested as 1024 x 600.
                if (ScreenWidth > ScreenHeight)
                {
                    width = ScreenWidth;
                    height = ScreenHeight;
                }
                else
                {
                    width = ScreenHeight;
                    height = ScreenWidth;
                }
                // The second space-separated word of the display name selects the size branch
                // ("10", "16" or "7"); any other word matches no branch and returns false, and a
                // name with fewer than two words throws here, which the catch logs before
                // returning false.
                string[] split = _tabletDisplayName.Split(new Char[] { ' ' });
                string type = split[1];
                if (type == "10")
                {
                    #region  tablet Name GemView 10
                    // _screenDPIX is a float compared for exact equality with five fixed values;
                    // any other DPI leaves the label width unchanged. For example DPI 120 with a
                    // 1440 x 900 screen falls inside 1280-1600 by 800-1000, so lblversion becomes
                    // 220 wide and true is returned.
                    if (_screenDPIX == 96)
                    {
                        //1024 x 600
                        if (width >= 1024 && width <= 1280 && height >= 600 && height <= 800)
                        {
                            lblversion.Width = 180;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        //Resolutions 1280 x 800, 1440 x 900, 1600 x 900
                        if (width >= 1280 && width <= 1600 && height >= 800 && height <= 1000)
                        {
                            lblversion.Width = 220;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        if (width >= 1280 && width <= 1920 && height >= 800 && height <= 1200)
                        {
                            lblversion.Width = 260;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {
                        if (width >= 1280 && width <= 2240 && height >= 800 && height <= 1400)
                        {
                            lblversion.Width = 300;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        if (width >= 1280 && width <= 2560 && height >= 800 && height <= 1600)
                        {
                            lblversion.Width = 350;
                            resolutionFound = true;
                        }
                    }
                    // For this size the three label fonts are set whether or not a resolution
                    // range matched.
                    lblAppName.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Regular);
                    lblversion.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                    lblCopryRight.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular);
                    #endregion
                }
                else if (type == "16")
                {
                    #region  tablet Name GemView 16
                    // Same pattern for the 16 size: each DPI has its own width and height bounds,
                    // and a match widens lblversion from 180 up to 350 as the DPI rises.
                    if (_screenDPIX == 96)
                    {
                        //1093 * 600, 1093*614, 1366 * 768 Resolutions
                        if (width >= 1093 && width <= 1366 && height >= 600 && height <= 768)
                        {
                            lblversion.Width = 180;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        //Resolutions 1366 * 768  with 120 DPI
                        if (width >= 1366 && width <= 1708 && height >= 768 && height <= 960)
                        {
                            lblversion.Width = 220;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        //Resolutions 1080 * 1920 ( 10.8(W), 19.2(H) ) , 1019x1822

                        if (width >= 1366 && width <= 2049 && height >= 700 && height <= 1152)
                        {
                            lblversion.Width = 260;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {
                        //1912 * 1080
                        if (width >= 1912 && width <= 2391 && height >= 1000 && height <= 1344)
                        {
                            lblversion.Width = 300;
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        //Resolutions 1366 * 768, 1920 * 1080
                        if (width >= 1366 && width <= 2732 && height >= 768 && height <= 1536)
                        {
                            lblversion.Width = 350;
                            resolutionFound = true;
                        }
                    }
                    // As for the 10 size, fonts are applied even when no range matched.
                    lblAppName.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Regular);
                    lblversion.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                    lblCopryRight.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular);
                    #endregion
                }
                else if (type == "7")
                {
                    #region  tablet Name GemView 7
                    // For the 7 size, fonts are set only inside a matching branch, so an unmatched
                    // resolution keeps the current fonts; at 96 and 192 DPI only an exact 1024 x
                    // 600 screen matches.
                    if (_screenDPIX == 96)
                    {
                        //Resolutions 1024 * 600
                        if (width == 1024 && height == 600)
                        {
                            lblversion.Width = 170;
                            lblAppName.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Regular);
                            lblversion.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                            lblCopryRight.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular);
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        if ((width >= 1024 && width <= 1280) && (height >= 600 && height <= 750))
                        {
                            lblversion.Width = 220;
                            lblAppName.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Regular);
                            lblversion.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                            lblCopryRight.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular);
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        if ((width >= 1024 && width <= 1536) && (height >= 600 && height <= 900))
                        {
                            lblversion.Width = 260;
                            lblAppName.Font = new Font("Microsoft Sans Serif", 20f, FontStyle.Regular);
                            lblversion.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                            lblCopryRight.Font = new Font("Microsoft Sans Serif", 16f, FontStyle.Regular);
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {
                        //Resolutions 1024*600 and 1024*768
                        if ((width >= 1024 && width <= 1792) && (height >= 600 && height <= 1050))
                        {
                            lblversion.Width = 300;
                            // From 168 DPI the fonts shrink: 18, 12 and 14 points at 168 and 18,
                            // 11 and 12 at 192, against 20, 14 and 16 below.
                            lblAppName.Font = new Font("Microsoft Sans Serif", 18f, FontStyle.Regular);
                            lblversion.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular);
                            lblCopryRight.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular);
                            resolutionFound = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        //Resolutions 1024 x 600
                        if (width == 1024 && height == 600)
                        {
                            lblversion.Width = 300;
                            lblAppName.Font = new Font("Microsoft Sans Serif", 18f, FontStyle.Regular);
                            lblversion.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Regular);
                            lblCopryRight.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular);
                            resolutionFound = true;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as the short display name case, is only logged, and the
                // method returns whatever resolutionFound held at that point.
                if (log.IsDebugEnabled)
                {
                    log.Debug("isGemView :: EXCEPTION :" + ex.Message);
                }
            }
            return resolutionFound;
        }
        /// <summary>
        /// Load the Files in the Selected Folder
        /// </summary>
        private string SelectImageFldPath()
        {
            try
            {
                // Return convention matches DisplayHomeScreen's check: "1" for a missing folder,
                // an exception message or the no-images constant for other failures, and the final
                // value of _imageFolderPath on success.
                DirectoryInfo dirInfo = null;
                FileInfo[] files = null;
                string setPath = string.Empty;
                // "1" is returned without a message, so LoadHomeScreen exits without showing
                // anything.
                if (!Directory.Exists(_imageFolderPath))
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Selected path " + _imageFolderPath + " does not exist.");
                    }
                    return "1";
                }
                dirInfo = new DirectoryInfo(_imageFolderPath);
                try
                {
                    // The configured folder is searched without subfolders; the fallback search
                    // further down includes them.
                    files = (new string[] { "*.png", "*.jpeg", "*.jpg", "*.bmp", "*.GIF", "*.TIF", "*.TIFF" }).SelectMany(i => dirInfo.GetFiles(i)).Distinct().ToArray();
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
                if (files.Count() > 0)
                {
                    // _isCustimizedImage is set only here, when the configured folder itself holds
                    // images, not when the fallback set is used.
                    _isCustimizedImage = true;
                    // One image is shown as a still picture; two or more start the slideshow.
                    if (files.Count() == 1)
                    {
                        SingleImage(files);
                    }
                    else
                    {
                        SliderImages(files);
                    }
                }
                else
                {
                    // The folder name is appended with no separator, so the configured path needs
                    // a trailing backslash; with "D:\Media\" the path becomes "D:\Media\Standard
                    // Images".
                    _imageFolderPath = _imageFolderPath + @"Standard Images";
                    if (!Directory.Exists(_imageFolderPath))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Selected path " + _imageFolderPath + " does not exist.");
                        }
                        return "1";
                    }
                    // setPath takes the second word of the display name, or stays empty when there
                    // is no name, which gives a folder ending in "\GVL\" or "\GVP\".
                    if (!string.IsNullOrEmpty(_tabletDisplayName))
                    {
                        setPath = _tabletDisplayName.Split(new Char[] { ' ' })[1].ToString();
                    }
                    // Orientation is taken from the form's own size, not the screen's. With size
                    // word "10" on a landscape form, "D:\Media\Standard Images" becomes
                    // "D:\Media\Standard Images\GV10L\"; a portrait form ends in "GV10P\".
                    if (this.Width > this.Height)//Landscape
                    {
                        _imageFolderPath = _imageFolderPath + "\\GV" + setPath + "L" + @"\";
                    }
                    else//portrait
                    {
                        _imageFolderPath = _imageFolderPath + "\\GV" + setPath + "P" + @"\";
                    }
                    if (!Directory.Exists(_imageFolderPath))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Selected path: " + _imageFolderPath + " does not exist.");
                        }
                        return "1";
                    }
                    // _imageFolderPath now holds the fallback folder; NextImage builds slide paths
                    // from this changed value, and GetConfigurationValues rereads it from the file
                    // on the next display when the setting is present.
                    dirInfo = new DirectoryInfo(_imageFolderPath);

                    try
                    {
                        files = (new string[] { "*.png", "*.jpeg", "*.jpg", "*.bmp", "*.GIF", "*.TIF", "*.TIFF" }).SelectMany(i => dirInfo.GetFiles(i, SearchOption.AllDirectories)).Distinct().ToArray();
                        if (files.Count() > 0)
                        {
                            if (files.Count() == 1)
                            {
                                SingleImage(files);
                            }
                            else
                            {
                                SliderImages(files);
                            }
                        }
                        else
                        {
                            // A fallback folder that exists but holds no images returns the stored
                            // message constant, which LoadHomeScreen shows before exiting.
                            return ERROR_MSG_IMAGES_COUNT_ZERO;
                        }
                    }
                    catch (Exception ex)
                    {
                        return ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected failure is only logged and falls through to return
                // _imageFolderPath, which DisplayHomeScreen reads as success.
                if (log.IsDebugEnabled)
                {
                    log.Debug("SelectImageFldPath : EXCEPTION =" + ex.Message);
                }
            }
            return _imageFolderPath;
        }
        /// <summary>
        /// To load a single Image.
        /// </summary>
        /// <param name="files"></param>
        private void SingleImage(FileInfo[] files)
        {
            try
            {
                // The image is scaled into a new bitmap as wide as the form less 8 pixels and as
                // tall as picBoxLogo, and the file-backed original is disposed right away so the
                // file is not kept open.
                if (files.Count() == 1)
                {
                    Image i = Image.FromFile(files[0].FullName);
                    var size = new System.Drawing.Size(this.Width - 8, picBoxLogo.Height);
                    var newbmp = new Bitmap(i, size);
                    i.Dispose(); // gracefully disposing the Image of the picture.

                    picBoxLogo.Image = newbmp;
                    picBoxLogo.Left = 0;
                    picBoxLogo.Top = 0;
                    picBoxLogo.SizeMode = PictureBoxSizeMode.StretchImage;
                }
            }
            catch (Exception ex)
            {
                // Load failures, such as an unreadable file, are logged and leave picBoxLogo
                // empty, since DisplayHomeScreen cleared it beforehand.
                if (log.IsDebugEnabled)
                {
                    log.Debug("SingleImage :: EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// To load multiple images one after other by changing the images by configured time span
        /// </summary>
        /// <param name="files"></param>
        private void SliderImages(FileInfo[] files)
        {
            try
            {
                // Only file names are stored, in the collected order; NextImage joins each with
                // _imageFolderPath, so that field must still point where the files were found.
                if (files.Count() > 0)
                {
                    for (int i = 0; i < files.Count(); i++)
                    {
                        _images.Add(files[i].Name);
                    }
                    // The first image is displayed immediately, scaled the same way as in
                    // SingleImage, so the slideshow does not open on a blank picture.
                    Image i1 = Image.FromFile(files[0].FullName);
                    var size = new System.Drawing.Size(this.Width - 8, picBoxLogo.Height);
                    var newbmp = new Bitmap(i1, size);
                    i1.Dispose(); 
                    picBoxLogo.Image = newbmp;
                    picBoxLogo.Left = 0;
                    picBoxLogo.Top = 0;
                    picBoxLogo.SizeMode = PictureBoxSizeMode.StretchImage;
                    // The timer is enabled before its interval is set. The interval is the
                    // configured time span in milliseconds, or 5000 when the setting is empty; a
                    // non-numeric value makes int.Parse throw and a value below 1 is rejected by
                    // the timer's Interval setter, and either failure is logged while the timer
                    // keeps its previous interval.
                    timerSlideShow.Enabled = true;
                    int interval = 0;
                    if (!string.IsNullOrEmpty(_timeSpan))
                    {
                        interval = int.Parse(_timeSpan);
                    }
                    else
                    {
                        interval = 5000;
                    }
                    timerSlideShow.Interval = interval;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SliderImages :: EXCEPTION = " + ex.Message);
                }
            }
        }
        /// <summary>
        /// To resize the Image
        /// </summary>
        /// <param name="imgToResize"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            // The returned bitmap is a new scaled copy; the source image is not disposed here and
            // stays owned by the caller.
            return (System.Drawing.Image)(new Bitmap(imgToResize, size));
        }
        /// <summary>
        /// Read the Configurations from Configurationdata.xml
        /// </summary>
        public void GetConfigurationValues()
        {
            try
            {
                // With no path set, the default is ConfigurationData.xml in a folder named after
                // _productMode under the common application data folder.
                if (string.IsNullOrEmpty(_configurationFilePath))
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("GetConfigurationValues :: Unable to get the ConfigurationData.xml path. Set the xml path.");
                    }
                    _configurationFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _productMode + @"\ConfigurationData.xml";
                }
                // A missing file is created through ConfigurationData and parsed only if creation
                // reports success; otherwise all configuration fields keep their current values.
                if (File.Exists(_configurationFilePath))
                {
                    this.ParseConfigurationData();
                }
                else
                {
                    ConfigurationData confData = new ConfigurationData();
                    bool isFileCreated = confData.CreateConfigurationFile();
                    if (isFileCreated)
                    {
                        ParseConfigurationData();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so DisplayHomeScreen goes on with whatever values the
                // fields already hold.
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetConfigurationValues :: EXCEPTION =" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Parse the configuration Data
        /// </summary>
        private void ParseConfigurationData()
        {
            try
            {
                // Setting XmlResolver to null stops the document from fetching external DTDs or
                // entities while it loads.
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(_configurationFilePath);

                // Each setting is read by path under pDocDuoInformation/Signer and copied as raw
                // text; a missing element leaves its field unchanged, and a failure partway keeps
                // the values already read before it.
                string idleScreenType = "pDocDuoInformation/Signer/IdleDisplayType";
                string timeSpan = "pDocDuoInformation/Signer/TimeSpan";
                string videobar = "pDocDuoInformation/Signer/DisplayVideoBar";
                string imageFldPath = "pDocDuoInformation/Signer/ImageFolderPath";
                XmlNode nodeImageFldPath = xmldoc.SelectSingleNode(imageFldPath);
                if (nodeImageFldPath != null)
                {
                    _imageFolderPath = nodeImageFldPath.InnerText;
                }
                XmlNode idlescreenNode = xmldoc.SelectSingleNode(idleScreenType);
                if (idlescreenNode != null)
                {
                    screenType = idlescreenNode.InnerText;
                }
                XmlNode nodeTimeSpan = xmldoc.SelectSingleNode(timeSpan);
                if (nodeTimeSpan != null)
                {
                    _timeSpan = nodeTimeSpan.InnerText;
                }
                XmlNode nodevideobar = xmldoc.SelectSingleNode(videobar);
                if (nodevideobar != null)
                {
                    _displayvideobar = nodevideobar.InnerText;
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ParseConfigurationData :: EXCEPTION =" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Returns the Copyright Text for Registry
        /// </summary>
        /// <returns></returns>
        private string GetCopyrightText()
        {
            try
            {
                string copyrightName = string.Empty;
                RegistryKey rk1 = Registry.LocalMachine.OpenSubKey(@"Software\" + _productMode, false);
                if (rk1 != null)
                {
                    copyrightName = (string)rk1.GetValue("Copyright");
                    return copyrightName;
                }
                return copyrightName;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetCopyrightText :: EXCEPTION = " + ex.Message);
                }
                return null;
            }
        }
        /// <summary>
        /// Gets the pDocAnnotator Duo Version
        /// </summary>
        /// <returns></returns>
        public string ReadpDocAnnotatorDuoVersion()
        {
            // Same lookup as GetCopyrightText for the Version value: empty when the key is
            // missing, null when the value is absent or not a string.
            try
            {
                string versionName = string.Empty;
                RegistryKey rk1 = Registry.LocalMachine.OpenSubKey(@"Software\" + _productMode, false);
                if (rk1 != null)
                {
                    versionName = (string)rk1.GetValue("Version");
                    return versionName;
                }
                return versionName;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ReadpDocAnnotatorDuoVersion :: EXCEPTION = " + ex.Message);
                }
                return null;
            }
        }
        /// <summary>
        /// Load the  Image
        /// </summary>
        /// <param name="path"></param>
        private void ShowImage(string path)
        {
            try
            {
                // Each call opens the image file once and closes it after the resized copy is made.
                using (FileStream stream = File.OpenRead(path))
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                {
                    // The picture is moved to the panel origin and given a new copy scaled to the
                    // form width less 8 by the current picture height; failures such as a deleted
                    // file leave the current image in place.
                    picBoxLogo.Left = 0;
                    picBoxLogo.Top = 0;
                    picBoxLogo.Image = this.resizeImage(image, new System.Drawing.Size(this.Width - 8, picBoxLogo.Height));
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain :: ShowImage :: EXCEPTION =" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Loads the next image based on the Image Index
        /// </summary>
        private void NextImage()
        {
            try
            {
                // Wraps from the last index back to 0: with three images, _selected goes 0, 1, 2,
                // 0. With an empty list Count - 1 is -1, so _selected becomes 1, the bounds check
                // below fails and nothing is shown.
                if (_selected == _images.Count - 1)
                {
                    _selected = 0;
                    this.ShowImage(_imageFolderPath + "\\" + _images[_selected]);

                }
                else
                {
                    _selected = _selected + 1;
                    // Guards the index before it is used to read _images.
                    if (_selected <= _images.Count - 1)
                    {
                        this.ShowImage(_imageFolderPath + "\\" + _images[_selected]);
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("NextImage :: EXCEPTION =" + ex.Message);
                }
            }
        }
        #endregion
    }
}
