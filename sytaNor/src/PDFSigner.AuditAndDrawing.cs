/*
 * Records what the user does on the form as tilde-separated audit strings, draws freehand pencil
 * strokes and writes them into the working PDF as ink annotations, and finishes a signing session
 * by saving the PDF and its XML sidecar. Audit strings build up in _AuditInfo until
 * SaveSignedPDFDocument copies them into the sidecar's Audit node, together with the pages visited
 * and whether every signature field was filled. A pencil stroke runs StartPencilDrawing, then
 * DrawPencilLine for each move, then EndPencilStroke, which queues the points in _pencilLines;
 * SavePencilDrawing later writes the queue into the file. Each operation opens _reader and
 * _stamper on the working file and closes them before it returns. SendPDFToSocketApp receives a
 * status code for every outcome, and the form then usually returns to the home screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Returns true when every entry of the longer collection also appears in the shorter one;
        /// when both have the same count, the list's entries are checked against the array.
        /// Example: values {"a","b","c"} and list {"a","b"} give false because "c" is not in the
        /// list, while values {"a","b"} and list {"b","a"} give true. Duplicates are not counted,
        /// so {"a","a"} against {"a","a"} is also true.
        /// </summary>
        private bool CompareListBoxValues(String[] values, List<string> list)
        {
            if (values.Count() > list.Count)
            {
                foreach (var item in values)
                {
                    if (!list.Any(s => s == item.ToString()))
                        return false;
                }
                return true;
            }
            else
            {
                foreach (var item in list)
                {
                    if (!values.Any(s => s == item.ToString()))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Builds one audit string in the form 1~page~event code~control name~previous~current and
        /// appends it to _AuditInfo, which SaveSignedPDFDocument later writes into the sidecar XML.
        /// Zoom and text-annotation events leave out the control name, so their strings have one
        /// field fewer.
        /// </summary>
        private void CreateAuditRecord(PageLevelEvents pageLevelEvents, string controlName, string PreviousValue, string CurrentValue)
        {
            // The field is cleared first, so an event with no case here leaves it empty and adds
            // nothing to _AuditInfo.
            _ControlAuditData = string.Empty;
            PageLevelEvents eventValue = pageLevelEvents;

            switch (eventValue)
            {
                case PageLevelEvents.TextBoxChange:
                    // An empty previous value becomes a single space, so that field in the record
                    // is never blank.
                    if (string.IsNullOrEmpty(PreviousValue))
                        PreviousValue = " ";
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 2, "~", controlName,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.ZoomIn:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 9, "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.ZoomOut:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 10, "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.CheckBoxSelectionChange:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 6, "~", controlName,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.ComboSelectionChange:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 4, "~", controlName,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.ListSelectionChange:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 5, "~", controlName,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.RadioButtonSelectionChange:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 3, "~", controlName,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.TextAnnotationChange:
                    _ControlAuditData = string.Concat(1, "~", _absolutePageNumber, "~", 7,
                                        "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                case PageLevelEvents.PageNavigation:
                    // For page navigation, the new page (CurrentValue) goes in the page field
                    // instead of _absolutePageNumber, and it also appears again as the last field.
                    _ControlAuditData = string.Concat(1, "~", CurrentValue, "~", 1, "~", PreviousValue, "~", CurrentValue);
                    _AuditInfo.Add(_ControlAuditData);
                    break;
                // Signing a field adds no record here; SaveSignedPDFDocument adds its own
                // completion record when the document is saved.
                case PageLevelEvents.SignatureFieldSigned:
                    break;
            }
        }

        #region SegLink_Capture_Sign_Function

        /// <summary>
        /// Shows the on-screen keyboard only when _OskValue is exactly "1" and the tablet display
        /// is in use. If no osk process is running, it starts one; otherwise it sends the existing
        /// keyboard window a system command and then gives focus back to this form.
        /// </summary>
        private void ShowSoftKeyboard()
        {
            if (string.IsNullOrEmpty(_OskValue) || _OskValue != "1")
                return;

            if (!_useTabletDisplay)
                return; 

            if (System.Diagnostics.Process.GetProcessesByName("osk").Length < 1)
            {
                IntPtr preValue = IntPtr.Zero;
                // File-system redirection is turned off only while osk.exe is started from the
                // system folder, and it is restored with the saved value right after, so later
                // file access in this process is redirected as before.
                Wow64DisableWow64FsRedirection(ref preValue);
                var system = Environment.GetFolderPath(Environment.SpecialFolder.System);
                var osk = Path.Combine(system, "osk.exe");
                var oskProcess = new System.Diagnostics.Process
                {
                    StartInfo = { FileName = osk, WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal }
                };
                oskProcess.Start();
                Wow64RevertWow64FsRedirection(preValue);
            }
            else
            {
                var mArrProcess = System.Diagnostics.Process.GetProcessesByName("osk");
                // The window is found by its title, so the message goes to whichever top-level
                // window has that exact caption.
                IntPtr intPtr = FindWindow(null, "On-Screen Keyboard");
                SendNotifyMessage(intPtr, WM_SYSCOMMAND, new IntPtr(61728), new IntPtr(0));
                SetForegroundWindow(Handle);
            }
        }

        /// <summary>
        /// Minimizes and then ends every running osk process. Any failure, such as a process that
        /// has already exited, is only written to the debug log.
        /// </summary>
        private void HideSoftKeyBoard()
        {
            try
            {
                if (System.Diagnostics.Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcessesByName("osk"))
                    {
                        SendNotifyMessage(p.MainWindowHandle, WM_SYSCOMMAND, new IntPtr(SC_MINIMIZE), new IntPtr(0));
                        p.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("HideSoftKeyBoard :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Finishes a signing session. It saves the form fields, copies the working file over the
        /// original, writes the audit trail, the pages visited and the signed flag into the XML
        /// sidecar that sits next to the original PDF, and reports the result through
        /// SendPDFToSocketApp. Save failures report status 2, which the code marks as a failed
        /// save, and a missing configuration directory reports status 1. In every branch except the
        /// outer catch, the form then returns to the home screen.
        /// </summary>
        private void SaveSignedPDFDocument() //SegLink
        {
            try
            {
                #region "Signature Capture"
                // Focus moves to the information label before saving, and the keyboard is hidden,
                // so no edit control keeps input while the file is rewritten.
                _dirty = false;

                lblInformation.Focus();

                HideSoftKeyBoard();

                if (_innerpic != null)
                    _innerpic.Cursor = Cursors.Default;

                string customAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                _currentPageNumber += 1;
                string pagesVisitedString = "pDocSignerDuo/PagesVisited";
                string documentSignedString = "pDocSignerDuo/DocumentSigned";
                string auditString = "pDocSignerDuo/Audit";

                string pdfSignatureConfigPath = string.Empty;
                int formFieldsTotalCount = 0;

                try
                {
                    // If any form field cannot be saved, the method stops before the original file
                    // is overwritten.
                    if (!SaveAllFormFields())
                    {
                        SendPDFToSocketApp(2, true); // fail to save modified PDF document 
                        StartHomeScreen();
                        return;
                    }

                    // The working copy overwrites the original file. The reader below therefore
                    // counts blank signature fields in the saved result, not in the untouched
                    // original.
                    File.Copy(_pdfFile, _orgPDFFile, true);

                    _reader = _secureWithOpenPwd
                        ? new PdfReader(_orgPDFFile, _encoding.GetBytes(_openPwd))
                        : new PdfReader(_orgPDFFile);

                    string orgPDFFileName = Path.GetDirectoryName(_orgPDFFile);
                    // The sidecar has the same folder and base name as the original PDF; for
                    // example, C:\docs\form.pdf uses C:\docs\form.xml.
                    string pdfSigParamsConfigName = Path.GetFileNameWithoutExtension(_orgPDFFile) + ".xml";
                    pdfSignatureConfigPath = orgPDFFileName + "\\" + pdfSigParamsConfigName;

                    CreateSignerParameterXmlFile(pdfSignatureConfigPath);

                    // This count is compared with _signFieldCount below to decide the
                    // DocumentSigned value.
                    formFieldsTotalCount = _reader.AcroFields.GetBlankSignatureNames().Count;

                    _reader?.Close();
                }
                catch
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Unable to save the PDF file. The PDF file seems to be locked down by another process. Please close the PDF file and try again. ");
                    }

                    SendPDFToSocketApp(2, true); // fail to save modified PDF document 
                    StartHomeScreen();
                    return;
                }

                if (!Directory.Exists(_configFileDir))
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("PDF Originator is unable to Unable to locate the directory path.");
                    }

                    SendPDFToSocketApp(1, false);
                    StartHomeScreen();
                    return;
                }

                // Adds one completion record, 2~1~local time, so _AuditInfo always holds at least
                // this entry when the sidecar is written.
                _ControlAuditData = string.Concat(2, "~", 1, "~", DateTime.Now.ToString());
                _AuditInfo.Add(_ControlAuditData);

                var fileName = Path.GetFileNameWithoutExtension(_orgPDFFile);

                // If the sidecar does not exist, nothing is written to it, but status 1 is still
                // sent below.
                if (File.Exists(pdfSignatureConfigPath))
                {
                    string _AuditData = string.Empty;

                    var xmlDoc = new XmlDocument();
                    xmlDoc.Load(pdfSignatureConfigPath);

                    if (_AuditInfo.Count > 0)
                    {
                        // Each entry becomes its own element, named Record1, Record2 and so on in
                        // the order it was added. If the Audit node is missing, the null reference
                        // ends in the outer catch, which reports status 2.
                        XmlNode root = xmlDoc.SelectSingleNode(auditString);

                        int count = 0;
                        foreach (var _AuditDatavalue in _AuditInfo)
                        {
                            count++;
                            XmlElement childNode = xmlDoc.CreateElement("Record" + count);
                            childNode.InnerText = _AuditDatavalue.ToString();
                            XmlNode childNode1 = childNode;
                            root.AppendChild(childNode1);
                        }
                    }

                    if (_pagesViewed.Count > 0)
                    {
                        if (_pagesViewed.Count > 0)
                        {
                            XmlNode pagesNode = xmlDoc.SelectSingleNode(pagesVisitedString);

                            // Joins the visited pages with commas and no trailing comma; for
                            // example, [1, 3, 4] becomes "1,3,4".
                            for (int i = 0; i < _pagesViewed.Count; i++)
                            {
                                if (i == _pagesViewed.Count - 1)
                                {
                                    _AuditData += _pagesViewed[i];
                                }
                                else
                                {
                                    _AuditData = _AuditData + _pagesViewed[i] + ",";
                                }
                            }

                            pagesNode.InnerText = _AuditData;
                            _AuditData = string.Empty;
                        }
                    }
                    else
                    {
                        // When no page was recorded as viewed, the sidecar still reports page 1.
                        XmlNode pagesNode = xmlDoc.SelectSingleNode(pagesVisitedString);
                        pagesNode.InnerText = "1";
                    }

                    XmlNode signedNode = xmlDoc.SelectSingleNode(documentSignedString);
                    if (signedNode != null)
                    {
                        // "0" is written when the blank-signature count equals _signFieldCount,
                        // and "1" in every other case.
                        if (formFieldsTotalCount == _signFieldCount)
                        {
                            signedNode.InnerText = "0";
                        }
                        else
                        {
                            signedNode.InnerText = "1";
                        }
                    }

                    xmlDoc.Save(pdfSignatureConfigPath);
                }

                SendPDFToSocketApp(1, false);
                StartHomeScreen();
                #endregion "Signature Capture"
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("SaveSignedPDFDocument :: EXCEPTION = " + ex.Message);
                }

                SendPDFToSocketApp(2, true); // fail to save modified PDF document 
            }
        }

        /// <summary>
        /// Throws away unsaved strokes and field edits by copying the original PDF to a new
        /// temporary working file and redrawing the current page from it. If the copy cannot be
        /// opened even with the open password, the method returns before redrawing.
        /// </summary>
        private void ClearSign()
        {
            try
            {
                DeleteTempFile();
                var fileName = Path.GetFileNameWithoutExtension(_orgPDFFile);
                // The new path keeps the working file's folder and uses the original's base name
                // plus the tick count, so each clear gets a new name; for example, form.pdf at
                // tick 123456 becomes form123456.tmp.
                _pdfFile = Path.GetDirectoryName(_pdfFile);
                _pdfFile = _pdfFile + "\\" + fileName + Environment.TickCount + ".tmp";

                File.Copy(_orgPDFFile, _pdfFile, true);

                // Both objects are closed before the reader is replaced. A stamper that stays open
                // would keep holding the previous working file.
                _stamper?.Close();
                _reader?.Close();

                try
                {
                    _reader = new PdfReader(_pdfFile);
                }
                catch (Exception exc)
                {
                    // iText reports a missing or wrong open password with this exact message. Only
                    // that case is retried with _openPwd, and any other read error lets the redraw
                    // go ahead with _reader left as it was.
                    if (exc.Message == "Bad user password")
                        try
                        {
                            _reader = null;
                            _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                        }
                        catch (Exception ex1)
                        {
                            if (ex1.Message == "Bad user password")
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("ClearSign open password exception = " + ex1.Message);
                                }
                                return;
                            }
                        }
                }

                // Nothing is read from the reader here; it is closed before the page is redrawn
                // from _pdfFile.
                _reader?.Close();

                _innerpic.Cursor = Cursors.Default;

                // The flag stays true only for the DrawImageForPage call, so that draw can tell a
                // clear apart from a normal page change.
                _IsClearSign = true;

                DrawImageForPage();

                _IsClearSign = false;

                btnClear.Enabled = false;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ClearSign Exception = " + ex.Message);
                }
            }
        }

        private void CloseForm()
        {
            StartHomeScreen();
        }

        private void DisableButtons()
        {
            btnCancel.Enabled = false;
            btnDone.Enabled = false;
        }

        private void EnableButtons()
        {
            btnCancel.Enabled = true;
            btnDone.Enabled = true;
        }


        #endregion

        #region Config_File_Info_Load_SaveInFile


        /// <summary>
        /// Reads the optional tablet and signer settings from the main configuration file. A
        /// missing node keeps the current field value, but a non-numeric width or interval throws,
        /// and the catch then skips every setting after it, including the string table.
        /// </summary>
        private void LoadSignatureCaptureData()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(_configurationFilePath);

                string tabletEnableMouseScrollBarOption = "pDocDuoInformation/Signer/ScrollBar/DisplayScrollBarOption";
                string tabletScrollbarWidth = "pDocDuoInformation/Signer/ScrollBar/ScrollBarWidth";
                string signMaxEnlargeFactor = "pDocDuoInformation/Signer/EnableMEF/MEFPercent";

                string languageSupport = "pDocDuoInformation/MultipleLanguageSupport/CheckForOtherLanguage";
                string stringTblName = "pDocDuoInformation/StringTableName/Name";

                string gvTimeInterval = "pDocDuoInformation/GemViewReset/GVTimeInterval";

                #region SigMaxEnlargeFactor
                // Any non-empty text turns the enlarge factor on; the percentage stays a string
                // here.
                XmlNode configMEFPercentNode = xmlDoc.SelectSingleNode(signMaxEnlargeFactor);

                //if node is not empty, assign the values
                if (configMEFPercentNode != null && configMEFPercentNode.InnerText != string.Empty)
                {
                    _signMaxEnlargeFactor = true;
                    _maxEnlargeFactorValue = configMEFPercentNode.InnerText;
                }

                #endregion

                #region Mouse and ScrollBar using for Tablet

                XmlNode tabletMouseNomalScrollbar = xmlDoc.SelectSingleNode(tabletEnableMouseScrollBarOption);

                if ((tabletMouseNomalScrollbar != null) && (tabletMouseNomalScrollbar.InnerText != null))
                {
                    _scrollBarOption = tabletMouseNomalScrollbar.InnerText;
                }

                XmlNode nodeScrollBarWidth = xmlDoc.SelectSingleNode(tabletScrollbarWidth);

                if ((nodeScrollBarWidth != null) && (nodeScrollBarWidth.InnerText != null) && (!string.IsNullOrEmpty(nodeScrollBarWidth.InnerText)))
                {
                    // Convert.ToInt32 throws on text such as "12px", which ends the whole load at
                    // the catch below.
                    _scrollBarWidth = Convert.ToInt32(nodeScrollBarWidth.InnerText);
                }

                XmlNode nodegvTimeInterval = xmlDoc.SelectSingleNode(gvTimeInterval);

                if ((nodegvTimeInterval != null) && (nodegvTimeInterval.InnerText != null) && (!string.IsNullOrEmpty(nodegvTimeInterval.InnerText)))
                {
                    // The setting is in seconds and is stored in milliseconds; for example, "30"
                    // becomes 30000.
                    _gvTimeInterval = Convert.ToInt32(nodegvTimeInterval.InnerText) * 1000; //convert to ms
                }

                #endregion

                // The default table stays in use unless language support is exactly "1" and a
                // non-empty table name is set.
                string stringTableName = "pDocSignerDuoTD_Strings";

                XmlNode languageSupportSettings = xmlDoc.SelectSingleNode(languageSupport);
                if ((languageSupportSettings != null) && (languageSupportSettings.InnerText != null) && (languageSupportSettings.InnerText == "1"))
                {
                    XmlNode stringTableNameSettings = xmlDoc.SelectSingleNode(stringTblName);
                    if ((stringTableNameSettings != null) && (!string.IsNullOrEmpty(stringTableNameSettings.InnerText)))
                    {
                        stringTableName = string.Empty;
                        stringTableName = stringTableNameSettings.InnerText;
                    }
                }

                //initially load the default string table
                LoadpDocSignerDuoTD_Strings(stringTableName);

                //save the string table name
                _stringTblName = stringTableName;

                if (!String.IsNullOrEmpty(stringTableName))
                {
                    // The default table uses the default button layout, and any other table gets
                    // the font-size fitting for its buttons.
                    if (stringTableName.Equals("pDocSignerDuoTD_Strings"))
                    {
                        DefaultStringTableButtons();
                    }
                    else
                    {
                        SetMaxFontSizeToStringTableButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadSignatureCaptureData :: EXCEPTION = " + ex.Message);
                }
            }
        }


        #endregion

        #region Start_end_Draw_Pencil_Function

        /// <summary>
        /// Shows a modal box with the form caption and an error or information icon. Any exception
        /// from showing it is swallowed, so callers continue whether or not the box appeared.
        /// </summary>
        private void ShowMessage(string message, bool isError)
        {
            try
            {
                if (isError)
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

        /// <summary>
        /// Starts a new curve at the pointer position. Pause stores the time since the last stroke
        /// ended, or since the last reset of _dateStartTime, and the timestamp is then restarted so
        /// Duration later measures this stroke alone.
        /// </summary>
        private void StartPencilDrawing(Point location)
        {
            _prevPoint = location;

            _isDrawing = true;

            _curve = new Curve();
            _curve.Color = _pencilColor;
            _curve.Width = _pencilWidth;
            _curve.Pause = DateTime.Now - _dateStartTime;
            _dateStartTime = DateTime.Now;

            _formDirty = true;
        }

        /// <summary>
        /// Draws straight onto the control's surface, so the segment is only on screen until the
        /// control repaints. Each call stores the segment's start point, which means the last point
        /// of the stroke is added by EndPencilStroke.
        /// </summary>
        private void DrawPencilLine(Point location)
        {
            if (_isDrawing)
            {
                Pen drawPen = new Pen(_pencilColor, _pencilWidth);
                using (Graphics g = _innerpic.CreateGraphics())
                {
                    g.DrawLine(drawPen, _prevPoint, location);

                    _curve.Coordinates.Add(_prevPoint);

                    _prevPoint = location;
                }
                drawPen.Dispose();
            }
        }

        /// <summary>
        /// Closes the current curve and queues its points in _pencilLines. PencilDrawing then turns
        /// each queued array into one ink annotation.
        /// </summary>
        private void EndPencilStroke()
        {
            _isDrawing = false;

            _curve.Coordinates.Add(_prevPoint);
            // The timestamp is reset again here, so the next StartPencilDrawing measures the gap
            // between strokes as its Pause.
            _curve.Duration = DateTime.Now - _dateStartTime;
            _dateStartTime = DateTime.Now;

            _mouseDraw.Curves.Add(_curve);

            // The curve's points are copied into an array and kept as a separate entry, so each
            // stroke stays separate in _pencilLines.
            _pencilPoints = _curve.Coordinates.ToArray();

            _pencilLines.Add(_pencilPoints);

            _IsPencilDraw = true;

            // With automatic confirmation turned on, the Clear button stays disabled after a
            // stroke.
            if (_automaticallyConfirmSign)
            {
                btnClear.Enabled = false;
            }
            else
            {
                btnClear.Enabled = true;
            }
        }

        /// <summary>
        /// Repaints the control first, which removes the strokes drawn only on screen, and then
        /// writes the queued strokes into the PDF. The success value from PencilDrawing is ignored
        /// here.
        /// </summary>
        private void SavePencilDrawing()
        {
            _innerpic.Refresh();

            PencilDrawing();
        }

        /// <summary>
        /// Writes every queued stroke on the current page as an ink annotation with its own
        /// appearance stream, and saves the result over _pdfFile. Returns true when there is
        /// nothing to write or the write succeeds. The queue is cleared only after a successful
        /// write, so after a failure the strokes stay queued for the next call.
        /// </summary>
        private bool PencilDrawing()
        {
            try
            {
                if (_pencilLines.Count > 0)
                {
                    _IsPencilDraw = true;
                    _reader = null;
                    // A new reader is opened on the working file for each save; it needs the open
                    // password when the document is protected.
                    _reader = _secureWithOpenPwd ? new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd)) : new PdfReader(_pdfFile);

                    _memoryStream = null;
                    using (_memoryStream = new MemoryStream())
                    {
                        // _currentPageNumber counts from zero, while iText pages count from one.
                        int pageRotation = _reader.GetPageRotation(_currentPageNumber + 1); // For rotated page
                        _stamper = null;
                        try
                        {
                            // The stamper appends to the document (append mode is true), so
                            // existing content is kept and the new annotations are added as an
                            // incremental update.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException exc)
                        {
                            ShowMessage(exc.Message, true);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message, true);
                            return false;
                        }

                        foreach (var reqpoints in _pencilLines)
                        {
                            iTextSharp.text.Rectangle articleA = _reader.GetPageSizeWithRotation(_currentPageNumber + 1);
                            float pageHeight = articleA.Top - articleA.Bottom;
                            float pageWidth = articleA.Right - articleA.Left;

                            iTextSharp.text.Rectangle actualMaximumPageSize = null;
                            // Two floats are stored for each screen point, in x, y order, as the
                            // ink list expects.
                            float[] pencilUspLine = new float[reqpoints.Length * 2]; //add x,y values for each point conditions

                            int j = 0;

                            // Points are clamped in place before conversion. A negative coordinate
                            // becomes 2, and a coordinate past the displayed page size becomes 5
                            // pixels inside the edge.
                            for (int i = 0; i < reqpoints.Length; i++)
                            {
                                //First value removed when X is less than zero and assigned to 2 for both X and Y (avoid lower left corner)
                                if (reqpoints[i].X < 0)
                                {
                                    reqpoints[i].X = 2;
                                }
                                if (reqpoints[i].Y < 0)
                                {
                                    reqpoints[i].Y = 2;
                                }

                                // The limit is the PDF page size scaled to screen pixels; for
                                // example, a width of 612 with curPageWidth 1224 and
                                // pageWidthIn72DPI 612 allows x up to 1224, so a larger x becomes
                                // 1219.
                                if (reqpoints[i].X > (pageWidth * curPageWidth / pageWidthIn72DPI))
                                {
                                    reqpoints[i].X = (int)(pageWidth * curPageWidth / pageWidthIn72DPI) - 5; //set 5 points less than actual width results no border for edge
                                }
                                if (reqpoints[i].Y > (pageHeight * curPageHeight / pageHeightIn72DPI))
                                {
                                    reqpoints[i].Y = (int)(pageHeight * curPageHeight / pageHeightIn72DPI) - 5; //set 5 points less than actual height results no border for edge
                                }

                                // Converts screen pixels to PDF units; with curPageWidth 1224 and
                                // pageWidthIn72DPI 612, x = 300 becomes 150.
                                float pointX = (reqpoints[i].X * (float)pageWidthIn72DPI) / (float)curPageWidth;
                                float pointY = (reqpoints[i].Y * (float)pageHeightIn72DPI) / (float)curPageHeight;

                                // Screen y grows downward and PDF y grows upward, so the unrotated
                                // case stores (pointX, pageHeight − pointY); for example, pointY
                                // 100 on a page 792 high gives 692. At 90 degrees the pair is
                                // swapped, at 180 x is mirrored, and at 270 both are mirrored and
                                // swapped.
                                if (pageRotation == 90) // For rotated page
                                {
                                    pencilUspLine[j] = pointY;
                                    j++;
                                    pencilUspLine[j] = pointX;
                                    j++;
                                }
                                else if (pageRotation == 180)
                                {
                                    pencilUspLine[j] = (pageWidth - pointX);
                                    j++;
                                    pencilUspLine[j] = pointY; // For rotated page
                                    j++;
                                }
                                else if (pageRotation == 270)
                                {
                                    pencilUspLine[j] = (pageHeight - pointY); // For rotated page
                                    j++;
                                    pencilUspLine[j] = (pageWidth - pointX);
                                    j++;
                                }
                                else
                                {
                                    pencilUspLine[j] = pointX;
                                    j++;
                                    pencilUspLine[j] = (pageHeight - pointY); // For rotated page
                                    j++;
                                }
                            }

                            var points = new[] { pencilUspLine };

                            float llx = 0;
                            float lly = 0;
                            float urx = 0;
                            float ury = 0;

                            // The bounding box starts at the first point, and then at the second
                            // point when there are at least two. A single point gets a 1 × 1 box
                            // so the annotation rectangle is never empty.
                            if (pencilUspLine.Length < 4)
                            {
                                llx = pencilUspLine[0];
                                lly = pencilUspLine[1];
                                urx = llx + 1;
                                ury = lly + 1;
                            }
                            else
                            {
                                llx = pencilUspLine[0];
                                lly = pencilUspLine[1];
                                urx = pencilUspLine[2];
                                ury = pencilUspLine[3];
                            }

                            int k;
                            string content = null;
                            // Builds the content stream: RGB stroke color from 0 to 1, line width,
                            // a move to the first point, a line to every point, then stroke. For
                            // example, pure red with width 2 starts "1 0 0 RG 2.0 w".
                            content = (float.Parse(_pencilColor.R.ToString(), _pDocCulture) / 255f) + " ";
                            content += (float.Parse(_pencilColor.G.ToString(), _pDocCulture) / 255f) + " ";
                            content += (float.Parse(_pencilColor.B.ToString(), _pDocCulture) / 255f) + " RG ";
                            content += float.Parse(_pencilWidth.ToString(), _pDocCulture) + ".0 w ";
                            content += float.Parse(pencilUspLine[0].ToString(), _pDocCulture) + " " +
                                       pencilUspLine[1] + " m ";
                            // Each pass uses two entries, x and then y, because k is increased
                            // again inside the loop. While doing so it widens the bounding box to
                            // the smallest and largest values seen.
                            for (k = 0; k < pencilUspLine.Length; k++)
                            {
                                content += float.Parse(pencilUspLine[k].ToString(), _pDocCulture);

                                if (llx > pencilUspLine[k])
                                {
                                    llx = float.Parse(pencilUspLine[k].ToString(), _pDocCulture); // defines minimum value lower left x(llx) of rectangle for annotation
                                }
                                if (urx < pencilUspLine[k])
                                {
                                    urx = float.Parse(pencilUspLine[k].ToString(), _pDocCulture); // defines maximum upper right x(urx) of rectangle for annotation
                                }

                                content += " ";
                                k++;
                                content += float.Parse(pencilUspLine[k].ToString(), _pDocCulture);

                                if (lly > pencilUspLine[k])
                                {
                                    lly = float.Parse(pencilUspLine[k].ToString(), _pDocCulture); // defines minimum value lower left y(lly) of rectangle for annotation
                                }

                                if (ury < pencilUspLine[k])
                                {
                                    ury = float.Parse(pencilUspLine[k].ToString(), _pDocCulture); // defines maximum upper right y(ury) of rectangle for annotation
                                }

                                content += " l ";
                            }
                            content += "S";

                            // The box was computed in rotated page coordinates, so it is mapped
                            // back to match the page's rotation before it becomes the annotation
                            // rectangle.
                            if (pageRotation == 0) // rotates annotation as page rotation
                            {
                                actualMaximumPageSize = new iTextSharp.text.Rectangle(llx, lly, urx, ury); // maps lower left and upper right values with rectangle parameters
                            }
                            else if (pageRotation == 90)
                            {
                                actualMaximumPageSize = new iTextSharp.text.Rectangle(ury, pageHeight - urx, lly, pageHeight - llx);
                            }
                            else if (pageRotation == 180)
                            {
                                actualMaximumPageSize = new iTextSharp.text.Rectangle(pageWidth - llx, pageHeight - lly, pageWidth - urx, pageHeight - ury);
                            }
                            else if (pageRotation == 270)
                            {
                                actualMaximumPageSize = new iTextSharp.text.Rectangle(pageWidth - lly, llx, pageWidth - ury, urx);
                            }

                            var currentSystemTime = DateTime.Now;

                            // The converted stroke is passed as the ink list, so viewers that
                            // rebuild the appearance from the ink list get the same path.
                            var mAnn = PdfAnnotation.CreateInk(_stamper.Writer, actualMaximumPageSize, "", points);

                            mAnn.Put(PdfName.TYPE, new PdfName("Annot"));
                            // The rotation is copied from the page so the annotation stays in line
                            // with the rotated page view.
                            mAnn.Rotate = pageRotation; // added to maintain the rotation of the page view

                            mAnn.Put(PdfName.Subtype, new PdfName("Ink"));
                            mAnn.Put(PdfName.Creationdate, new PdfString(currentSystemTime.ToString(), "UnicodeBig"));
                            mAnn.BorderStyle = new PdfBorderDictionary(_pencilWidth, PdfBorderDictionary.STYLE_SOLID);
                            mAnn.Popup = new PdfAnnotation(_stamper.Writer, actualMaximumPageSize);
                            mAnn.Put(PdfName.T, new PdfString("PencilTool", "UnicodeBig"));
                            mAnn.Put(PdfName.Nm, new PdfString("PDocSigner_" + DateTime.Now, "UnicodeBig"));
                            mAnn.Color = new BaseColor(_pencilColor);
                            mAnn.Flags = PdfAnnotation.FLAGS_PRINT;

                            // The content becomes a form XObject that is used as the annotation's
                            // normal appearance.
                            var writeCursiveTxt = new PdfStream(_encoding.GetBytes(content));

                            var pdfRectangle = new PdfRectangle(llx, lly, urx, ury);
                            writeCursiveTxt.Put(PdfName.Bbox, pdfRectangle);
                            writeCursiveTxt.Put(PdfName.TYPE, new PdfName("XObject"));
                            writeCursiveTxt.Put(PdfName.Subtype, new PdfName("Form"));

                            var dict = new PdfDictionary();
                            dict.Put(PdfName.Procset, new PdfLiteral("[/PDF]"));

                            writeCursiveTxt.Put(PdfName.Resources, dict);
                            // The matrix shifts the drawing by −llx, −lly, so points in page
                            // coordinates land inside a bounding box whose corner is at the
                            // origin.
                            writeCursiveTxt.Put(PdfName.Matrix, new PdfArray(new float[] { 1, 0, 0, 1, -llx, -lly }));
                            writeCursiveTxt.Put(PdfName.Formtype, new PdfNumber(1));

                            var indirectReference = _stamper.Writer.AddToBody(writeCursiveTxt).IndirectReference;

                            var dic = new PdfDictionary();
                            dic.Put(PdfName.N, indirectReference);

                            mAnn.Put(PdfName.Ap, dic);

                            // Each stroke is added to the same page, the one shown when the save
                            // started.
                            _stamper.AddAnnotation(mAnn, _currentPageNumber + 1);
                        }
                        // The stamper is closed before the memory stream is read, because closing
                        // it writes the finished document into the stream.
                        System.Threading.Thread.Sleep(500);
                        _stamper?.Close();
                        _reader?.Close();
                        try
                        {
                            // The new bytes replace the working file. If the write fails, the
                            // method returns false and the strokes stay queued.
                            File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message, true);
                            return false;
                        }                        
                    }
                    _pencilLines = null;
                    _pencilLines = new List<Point[]>();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("PencilDrawing :: EXCEPTION = " + ex.Message);
                }
                ShowMessage(ex.Message, true);
                return false;
            }
            finally
            {
                // These closes also run after an early return or an exception, so no reader or
                // stamper is left holding the working file.
                _stamper?.Close();
                _reader?.Close();
            }
        }

        #endregion

        /// <summary>
        /// Tells the user how many signature fields are still blank and, after the modal dialog
        /// closes, prepares the form to take the next request. It uses _reader to count the fields,
        /// so _reader must already be set.
        /// </summary>
        private void ShowUnSignedMessage()
        {
            // No-driver mode is closed while the dialog is shown and started again at the end.
            CloseNoDriverMode();

            if (_dlgMessage == null)
            {
                _dlgMessage = new frmMessageBox();
            }

            //Below two line of code needed for new messagebox ui
            _dlgMessage._screenNumber = _ScreenNum;
            _dlgMessage._Auto = true;
            // The message is made of two strings from the string table with the blank-signature
            // count between them.
            _dlgMessage.mMessage = _stringOne + " " + _reader.AcroFields.GetBlankSignatureNames().Count + " " + _stringTwo;
            _dlgMessage._ShowContinue = false;
            _dlgMessage.mCancel = "OK";
            _dlgMessage.ButtonType = "done";
            _dlgMessage.mCaption = _caption;
            _dlgMessage._noDriverMode = _noDriverMode;
            _dlgMessage._tabletDisplayName = _tabletDisplayName;
            _dlgMessage._screenDPIX = _screenDPIX;

            // The scroll position is saved before the dialog opens, and SetCursorPosition uses it
            // afterwards.
            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;

            _dlgMessage.ShowDialog(this);

            if (_dlgMessage != null)
            {
                _dlgMessage = null;

                if (_timer != null)
                {
                    _timer.Dispose();
                }

                // A new server stream on the same pipe name waits only if the current one has lost
                // its connection. The wait is asynchronous, so the method does not block while
                // waiting for a client.
                if (!_pipeServer.IsConnected)
                {
                    _pipeServer = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut,
                        -1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

                    _pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, _pipeServer);
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("User has clicked on I DO NOT AGREE button");
                }

                // Status 3 is sent after the pipe is ready to listen again.
                SendPDFToSocketApp(3, false);
                SetCursorPosition();

                InitializeNoDriverMode();
            }
        }  //SegLink

    }
}
