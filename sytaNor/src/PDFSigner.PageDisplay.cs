/*
 * Opens a PDF for signing, renders its current page as a bitmap, scrolls that bitmap, pops up
 * text-annotation notes at a clicked point, and deletes the working copy. OpenPDFFile copies the
 * source file to a temp folder, opens the copy with iTextSharp (asking for an open password in a
 * loop when needed) and checks XFA content, permissions, certification level and signature fields.
 * It then calls DrawImageForPage, which updates labels and buttons, records the viewed page, saves
 * form fields and calls DrawImage to rasterize the page with the DynamicPDF rasterizer. Fields
 * such as _pdfFile, _openPwd, _secureWithOpenPwd, _currentPageNumber, curPageWidth/curPageHeight
 * and pageWidthIn72DPI/pageHeightIn72DPI carry state between these methods, so OpenPDFFile has to
 * run before drawing or ShowComments. A draw failure sends status 2 through SendPDFToSocketApp and
 * returns to the home screen.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ceTe.DynamicPDF.Rasterizer;
using System.Threading;
using TopazTabletCapture;
using pDocDuoAutomaticOriginator;
using SigUtil;
using Utilities = SigUtil.Utilities;
using System.Xml;



namespace sytaNor
{
    /// <summary>
    /// Provides the PDF Signer. This is the main class for the pDoc Duo TD application. Signing and Encryption operations are written on this class.
    /// </summary>
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// This method is called when scroll down button is clicked.
        /// </summary>
        /// <param name="sender">Sender is the 'btnScrollDown' button.</param>
        /// <param name="e">Event arguments.</param>
        private void btnScrollDown_Click(object sender, EventArgs e)
        {            
            // Moves the page down one step in one of two modes chosen by _scrollBarOption: "1"
            // shifts the picture box's Top inside a fixed panel, and any other value moves the
            // panel's AutoScrollPosition. Any exception is only logged at debug level, so a failed
            // scroll leaves the buttons as they were.
            try
            {               
                // The comments popup is hidden because ShowComments placed it from the scroll
                // offsets in effect when it opened, and those offsets change here.
                HideSoftKeyBoard();
                if (_showCommentsFrm != null)
                {
                    _showCommentsFrm.Hide();
                }
                // Focus is moved to the information label, away from any runtime form field
                // control.
                lblInformation.Focus();
                if (_scrollBarOption == "1") //scroll option is image
                {
                    // DrawImage resets _innerpic.Top to 0, so the position is saved here and
                    // restored after a redraw of unsaved fields; without this, a scroll with
                    // pending edits would jump back to the top.
                    int originaltop = _innerpic.Top;
                    if (_dirty)
                    {
                        SaveAllFormFields();
                        DrawImageForPage();
                    }
                    // ScrollOffSet is how far the image extends below the panel. Example: image
                    // 1400 px, panel 600 px gives 800 and a step of 200, so four clicks move Top
                    // 0, -200, -400, -600, -800.
                    int ScrollOffSet = _innerpic.Height - _pnlDefaultPanel.Height;
                    int interval = ScrollOffSet / 4; //here 4 is the number of scroll clicks to scroll full signing page at first time
                    _innerpic.Top = originaltop;
                    // If the image fits in the panel, ScrollOffSet is zero or less and Top is left
                    // unchanged.
                    if (ScrollOffSet > 0)
                    {
                        if (System.Math.Abs(_innerpic.Top) < ScrollOffSet)
                        {
                            _innerpic.Top = _innerpic.Top - interval;
                        }
                        // Integer division can leave a remainder, which the 15-pixel snap absorbs.
                        // Example: offset 803 gives a step of 200; after four clicks Top is -800,
                        // and 800 >= 788 snaps it to -803 and disables the down button.
                        if (System.Math.Abs(_innerpic.Top) >= ScrollOffSet - 15)
                        {
                            _innerpic.Top = -ScrollOffSet;
                            btnScrollDown.Enabled = false;
                        }
                    }
                    // Once the image is above its start, scrolling back up becomes possible.
                    if (_innerpic.Top < 0)
                    {
                        btnScrollUp.Enabled = true;
                    }
                }
                else //scroll option is panel
                {                    
                    // AutoScrollPosition reads back as negative coordinates but is set with
                    // positive ones, which is why the code negates and takes absolute values. It
                    // is captured before the redraw because DrawImage resets it to (0, 0).
                    Point currAutoScrollPos = _pnlDefaultPanel.AutoScrollPosition;
                    if (_dirty)
                    {
                        SaveAllFormFields();
                        DrawImageForPage();
                    }
                    int currAutoScrollPosY = -currAutoScrollPos.Y;
                    if (currAutoScrollPosY >= 0)
                    {
                        // Yoffset is the hidden height plus one step. Example: image 1400, panel
                        // 600, DPI 96 gives 896.
                        int Yoffset = _innerpic.Height - _pnlDefaultPanel.Height + System.Convert.ToInt32(_screenDPIX);
                        // Each step is one screen-DPI worth of pixels. Example: scrolled to 192, Y
                        // reads -192, and the new position is |-192 - 96| = 288.
                        _pnlDefaultPanel.AutoScrollPosition = new Point(Math.Abs(currAutoScrollPos.X), Math.Abs(currAutoScrollPos.Y- System.Convert.ToInt32(_screenDPIX)));                       
                        // The test uses the position from before this step. With Yoffset 896 and
                        // DPI 96, position 768 gives 864 < 896 and keeps down enabled, while
                        // position 864 gives 960 and disables it.
                        if ((currAutoScrollPosY + _screenDPIX) < Yoffset)
                        {
                            btnScrollDown.Enabled = true;
                            if ((currAutoScrollPosY + _screenDPIX) != 0)
                            {
                                btnScrollUp.Enabled = true;
                            }
                        }
                        else
                        {
                            btnScrollDown.Enabled = false;
                            btnScrollUp.Enabled = true;
                        }
                    }
                }
                // When the form is narrower than it is tall, both buttons are left enabled
                // whatever the checks above decided.
                if (this.Width < this.Height)
                {
                    btnScrollDown.Enabled = true;
                    btnScrollUp.Enabled = true;
                }
            }
            catch (Exception faults)
            {
                // Errors are only written to the debug log, and the user sees nothing.
                if (log.IsDebugEnabled)
                {
                    log.Debug(("frmMain scrollDown_Click :: EXCEPTION :" + faults.Message));
                }
            }
        }
        /// <summary>
        /// This method acts as a timer, which will get called by periodic intervals.
        /// </summary>
        /// <param name="sender">Sender is the 'timerSlideShow' timer.</param>
        /// <param name="e">Event arguments.</param>
        private void timerSlideShow_Tick(object sender, System.EventArgs e)
        {
            // Each tick advances the slideshow, then reads pen packets from Utilities.GemView when
            // g_bExitThread is set and GemView exists.
            try
            {
                // NextImage has its own catch, so a failure there still lets the pen packet read
                // run on the same tick.
                try
                {
                    NextImage();
                }
                catch (Exception faults)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("timerSlideShow_Tick :: NextImage :: EXCEPTION = " + faults.Message));
                    }
                }
                if (g_bExitThread && Utilities.GemView != null)
                {
                    try
                    {
                        PenData[] arrPenData;
                        Utilities.GemView.GetPenPackets(out arrPenData);
                    }
                    catch (Exception faults)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(("timerSlideShow_Tick :: GetPenPackets :: EXCEPTION = " + faults.Message));
                        }
                    }
                }
            }
            catch (Exception faults)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(("timerSlideShow_Tick :: EXCEPTION = " + faults.Message));
                }
            }
        }
        /// <summary>
        /// This method is called when double click event is happened on the logo.
        /// <remarks>If double click event happens on the logo then this method will work.</remarks>
        /// </summary>
        /// <param name="sender">Sender is the 'picGemLogo' image.</param>
        /// <param name="e">Event arguments.</param>
        private void picGemLogo_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking the logo closes this form.
            Close();
        }
        /// <summary>
        /// This method is used to open the PDF.
        /// </summary>
        /// <returns>This method will return Status number.</returns>
        private int OpenPDFFile()
        {
            // Returns 0 when the document is ready, 1 when the user declines the XFA multi-select
            // warning, and 2 for a missing, read-only, unreadable, refused or cancelled document.
            // The finally block closes _reader on every return path.
            try
            {                
                if (log.IsDebugEnabled)
                {
                    log.Debug(("Before open the pdf file in sytaNor."));
                }
                // Per-document state is cleared so that page index, tab order, password flags and
                // the signed flag from a previous document do not carry over.
                this._xfaform = null;
                this._setpermissionfail = false;
                this._openPwdDlg = false;
                this._currentPageNumber = 0;
                _pageNumber = 0;
                _tabIndex = 0;
                // This flag stays false while the file is checked, so the reader's permissions
                // reflect the password actually given. It is set back to true only after every
                // check has passed.
                iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = false;
                _innerpic.Cursor = System.Windows.Forms.Cursors.Default;
                _secureWithOpenPwd = false;
                _isDocumentSigned = false;

                // The previous page bitmap is released; DrawImage assigns a new one to _Bmp.
                if (this._Bmp != null)
                {
                    this._Bmp.Dispose();
                }

                _pnlDefaultPanel.Visible = true;
                if (_showCommentsFrm != null)
                {
                    _showCommentsFrm.Hide();
                }
                // A reader left over from the previous document sets the permissions here for now.
                // SetPermissions decides them again, from the new file alone, once it is opened.
                if (this._reader == null)
                {                    
                    this.SetPermissions(false);
                }
                else
                {
                    this.SetPermissions(this._reader.IsEncrypted());
                }                
                // _fileName is used here only in log messages.
                _fileName = System.IO.Path.GetFileName(_orgPDFFile);
                
                if (System.IO.File.Exists(this._orgPDFFile) == false)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Could not open ' " + _fileName + " ' because the file does not exists in the specified path."));
                    }

                    return 2;
                }
                // A read-only source file is refused with status 2 in the same way as a missing
                // one.
                if ((System.IO.File.GetAttributes(this._orgPDFFile) & System.IO.FileAttributes.ReadOnly) != 0)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Could not open ' " + _fileName + " ' because the file seems to be locked or does not have write permissions."));
                    }
                    return 2;
                }
                //Create Temp path for pdf file
                this._pdfFile = string.Empty;
                // The working copy goes in "<temp>\<_productMode>\". Example: temp "C:\Temp\",
                // mode "M" and file "form.pdf" give "C:\Temp\M\form<TickCount>.tmp", so repeated
                // opens of one file get distinct copies.
                this._pdfFile = System.IO.Path.GetTempPath();
                if (!System.IO.Directory.Exists(this._pdfFile))
                {
                    System.Windows.Forms.MessageBox.Show("in temp path check");
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Unable to locate temporary directory path."));
                    }
                    return 2;
                }
                this._pdfFile = this._pdfFile + _productMode + "\\";
                if (!System.IO.Directory.Exists(this._pdfFile))
                {
                    System.IO.Directory.CreateDirectory(this._pdfFile);
                }
                this._pdfFile = this._pdfFile + System.IO.Path.GetFileNameWithoutExtension(_orgPDFFile) + System.Environment.TickCount.ToString() + ".tmp";

                // Every later read, by iTextSharp or the rasterizer, uses this copy and not the
                // original file.
                System.IO.File.Copy(this._orgPDFFile, this._pdfFile, true);
                this._reader = null;
                
                try
                {
                    this._openPwdDlg = false;
                    // The first open attempt passes no password; _openPwd is replaced by whatever
                    // the dialog returns if a password is required.
                    _openPwd = "<default-open-password>"; //default password which opens the document.
                    this._reader = new iTextSharp.text.pdf.PdfReader(this._pdfFile);

                }
                catch (System.Exception faults)
                {
                    // Only iTextSharp's "Bad user password" message leads to the prompt. Any other
                    // open error leaves _reader null, and the check after this block returns 2.
                    if (faults.Message == "Bad user password")
                    {
                        // The loop ends on a correct password (break), on a different error (break
                        // with _reader null, so the method returns 2), or on cancel, which deletes
                        // the copy and returns 2.
                        while (true)
                        {
                            this._openPwdDlg = true;
                            if (log.IsDebugEnabled)
                            {
                                log.Debug((faults.Message));
                            }

                            // _secureFrm is set to null after each answer, so a new dialog is
                            // built on each pass and given the captions, screen, keyboard and DPI
                            // settings.
                            if (this._secureFrm == null)
                            {
                                this._secureFrm = new SecureForm();
                            }
                            this._secureFrm.MessageCaption = _caption;
                            this._secureFrm._isDedicated = _isDedicated;
                            this._secureFrm._ScreenNum = _ScreenNum;
                            this._secureFrm._OskValue = _OskValue;
                            this._secureFrm._openPwdTitle = this._openPwdTitle;
                            this._secureFrm._displayTxtProtectDoc = this._displayTxtProtectDoc;
                            this._secureFrm._okButTxt = this._okButTxt;
                            this._secureFrm._blankPwdTxt = _blankPwdTxt;
                            this._secureFrm._wrongPwdTxt = this._wrongPwdTxt;
                            this._secureFrm._okFrmBtn = this._okFrmBtn;
                            this._secureFrm._cancelFrmBtn = this._cancelFrmBtn;
                            this._secureFrm._screenDPIX = this._screenDPIX;
                            
                            DialogResult drOpenPwdDlg = this._secureFrm.ShowDialog(this);
                            System.Threading.Thread.Sleep(1000);
                            if (drOpenPwdDlg == DialogResult.OK)
                            {
                                this._openPwdDlg = false;
                                this._openPwd = string.Empty;
                                this._openPwd = this._secureFrm.SecurePwd;
                                this._secureFrm = null;
                                try
                                {
                                    this._reader = null;
                                    // The typed password is turned into bytes with _encoding
                                    // before it is passed to iTextSharp.
                                    this._reader = new iTextSharp.text.pdf.PdfReader(this._pdfFile, this._encoding.GetBytes(this._openPwd));
                                    break;
                                }
                                catch (System.Exception wrongpassfaults)
                                {
                                    if (wrongpassfaults.Message == "Bad user password")
                                    {
                                        // A wrong password shows the error text and loops back to
                                        // a fresh dialog.
                                        ShowMessage(this._wrongPwdTxt, true);
                                        continue;
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug(("User cancelled the Open password dialog."));
                                }
                                this._secureFrm = null;
                                this._openPwdDlg = false;
                                if (this._reader != null)
                                {
                                    this._reader.Close();
                                }
                                DeleteTempFile();
                                return 2;
                            }
                        }
                        // This flag tells DrawImage and ShowComments to reopen the copy with
                        // _openPwd.
                        this._secureWithOpenPwd = true;
                    }
                }
                if (this._reader == null)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Could not open ' " + this._fileName + " ' because it is either not a supported file type or the file has been damaged."));
                    }
                    return 2;
                }
                //adding xfa support.xfa present in pdf document or not is checking here
                this._xfaform = new iTextSharp.text.pdf.XfaForm(this._reader);
                if ((this._xfaform != null) && (this._xfaform.XfaPresent))
                {
                    this._XFAPresent = true;
                    bool multilistboxfld = checkforcheckboxandmultiListbox(_reader);
                    if (multilistboxfld)
                    {
                        System.Windows.Forms.DialogResult choiceMsgDlg = MessageBox.Show("This is an XFA form and does not conform to the PDF Standard. It contains Multi Selection List Boxes.  Values entered in these fields may not render properly in other PDF applications.  Do you want to proceed?", _caption, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                        if (choiceMsgDlg == System.Windows.Forms.DialogResult.No)
                        {
                            if (this._reader != null)
                            {
                                this._reader.Close();
                            }
                            return 1;
                        }
                    }
                }
                else
                {
                    this._XFAPresent = false;
                }
                this._openWithPermissions = false;
                this._openWithPermissions = this._reader.IsOpenedWithFullPermissions;
                int pagesCount = this._reader.NumberOfPages;
                // The failure flag is cleared so that only SetPermissions, run on the newly opened
                // reader, can set it.
                this._setpermissionfail = false;
                if (this._reader == null)
                {                    
                    this.SetPermissions(false);
                }
                else
                {                   
                    this.SetPermissions(this._reader.IsEncrypted());
                }
                if (this._setpermissionfail)
                {
                    if (this._reader != null)
                    {
                        this._reader.Close();
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Secure permissions failed for the selected PDF document"));
                    }
                    return 2;
                }
                // In iTextSharp, certification level 1 means certified with no changes allowed.
                // Such documents are refused, while levels 0, 2 and 3 continue.
                int certificationLevel = this._reader.GetCertificationLevel();
                if (certificationLevel == 1)  //never allow PreFill
                {
                    if (this._reader != null)
                    {
                        this._reader.Close();
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Selected PDF document is certified with no changes allowed."));
                    }
                    return 2;
                }
                //if the pdf not secure with "Edit form fields" or "Certify Sign" then it shows the secure info dialog.
                if (!this._secureOptions.EditFormFields && !this._secureOptions.Signing)
                {
                    if (this._reader != null)
                    {
                        this._reader.Close();
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("Document is secured with no changes allowed."));
                    }
                    return 2;
                }                
                // Counts empty signature fields; any field that already holds a signature marks
                // the document as signed.
                this._signFieldCount = this._reader.AcroFields.GetBlankSignatureNames().Count;
                
                IList<string> sigNames = this._reader.AcroFields.GetSignatureNames();
                if (sigNames.Count > 0)
                {
                    this._isDocumentSigned = true;
                }

                // With more than one page, Next starts enabled.
                this._totalPagesCount = this._reader.NumberOfPages;
                if (this._totalPagesCount > 1)
                {
                    this.btnNextPage.Enabled = true;
                }
                // The reader is closed before drawing; DrawImage reads the same copy through the
                // rasterizer.
                if (this._reader != null)
                {
                    this._reader.Close();
                }

                // Restored now that checks are done, so later PdfReader opens of the copy, such as
                // in ShowComments, get full permissions.
                iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
                _innerpic.Cursor = System.Windows.Forms.Cursors.Default;
                // The signature field size limits scale from 50 x 30 at 96 DPI. Example: at 144
                // DPI they become 75 x 45.
                _signFldWidthLimit = this._screenDPIX * 50 / 96;
                _signFldHeightLimit = this._screenDPIY * 30 / 96;
                _IsClearSign = false;
                DrawImageForPage();//Draw Signing page.
                btnClear.Enabled = false;
                if (this._totalPagesCount == this._currentPageNumber)
                {
                    this.btnNextPage.Enabled = false;
                }
                // One audit entry is appended: two fixed codes and the current local time, joined
                // by "~".
                this._ControlAuditData = "2" + "~" + "2" + "~" + System.DateTime.Now.ToString();
                _AuditInfo.Add(this._ControlAuditData);
                return 0;
            }
            catch (System.Exception errMsg)
            {
                // Any unexpected error is shown in a message box and logged, and the method
                // returns 2.
                System.Windows.Forms.MessageBox.Show(errMsg.Message);
                if (log.IsDebugEnabled)
                {
                    log.Debug((this._err_msg_exception + errMsg.Message));
                }
                return 2;
            }
            finally
            {
                // The reader is closed here on every exit, including success, all early returns
                // and the catch.
                if (this._reader != null)
                {
                    this._reader.Close();
                }
            }
        }
        /// <summary>
        /// This method is used to draw the image for the page.
        /// </summary>
        private void DrawImageForPage()
        {
            // Labels are updated before the early returns, so the page number shows even while the
            // password dialog is open. Example: index 0 of 5 pages shows "1 / 5".
            try
            {
                lblZoomPercent.Text = _zoomPercentage + "%";

                if (_totalPagesCount > 0)
                {
                    lblPageNo.Text = _currentPageNumber + 1 + " / " + _totalPagesCount;
                }
                // Nothing is drawn while the password dialog is open, when no working copy exists,
                // or when the picture box is missing.
                if (this._openPwdDlg == true)
                {
                    return;
                }
                if (string.IsNullOrEmpty(this._pdfFile))
                {
                    return;
                }
                if (this._innerpic == null)
                {
                    return;
                }
                // The stored border rectangle is reset to empty for the new page.
                this._borderRect = new System.Drawing.Rectangle(0, 0, 0, 0);

                _innerpic.Refresh();
                _innerpic.Cursor = Cursors.Default;
                // After a redraw the top of the page is shown, so up is disabled and down is
                // enabled.
                btnScrollUp.Enabled = false;
                btnScrollDown.Enabled = true;
                // adding the pages viewed list
                if (_pagesViewed.Count == 0)
                {
                    // _pagesViewed holds 1-based page numbers as strings, seeded with "1", and
                    // each page is added once. Example: viewing pages 1, 3, 3 leaves ["1", "3"].
                    _pagesViewed.Add("1");
                }
                bool pageviewflag = false;
                if (_pagesViewed.Count > 0)
                {
                    for (int i = 0; i < _pagesViewed.Count; i++)
                    {
                        if (_pagesViewed[i] == (_currentPageNumber + 1).ToString())
                        {
                            pageviewflag = true;
                        }
                    }
                    if (!pageviewflag)
                    {
                        _pagesViewed.Add((this._currentPageNumber + 1).ToString());
                    }
                }
                lblZoomPercent.Text = this._zoomPercentage + "%";
                // Unless a signature is being cleared, form fields are saved first. If saving
                // fails, status 2 is sent, the home screen is shown and nothing is drawn.
                if (!this._IsClearSign)
                {
                    bool isAllSaved = this.SaveAllFormFields();
                    if (isAllSaved)
                        this.SetDirtyFlag();
                    else
                    {
                        SendPDFToSocketApp(2, true);
                        StartHomeScreen();
                        return;                        
                    }
                }
                DrawImage();
                // Buttons follow the zero-based index. With one page both are off; on the last
                // page Next is off and Previous on; on the first page Previous is off and Next on.
                // Example: 5 pages at index 2 enables Previous in the block below.
                if (_totalPagesCount == 1)
                {
                    btnNextPage.Enabled = false;
                    btnPreviousPage.Enabled = false;
                }
                else
                {
                    if (_totalPagesCount - 1 == _currentPageNumber)
                    {
                        btnNextPage.Enabled = false;
                        btnPreviousPage.Enabled = true;
                    }
                    else if (_currentPageNumber == 0)
                    {
                        btnPreviousPage.Enabled = false;
                        if (_totalPagesCount - 1 > _currentPageNumber)
                        {
                            btnNextPage.Enabled = true;
                        }
                    }
                }
                if (_totalPagesCount - 1 > _currentPageNumber)
                {
                    if (_currentPageNumber > 0)
                        btnPreviousPage.Enabled = true;
                }
                // DrawImage has already set Zoom In from the zoom level; below 100 it is enabled
                // here, and Zoom Out is off at 50 or less and on at 75. At 100, Zoom Out is
                // enabled.
                if (_zoomPercentage < 100)
                {
                    btnZoomIn.Enabled = true;
                    if (_zoomPercentage <= 50)
                    {
                        btnZoomOut.Enabled = false;
                    }
                    else
                    {
                        btnZoomOut.Enabled = true;
                    }
                }
                else
                {
                    if (_zoomPercentage <= 50)
                    {
                        btnZoomIn.Enabled = true;
                    }
                    else if (_zoomPercentage == 100)
                    {
                        btnZoomOut.Enabled = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any drawing error sends status 2 and returns to the home screen.
                if (log.IsDebugEnabled)
                {
                    log.Debug((this._err_msg_exception + exp.Message));
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }
        /// <summary>
        /// This method is used to draw the image.
        /// </summary>
        private void DrawImage()
        {
            try
            {
                // Scroll is reset to the top-left before the new page is placed.
                _pnlDefaultPanel.AutoScrollPosition = new Point(0, 0);
                _imageDPI = _screenDPIX;
                // The rendering DPI follows the zoom: 50 halves the screen DPI, 75 takes three
                // quarters, and any other value uses it unchanged. Example: at 96 DPI these give
                // 48, 72 and 96, and Zoom In is disabled only at full DPI.
                if (this._zoomPercentage == 50)
                {
                    _imageDPI = _screenDPIX / 2;
                    this.btnZoomIn.Enabled = true;
                }
                else
                {
                    if (this._zoomPercentage == 75)
                    {
                        _imageDPI = _screenDPIX - (_screenDPIX / 4);
                        this.btnZoomIn.Enabled = true;
                    }
                    else
                    {
                        _imageDPI = _screenDPIX;
                        this.btnZoomIn.Enabled = false;
                    }
                }
                InputPdf inputpdf = null;
                // The copy is loaded into memory, and the open password is passed only when the
                // document needed one.
                if (this._secureWithOpenPwd)
                {
                    using (FileStream fs = new FileStream(_pdfFile, FileMode.Open, System.IO.FileAccess.Read))
                    {                       
                        byte[] pdfData = System.IO.File.ReadAllBytes(_pdfFile);                        
                        fs.Read(pdfData, 0, Convert.ToInt32(fs.Length));
                        fs.Close();
                        inputpdf = new InputPdf(pdfData, _openPwd);
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(_pdfFile, FileMode.Open, System.IO.FileAccess.Read))
                    {                        
                        byte[] pdfData = System.IO.File.ReadAllBytes(_pdfFile);                        
                        fs.Read(pdfData, 0, Convert.ToInt32(fs.Length));
                        fs.Close();
                        inputpdf = new InputPdf(pdfData);
                    }
                }
                {
                    PdfRasterizer pdfrasterizer = new PdfRasterizer(inputpdf);
                    // Page sizes are in PDF points, 72 per inch. Example: a 612 x 792 page at 96
                    // DPI gives an image size of 816 x 1056.
                    this.pageWidthIn72DPI = inputpdf.Pages[_currentPageNumber].Width;
                    this.pageHeightIn72DPI = inputpdf.Pages[_currentPageNumber].Height;
                      double Imagewidth = _imageDPI * this.pageWidthIn72DPI / 72;
                        double Imageheight = _imageDPI * this.pageHeightIn72DPI / 72;
                        // In landscape the width is the form width less the scroll bar: option "1"
                        // subtracts nothing and turns AutoScroll off, "2" subtracts 17, "3"
                        // subtracts _scrollBarWidth. A square form takes neither branch and keeps
                        // the previous sizes.
                        if (this.Width > this.Height)
                        {
                            if (this._scrollBarOption == "1")
                            {
                                this.curPageWidth = this.Width;
                                this._pnlDefaultPanel.AutoScroll = false;
                            }
                            else if (this._scrollBarOption == "2")
                            {
                                this.curPageWidth = this.Width - 17;
                            }
                            else if (this._scrollBarOption == "3")
                            {
                                this.curPageWidth = this.Width - this._scrollBarWidth;
                            }
                            // Below full zoom, the width shrinks by the DPI ratio and the height
                            // keeps the page's aspect. Example: 1024 wide with option "2" gives
                            // 1007, and at 75% on 96 DPI that becomes 755.25; a 612 x 792 page
                            // then gets a height of about 977.4.
                            if (this._imageDPI != this._screenDPIX)
                            {
                                this.curPageWidth = this.curPageWidth * this._imageDPI / this._screenDPIX;
                            }
                            this.curPageHeight = this.curPageWidth * Imageheight / Imagewidth;
                        }
                        else if (this.Width < this.Height)
                        {
                            // In portrait the full form width is used, with no scroll bar
                            // allowance, before the same zoom scaling.
                            this.curPageWidth = this.Width;
                            if (this._imageDPI != this._screenDPIX)
                            {
                                this.curPageWidth = this.curPageWidth * this._imageDPI / this._screenDPIX;
                            }
                            this.curPageHeight = this.curPageWidth * Imageheight / Imagewidth;
                        }                        
                        FixedImageSize imageSize = new FixedImageSize((float)this.curPageWidth, (float)this.curPageHeight);
                        // The page is rasterized at exactly the computed size in 32-bit ARGB, and
                        // the picture box is placed at the origin and sized to the bitmap.
                        _Bmp = pdfrasterizer.Pages[_currentPageNumber].DrawToBitmap(BitmapColorFormat.Format32bppArgb, imageSize);
                        _innerpic.Image = null;
                        _innerpic.Top = 0;
                        _innerpic.Left = 0;
                        _innerpic.Image = this._Bmp;
                        _innerpic.Size = _innerpic.Image.Size;
                        // The rasterizer and its input are released once the bitmap exists.
                        pdfrasterizer.Dispose();
                        inputpdf.Dispose();
                        DrawUnsignedFields();
                        //Action to release all runtime controls created for form fields.
                        //We need to do this action everytime we draw the page.
                        //This method should be called at end of each signing operation and after finishing signing operation.
                        if (!ReleaseAllRuntimeControls())
                        {
                            // A failure to release the controls sends status 2 and shows the home
                            // screen, but the rest of this method still runs.
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(("sytaNor is unable to complete this operation. The problem is unable to release the form field controls."));
                            }
                            SendPDFToSocketApp(2, true);
                            StartHomeScreen();
                        }
                        // The image is assigned again after those calls, so the picture box shows
                        // _Bmp as it stands after them.
                        _innerpic.Image = null;
                        _innerpic.Image = this._Bmp;
                        _innerpic.Size = _innerpic.Image.Size;
                        // The panel sits directly below the information label and hosts the
                        // picture box.
                        _pnlDefaultPanel.Top = lblInformation.Bottom;
                        _pnlDefaultPanel.Visible = true;
                        _innerpic.Top = 0;
                        _pnlDefaultPanel.Controls.Add(_innerpic);
                        // Runtime form field controls are created only when the document's
                        // permissions allow editing form fields.
                        if (_secureOptions.EditFormFields)
                        {
                            ReadFormFields();
                        }
                }
            }
            catch(Exception faults)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug((this._err_msg_exception + faults.Message));
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }
        /// <summary>
        /// This method is used to show the comments.
        /// </summary>
        /// <param name="x">X Co-Ordinate of Location.</param>
        /// <param name="y">Y Co-Ordinate of Location.</param>
        private void ShowComments(int x, int y)
        {
            // Shows a popup for the text annotation whose rectangle contains the point (x, y) on
            // the page image; nothing happens while signing. The copy is reopened, with the
            // password if needed, to read the current page's /Annots array.
            try
            {
                try
                {
                    if (_isSigning == true)
                    {
                        return;
                    }
                    int showCommentsXCoord = x;
                    int showCommentsYCoord = y;
                    int showCommentsHeight = (this._innerpic.Height * 72) / (int)this._imageDPI;
                    _reader = null;
                    if (this._secureWithOpenPwd)
                    {
                        _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, this._encoding.GetBytes(_openPwd));
                    }
                    else
                    {
                        _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                    }
                    iTextSharp.text.pdf.PdfDictionary pdfDict = _reader.GetPageN(this._currentPageNumber + 1);                    
                    if (this._reader != null)
                    {
                        this._reader.Close();
                    }
                    iTextSharp.text.pdf.PdfArray pdfArray = pdfDict.GetAsArray(iTextSharp.text.pdf.PdfName.Annots);
                    // A page with no annotations shows nothing.
                    if (pdfArray == null || pdfArray.Length == 0)
                        return;
                    foreach (iTextSharp.text.pdf.PdfObject pdfObject in pdfArray.ArrayList)
                    {
                        iTextSharp.text.pdf.PdfDictionary pdfDict1 = (iTextSharp.text.pdf.PdfDictionary)iTextSharp.text.pdf.PdfReader.GetPdfObject(pdfObject);
                        // Only annotations whose /Subtype is /Text are checked against the point.
                        if (((iTextSharp.text.pdf.PdfName)pdfDict1.Get(iTextSharp.text.pdf.PdfName.Subtype)).Equals(iTextSharp.text.pdf.PdfName.Text))
                        {
                            // /Rect holds [llx lly urx ury] in points; x is scaled by
                            // curPageWidth/pageWidthIn72DPI and y by
                            // curPageHeight/pageHeightIn72DPI, and y is flipped because PDF y
                            // grows upward.
                            iTextSharp.text.pdf.PdfArray pdfArray2 = pdfDict1.GetAsArray(iTextSharp.text.pdf.PdfName.Rect);
                            int pageRotation = _reader.GetPageRotation(this._currentPageNumber + 1);
                            iTextSharp.text.Rectangle pageRect = _reader.GetPageSizeWithRotation(this._currentPageNumber + 1);
                            float numberX = 0;
                            float numberY = 0;
                            float x1 = 0; float y2 = 0; float x2 = 0; float y1 = 0;
                            bool issign = false;
                            if (pageRotation == 90)
                            {
                                // For a page rotated 90 degrees, the click's y becomes the test x,
                                // and the mirrored click x becomes the test y; the y bounds are
                                // flipped against the page width.
                                numberX = (float)(showCommentsYCoord);
                                numberY = ((float)(curPageWidth) - (float)showCommentsXCoord);
                                x1 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[0].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                x2 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[2].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                y2 = ((float)curPageHeight * (float)(this.pageWidthIn72DPI - float.Parse(pdfArray2.ArrayList[1].ToString(), this._pDocCulture))) / ((float)pageHeightIn72DPI);
                                y1 = ((float)curPageHeight * (float)(this.pageWidthIn72DPI - float.Parse(pdfArray2.ArrayList[3].ToString(), this._pDocCulture))) / ((float)pageHeightIn72DPI);
                                issign = ((numberX >= x1) && (numberX <= x2) && (numberY >= y1) && (numberY <= y2));
                            }
                            else if (pageRotation == 180)
                            {
                                // For 180 and 270 degrees, the point is mirrored and the y bounds
                                // stay unflipped, so y is tested between y2 (the lower edge) and
                                // y1.
                                numberX = ((float)curPageWidth - (float)showCommentsXCoord);
                                numberY = (float)(showCommentsYCoord);
                                x1 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[0].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                x2 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[2].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                y2 = ((float)curPageHeight * float.Parse(pdfArray2.ArrayList[1].ToString(), this._pDocCulture)) / ((float)pageHeightIn72DPI);
                                y1 = ((float)curPageHeight * float.Parse(pdfArray2.ArrayList[3].ToString(), this._pDocCulture)) / ((float)pageHeightIn72DPI);
                                issign = ((numberX >= x1) && (numberX <= x2) && (numberY <= y1) && (numberY >= y2));
                            }
                            else if (pageRotation == 270)
                            {
                                numberX = ((float)curPageHeight - (float)showCommentsYCoord);
                                numberY = ((float)curPageWidth - (float)showCommentsXCoord);
                                x1 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[0].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                x2 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[2].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                y2 = ((float)curPageHeight * float.Parse(pdfArray2.ArrayList[1].ToString(), this._pDocCulture)) / ((float)pageHeightIn72DPI);
                                y1 = ((float)curPageHeight * float.Parse(pdfArray2.ArrayList[3].ToString(), this._pDocCulture)) / ((float)pageHeightIn72DPI);
                                issign = ((numberX >= x1) && (numberX <= x2) && (numberY <= y1) && (numberY >= y2));
                            }
                            else
                            {
                                // Unrotated example: a 612 x 792 page shown at 816 x 1056 with
                                // Rect [72 700 100 720] gives x 96 to 133.3 and y 96 to 122.7, so
                                // a click at (100, 110) opens the note.
                                x1 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[0].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                x2 = ((float)curPageWidth * float.Parse(pdfArray2.ArrayList[2].ToString(), this._pDocCulture)) / ((float)pageWidthIn72DPI);
                                y2 = ((float)curPageHeight * (float)(this.pageHeightIn72DPI - float.Parse(pdfArray2.ArrayList[1].ToString(), this._pDocCulture))) / ((float)pageHeightIn72DPI);
                                y1 = ((float)curPageHeight * (float)(this.pageHeightIn72DPI - float.Parse(pdfArray2.ArrayList[3].ToString(), this._pDocCulture))) / ((float)pageHeightIn72DPI);
                                numberX = (float)(showCommentsXCoord);
                                numberY = (float)(showCommentsYCoord);
                                issign = ((numberX >= x1) && (numberX <= x2) && (numberY >= y1) && (numberY <= y2));
                            }
                            if (issign)
                            {
                                // One popup instance is reused, styled pale yellow with no control
                                // box, title or taskbar entry.
                                if (this._showCommentsFrm == null)
                                {
                                    this._showCommentsFrm = new ShowCommentsForm();
                                }
                                this._showCommentsFrm.BackColor = System.Drawing.Color.FromArgb(255, 255, 170);
                                this._showCommentsFrm.ControlBox = false;
                                this._showCommentsFrm.Text = null;
                                this._showCommentsFrm.ShowInTaskbar = false;
                                // The note text comes from /Contents and the author from /T.
                                iTextSharp.text.pdf.PdfString pdfstring = ((iTextSharp.text.pdf.PdfString)(pdfDict1.Get(iTextSharp.text.pdf.PdfName.Contents)));
                                if (pdfstring != null)
                                {
                                    this._showCommentsFrm.Comments = pdfstring.ToUnicodeString();
                                }
                                this._showCommentsFrm.Author = Convert.ToString(pdfDict1.GetAsString(iTextSharp.text.pdf.PdfName.T)?.ToUnicodeString());
                                // A PDF date of the form "D:YYYYMMDDHHmmSS" is parsed from fixed
                                // positions. Any other value is shown unchanged. A shorter string
                                // starting with D throws, and the error is reported in the catch
                                // below. A note without a date shows none.
                                string modifiedDate = Convert.ToString(pdfDict1.Get(iTextSharp.text.pdf.PdfName.Creationdate));
                                if (modifiedDate.StartsWith("D"))
                                {
                                    // Fixed positions skip the "D:" prefix: year at 2-5, then
                                    // month, day, hour, minute and second in two-digit pairs.
                                    DateTime modifiedTime = new DateTime(Int32.Parse(modifiedDate.Substring(2, 4)), Int32.Parse(modifiedDate.Substring(6, 2)), Int32.Parse(modifiedDate.Substring(8, 2)), Int32.Parse(modifiedDate.Substring(10, 2)), Int32.Parse(modifiedDate.Substring(12, 2)), Int32.Parse(modifiedDate.Substring(14, 2)));
                                    this._showCommentsFrm.CommentsDate = modifiedTime.ToString();
                                }
                                else
                                {
                                    this._showCommentsFrm.CommentsDate = modifiedDate;
                                }
//Below code for getting the form field comments
                                string modifiedcomments = Convert.ToString(pdfDict1.Get(iTextSharp.text.pdf.PdfName.Rc));
                                byte[] p_Buffer = Encoding.UTF8.GetBytes(modifiedcomments);
                                MemoryStream p_Stream = new MemoryStream(p_Buffer);
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.XmlResolver = null;
                                // A note without rich text (/RC) keeps the form's own font.
                                if (modifiedcomments.Length > 0)
                                {
                                    xmlDoc.Load(p_Stream);
                                }
                                // Each span's style overwrites FontAttributes, so the last span
                                // wins. A span without a style attribute throws, and that is
                                // reported in the catch below.
                                XmlNodeList objXmlNodeList = xmlDoc.GetElementsByTagName("span");
                                foreach (XmlNode objXmlNode in objXmlNodeList)
                                {
                                    this._showCommentsFrm.FontAttributes = objXmlNode.Attributes["style"].Value.ToString();
                                }
                                int x_valueforshowcomments = 0;
                                int y_valueforshowcomments = 0;
                                // If the popup would pass the form's right edge, it is placed
                                // flush right. Example: width 1024, popup 300, click x 900 and no
                                // scroll give 1200 > 1024, so x becomes 724.
                                if (x + _pnlDefaultPanel.HorizontalScroll.Value + _showCommentsFrm.Width > this.Width)
                                {
                                    x_valueforshowcomments = this.Width - this._showCommentsFrm.Width;
                                }
                                else
                                {
                                    x_valueforshowcomments = (x - _pnlDefaultPanel.HorizontalScroll.Value);
                                }
                                // When the click's x exceeds the form height, the popup is raised
                                // by a third of its height; otherwise the vertical scroll is
                                // subtracted only when no vertical scroll bar shows.
                                if (x > this.Height)
                                {
                                    y_valueforshowcomments = y - this._pnlDefaultPanel.VerticalScroll.Value - (this._showCommentsFrm.Height / 3);
                                }
                                else
                                {
                                    if (_pnlDefaultPanel.VerticalScroll.Visible)
                                    {
                                        y_valueforshowcomments = y;
                                    }
                                    else
                                    {
                                        y_valueforshowcomments = y - this._pnlDefaultPanel.VerticalScroll.Value;
                                    }
                                }
                                // The position is offset from the form's left edge, with the
                                // vertical scroll subtracted once more.
                                this._showCommentsFrm.Location = new Point(this.Left + x_valueforshowcomments, y_valueforshowcomments - this._pnlDefaultPanel.VerticalScroll.Value);
                                // Hiding first makes Show re-display the already visible popup at
                                // its new place, owned by this form.
                                this._showCommentsFrm.Hide();
                                this._showCommentsFrm.Show(this);
                            }
                        }
                    }
                }
                catch (System.Exception faults)
                {
                    // Any error, including an unexpected date or rich text format, is shown in a
                    // message box prefixed with _wrongPwdTxt.
                    System.Windows.Forms.MessageBox.Show(_wrongPwdTxt + faults.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            finally
            {
                // The reopened reader is closed here on every exit path.
                if (this._reader != null)
                {
                    this._reader.Close();
                }
            }
        }
        /// <summary>
        /// This method is used to delete the tempoary file.
        /// </summary>
        private void DeleteTempFile()
        {
            // A failed delete is retried once after a forced garbage collection and a 500 ms
            // pause. If the retry also fails, that exception reaches the caller, and the first
            // error is logged only when the retry succeeds.
            if (System.IO.File.Exists(this._pdfFile))
            {
                try
                {
                    System.IO.File.Delete(this._pdfFile);
                }
                catch(Exception faults)
                {
                    System.GC.Collect();
                    System.Threading.Thread.Sleep(500);
                    System.IO.File.Delete(this._pdfFile);
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(("DeleteTempFile :: EXCEPTION = " + faults.Message));
                    }
                }
            }
        }
    }
}
