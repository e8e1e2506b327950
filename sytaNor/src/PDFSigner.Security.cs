/*
 * Reads security and form data from the loaded PDF and turns it into signing rights, signer
 * details and editable WinForms controls over the current page. SetPermissions decides from the
 * shared _reader whether signing and form editing are allowed, and SetDocumentSecurity writes an
 * encrypted copy that keeps only printing and fill-in. VerifySignatureStatus and
 * GetSignatureVerificationDetails check a named signature and fill the result, date, certificate
 * and signer fields that GetSignerName completes. ReadFormFields opens _pdfFile, with _openPwd
 * when _secureWithOpenPwd is set, and passes each field to ReadTextBox, ReadCheckBox,
 * ReadRadioButton, ReadListBox or ReadComboBox. Those readers add controls to _innerpic for
 * widgets on _currentPageNumber + 1, skip read-only ones and advance the shared _tabIndex. Most
 * failures are logged, then SendPDFToSocketApp(2, true) and StartHomeScreen are called.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using Topaz.MultiPlatformSDK.Embed.PDFVerfier;
using Topaz.MultiPlatformSDK.Embed.PDFSigner;
using Topaz.MultiPlatformSDK.Embed.Support;
using Topaz.MultiPlatformSDK.Embed.PDFDocuments;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using pDocDuoConfigurationData;
using pDocDuoAutomaticOriginator;
using log4net;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Sets the permissions.
        /// </summary>
        /// <param name="isSecured">isSecured input parameter.</param>
        private void SetPermissions(bool isSecured)
        {
            // The page buttons are always rewritten from _secureOptions at the end of the try, so
            // whatever this method puts in HToolNextPage and HToolPreviousPage becomes the
            // buttons' Enabled state.
            try
            {
                // With no file loaded, the final else turns off signing, form editing and both
                // page-navigation options.
                if (_pdfFile != null)
                {
                    // The current button states are copied into the options first, so the
                    // write-back at the end leaves them as they were whenever a file is loaded.
                    _secureOptions.HToolNextPage = btnNextPage.Enabled;
                    _secureOptions.HToolPreviousPage = btnPreviousPage.Enabled;

                    // isSecured picks between checking the permission bits and simply allowing
                    // everything. _reader is read only on the secured path, so it must already
                    // hold the opened document when isSecured is true.
                    if (isSecured)
                    {

                        // When the document was opened with permissions and the permission word
                        // equals exactly -1028, both rights are granted without looking at the
                        // individual bits.
                        if ((_openWithPermissions) && (_reader.Permissions == -1028))
                        {
                            _secureOptions.Signing = true;
                            _secureOptions.EditFormFields = true;
                        }
                        else
                        {
                            // Every flag below is decoded by iTextSharp's PdfEncryptor helpers
                            // from the same permission integer of the open reader.
                            bool isModifyContentPermitted = PdfEncryptor.IsModifyContentsAllowed(_reader.Permissions);
                            bool isAssemblyPermitted = PdfEncryptor.IsAssemblyAllowed(_reader.Permissions);
                            bool isCopyPermitted = PdfEncryptor.IsCopyAllowed(_reader.Permissions);
                            bool isFillInPermitted = PdfEncryptor.IsFillInAllowed(_reader.Permissions);
                            bool isModifyAnnotationsPermitted = PdfEncryptor.IsModifyAnnotationsAllowed(_reader.Permissions);
                            bool isScreenReadersPermitted = PdfEncryptor.IsScreenReadersAllowed(_reader.Permissions);

                            // XFA form must lock out support for assembly operation to avoid a COM
                            // exception in iTextSharp.
                            if ((_xfaform != null) && (_xfaform.XfaPresent))
                            {
                                // Forcing assembly off changes which exact combination the
                                // branches below match. For example, an XFA document with
                                // modify-content, fill-in and annotations allowed now reaches the
                                // modify-content branch, which requires assembly to be off.
                                if (isModifyContentPermitted)
                                {
                                    isAssemblyPermitted = false;
                                }
                            }

                            // The chain matches exact combinations of four flags (modify content,
                            // assembly, fill-in, annotations). This first case is assembly alone,
                            // with the other three off, and it disables signing and form editing.
                            if (!(isModifyContentPermitted) && (isAssemblyPermitted) && !(isFillInPermitted) && !(isModifyAnnotationsPermitted))
                            {
                                _secureOptions.Signing = false;
                                _secureOptions.EditFormFields = false;
                            }
                            else if (!(isModifyContentPermitted) && !(isAssemblyPermitted) && (isFillInPermitted) && !(isModifyAnnotationsPermitted))
                            {
                                // Fill-in allowed with the other three off is enough to sign and
                                // edit fields.
                                _secureOptions.Signing = true;
                                _secureOptions.EditFormFields = true;
                            }
                            else if (!(isModifyContentPermitted) && !(isAssemblyPermitted) && (isFillInPermitted) && (isModifyAnnotationsPermitted))
                            {
                                // Fill-in plus annotations, with modify content and assembly off,
                                // also grants both rights.
                                _secureOptions.Signing = true;
                                _secureOptions.EditFormFields = true;
                            }
                            else if (isModifyContentPermitted && !(isAssemblyPermitted) && (isFillInPermitted) && (isModifyAnnotationsPermitted))
                            {
                                // Modify content, fill-in and annotations with assembly off grants
                                // both rights. This is the combination an XFA document with full
                                // editing rights ends up in after assembly is cleared.
                                _secureOptions.Signing = true;
                                _secureOptions.EditFormFields = true;
                            }
                            else if (!(isModifyContentPermitted) && !(isAssemblyPermitted) && !(isFillInPermitted) && !(isModifyAnnotationsPermitted))
                            {
                                // All four flags off removes both rights.
                                _secureOptions.Signing = false;
                                _secureOptions.EditFormFields = false;
                            }
                            else
                            {
                                // Any other combination, for example all four flags on, leaves
                                // Signing and EditFormFields at their earlier values and only
                                // raises _setpermissionfail for callers to check.
                                if (log.IsDebugEnabled)
                                    log.Debug("Unable to set the security permissions.");
                                _setpermissionfail = true;
                            }
                        }
                    }
                    else
                    {
                        // An unsecured document gets full signing and form-editing rights.
                        _secureOptions.Signing = true;
                        _secureOptions.EditFormFields = true;
                    }
                }
                else
                {
                    _secureOptions.Signing = false;
                    _secureOptions.EditFormFields = false;
                    _secureOptions.HToolNextPage = false;
                    _secureOptions.HToolPreviousPage = false;
                }
                // Writes the navigation decisions back to the toolbar buttons. In the no-file case
                // this disables both buttons.
                btnPreviousPage.Enabled = _secureOptions.HToolPreviousPage;
                btnNextPage.Enabled = _secureOptions.HToolNextPage;
            }
            catch (Exception ex)
            {
                // A failure here leaves the options half-updated, logs the message when debug
                // logging is on, and uses the common error path that returns to the home screen.
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Sets the documents security.
        /// </summary>
        private bool SetDocumentSecurity()
        {
            // Returns true once the encrypted copy has been written. Returns false after the error
            // path has already sent the document back and shown the home screen.
            try
            {
                if (_secureWithOpenPwd)
                {
                    // The open password is turned into bytes with the form's _encoding, so it must
                    // match the encoding used when the file was protected.
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                }

                // The copy to _orgPDFFile, which overwrites any existing file, is then replaced by
                // the FileStream opened with FileMode.Create. The encrypted output sets no user or
                // owner password and allows only printing and form fill-in.
                File.Copy(_pdfFile, _orgPDFFile, true);
                // Encrypt the document
                PdfEncryptor.Encrypt(_reader, new FileStream(_orgPDFFile, FileMode.Create), null, null, PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_FILL_IN, true);

                // Closing here releases the source file once encryption is done. The finally block
                // closes the same reader again on both the success and failure paths.
                if (_reader != null)
                {
                    _reader.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                // Callers get false only after the home screen has been started, so they should
                // not continue working with the document.
                return false;
            }
            finally
            {
                // Runs after the return value has been chosen, so the reader is released even when
                // construction or encryption throws.
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>   
        /// Verifies whether the specified signature is intact.   
        /// </summary>   
        /// <param name="reader">The reader of the signed document.</param>
        /// <param name="signatureFieldName">The name of the signature form field to verify.</param>   
        /// <returns>1 if the signature is invalid, 2 if it is valid and the document is unchanged,
        /// 3 if it is valid but the document was changed afterwards, -1 on error.</returns>
        private int VerifySignatureStatus(PdfReader reader, string signatureFieldName)
        {
            // Clearing the result text first makes sure a message from an earlier field never
            // survives a new check.
            _signatureVerificationResult = string.Empty;

            // The result depends on two checks in order. First the signature's own integrity, then
            // whether later revisions were appended after the one it covers.
            try
            {
                //Accessing the AcroField
                AcroFields af = reader.AcroFields;

                //Verifying the signature status.
                PdfPkcs7 pkcs7 = af.VerifySignature(signatureFieldName);
                //Out put will be either true or false as verify return bool.
                bool verified = pkcs7.Verify();
                //Saving the verified date.
                _verifiedDate = System.DateTime.Now.ToString();
                //This means the signature verification failed.
                if (!verified)
                {
                    // Returns 1 without comparing revisions, because a broken signature makes the
                    // revision comparison meaningless.
                    _signatureVerificationResult = "Signature Invalid - The document has been altered or corrupted since the signature was applied.";
                    return 1;
                }

                // GetRevision gives the revision the named signature covers, and TotalRevisions
                // gives how many revisions the file has. For example, a signature covering
                // revision 2 of 2 returns 2, while one covering revision 1 of 2 returns 3.
                int totalRevisions = af.GetRevision(signatureFieldName);
                int documentRevisions = af.TotalRevisions;

                if (totalRevisions == documentRevisions)
                {
                    //Signature valid and the file was not modified after the signing.
                    _signatureVerificationResult = "Signature Valid - The document has not been modified since the signature was applied.";
                    // Equal counts mean the signature covers the whole file as it stands now.
                    return 2;
                }
                else
                {
                    //Signature valid but the file was modified after the signing.
                    _signatureVerificationResult = "Signature Valid - The revision of the document that was covered by the signature has not been altered; " +
                                                   "however there have been subsequent changes to the document.";
                    // Fewer covered revisions than total means incremental updates were saved
                    // after signing, though the signed bytes are intact.
                    return 3;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a field name that does not resolve to a signature,
                // becomes -1. The message goes to both the result text and _errorMessage.
                // _verifiedDate keeps its previous value in this case.
                _signatureVerificationResult = ex.Message;
                _errorMessage = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Get Signature verification details.
        /// </summary>
        /// <param name="signatureFieldName">signatureFieldName input parameter.</param>
        /// <returns>true or false.</returns>
        private bool GetSignatureVerificationDetails(string signatureFieldName)
        {
            // Uses the Topaz SDK document and verifier rather than iTextSharp for certificate and
            // date details, then hands off to GetSignerName for the name and e-mail. Returns false
            // on any exception and keeps its message in _errorMessage.
            try
            {
                // Any document left open by an earlier call is closed before the field is
                // replaced, so the old handle is not lost.
                if (_pdfDocument != null)
                {
                    _pdfDocument.Close();
                }
                // The whole file is read into memory and opened from bytes, with the open password
                // when the file is protected.
                byte[] pdfBytes = File.ReadAllBytes(_pdfFile);
                if (_secureWithOpenPwd)
                {
                    _pdfDocument = new PDFDocument(pdfBytes, _openPwd);
                }
                else
                {
                    _pdfDocument = new PDFDocument(pdfBytes);
                }

                PDFVerify pdfVerify = new PDFVerify(_pdfDocument);
                // _certDetails is set from the same field name the caller later uses for the
                // signer name.
                _certDetails = pdfVerify?.GetCertificateDetails(signatureFieldName);

                //To get signed date.
                ISignatureInfo sigInfo = pdfVerify.GetSignatureInfo(signatureFieldName);

                // The signing time is stored as text in the current culture's default DateTime
                // format.
                _signedDate = sigInfo.SignDateTime.ToString();

                // The Topaz document is closed before GetSignerName reopens the file with
                // iTextSharp.
                if (_pdfDocument != null)
                {
                    _pdfDocument.Close();
                }

                //To get signer name,... etc.
                GetSignerName(signatureFieldName);

                // true means the certificate and date were read. GetSignerName handles its own
                // failures, so a signer-name error does not turn this into false.
                return true;
            }
            catch (Exception ex)
            {
                // The message is kept for the caller and the document is closed. No navigation to
                // the home screen happens on this path.
                _errorMessage = ex.Message;
                if (_pdfDocument != null)
                {
                    _pdfDocument.Close();
                }
                return false;
            }
        }

        /// <summary>
        /// To get signer name.
        /// </summary>
        /// <param name="signatureFieldName">signatureFieldName input parameter.</param>
        private void GetSignerName(string signatureFieldName)
        {
            // Clearing _reader first means that, if constructing the new reader throws, the
            // finally block does not act on a reader left over from an earlier method.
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

                AcroFields af = _reader.AcroFields;

                // Only a field whose type equals the signature-type constant is inspected. Other
                // fields leave the signer name and e-mail unchanged.
                if (af.GetFieldType(signatureFieldName) == Constants.NFIELDTYPESIGNATURE)
                {
                    AcroFields.Item fd = af.GetFieldItem(signatureFieldName);
                    if (fd != null)
                    {
                        PdfDictionary signatureForm = null;
                        // Reads the widget at index Constants.NZERO of the field. Each later
                        // lookup is null-checked, and a missing level just stops the search.
                        signatureForm = fd.GetWidget(Constants.NZERO);
                        if (signatureForm != null)
                        {
                            // The widget's V entry is the signature value dictionary, which holds
                            // the nested data dictionary read next.
                            PdfDictionary pdfdictionary = signatureForm.GetAsDict(PdfName.V);
                            if (pdfdictionary != null)
                            {
                                // The names of the nested dictionary and its string key come from
                                // Constants. The string is expected to hold Base64 text.
                                PdfDictionary sigBolbdictionary = pdfdictionary.GetAsDict(new PdfName(Constants.SIGBLOBDICTNAME));
                                if (sigBolbdictionary != null)
                                {
                                    PdfString sigDatastring = sigBolbdictionary.GetAsString(new PdfName(Constants.SIGBLOBKEYNAME));
                                    if (sigDatastring != null)
                                    {
                                        string sigDataBase64 = string.Empty;
                                        // An empty string stops the lookup here, so
                                        // Convert.FromBase64String never runs on empty input.
                                        // Malformed Base64 throws and goes to the catch block.
                                        sigDataBase64 = sigDatastring.ToUnicodeString();
                                        if (sigDataBase64 != string.Empty)
                                        {
                                            Byte[] sigDatabytearray = null;
                                            sigDatabytearray = Convert.FromBase64String(sigDataBase64);
                                            //get other details
                                            SigUtil.SignatureData sd = new SigUtil.SignatureData(sigDatabytearray);
                                            if (sd != null)
                                            {
                                                _signerFirstName = sd.SignerFirstName;
                                                _signerLastName = sd.SignerLastName;
                                                _signerEmail = sd.SignereMail;
                                            }
                                            // Drops the local reference to the decoded bytes once
                                            // the values have been copied.
                                            sigDatabytearray = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Closes the reader on success. The finally block closes it again on every path.
                if (_reader != null)
                {
                    _reader.Close();
                }

            }
            catch (Exception ex)
            {
                // A failure here sends the document back and shows the home screen, even though
                // the caller GetSignatureVerificationDetails still returns true afterwards.
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// Sets the cursor position.
        /// </summary>
        private void SetCursorPosition()
        {
            //set zoom level indicator
            lblZoomPercent.Text = _zoomPercentage.ToString() + "%";
            // All field values are saved before the view moves. If saving fails, the method sends
            // the document back, shows the home screen and returns before touching scroll or zoom
            // buttons.
            bool status = SaveAllFormFields();

            if (status)
            {
                SetDirtyFlag();
            }
            else
            {
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return;
            }
            // The AutoScrollPosition getter reports negative offsets while the setter takes
            // positive ones, hence Math.Abs on X. The vertical offset is restored from
            // _cursorYPos.
            _pnlDefaultPanel.AutoScrollPosition = new Point(Math.Abs(_pnlDefaultPanel.AutoScrollPosition.X), _cursorYPos);

            // Below Constants.N100, zoom-in is enabled, and zoom-out is disabled at 50 or less.
            // For example, 75 enables both, while 50 enables only zoom-in and returns.
            if (_zoomPercentage < Constants.N100)
            {
                btnZoomIn.Enabled = true;
                if (_zoomPercentage <= 50)
                {
                    btnZoomOut.Enabled = false;
                    return;
                }
                btnZoomOut.Enabled = true;
            }
            else
            {
                // At or above Constants.N100, zoom-in is enabled only if the value is also 50 or
                // less. Otherwise both zoom buttons keep their current state.
                if (_zoomPercentage <= 50)
                {
                    btnZoomIn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads the list box.
        /// </summary>
        /// <param name="acroFlds">acroFlds input parameter.</param>
        /// <param name="listBoxName">listBoxName input parameter.</param>
        void ReadListBox(AcroFields acroFlds, String listBoxName)
        {
            // Adds one list control per widget of the field on the current page. Read-only widgets
            // are skipped, and any failure takes the shared error path.
            try
            {
                // The multi-select flag is reset once per field, not per widget. Once one widget
                // sets it, later widgets of the same field are treated as multi-select too.
                _lstMultiSelect = false;
                // FieldPosition.Of wraps iTextSharp's position list. Each entry carries a
                // one-based page number and the widget rectangle later used to place the control.
                IList<FieldPosition> lstpositions = FieldPosition.Of(acroFlds.GetFieldPositions(listBoxName));
                if (lstpositions.Count > 0)
                {
                    for (int position = 0; position < lstpositions.Count; position++)
                    {
                        // _currentPageNumber is zero-based while widget pages are one-based. For
                        // example, with current page 0 only widgets on page 1 get a control.
                        if (_currentPageNumber + 1 == lstpositions[position].page)
                        {
                            AcroFields.Item lstfield = acroFlds.GetFieldItem(listBoxName);
                            string tuName = string.Empty;
                            if (lstfield != null)
                            {
                                PdfDictionary lstboxdictionary = null;
                                // With several widgets, GetValue(position) gives the merged
                                // field-and-widget dictionary for that widget. With a single
                                // widget, the widget dictionary is used.
                                if (lstpositions.Count > 1)
                                {
                                    lstboxdictionary = lstfield.GetValue(position);
                                }
                                else
                                {
                                    lstboxdictionary = lstfield.GetWidget(position);
                                }

                                if (lstboxdictionary != null)
                                {
                                    // The field flags (Ff) are taken from the widget, or from its
                                    // Parent when the widget has none. _tabIndex advances only on
                                    // the Parent path, so widgets carrying Ff themselves reuse the
                                    // current tab index.
                                    PdfNumber lstFF = lstboxdictionary.GetAsNumber(PdfName.Ff);
                                    if (lstFF == null)
                                    {
                                        PdfDictionary lstpardict;
                                        lstpardict = lstboxdictionary.GetAsDict(PdfName.Parent);
                                        if (lstpardict != null)
                                        {
                                            _tabIndex++;
                                            lstFF = lstpardict.GetAsNumber(PdfName.Ff);
                                            if (lstFF != null)
                                            {
                                                // A widget whose flags include the read-only bit is
                                                // skipped entirely, and no control is created for
                                                // it.
                                                if ((lstFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                                {
                                                    continue;
                                                }
                                                if ((lstFF.IntValue & Constants.MULTISELECTVALUE) == Constants.MULTISELECTVALUE)
                                                {
                                                    _lstMultiSelect = true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if ((lstFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                        {
                                            continue;
                                        }
                                        if ((lstFF.IntValue & Constants.MULTISELECTVALUE) == Constants.MULTISELECTVALUE)
                                        {
                                            _lstMultiSelect = true;
                                        }
                                    }

                                    // The TU entry, used here as the control's tooltip text, is
                                    // taken from the widget or else its Parent. It stays empty if
                                    // neither has one.
                                    PdfString lsttuName = lstboxdictionary.GetAsString(PdfName.Tu);
                                    if (lsttuName == null)
                                    {
                                        PdfDictionary lstpardict;
                                        lstpardict = lstboxdictionary.GetAsDict(PdfName.Parent);
                                        if (lstpardict != null)
                                        {
                                            lsttuName = lstpardict.GetAsString(PdfName.Tu);
                                            if (lsttuName != null)
                                            {
                                                tuName = lsttuName.ToUnicodeString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tuName = lsttuName.ToUnicodeString();
                                    }
                                }
                            }

                            // _createListBoxCtrl stays true only while the control is being built,
                            // marking that period for other code in the form.
                            _createListBoxCtrl = true;
                            string[] selectedListItems = acroFlds.GetListSelection(listBoxName);
                            string[] lstDisplayitems = (string[])acroFlds.GetListOptionDisplay(listBoxName);
                            string[] lsExportitems = (string[])acroFlds.GetListOptionExport(listBoxName);
                            // A checked list box is used only when _isNotPC is set and the field
                            // allows multiple selections. Otherwise a plain list box is built with
                            // the same selection, display and export arrays.
                            if (_isNotPC && _lstMultiSelect)
                            {
                                _innerpic.Controls.Add(CreateCheckedListBoxControl(listBoxName, selectedListItems, lstDisplayitems, lsExportitems, lstpositions[position].position, _lstMultiSelect, tuName, _tabIndex));
                            }
                            else
                            {
                                _innerpic.Controls.Add(CreateListBoxControl(listBoxName, selectedListItems, lstDisplayitems, lsExportitems, lstpositions[position].position, _lstMultiSelect, tuName, _tabIndex));
                            }
                            _createListBoxCtrl = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Reads the combo box.
        /// </summary>
        /// <param name="acroFlds">acroFlds input parameter.</param>
        /// <param name="comboBoxName">comboBoxName input parameter.</param>
        void ReadComboBox(AcroFields acroFlds, String comboBoxName)
        {
            // Same widget walk as ReadListBox, but it builds combo boxes and records whether
            // typing a custom value is allowed.
            try
            {
                string selitem = string.Empty;
                string selitemvalue = string.Empty;

                // editable is declared outside the loop, so once one widget sets it, every later
                // widget of this field is created as editable.
                bool editable = false;
                IList<FieldPosition> lstpositions = FieldPosition.Of(acroFlds.GetFieldPositions(comboBoxName));
                if (lstpositions.Count > 0)
                {
                    for (var position = 0; position < lstpositions.Count; position++)
                    {
                        if ((_currentPageNumber + 1 == lstpositions[position].page))
                        {
                            AcroFields.Item cmbfld = acroFlds.GetFieldItem(comboBoxName);
                            string tuName = string.Empty;
                            if (cmbfld != null)
                            {
                                PdfDictionary cmboxdictionary = null;
                                if (lstpositions.Count > 1)
                                {
                                    cmboxdictionary = cmbfld.GetValue(position);
                                }
                                else
                                {
                                    cmboxdictionary = cmbfld.GetWidget(position);
                                }

                                if (cmboxdictionary != null)
                                {
                                    // Flags come from the widget or its Parent, as in the list box
                                    // reader. _tabIndex again advances only when the Parent is
                                    // consulted.
                                    PdfNumber lstFF = cmboxdictionary.GetAsNumber(PdfName.Ff);
                                    if (lstFF == null)
                                    {
                                        PdfDictionary lstpardict;
                                        lstpardict = cmboxdictionary.GetAsDict(PdfName.Parent);
                                        if (lstpardict != null)
                                        {
                                            _tabIndex++;
                                            lstFF = lstpardict.GetAsNumber(PdfName.Ff);
                                            if (lstFF != null)
                                            {
                                                if ((lstFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                                {
                                                    continue;
                                                }
                                                // A set editable bit lets the combo box accept typed
                                                // text as well as the listed options.
                                                if ((lstFF.IntValue & Constants.EDITABLEVALUE) == Constants.EDITABLEVALUE)
                                                {
                                                    editable = true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if ((lstFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                        {
                                            continue;
                                        }
                                        if ((lstFF.IntValue & Constants.EDITABLEVALUE) == Constants.EDITABLEVALUE)
                                        {
                                            editable = true;
                                        }
                                    }
                                    // The TU tooltip text falls back from widget to Parent and
                                    // stays empty when neither supplies it.
                                    PdfString lsttuName = cmboxdictionary.GetAsString(PdfName.Tu);
                                    if (lsttuName == null)
                                    {
                                        PdfDictionary lstpardict;
                                        lstpardict = cmboxdictionary.GetAsDict(PdfName.Parent);
                                        if (lstpardict != null)
                                        {
                                            lsttuName = lstpardict.GetAsString(PdfName.Tu);
                                            if (lsttuName != null)
                                            {
                                                tuName = lsttuName.ToUnicodeString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tuName = lsttuName.ToUnicodeString();
                                    }

                                    string[] selectedComboItems = acroFlds.GetListSelection(comboBoxName);
                                    int selectedComboItemsLength = selectedComboItems.Length;

                                    // The creation flag is raised only around building the
                                    // control. CreateComboBoxControl is passed the widget index,
                                    // and the lookup two steps later expects the control name to
                                    // be the field name followed by that index.
                                    _createComboBoxCtrl = true;
                                    _innerpic.Controls.Add(CreateComboBoxControl(comboBoxName, acroFlds.GetListSelection(comboBoxName), acroFlds.GetListOptionDisplay(comboBoxName), acroFlds.GetListOptionExport(comboBoxName), lstpositions[position].position, editable, tuName, position, _tabIndex));
                                    _createComboBoxCtrl = false;

                                    // Integer division scales the widget's height in points to the
                                    // rendered page. For example, curPageHeight 1100, height 20
                                    // and pageHeightIn72DPI 792 give 22000 / 792 = 27.
                                    int dropRowCount = (int)(curPageHeight * lstpositions[position].position.Height) / (int)pageHeightIn72DPI;
                                    // Finds the combo box just added by the name comboBoxName +
                                    // position and sends it message 339 with -1 and the computed
                                    // row count through SendMessage.
                                    SendMessage(_innerpic.Controls[comboBoxName + position.ToString()].Handle, 339, -1, dropRowCount);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Reads the pdf documents form fields.
        /// </summary>
        void ReadFormFields()
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Before reading form fields.");
            }

            // Clearing _reader first keeps the finally block from closing a reader left over from
            // another method if opening the file throws.
            _reader = null;
            try
            {
                // The file is reopened from disk, so values saved earlier by SaveAllFormFields are
                // the ones that get read back.
                if (_secureWithOpenPwd)
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new iTextSharp.text.pdf.PdfReader(_pdfFile);
                }

                AcroFields af = _reader.AcroFields;

                // Each field name is compared against every field type in turn, and each matching
                // type hands the field to its reader. Those readers add controls only for widgets
                // on the current page.
                foreach (KeyValuePair<string, AcroFields.Item> kvp in af.Fields)
                {

                    if (af.GetFieldType(kvp.Key.ToString()) == Constants.NFIELDTYPETEXTBOX)
                    {
                        ReadTextBox(af, kvp.Key.ToString());
                    }

                    if (af.GetFieldType(kvp.Key.ToString()) == Constants.NFIELDTYPECHECKBOX)
                    {
                        ReadCheckBox(af, kvp.Key.ToString());
                    }

                    if (af.GetFieldType(kvp.Key.ToString()) == Constants.NFIELDTYPERADIOBUTTON)
                    {
                        ReadRadioButton(af, kvp.Key.ToString());
                    }

                    if (af.GetFieldType(kvp.Key.ToString()) == Constants.NFIELDTYPELISTBOX)
                    {
                        ReadListBox(af, kvp.Key.ToString());
                    }

                    if (af.GetFieldType(kvp.Key.ToString()) == Constants.NFIELDTYPECOMBOBOX)
                    {
                        ReadComboBox(af, kvp.Key.ToString());
                    }
                }

                // Focus goes to the information label once all controls have been added, then the
                // page container is redrawn so the new controls appear.
                lblInformation.Focus();

                _innerpic.Refresh();
                if (log.IsDebugEnabled)
                {
                    log.Debug(" Read/created  form fields successfully");
                }

                // The reader is closed on success. The finally block closes it again on every
                // path.
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the individual readers are caught there. This handler
                // covers opening the file and enumerating the fields.
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
            finally
            {
                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// Reads the check box.
        /// </summary>
        /// <param name="acroFlds">acroFlds input parameter.</param>
        /// <param name="checkBoxName">checkBoxName input parameter.</param>
        void ReadCheckBox(AcroFields acroFlds, String checkBoxName)
        {
            try
            {
                // Unlike the other readers, this one walks widgets with GetWidget(i), so the i-th
                // position and the i-th widget are assumed to describe the same annotation.
                IList<FieldPosition> positions = FieldPosition.Of(acroFlds.GetFieldPositions(checkBoxName));
                int count = positions.Count;
                if (count > 0)
                {
                    AcroFields.Item fd = acroFlds.GetFieldItem(checkBoxName);
                    // The field's value is read once for the whole field, before the per-widget
                    // loop.
                    string state = acroFlds.GetField(checkBoxName);
                    int len = state.Length;
                    for (int i = 0; i < count; i++)
                    {
                        string tuName = string.Empty;
                        string usedOnState = string.Empty;
                        string checkBoxState = string.Empty;

                        PdfObject currentState = null;

                        if (fd != null)
                        {
                            PdfDictionary pdfdictionary = null;
                            pdfdictionary = fd.GetWidget(i);
                            // Only widgets on the current one-based page get a control. Widgets on
                            // other pages are passed over silently.
                            if (pdfdictionary != null && System.Convert.ToInt32(_currentPageNumber + 1) == positions[i].page)
                            {
                                // Every key of the normal appearance dictionary other than
                                // Constants.OFF is taken as the on-state, and the last such key
                                // wins. DecodeName strips the leading slash, so one is added back
                                // to match the /AS form.
                                PdfDictionary dic = pdfdictionary.GetAsDict(PdfName.Ap).GetAsDict(PdfName.N);
                                foreach (PdfName name in dic.Keys)
                                {
                                    if (name.ToString() != Constants.OFF)
                                    {
                                        usedOnState = PdfName.DecodeName(name.ToString());
                                        usedOnState = "/" + usedOnState;
                                    }
                                }
                                // The current appearance state (AS) is kept in its "/Name" text
                                // form, matching the prefixed on-state, so the control can compare
                                // the two directly.
                                currentState = pdfdictionary.Get(PdfName.As);
                                if (currentState != null)
                                {
                                    checkBoxState = currentState.ToString();
                                }

                                // Read-only is checked on the widget's Ff or, when that is
                                // missing, on its Parent's. Only the Parent path advances
                                // _tabIndex.
                                PdfNumber monPageFF = pdfdictionary.GetAsNumber(PdfName.Ff);
                                if (monPageFF == null)
                                {
                                    PdfDictionary pdfpardict;
                                    pdfpardict = pdfdictionary.GetAsDict(PdfName.Parent);
                                   
                                    if (pdfpardict != null)
                                    {
                                        _tabIndex++;
                                        monPageFF = pdfpardict.GetAsNumber(PdfName.Ff);
                                        if (monPageFF != null)
                                        {
                                            if ((monPageFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if ((monPageFF.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                    {
                                        continue;
                                    }
                                }

                                // The TU tooltip text falls back from the widget to its Parent and
                                // stays empty when neither defines one.
                                PdfString pdftuName = pdfdictionary.GetAsString(PdfName.Tu);
                                if (pdftuName == null)
                                {
                                    PdfDictionary pdfpardict;
                                    pdfpardict = pdfdictionary.GetAsDict(PdfName.Parent);
                                    if (pdfpardict != null)
                                    {
                                        pdftuName = pdfpardict.GetAsString(PdfName.Tu);
                                        if (pdftuName != null)
                                        {
                                            tuName = pdftuName.ToUnicodeString();
                                        }
                                    }
                                }
                                else
                                {
                                    tuName = pdftuName.ToUnicodeString();
                                }

                                // Each checkbox control gets the field name, widget rectangle,
                                // tooltip, current state and on-state, so it can be toggled and
                                // saved later.
                                _innerpic.Controls.Add(CreateCheckBoxControl(checkBoxName, positions[i].position, tuName, checkBoxState, usedOnState, _tabIndex));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Reads the text box.
        /// </summary>
        /// <param name="acroFlds">acroFlds input parameter.</param>
        /// <param name="txtFldName">txtFldName input parameter.</param>
        void ReadTextBox(AcroFields acroFlds, String txtFldName)
        {
            try
            {
                // fieldIsmultiline, textAlignment and fieldValue live outside the loop. A value
                // set for one widget carries over to later widgets of the same field unless
                // overwritten.
                bool fieldIsmultiline = false;
                int textAlignment = 0;
                string fieldValue = string.Empty;
                IList<FieldPosition> lstpositions = FieldPosition.Of(acroFlds.GetFieldPositions(txtFldName));
                if (lstpositions.Count > 0)
                {
                    for (int position = 0; position < lstpositions.Count; position++)
                    {
                        // Off-page widgets are skipped before any dictionary work, comparing the
                        // one-based widget page with the zero-based _currentPageNumber.
                        if (_currentPageNumber + 1 != lstpositions[position].page)
                        {
                            continue;
                        }
                        AcroFields.Item fd = acroFlds.GetFieldItem(txtFldName);
                        string tuName = string.Empty;
                        if (fd != null)
                        {
                            PdfDictionary textboxdictionary = null;
                            // With several widgets, the merged dictionary from GetValue is used.
                            // With one widget, the widget itself is used, as in the list and combo
                            // readers.
                            if (lstpositions.Count > 1)
                            {
                                textboxdictionary = fd.GetValue(position);
                            }
                            else
                            {
                                textboxdictionary = fd.GetWidget(position);
                            }

                            if (textboxdictionary != null)
                            {
                                PdfNumber pdfNumberQ = null;
                                // For multi-widget fields, the widget's own Q (text alignment)
                                // wins and the merged dictionary is the fallback. A single widget
                                // reads Q from its dictionary directly.
                                if (lstpositions.Count > 1)
                                {
                                    pdfNumberQ = fd.GetWidget(position).GetAsNumber(PdfName.Q);
                                    if (pdfNumberQ != null)
                                    {
                                        textAlignment = pdfNumberQ.IntValue;
                                    }
                                    else if (pdfNumberQ == null)
                                    {
                                        pdfNumberQ = textboxdictionary.GetAsNumber(PdfName.Q);
                                        if (pdfNumberQ != null)
                                        {
                                            textAlignment = pdfNumberQ.IntValue;
                                        }
                                    }
                                }
                                else
                                {
                                    pdfNumberQ = textboxdictionary.GetAsNumber(PdfName.Q);
                                    if (pdfNumberQ != null)
                                    {
                                        textAlignment = pdfNumberQ.IntValue;
                                    }
                                }

                                // When the dictionary has no Ff, the Parent supplies both the
                                // flags and a Q that overrides any alignment found above.
                                // _tabIndex also advances only on this Parent path.
                                PdfNumber txibdictionary = textboxdictionary.GetAsNumber(PdfName.Ff);
                                if (txibdictionary == null)
                                {
                                    PdfDictionary txpardict;
                                    txpardict = textboxdictionary.GetAsDict(PdfName.Parent);
                                    if (txpardict != null)
                                    {
                                        pdfNumberQ = txpardict.GetAsNumber(PdfName.Q);
                                        if (pdfNumberQ != null)
                                        {
                                            textAlignment = pdfNumberQ.IntValue;
                                        }
                                        _tabIndex++;
                                        txibdictionary = txpardict.GetAsNumber(PdfName.Ff);
                                        if (txibdictionary != null)
                                        {
                                            // A set read-only bit skips the widget, so no text box
                                            // is created for it.
                                            if ((txibdictionary.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                            {
                                                continue;
                                            }
                                            // The multiline bit makes the created text box accept
                                            // several lines.
                                            if ((txibdictionary.IntValue & Constants.FIELDISMULTILINE) == Constants.FIELDISMULTILINE)
                                            {
                                                fieldIsmultiline = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if ((txibdictionary.IntValue & Constants.READONLYVALUE) == Constants.READONLYVALUE)
                                    {
                                        continue;
                                    }
                                    if ((txibdictionary.IntValue & Constants.FIELDISMULTILINE) == Constants.FIELDISMULTILINE)
                                    {
                                        fieldIsmultiline = true;
                                    }
                                }
                                // The TU tooltip text falls back from the dictionary to its Parent
                                // and stays empty if neither has one.
                                PdfString txttuName = textboxdictionary.GetAsString(PdfName.Tu);
                                if (txttuName == null)
                                {
                                    PdfDictionary txpardict;
                                    txpardict = textboxdictionary.GetAsDict(PdfName.Parent);
                                    if (txpardict != null)
                                    {
                                        txttuName = txpardict.GetAsString(PdfName.Tu);
                                        if (txttuName != null)
                                        {
                                            tuName = txttuName.ToUnicodeString();
                                        }
                                    }
                                }
                                else
                                {
                                    tuName = txttuName.ToUnicodeString();
                                }

                                // An empty or null field value falls back to the dictionary's DV
                                // default value, when it has one.
                                fieldValue = acroFlds.GetField(txtFldName);
                                if (string.IsNullOrEmpty(fieldValue))
                                {
                                    PdfString defaultValue = textboxdictionary.GetAsString(PdfName.Dv);
                                    if (defaultValue != null)
                                    {
                                        fieldValue = defaultValue.ToUnicodeString();
                                    }
                                }
                            }
                        }
                        // A control is added even when the field item or its dictionary is
                        // missing, using the defaults or the values left from an earlier widget.
                        _innerpic.Controls.Add(CreateTextBoxControl(txtFldName, fieldValue, lstpositions[position].position, fieldIsmultiline, tuName, _tabIndex, textAlignment));
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other readers, this one reports failure in a message box and does not
                // send the document back or show the home screen.
                MessageBox.Show(_err_msg_exception + ex.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
