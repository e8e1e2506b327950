/*
 * Signs PDF signature fields that the user picks on screen, and applies a signature field's lock
 * rules to the working file. SignExistingSignatureField turns the last click point (_X1, _Y1) into
 * a hit test against the blank signature fields on the current page. On a hit it calls SignField.
 * SignField saves form fields, loads the certificate settings from the registry, reads _pdfFile
 * into memory and sizes a capture image from the field's size. It then shows the modal capture
 * dialog, signs with the PFX certificate and writes the signed bytes back over _pdfFile.
 * SetReadOnlyFlags marks fields read-only through a PdfStamper in append mode. The methods share
 * _reader, _stamper, _pdfDocument, _sigCapDlg and the file at _pdfFile, so each method closes the
 * reader or document before the file is rewritten; on most failures SendPDFToSocketApp(2, true)
 * and StartHomeScreen are called.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using TopazTabletCapture;
using System.Xml;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using AxWMPLib;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Text.RegularExpressions;
using System.Linq;
using pDocDuoConfigurationData;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Holds the names of the unsigned signature fields read from the document; the struct has
        /// a single member and is used only as a local holder in SignExistingSignatureField.
        /// </summary>
        private struct blankSigFlds
        {
            /// <summary>
            /// Filled from AcroFields.GetBlankSignatureNames, so signature fields that are already
            /// signed never appear here.
            /// </summary>
            public IList<string> blankSignFldName;
        }

        /// <summary>
        /// Returns true only when the click point lies inside a blank signature field on the
        /// displayed page, SignFieldReadOnly returns false for that field, and SignField succeeds.
        /// It returns false when signing is disabled, when no field matches, or on any exception.
        /// The first field that signs successfully ends the search.
        /// </summary>
        private bool SignExistingSignatureField()
        {
            // A reader left open from an earlier call is closed first, because SignField later
            // reads and overwrites the same file.
            if (_reader != null) _reader.Close();
            _reader = null;
            try
            {

                // When signing is turned off in _secureOptions, the method does nothing, and the
                // finally block still runs before it returns.
                if (_secureOptions.Signing == false)
                {
                    return false;
                }

                _findBlankSignFld = false;
                // A file protected with an open password can only be parsed when the password is
                // passed as bytes, encoded with _encoding.
                if (_secureWithOpenPwd)
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                }

                blankSigFlds bSigFld = new blankSigFlds();
                bSigFld.blankSignFldName = _reader.AcroFields.GetBlankSignatureNames();

                AcroFields af = _reader.AcroFields;

                // The fields are tried in the order GetBlankSignatureNames returns them. When
                // fields overlap, the first one that signs successfully wins.
                for (int i = 0; i < bSigFld.blankSignFldName.Count; i++)
                {
                    // Only the first widget position of each field is tested, so a field with
                    // several widgets is hit-tested on its first placement only.
                    IList<FieldPosition> fPos = FieldPosition.Of(af.GetFieldPositions(bSigFld.blankSignFldName[i].ToString()));
                    // _currentPageNumber counts from zero, while FieldPosition.page counts from
                    // one, hence the +1.
                    if (fPos.Count > 0 && (_currentPageNumber + 1) == fPos[0].page)
                    {
                        // Converts the field rectangle from PDF points to displayed pixels, and
                        // flips y because PDF y grows upward from the page bottom. Example: a
                        // 612x792 pt page shown at 1224x1584 px, with a field at Left 72 and Top
                        // 700, gives x1 = 1224*72/612 = 144 and y1 = 1584*(792-700)/792 = 184,
                        // using integer division.
                        int x1 = (int)(curPageWidth * fPos[0].position.Left) / (int)pageWidthIn72DPI;
                        int y1 = (int)(curPageHeight * (pageHeightIn72DPI - fPos[0].position.Top)) / (int)pageHeightIn72DPI;
                        int x2 = (int)(curPageWidth * fPos[0].position.Right) / (int)pageWidthIn72DPI;
                        // Using Bottom for y2 gives the larger screen y, so y1 <= y2 for a normal
                        // rectangle and the range test below works.
                        int y2 = (int)(curPageHeight * (pageHeightIn72DPI - fPos[0].position.Bottom)) / (int)pageHeightIn72DPI;

                        // The bounds are inclusive, so a click exactly on the field border counts
                        // as a hit.
                        if (_X1 >= x1 && _X1 <= x2 && _Y1 >= y1 && _Y1 <= y2)
                        {
                            if (SignFieldReadOnly(_reader, bSigFld.blankSignFldName[i].ToString()) == false)
                            {
                                _findBlankSignFld = true;
                                // The field size stays in PDF points; SignField uses it to pick
                                // the appearance mode and to size the capture image.
                                _signFldWidth = fPos[0].position.Width;
                                _signFldHeight = fPos[0].position.Height;
                                // The reader is closed before SignField runs, because SignField
                                // reads the file into memory and then writes the signed bytes over
                                // it.
                                if (_reader != null) _reader.Close();

                                // Get the current cursor y position on the pDoc Panel.
                                _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
                                // SignField does the capture, signing and file write; when it
                                // returns false, any error handling it needed is already done.
                                bool isSigned = SignField(bSigFld.blankSignFldName[i].ToString());
                                if (isSigned == true)
                                {
                                    // An audit line is added only for fields whose entry in
                                    // _controlInfolist has a value string containing
                                    // "TopazSign=Y".
                                    List<KeyValuePair<string, Object>> sigFieldSetup = _controlInfolist.Where(kv => kv.Key == bSigFld.blankSignFldName[i].ToString() && ((Convert.ToString(kv.Value)).Contains("TopazSign=Y"))).ToList();
                                    if (sigFieldSetup.Count > 0)
                                    {
                                        GetSignerName(bSigFld.blankSignFldName[i].ToString());
                                        // Builds a tilde-separated record of 1, the one-based
                                        // page, 8, the field name, the local timestamp and the
                                        // signer's first and last name, as filled in by
                                        // GetSignerName.
                                        _ControlAuditData = Convert.ToString(1) + "~" + Convert.ToString(_currentPageNumber + 1) + "~" + Convert.ToString(8) + "~" + bSigFld.blankSignFldName[i].ToString() + "~" + DateTime.Now.ToString() + "~" + _signerFirstName + " " + _signerLastName;
                                        _AuditInfo.Add(_ControlAuditData);
                                    }
                                    // When signatures confirm automatically, the Clear button
                                    // stays disabled after signing; otherwise it is enabled.
                                    if (_automaticallyConfirmSign == true)
                                    {
                                        btnClear.Enabled = false;
                                    }
                                    else
                                    {
                                        btnClear.Enabled = true;
                                    }
                                    // Marks the form as changed and signed and ends the signing
                                    // state before reporting success to the caller.
                                    SetDirtyFlag();
                                    _isDocumentSigned = true;
                                    _findBlankSignFld = false;
                                    _formDirty = true;
                                    _isSigning = false;
                                    return true;
                                }
                                else
                                {
                                    _findBlankSignFld = false;
                                }
                            }
                            // Reached when the field is read-only or signing failed; _isSigning is
                            // reset and the loop goes on to any further blank fields.
                            _isSigning = false;
                        }
                    }
                }
                // No blank signature field on this page contained the click point.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged at debug level only, the PDF is sent to the socket app
                // with (2, true), and the home screen is shown.
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return false;
            }
            finally
            {
                // Close the PdfReader object
                if (_reader != null) _reader.Close();
            }
        }


        /// <summary>
        /// Returns true once the signed PDF has been written over _pdfFile. It returns false when
        /// form saving fails, the certificate is missing, the user cancels, the capture is empty,
        /// signing yields no data, the write fails, or an exception occurs. On cancel or an empty
        /// capture it does not go to the home screen; the other failures do.
        /// </summary>
        private bool SignField(string signFldName)
        {
            
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In SignField");
                }

                // A false result from SaveAllFormFields abandons signing before anything is read
                // from disk.
                if (SaveAllFormFields() == false)
                {
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return false;
                }

                string strBase64SigData = string.Empty;

                // Set flag indicating that PDF signing is in progress.
                _isSigning = true;

                // The wait cursor is reset to Default on the inner cancel, failure and write paths
                // below.
                this.Cursor = Cursors.WaitCursor;

                // Read the Registry Informaating Intializing
                UpdateRegistry ur = new UpdateRegistry();
                // The dictionary indexer throws when "Cert Path" or "Cert Password" is absent; the
                // outer catch then handles that error.
                Dictionary<string, object> regValues = ur.GetRegistryValues();
                string CertPfxPassword = string.Empty;
                int sizeFactor = 0;
                bool accPref = false;
                // Transparency is forced on at every call and passed to the capture dialog as
                // bTransparency.
                _signTransparency = true;

                string CertPath = (string)regValues["Cert Path"];
                WriteDebugLog("PFX Path : " + CertPath);
                // An empty path or a file that no longer exists stops signing with a log entry,
                // and control returns to the home screen.
                if (CertPath == string.Empty || !File.Exists(CertPath))
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Either the Certificate to be used is not configured yet or the configured certificate is missing. Make sure to configure the certificate using File -> Select Certificate for Signing and then try again.");
                    }
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return false;
                }

                string pfxFilePwd = (string)regValues["Cert Password"];
                // The stored password is encrypted and decrypted here; when the value is null,
                // CertPfxPassword stays empty.
                if (pfxFilePwd != null)
                {
                    CertPfxPassword = ur.DecryptData(pfxFilePwd, true);
                }

                WriteDebugLog("Check for the type of signing either existing field signing or live signing.");

                // Loads the default signer's names from the config file; this method handles its
                // own errors and returns nothing, so signing goes on after a failure there.
                GetDefaultSignerInfo();

                strBase64SigData = string.Empty;

                // Check the Signature Position setting and adjust the Display Area based on the factor

                byte[] outData = null;

                try
                {

                    // File.ReadAllBytes releases the file once it has read it, so the same path
                    // can be overwritten after signing.
                    if (_pdfDocument != null) _pdfDocument.Close();
                    byte[] pdfInData = File.ReadAllBytes(_pdfFile);

                    if (_secureWithOpenPwd)
                    {
                        _pdfDocument = new Topaz.MultiPlatformSDK.Embed.PDFDocuments.PDFDocument(pdfInData, _openPwd);
                    }
                    else
                    {
                        _pdfDocument = new Topaz.MultiPlatformSDK.Embed.PDFDocuments.PDFDocument(pdfInData);
                    }

                    // The signer object wraps the in-memory document; all the appearance,
                    // certificate and dictionary settings below go on this object before Sign is
                    // called.
                    Topaz.MultiPlatformSDK.Embed.PDFSigner.PDFSign signature = new Topaz.MultiPlatformSDK.Embed.PDFSigner.PDFSign(_pdfDocument);

                    //Setting the settings
                    signature.Appearance.ShowSignerName = true;

                    signature.FontSize = _fontSize; // This is used to set font size for the Asterick watermarked on the signature area.

                    //Check the setting for Watermark.
                    if (_showSignatureStamp == true && _enableAutosigInsert == true && !string.IsNullOrEmpty(_postSign))
                    {
                        // Set text watermark with user defined value.
                        foreach (String sig in _listNewSigFields)
                        {
                            // The watermark text applies only to fields listed in
                            // _listNewSigFields, and only when the stamp, auto-insert and
                            // non-empty _postSign settings all hold.
                            if (sig == signFldName)
                            {
                                signature.WaterMarkText = _postSign;
                                break;
                            }
                        }
                    }

                    //Setting Signature Position property.
                    // Set width and - Height Limit for certain size
                    if (((_screenDPIY * _signFldHeight) / 72f) < _signFldHeightLimit || ((_screenDPIX * _signFldWidth) / 72f) < _signFldWidthLimit)
                    {
                        signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.ImageOnly;
                    }
                    else
                    {
                        // _signPosition is compared as exact strings; any other value leaves the
                        // SignatureImageOption that PDFSign starts with.
                        if (_signPosition == "Behind")
                        {
                            signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.ImageWithBackground;
                        }
                        else if (_signPosition == "Beside")
                        {
                            signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.SideBySide;
                        }
                        else if (_signPosition == "Image Only")
                        {
                            signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.ImageOnly;
                        }
                        else if (_signPosition == "Automatic")
                        {
                            signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.Automatic;
                        }
                        else if (_signPosition == "Below")
                        {
                            signature.Appearance.SignatureImageOption = Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.SignatureImageBelow;
                        }
                    }

                   // Configure Display Resoltion for Tablet Display
                    float maxValue = 0, imgWidth = _signFldWidth; float imgHeight = _signFldHeight;


                    // Side by side, the image takes half of the longer side and maxValue records
                    // the full longer side. Example: a 300x60 field gives maxValue 300 and an
                    // image width of 150.
                    if (signature.Appearance.SignatureImageOption == Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.SideBySide)
                    {
                        if (imgWidth > imgHeight)
                        {
                            maxValue = imgWidth;
                            imgWidth = (imgWidth/2);
                            
                        }
                        else
                        {
                            maxValue = imgHeight;
                            imgHeight = (imgHeight/2);
                        }
                    }
                    else if(signature.Appearance.SignatureImageOption == Topaz.MultiPlatformSDK.Embed.PDFSigner.SignatureAppearance.SignatureImageOptions.Automatic)
                    {
                        if(imgWidth > (imgHeight*3))
                        {
                            maxValue = imgWidth;
                            imgWidth = (imgWidth/2);
                        }
                        else if(imgWidth > 500)
                        {
                            maxValue = imgWidth;
                        }
                        else if (imgHeight > 500)
                        {
                            maxValue = imgHeight;
                        }
                    }
                    else
                    {
                        
                        // The other modes keep the full field size and only record a side larger
                        // than 500.
                        if (imgWidth > 500)
                        {
                            maxValue = imgWidth;
                        }
                        else if (imgHeight > 500)
                        {
                            maxValue = imgHeight;
                        }
                    }

                    // The capture image is enlarged 3x when no recorded side exceeds 500 points
                    // and 2x otherwise. Example: a 150x60 image becomes 450x180 with sizeFactor 3,
                    // while a 600x100 field becomes 1200x200 with sizeFactor 2.
                    if (maxValue <= 500)
                    {
                        //upscale by three
                        imgWidth = imgWidth * 3;
                        imgHeight = imgHeight * 3;
                        sizeFactor = 3;
                    }
                    else
                    {
                        //upscale by two
                        imgWidth = imgWidth * 2;
                        imgHeight = imgHeight * 2;
                        sizeFactor = 2;
                    }

                    WriteDebugLog("invoking StartSign");
                    // CloseNoDriverMode runs before the dialog opens and InitializeNoDriverMode
                    // right after it closes, so the two calls bracket the capture.
                    CloseNoDriverMode();

                    // The field is cleared after every completed attempt, so in normal use a new
                    // dialog is built for each signing.
                    if (_sigCapDlg == null)
                    {
                        _sigCapDlg = new frmSignatureCapture();
                    }

                    // _ScreenNum indexes Screen.AllScreens, and the dialog is sized to 60% of that
                    // screen; an index out of range throws, and the inner catch handles it.
                    int screenWidth = Screen.AllScreens[_ScreenNum].Bounds.Width;
                    int screenHeight = Screen.AllScreens[_ScreenNum].Bounds.Height;
                    _sigCapDlg.Width = (int)(screenWidth * 0.6);
                    _sigCapDlg.Height = (int)(screenHeight * 0.6);
                    _sigCapDlg.clrInk = _inkColor;
                    _sigCapDlg.iImgWidth = (int)imgWidth;
                    _sigCapDlg.iImgHeight = (int)imgHeight;
                    _sigCapDlg.bTransparency = _signTransparency;
                    _sigCapDlg.bMaxUpScaleFactorEnabled = _signMaxEnlargeFactor;
                    // float.Parse uses the current culture, so a value it cannot parse throws and
                    // ends signing through the inner catch.
                    _sigCapDlg.fMaxUpScaleFactor = float.Parse(_maxEnlargeFactorValue);
                    _sigCapDlg.ExternalDeviceCheckInfo = false;
                    _sigCapDlg._useTabletDisplay = _useTabletDisplay;
                    _sigCapDlg._tabletDisplayName = _tabletDisplayName;
                    _sigCapDlg._ScreenNumber = _ScreenNum;
                    _sigCapDlg._inkThickness = _inkThickness;
                    // Tells the dialog the same 3x or 2x factor that was applied to imgWidth and
                    // imgHeight above.
                    _sigCapDlg._mutipleFactor = sizeFactor;
                    _sigCapDlg._tabletDisplaySerialNumber = _tabletDisplaySerialNumber;
                    _sigCapDlg._noDriverMode = _noDriverMode;
                    _sigCapDlg._automaticallyConfirmSign = _automaticallyConfirmSign;
                    _sigCapDlg._doneMessageText = _doneMessageText;
                    _sigCapDlg._showConfigMsgOption = _showConfigMsgOption;
                    _sigCapDlg._startSigning = _startSigning;
                    _sigCapDlg._signWindowMessageTxt = _signWindowMessageTxt;
                    _sigCapDlg._okSignWindow = _okSignWindow;
                    _sigCapDlg._okBtn = _okBtn;
                    _sigCapDlg._cancelBtn = _cancelBtn;
                    _sigCapDlg._clearBtn = _clearBtn;
                    _sigCapDlg._gvTimeInterval = _gvTimeInterval;
                    _sigCapDlg._screenDPIX = _screenDPIX;
                    _sigCapDlg._stringTblName = _stringTblName;

                    string deviceInfo = _sigCapDlg._deviceInfo;
                    if (accPref == true)
                    {
                        if (deviceInfo == string.Empty || deviceInfo == "ViewSonic Pen Display" || deviceInfo == "Tablet" || deviceInfo == "Wacom Pen Display")
                        {
                            lblInformation.Text = _txtAfterSign;
                        }
                        else
                        {
                            lblInformation.Text = _txtBeforeSign;
                        }
                    }
                    else
                    {
                        lblInformation.Text = _txtAfterSign;
                    }

                    // Blocks until the user closes the capture dialog; everything the dialog needs
                    // is set on it before this call.
                    DialogResult dlgResult = _sigCapDlg.ShowDialog(this);
                    InitializeNoDriverMode();

                    // On cancel the loaded document is closed and false is returned, without
                    // sending the PDF or leaving the screen, so the user can try again.
                    if (dlgResult == DialogResult.Cancel)
                    {
                        _sigCapDlg = null;
                        lblInformation.Text = _txtBeforeSign;
                        strBase64SigData = string.Empty;
                        if (_pdfDocument != null) _pdfDocument.Close();
                        this.Cursor = Cursors.Default;
                        return false;
                    }

                    WriteDebugLog("invoking GetSignatureData");
                    strBase64SigData = _sigCapDlg.strSignData;
                    
                    // Empty signature data is treated as a cancel: nothing is signed and the file
                    // is left as it was.
                    if (string.IsNullOrEmpty(strBase64SigData))
                    {
                        _sigCapDlg = null;
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Signature Capture Cancelled");
                        }
                        WriteDebugLog("Signature Capture Cancelled");

                        strBase64SigData = string.Empty;
                        if (_pdfDocument != null) _pdfDocument.Close();
                        this.Cursor = Cursors.Default;
                        return false;
                    }

                    WriteDebugLog("Get the Signer Name");
                    string signImageData = _sigCapDlg.strSignImageData;
                    // The rendered image is optional; without it the appearance has no captured
                    // image. The source stream is left open for the life of the image.
                    if (signImageData != string.Empty)
                    {
                        // The text is trimmed before Base64 decoding; text that is not valid
                        // Base64 throws and is handled by the inner catch.
                        byte[] signImageBytes = Convert.FromBase64String(signImageData.Trim());
                        System.Drawing.Image signImage = null;
                        Stream imageStream = new MemoryStream(signImageBytes);
                        signImage = System.Drawing.Image.FromStream(imageStream);
                        signature.Appearance.SignatureImage = signImage;
                    }
                    // Dropping the reference makes the next signing attempt build a fresh dialog.
                    _sigCapDlg = null;

                    // Refreshes the cached culture and time-zone data so the K specifier below
                    // uses the current local offset.
                    System.Globalization.CultureInfo.InvariantCulture.ClearCachedData();
                    string timeZoneOption = "yyyy-MM-dd THH:mm:ssK"; //2005-10-08 T12:27:29-05:00
                    signature.Appearance.EnablepDocAppearance = true;
                    // Formatting with the invariant culture keeps digits and separators fixed
                    // whatever the user's locale.
                    signature.Signature.SignDateTimeFormatted = DateTime.Now.ToString(timeZoneOption, System.Globalization.CultureInfo.InvariantCulture);
                    // Signer name, contact and reason are left blank in the digital signature
                    // itself; the configured signer name is not written here.
                    signature.Signature.SignerName = String.Empty;
                    signature.Signature.ContactInfo = String.Empty;
                    signature.Signature.Reason = String.Empty;
                    // The certificate and key come from the PFX file at CertPath, opened with the
                    // decrypted password.
                    signature.Store.StoreType = Topaz.MultiPlatformSDK.Embed.PDFSigner.StoreTypes.StoreTypePFX;
                    
                    signature.Store.PFXData = File.ReadAllBytes(CertPath);
                    signature.Store.Password = CertPfxPassword;

                    //Add Custom Information as Signature Dictionaries
                    Topaz.MultiPlatformSDK.Embed.PDFSignatureDictionaries.PDFSignDictionary topazSignCustomDict = new Topaz.MultiPlatformSDK.Embed.PDFSignatureDictionaries.PDFSignDictionary();
                    // Embeds the raw captured signature data (Base64) in a custom signature
                    // dictionary named TopazSignBlob under the key SignatureData.
                    topazSignCustomDict.Name = "TopazSignBlob";
                    topazSignCustomDict.AddItem("SignatureData", strBase64SigData);
                    signature.AddCustomDictionary(topazSignCustomDict);


                    outData = null;

                    //PDF Sign Processing
                    outData = signature.Sign(signFldName);

                    // The captured signature data is cleared as soon as it has been embedded and
                    // signed.
                    strBase64SigData = string.Empty;

                    WriteDebugLog("Returned from signPDFDoc");

                    // A null result means signing failed; ErrorMessage only selects the log text,
                    // and every branch then ends the same way.
                    if (outData == null)
                    {
                        if (signature.ErrorMessage.Contains("Append mode requires a document without errors even if recovery was possible."))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Unexpected error has been occurred. Cannot complete this operation.");
                            }
                        }
                        else if (signature.ErrorMessage.Contains("System.OutOfMemoryException"))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Unable to sign the PDF document. Please check the PDF document size and try again.");
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(signature.ErrorMessage);
                            }
                        }

                        if (_pdfDocument != null) _pdfDocument.Close();
                        this.Cursor = Cursors.Default;
                        SendPDFToSocketApp(2, true);
                        StartHomeScreen();
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The outer try does not see this exception: this catch logs it, closes the
                    // document and returns to the home screen.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("An error occurred during processing of the request. Error is " + ex.Message);
                    }

                    if (ex.Message.Contains("System.OutOfMemoryException"))
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Unable to sign the PDF document. Please check the PDF document size and try again.");
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("An error occurred during processing of the request. Error is " + ex.Message);
                        }
                    }
                    strBase64SigData = string.Empty;
                    if (_pdfDocument != null) _pdfDocument.Close();
                    this.Cursor = Cursors.Default;
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return false;
                }
                
                // Write to a file
                try
                {
                    // The signed bytes replace _pdfFile in place; if the file is locked by another
                    // process, the write throws and the catch below reports it.
                    this.Cursor = Cursors.Default;
                    File.WriteAllBytes(_pdfFile, outData);
                    lblInformation.Text = _txtBeforeSign;
                }
                catch
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Unable to update the signature to the PDF. The PDF file seems to be locked down by another process. Please close the PDF file and try again. ");
                    }
                    strBase64SigData = string.Empty;
                    if (_pdfDocument != null) _pdfDocument.Close();
                    this.Cursor = Cursors.Default;
                    SendPDFToSocketApp(2, true);
                    StartHomeScreen();
                    return false;
                }
                

                if (_pdfDocument != null) _pdfDocument.Close();

                // The file already holds the signature at this point, so the flag is set before
                // DrawImage and SetCursorPosition run.
                _isDocumentSigned = true;

                DrawImage();

                SetCursorPosition();
                
                strBase64SigData = string.Empty;
                if (_pdfDocument != null) _pdfDocument.Close();
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return false;
            }
            finally
            {
                // Close the PdfReader object
                if (this._stamper != null) this._stamper.Close();
                // SignField does not open _stamper or _reader itself; the finally block closes
                // whatever earlier code left in these shared fields.
                if (_reader != null) _reader.Close();
            }
        }

        /// <summary>
        /// Clears the signer's first name, last name and email, then fills them from the
        /// DefaultSigner element of the shared config file. A missing file or DefaultSigner node
        /// leaves them empty. A DefaultSigner without FirstName, LastName or eMail throws a
        /// NullReferenceException, which sends the PDF and returns to the home screen.
        /// </summary>
        private void GetDefaultSignerInfo()
        {
            try
            {
                _signerFirstName = string.Empty;
                _signerLastName = string.Empty;
                _signerEmail = string.Empty;


                // The config path sits under CommonApplicationData, so every user of the machine
                // reads the same file.
                string pDocDuoSetupDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                pDocDuoSetupDir += "\\pDoc Signer\\pDocSigner.cfg";
                if (File.Exists(pDocDuoSetupDir))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(pDocDuoSetupDir);
                    XmlElement root = xmlDoc.DocumentElement;
                    if (root != null)
                    {
                        XmlNode defSigner = root.SelectSingleNode("DefaultSigner");
                        if (defSigner != null)
                        {
                            _signerFirstName = (defSigner.SelectSingleNode("FirstName")).InnerText;
                            _signerLastName = (defSigner.SelectSingleNode("LastName")).InnerText;
                            _signerEmail = (defSigner.SelectSingleNode("eMail")).InnerText;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }

        }

        /// <summary>
        /// Applies the Lock dictionary of the named signature field's first widget. /Include makes
        /// the listed fields read-only, /Exclude makes every field read-only except the listed
        /// ones, and /All makes every field read-only. Each case rewrites _pdfFile through an
        /// in-memory PdfStamper. It returns true when the lock was applied or when there was
        /// nothing to lock, and false after an error.
        /// </summary>
        private bool SetReadOnlyFlags(string signFldName)
        {
            _reader = null;

            try
            {
                if (_secureWithOpenPwd)
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                }

                // When no field has this name, nothing changes and the method returns true.
                AcroFields.Item fsSigFld = _reader.AcroFields.GetFieldItem(signFldName);
                if (fsSigFld != null)
                {
                    //Check for signature field Lock property
                    PdfDictionary lockDic;
                    lockDic = fsSigFld.GetWidget(0);
                    if (lockDic != null)
                    {
                        // GetPdfObject resolves the Lock entry in case it is an indirect reference
                        // rather than an inline dictionary.
                        PdfDictionary LockDict = (PdfDictionary)PdfReader.GetPdfObject(lockDic.Get(PdfName.Lock));
                        if (LockDict != null)
                        {
                            //Check for the action.
                            PdfName nameVal = (PdfName)LockDict.Get(PdfName.Action);
                            if (nameVal != null)
                            {
                                //Include option specifies that the the fields to be LOCKED.
                                if (nameVal.ToString() == "/Include")
                                {
                                    // The Fields array holds the names of the fields to lock; an
                                    // empty or missing array leaves the document unchanged.
                                    PdfArray fldListArray = (PdfArray)LockDict.Get(PdfName.Fields);
                                    if (fldListArray != null)
                                    {
                                        if (fldListArray.Size > 0)
                                        {
                                            _memoryStream = null;
                                            using (_memoryStream = new MemoryStream())
                                            {
                                                _stamper = null;
                                                try
                                                {
                                                    //ReadOnly Property
                                                    _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                                                }
                                                catch (iTextSharp.text.DocumentException dex)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug("SetReadOnlyFlags :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                                                    }
                                                    if (_memoryStream != null) _memoryStream.Dispose();
                                                    if (_reader != null) _reader.Close();
                                                    SendPDFToSocketApp(2, true);
                                                    StartHomeScreen();
                                                    return false;
                                                }
                                                catch (Exception ex)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug(_err_msg_exception + ex.Message);
                                                    }
                                                    if (_memoryStream != null) _memoryStream.Dispose();
                                                    if (_reader != null) _reader.Close();
                                                    SendPDFToSocketApp(2, true);
                                                    StartHomeScreen();
                                                    return false;
                                                }
                                                for (int i = 0; i < fldListArray.Size; i++)
                                                {
                                                    // The "setfflags" property sets the read-only bit on
                                                    // top of each listed field's existing flags; each
                                                    // array entry is turned into a name string with
                                                    // ToString.
                                                    _stamper.AcroFields.SetFieldProperty(fldListArray[i].ToString(), "setfflags", PdfFormField.FF_READ_ONLY, null);
                                                }
                                                // The stamper must be closed before ToArray so the
                                                // incremental update is complete in the stream;
                                                // MemoryStream.ToArray still works after the stream
                                                // is closed.
                                                if (_stamper != null) _stamper.Close();
                                                if (_reader != null) _reader.Close();
                                                File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                                            }
                                        }
                                    }
                                }
                                //Exclude option specifies that all fields will NOT be locked except the mentioned fields in the LOCK property for the signature field.
                                if (nameVal.ToString() == "/Exclude")
                                {
                                    PdfArray fldListArray = (PdfArray)LockDict.Get(PdfName.Fields);
                                    if (fldListArray != null)
                                    {
                                        //To have Lock option is under, atleast one field should be mentioned in the FIELDS property
                                        if (fldListArray.Size > 0 && _reader.AcroFields.Fields.Count > 0)
                                        {
                                            _memoryStream = null;
                                            using (_memoryStream = new MemoryStream())
                                            {
                                                _stamper = null;
                                                try
                                                {
                                                    //ReadOnly Property
                                                    _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                                                }
                                                catch (iTextSharp.text.DocumentException dex)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug("SetReadOnlyFlags :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                                                    }
                                                    if (_memoryStream != null) _memoryStream.Dispose();
                                                    if (_reader != null) _reader.Close();
                                                    SendPDFToSocketApp(2, true);
                                                    StartHomeScreen();
                                                    return false;
                                                }
                                                catch (Exception ex)
                                                {
                                                    if (log.IsDebugEnabled)
                                                    {
                                                        log.Debug(_err_msg_exception + ex.Message);
                                                    }
                                                    if (_memoryStream != null) _memoryStream.Dispose();
                                                    if (_reader != null) _reader.Close();
                                                    SendPDFToSocketApp(2, true);
                                                    StartHomeScreen();
                                                    return false;
                                                }

                                                bool isFieldExclude = false;

                                                // Each document field name is compared with every
                                                // listed name, and matches are skipped. Example:
                                                // with fields A, B and C and a list of [B], A and C
                                                // become read-only.
                                                foreach (KeyValuePair<String, AcroFields.Item> kvp in _reader.AcroFields.Fields)
                                                {
                                                    isFieldExclude = false;
                                                    for (int i = 0; i < fldListArray.Size; i++)
                                                    {
                                                        //Exclude fields mentioned in the Lock property fields array
                                                        if (kvp.Key.ToString() == fldListArray[i].ToString())
                                                        {
                                                            isFieldExclude = true;
                                                            break;
                                                        }
                                                    }
                                                    //Make all other field attribute as ReadOnly
                                                    if (!isFieldExclude)
                                                    {
                                                        _stamper.AcroFields.SetFieldProperty(kvp.Key.ToString(), "setfflags", PdfFormField.FF_READ_ONLY, null);
                                                    }
                                                }

                                                // Pauses the calling thread for two seconds before
                                                // the stamper is closed.
                                                Thread.Sleep(2000);

                                                if (_stamper != null) _stamper.Close();
                                                if (_reader != null) _reader.Close();
                                                File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                                            }
                                        }
                                    }
                                }
                                //All option specifies that all fields will be locked.
                                if (nameVal.ToString() == "/All" && _reader.AcroFields.Fields.Count > 0)
                                {
                                    _memoryStream = null;
                                    using (_memoryStream = new MemoryStream())
                                    {
                                        _stamper = null;
                                        try
                                        {
                                            //ReadOnly Property
                                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                                        }
                                        catch (iTextSharp.text.DocumentException dex)
                                        {
                                            if (log.IsDebugEnabled)
                                            {
                                                log.Debug("SetReadOnlyFlags :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                                            }
                                            if (_memoryStream != null) _memoryStream.Dispose();
                                            if (_reader != null) _reader.Close();
                                            SendPDFToSocketApp(2, true);
                                            StartHomeScreen();
                                            return false;
                                        }
                                        catch (Exception ex)
                                        {
                                            if (log.IsDebugEnabled)
                                            {
                                                log.Debug(_err_msg_exception + ex.Message);
                                            }
                                            if (_memoryStream != null) _memoryStream.Dispose();
                                            if (_reader != null) _reader.Close();
                                            SendPDFToSocketApp(2, true);
                                            StartHomeScreen();
                                            return false;
                                        }
                                        foreach (KeyValuePair<String, AcroFields.Item> kvp in _reader.AcroFields.Fields)
                                        {
                                            _stamper.AcroFields.SetFieldProperty(kvp.Key.ToString(), "setfflags", PdfFormField.FF_READ_ONLY, null);
                                        }
                                        if (_stamper != null) _stamper.Close();
                                        if (_reader != null) _reader.Close();
                                        File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                                    }
                                }

                            }
                        }

                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return false;
            }
            finally
            {
                if (_stamper != null) _stamper.Close();
                // Close the PdfReader object
                if (_reader != null) _reader.Close();
            }
        }
        /// <summary>
        /// Create a Parameter file for Document
        /// </summary>
        /// <param name="Xmlfilepath"></param>
        private void CreateSignerParameterXmlFile(string Xmlfilepath)
        {
            try
            {
                XmlDocument xdocref = new XmlDocument();
                StringBuilder output = new StringBuilder();
                // Builds an XML skeleton in memory: a pDocSignerDuo root with SchemaVersion 1.0
                // and empty PDFName, PDFSize, PagesVisited, DocumentSigned and Audit elements.
                using (XmlWriter writer = XmlWriter.Create(output))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("pDocSignerDuo");
                    writer.WriteAttributeString("SchemaVersion", "1.0");
                    writer.WriteStartElement("PDFName");
                    writer.WriteEndElement();
                    writer.WriteStartElement("PDFSize");
                    writer.WriteEndElement();
                    writer.WriteStartElement("PagesVisited");
                    writer.WriteEndElement();
                    writer.WriteStartElement("DocumentSigned");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Audit");
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

                // The text is parsed back into an XmlDocument and saved to the given path, which
                // overwrites any existing file; errors are only logged and not rethrown.
                xdocref.LoadXml(output.ToString());
                xdocref.Save(Xmlfilepath);
            }
            catch (System.Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CreateParameterFileSchema :: EXCEPTION = " + exp.Message);
                }
            }
        }
        /// <summary>
        /// Saves the form fields, then copies the working file _pdfFile over _orgPDFFile. It
        /// returns false, sends the PDF and shows the home screen when the copy throws, for example
        /// because the target is locked.
        /// </summary>
        private bool SavePDFFile(string savePDFFile)
        {
            _innerpic.Cursor = Cursors.Default;
            try
            {
                SaveAllFormFields();
                // The overwrite flag replaces an existing _orgPDFFile instead of failing.
                File.Copy(_pdfFile, _orgPDFFile, true);
                if (log.IsDebugEnabled)
                {
                    log.Debug("PDF Saved Successfully.");
                }
                return true;
            }
            catch
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Unable to save the PDF file. The PDF file seems to be locked down by another process. Please close the PDF file and try again. ");
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return false;
            }
        }
        // This code block is to check for multi-select list boxes. If the PDF contains multi-select list boxes then code below will raise a flag to go for the type 1 signature appearance.
        private bool checkforcheckboxandmultiListbox(PdfReader _reader)
        {
            // Returns true on the first list field whose Ff flags have the multi-select bit set.
            // Example: Ff 2228224 ANDed with FF_MULTISELECT (2097152) gives 2097152, so the result
            // is true.
            foreach (KeyValuePair<String, AcroFields.Item> kvp in _reader.AcroFields.Fields)
            {
                if (_reader.AcroFields.GetFieldType(kvp.Key.ToString()) == AcroFields.FIELD_TYPE_LIST)
                {
                    AcroFields.Item fsSigFld = _reader.AcroFields.GetFieldItem(kvp.Key.ToString());
                    if (fsSigFld != null)
                    {
                        PdfDictionary dicLeftWgt = null;
                        // Only the first entry of each field is checked; the value dictionary's
                        // own Ff is tried first.
                        dicLeftWgt = fsSigFld.GetValue(0);
                        PdfNumber pdfNum = dicLeftWgt.GetAsNumber(PdfName.Ff);
                        if (pdfNum == null)
                        {
                            // When the field has no Ff of its own, the flag is looked up one level
                            // up on Parent; with no parent, or with no Ff there either, the field
                            // is skipped.
                            PdfDictionary parentDic = dicLeftWgt.GetAsDict(PdfName.Parent);
                            if (parentDic == null)
                            {
                                continue;
                            }
                            pdfNum = parentDic.GetAsNumber(PdfName.Ff);
                            if (pdfNum != null)
                            {
                                if ((pdfNum.IntValue & PdfFormField.FF_MULTISELECT) == PdfFormField.FF_MULTISELECT)
                                    return true;
                            }
                            continue;
                        }
                        if ((pdfNum.IntValue & PdfFormField.FF_MULTISELECT) == PdfFormField.FF_MULTISELECT)
                            return true;
                    }
                }
            }
            // No list field in the document allows multiple selection.
            return false;
        }
    }
}
