/*
 * Handles a touch or drag gesture, the no-driver capture mode, a read-only check on signature
 * fields, and the localized interface text together with font sizing for the signing form. A drag
 * is classed as vertical or horizontal and turned into a splitter move or a page turn.
 * LoadpDocSignerDuoTD_Strings reads an XML string table into control texts and into private string
 * fields. SetMaxFontSizeToStringTableButtons later measures those same fields, so it reflects the
 * localized texts when it runs after the loader. It then picks _maxFontSize from the screen size,
 * DPI and tablet name, and resizes the fixed labels. Apart from the two gesture methods, each
 * method catches its own exceptions and writes them only to the debug log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using System.Xml;
using Microsoft.Win32;

using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Font = System.Drawing.Font;

using System.Diagnostics;

using log4net;
using log4net.Config;
using log4net.Util;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {

        #region Methods related to set font size

        /// <summary>
        /// Reads the startP and endP fields, so both must hold the gesture's press and release
        /// points before this is called. The axis with the larger movement decides the action, and
        /// ties count as horizontal.
        /// </summary>
        public void ProcessStartEndPts()
        {
            // dx and dy are start minus end, so a leftward drag gives a positive dx and an upward
            // drag gives a positive dy.
            int dx = 0, dy = 0;
            dx = startP.X - endP.X;
            dy = startP.Y - endP.Y;
            // When the vertical movement strictly exceeds the horizontal one, dy cannot be zero,
            // so one of the two splitter branches below always runs.
            if (System.Math.Abs(dy) > System.Math.Abs(dx))
            {
                // Upward drag: the splitter is placed at the release height. For example, start
                // (200,400) and end (210,150) give dx=-10 and dy=250, so
                // SetSplitterPosition(200,150) is called. A downward drag instead passes 0 as the
                // height.
                if (startP.Y > endP.Y)
                {
                    SetSplitterPosition(startP.X, endP.Y);
                }
                else if (startP.Y < endP.Y)
                {
                    SetSplitterPosition(startP.X, 0);
                }
            }
            else
            {
                // Horizontal case, which also covers a press with no movement. That case does
                // nothing, because neither inner test can pass when dx is 0.
                if (startP.X > endP.X)
                {
                    // A leftward drag of more than 10 pixels turns to the next page. For example,
                    // start (300,100) and end (250,105) give dx=50 and dy=-5, so the next page is
                    // shown. A drag of exactly 10 pixels is ignored.
                    if (startP.X - endP.X > 10)
                    {
                        TriggerPageMove(1);
                    }
                }
                else if (startP.X < endP.X)
                {
                    if (endP.X - startP.X > 10)
                    {
                        TriggerPageMove(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the page as the page buttons do: +1 to the next page, -1 to the previous one,
        /// only while that button is enabled.
        /// </summary>
        private void TriggerPageMove(int direction)
        {
            // Calls the click handlers directly, so a page turn from a gesture goes through the
            // same code path as a button press.
            if (direction > 0 && btnNextPage.Enabled)
            {
                btnNextPage_Click(btnNextPage, EventArgs.Empty);
            }
            else if (direction < 0 && btnPreviousPage.Enabled)
            {
                btnPreviousPage_Click(btnPreviousPage, EventArgs.Empty);
            }
        }

        

        /// <summary>
        /// Does nothing unless _noDriverMode is set. After the capture is started, the calling
        /// thread is blocked for 200 ms.
        /// </summary>
        private void InitializeNoDriverMode()
        {
            try
            {
                if (_noDriverMode)
                {
                    InitNoDriverModeCapture();
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                // A failure while starting capture is only logged, so the caller continues as if
                // the start had succeeded.
                if (log.IsDebugEnabled) { log.Debug("InitializeNoDriverMode :: EXCEPTION = " + ex.Message); }
            }
        }

        /// <summary>
        /// Returns true as soon as any widget of the named field has the read-only bit set in its
        /// /Ff flags. It returns false when the field has no positions, when no widget is
        /// read-only, or when any exception occurs.
        /// </summary>
        private bool SignFieldReadOnlyForRequireAllSignatureFields(PdfReader reader, String signFldName)
        {
            try
            {
                // Each position entry corresponds to one widget annotation of the field. Their
                // count drives the loop and decides which dictionary is inspected.
                IList<FieldPosition> fieldPositions = FieldPosition.Of(reader.AcroFields.GetFieldPositions(signFldName));
                if (fieldPositions.Count > 0)
                {
                    for (int wfld = 0; wfld < fieldPositions.Count; wfld++)
                    {
                        // The field item is looked up again on every pass. A name with no item
                        // skips the check for that index.
                        iTextSharp.text.pdf.AcroFields.Item item = reader.AcroFields.GetFieldItem(signFldName);
                        if (item != null)
                        {
                            PdfDictionary widget = null;
                            // For a field with several widgets, iTextSharp's merged value
                            // dictionary at that index is read, which also carries inherited field
                            // keys. A single widget reads its own widget dictionary instead.
                            if (fieldPositions.Count > 1)
                            {
                                widget = item.GetValue(wfld);
                            }
                            else
                            {
                                widget = item.GetWidget(wfld);
                            }

                            if (widget != null)
                            {
                                PdfNumber ff = widget.GetAsNumber(PdfName.Ff);
                                // Tests one bit of the flag word. For example, Ff=3 gives 3 &
                                // FF_READ_ONLY (bit 1) = 1, which counts as read-only, while Ff=2
                                // does not. A missing /Ff entry counts as not read-only.
                                if (ff != null && (ff.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                // Reached when there are no positions or no widget was read-only.
                return false;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) { log.Debug("SignFieldReadOnlyForRequireAllSignatureFields :: EXCEPTION = " + ex.Message); }
                return false;
            }
        }

        /// <summary>
        /// Mirrors InitializeNoDriverMode. It stops capture only in no-driver mode and then blocks
        /// for 200 ms; errors are logged and swallowed.
        /// </summary>
        private void CloseNoDriverMode()
        {
            try
            {
                if (_noDriverMode)
                {
                    CloseNoDriverCapture();
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) { log.Debug("InitializeNoDriverMode :: EXCEPTION = " + ex.Message); }
            }
        }

        /// <summary>
        /// Copies localized texts from an XML string table into control captions and private string
        /// fields. Sections are read in a fixed order inside a single try block. If a section that
        /// reads ChildNodes finds its node missing, a NullReferenceException ends the load: later
        /// sections keep their previous values, and values already applied stay.
        /// </summary>
        private void LoadpDocSignerDuoTD_Strings(string stringTableName)
        {
            try
            {
                // The table lives under the common application data folder, in a subfolder named
                // by _productMode, as <stringTableName>.xml.
                string sXMLPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _productMode + @"\" + stringTableName + ".xml";
                // When the requested table is missing, the default pDocSignerDuoTD_Strings.xml in
                // the same folder is used. Its existence is not checked, so if it is also absent
                // doc.Load throws, every section is skipped, and the controls keep their current
                // text.
                if (File.Exists(sXMLPath) == false)
                {
                    if (log.IsDebugEnabled) { log.Debug("Unable to find the " + stringTableName + ".xml file"); }
                    sXMLPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _productMode + @"\" + "pDocSignerDuoTD_Strings" + ".xml";

                }


                // XPath locations of each section below the pDocDuo root element. The numbered
                // suffixes do not follow the order in which the sections are processed.
                string XmlPath = "pDocDuo/ScrollButton";
                string XmlPath1 = "pDocDuo/ZoomButton";
                string XmlPath2 = "pDocDuo/DisplayTextBeforeSign";
                string XmlPath3 = "pDocDuo/DisplayTextSign";
                string XmlPath4 = "pDocDuo/PagesButton";
                string XmlPath5 = "pDocDuo/DoneButton";
                string XmlPath6 = "pDocDuo/CancelButton";
                string XmlPath7 = "pDocDuo/ClearButton";
                string XmlPath8 = "pDocDuo/SigningWindow";
                string XmlPath9 = "pDocDuo/RequiredFields/MultipleSigFields/StringOne";
                string XmlPath10 = "pDocDuo/RequiredFields/MultipleSigFields/StringTwo";
                string XmlPath11 = "pDocDuo/RequiredFields/MultipleSigFields/OKButTextMsg";
                string XmlPath12 = "pDocDuo/RequiredFields/SingleSigField";
                string XmlPath13 = "pDocDuo/SecureDocument";
                string XmlPath14 = "pDocDuo/PromptToSign";
                string XmlPath15 = "pDocDuo/PreSign";
                string XmlPath16 = "pDocDuo/PostSign";

                #region ScrollButtonTag
                // Within each section, child elements are matched by exact name and unknown names
                // are ignored. An element with empty text leaves the current value in place, so a
                // partial table only overrides what it supplies. If a name appears twice, its last
                // non-empty value wins.
                XmlDocument doc = new XmlDocument();
                doc.Load(sXMLPath);
                XmlNode xScrollButton = doc.SelectSingleNode(XmlPath);
                // ScrollButton must exist. If it does not, the exception skips every following
                // section, because ChildNodes is read without a null check.
                XmlNodeList xScrollButtonList = xScrollButton.ChildNodes;
                string LoadNodeName;
                if (xScrollButtonList.Count > 0)
                {
                    foreach (XmlNode node in xScrollButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                lblScroll.Text = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ScrollDownToolTip")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnScrollDown.ToolTipText = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ScrollUpToolTip" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            btnScrollUp.ToolTipText = node.InnerText;
                        }
                    }
                }
                #endregion
                #region ZoomButtonTag
                // Same pattern as the scroll section: label text plus the two tooltips, with the
                // node required to exist.
                XmlNode xZoomButton = doc.SelectSingleNode(XmlPath1);
                XmlNodeList xZoomButtonList = xZoomButton.ChildNodes;
                if (xZoomButtonList.Count > 0)
                {
                    foreach (XmlNode node in xZoomButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                lblZoom.Text = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ZoomOutToolTip")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnZoomOut.ToolTipText = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ZoomInToolTip" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            btnZoomIn.ToolTipText = node.InnerText;
                        }
                    }
                }
                #endregion
                #region PagedButton
                XmlNode xPagesButton = doc.SelectSingleNode(XmlPath4);
                XmlNodeList xPageButtonList = xPagesButton.ChildNodes;
                if (xPageButtonList.Count > 0)
                {
                    foreach (XmlNode node in xPageButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                lblPages.Text = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "PreviousPageToolTip")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnPreviousPage.ToolTipText = node.InnerText;

                            }
                        }
                        else if (LoadNodeName == "NextPageToolTip" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            btnNextPage.ToolTipText = node.InnerText;
                        }
                    }
                }
                #endregion
                #region Text BeforeSign
                // Unlike the child-list sections, a missing DisplayTextBeforeSign node is
                // tolerated and simply skipped.
                XmlNode xBeforeSign = doc.SelectSingleNode(XmlPath2);
                if (xBeforeSign != null)
                {
                    if (!String.IsNullOrEmpty(xBeforeSign.InnerText))
                    {
                        _txtBeforeSign = xBeforeSign.InnerText;
                        
                    }
                    // The information label is refreshed even when the element is empty, in which
                    // case it shows whatever _txtBeforeSign already held.
                    lblInformation.Text = _txtBeforeSign;
                }
                #endregion
                #region Text AfterSign
                XmlNode xAfterSign = doc.SelectSingleNode(XmlPath3);
                // The after-sign text is only stored here and does not change any control.
                if (xAfterSign != null && !String.IsNullOrEmpty(xAfterSign.InnerText))
                {
                    _txtAfterSign = xAfterSign.InnerText;


                }
                #endregion
                #region DoneButton
                XmlNode xDoneButton = doc.SelectSingleNode(XmlPath5);
                XmlNodeList xDoneButtonList = xDoneButton.ChildNodes;
                if (xDoneButtonList.Count > 0)
                {
                    foreach (XmlNode node in xDoneButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnDone.Text = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "MessageText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                string strMessage = node.InnerText;
                                // The done-confirmation message is cut to its first 150
                                // characters. For example, a 200-character message keeps
                                // characters 1 to 150, and shorter text is unchanged.
                                strMessage = new string(strMessage.Take(150).ToArray());
                                _doneMessageText =
                                strMessage;
                            }
                        }
                        else if (LoadNodeName == "CancelButTextMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _doneCancel =
                                node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ContinueButTextMsg" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            _doneContinue =
                            node.InnerText;
                        }
                    }
                }
                #endregion
                #region CancelButton
                // The Cancel and Clear sections share one shape: a caption, a confirmation
                // message, and yes/no button texts for that confirmation.
                XmlNode xCancelButton = doc.SelectSingleNode(XmlPath6);
                XmlNodeList xCancelButtonList = xCancelButton.ChildNodes;

                if (xCancelButtonList.Count > 0)
                {
                    foreach (XmlNode node in xCancelButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnCancel.Text = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "MessageText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _cancelMessageText = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "YesButTextMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _cancelYes = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "NoButTextMsg" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            _cancelNo = node.InnerText;
                        }
                    }
                }
                #endregion
                #region ClearButton
                XmlNode xClearButton = doc.SelectSingleNode(XmlPath7);
                XmlNodeList xClearButtonList = xClearButton.ChildNodes;
                if (xClearButtonList.Count > 0)
                {
                    foreach (XmlNode node in xClearButtonList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "DisplayText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                btnClear.Text = node.InnerText;

                            }
                        }
                        else if (LoadNodeName == "MessageText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _clearMessageTxt = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "YesButTextMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _clearYes = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "NoButTextMsg" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            _clearNo = node.InnerText;
                        }
                    }
                }
                #endregion
                #region SigningWindow Details

                // Texts for the signing window are only stored in fields. None of them are applied
                // to a control here.
                XmlNode xsigningWindow = doc.SelectSingleNode(XmlPath8);
                XmlNodeList xsigningWindowList = xsigningWindow.ChildNodes;
                if (xsigningWindowList.Count > 0)
                {
                    foreach (XmlNode node in xsigningWindowList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "StartSigningText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _startSigning = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "MessageText")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _signWindowMessageTxt = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "OKButTextMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _okSignWindow = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "OKButton")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _okBtn = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "ClearButton")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _clearBtn = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "CancelButton" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            _cancelBtn = node.InnerText;
                        }
                    }
                }
                #endregion
                #region SecureDocument

                // The RequiredFields strings are assigned whenever their node exists, even when
                // the text is empty. This differs from the other sections, so an empty element
                // clears the current value.
                XmlNode xStringOne = doc.SelectSingleNode(XmlPath9);
                if (xStringOne != null)
                {
                    _stringOne = xStringOne.InnerText;
                }
                XmlNode xStringTwo = doc.SelectSingleNode(XmlPath10);
                if (xStringTwo != null)
                {
                    _stringTwo = xStringTwo.InnerText;
                }
                XmlNode xSingleSign = doc.SelectSingleNode(XmlPath12);
                if (xSingleSign != null)
                {
                    _singleSign = xSingleSign.InnerText;
                }
                XmlNode xokButTextMsg = doc.SelectSingleNode(XmlPath11);
                if (xokButTextMsg != null)
                {
                    _okTxtMsg = xokButTextMsg.InnerText;
                }
                // SecureDocument must exist, or the password-related texts and the three prompt
                // strings after it are not loaded.
                XmlNode xsecureDocument = doc.SelectSingleNode(XmlPath13);
                XmlNodeList xsecureDocumentList = xsecureDocument.ChildNodes;
                if (xsecureDocumentList.Count > 0)
                {
                    foreach (XmlNode node in xsecureDocumentList)
                    {
                        LoadNodeName = node.Name;
                        if (LoadNodeName == "OpenPasswordTitle")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _openPwdTitle = node.InnerText;

                            }
                        }
                        else if (LoadNodeName == "DisplayTextProtectDocument")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _displayTxtProtectDoc = node.InnerText;

                            }
                        }
                        else if (LoadNodeName == "OKButton")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _okFrmBtn = node.InnerText;

                            }
                        }
                        else if (LoadNodeName == "OKButTextMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _okButTxt = node.InnerText;
                            }
                        }

                        else if (LoadNodeName == "CancelButton")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _cancelFrmBtn = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "BlankPasswordTxtMsg")
                        {
                            if (!String.IsNullOrEmpty(node.InnerText))
                            {
                                _blankPwdTxt = node.InnerText;
                            }
                        }
                        else if (LoadNodeName == "WrongPasswordTxtMsg" && !String.IsNullOrEmpty(node.InnerText))
                        {
                            _wrongPwdTxt = node.InnerText;
                        }
                    }
                }
                #endregion
                #region PromptToSignWindow

                XmlNode xPromptToSign = doc.SelectSingleNode(XmlPath14);
                if (xPromptToSign != null)
                {
                    // Both branches store InnerText, so an existing but empty PromptToSign,
                    // PreSign or PostSign element replaces the previous value with an empty
                    // string.
                    if (!String.IsNullOrEmpty(xPromptToSign.InnerText))
                    {
                        _promptToSign = xPromptToSign.InnerText;
                    }
                    else { _promptToSign = xPromptToSign.InnerText; }
                }
                XmlNode xPreSign = doc.SelectSingleNode(XmlPath15);
                if (xPreSign != null)
                {
                    if (!String.IsNullOrEmpty(xPreSign.InnerText))
                    {
                        _preSign = xPreSign.InnerText;
                    }
                    else { _preSign = xPreSign.InnerText; }
                }
                XmlNode xPostSign = doc.SelectSingleNode(XmlPath16);
                if (xPostSign != null)
                {
                    if (!String.IsNullOrEmpty(xPostSign.InnerText))
                    {
                        _postSign = xPostSign.InnerText;
                    }
                    else { _postSign = xPostSign.InnerText; }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any XML, path or missing-node error ends the load here. Text already applied to
                // controls and fields stays as it was.
                if (log.IsDebugEnabled) { log.Debug("pDocSignerDuoTD :: LoadpDocSignerDuoTD_Strings :" + ex.Message); }
            }
        }
        /// <summary>
        /// Sizes the button font from the longest of 16 texts: six control captions plus ten stored
        /// dialog strings. If any of the stored strings is null, .Length throws and nothing is
        /// resized.
        /// </summary>
        private void SetMaxFontSizeToStringTableButtons()
        {
            try
            {
                // Resets the size to 0 before the lookup. isGemViewSetMaxFontSize may leave it
                // untouched, and in that case 0 is what is passed on below.
                _maxFontSize = 00F;
                var myList = new List<int>() 
                {btnDone.Text.Length, btnCancel.Text.Length, btnClear.Text.Length, 
                 lblScroll.Text.Length, lblZoom.Text.Length, lblPages.Text.Length,
                 _startSigning.Length,_okBtn.Length,_cancelBtn.Length,_clearBtn.Length,
                 _doneContinue.Length,_doneCancel.Length,_cancelYes.Length,_cancelNo.Length,
                 _clearYes.Length,_clearNo.Length
                };
                // For example, captions "Done", "Cancel" and "Continuer" give a maximum of 9,
                // which selects the more-than-8 rules in isGemViewSetMaxFontSize.
                int maxButtonTextLength = myList.Max();

                // The dimensions come from the last entry in Screen.AllScreens, not from the
                // _ScreenNum screen that SetMaxTextSize uses.
                Screen[] sc = Screen.AllScreens;
                int screenMaxHeight = Screen.AllScreens[(sc.Length - 1)].Bounds.Height;
                int screenMaxWidth = Screen.AllScreens[(sc.Length - 1)].Bounds.Width;

                // The boolean result is ignored. Only the side effect on _maxFontSize matters
                // here.
                isGemViewSetMaxFontSize(_tabletDisplayName, screenMaxWidth, screenMaxHeight, maxButtonTextLength);


                // _maxFontSize was reset to 0 above, and isGemViewSetMaxFontSize assigns only
                // values of 16 or less. So this test passes and both calls run whenever the
                // earlier steps did not throw.
                if (_maxFontSize != 18)
                {
                    SetMaxTextSize();
                    Inner_pic_ButtonFont(_maxFontSize);
                }

            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) { log.Debug("pDocSignerDuoTD :: SetMaxFontSizeToStringTableButtons :" + ex.Message); }
            }
        }
        /// <summary>
        /// Sets fixed font sizes for the page-number, information and zoom-percent labels. The size
        /// depends on the exact DPI value, on the orientation of screen _ScreenNum, and on whether
        /// the tablet name exactly equals "GemView 7 Tablet Display". Each assignment creates a new
        /// Font of the same family in regular style.
        /// </summary>
        private void SetMaxTextSize()
        {
            try
            {
                // DPI is matched exactly at 120, 144 and 168, and from 192 up. Any other value,
                // such as 96 or 130, falls through to the final branch.
                if (_screenDPIX == 120.0f)
                {

                    // A working area narrower than it is tall counts as portrait. In portrait, the
                    // zoom-percent label keeps its font throughout this method.
                    if (Screen.AllScreens[_ScreenNum].WorkingArea.Width < Screen.AllScreens[_ScreenNum].WorkingArea.Height)
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 8F, FontStyle.Regular);
                        }
                        else
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 11.25F, FontStyle.Regular);
                        }
                    }
                    else
                    {
                        // Landscape at 120 DPI: the zoom and page labels get 14.25 pt, and the
                        // information label gets 11 pt on the 7-inch GemView or 11.5 pt on other
                        // displays.
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 11, FontStyle.Regular);
                        }
                        else
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 14.25F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 11.5F, FontStyle.Regular);
                        }
                     }
                   
                }
                else if (_screenDPIX == 144.0f)
                {
                    // Portrait at 144 DPI uses the same 12 pt and 7 pt sizes for every tablet
                    // name.
                    if (Screen.AllScreens[_ScreenNum].WorkingArea.Width < Screen.AllScreens[_ScreenNum].WorkingArea.Height)
                    {
                        lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 12F, FontStyle.Regular);
                        lblInformation.Font = new Font(lblInformation.Font.FontFamily, 7F, FontStyle.Regular);
                    }
                    else
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 12F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 12F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 9.5F, FontStyle.Regular);
                        }
                        else
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 12F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 12F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 10F, FontStyle.Regular);
                        }
                    }
                }
                else if (_screenDPIX == 168.0f)
                {
                    // At 168 DPI the page label is always 10 pt. The information label ranges from
                    // 6 pt (portrait GemView 7) to 8.5 pt (landscape, other tablets).
                    if (Screen.AllScreens[_ScreenNum].WorkingArea.Width < Screen.AllScreens[_ScreenNum].WorkingArea.Height)
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 10F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 6F, FontStyle.Regular);
                        }
                        else
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 10F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 7.8F, FontStyle.Regular);
                        }
                    }
                    else
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 10F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 10F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 8F, FontStyle.Regular);
                        }
                        else
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 10F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 10F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 8.5F, FontStyle.Regular);
                        }
                    }
                }
                else if (_screenDPIX == 192.0f || _screenDPIX > 192.0f)
                {
                    // At 192 DPI and above the sizes shrink again. For example, a landscape
                    // non-GemView screen at 200 DPI gets 9 pt zoom and page labels and a 7.2 pt
                    // information label.
                    if (Screen.AllScreens[_ScreenNum].WorkingArea.Width < Screen.AllScreens[_ScreenNum].WorkingArea.Height)
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 9F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 5F, FontStyle.Regular);
                        }
                        else
                        {
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 9F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 6.8F, FontStyle.Regular);
                        }
                    }
                    else
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 9F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 9F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 7F, FontStyle.Regular);
                        }
                        else
                        {
                            lblZoomPercent.Font = new Font(lblZoomPercent.Font.FontFamily, 9F, FontStyle.Regular);
                            lblPageNo.Font = new Font(lblPageNo.Font.FontFamily, 9F, FontStyle.Regular);
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 7.2F, FontStyle.Regular);
                        }
                    }
                }
                else
                {
                    // For any other DPI, only the information label is resized: 10.5 pt or 14.25
                    // pt in portrait depending on the tablet name, and 14.5 pt in landscape.
                    if (Screen.AllScreens[_ScreenNum].WorkingArea.Width < Screen.AllScreens[_ScreenNum].WorkingArea.Height)
                    {
                        if (_tabletDisplayName == "GemView 7 Tablet Display")
                        {
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 10.5F, FontStyle.Regular);
                        }
                        else
                        {
                            lblInformation.Font = new Font(lblInformation.Font.FontFamily, 14.25F, FontStyle.Regular);
                        }
                    }
                    else
                    {
                        lblInformation.Font = new Font(lblInformation.Font.FontFamily, 14.5F, FontStyle.Regular);
                    }
                }
            }
            catch (Exception ex)
            {
                // An _ScreenNum beyond the number of screens throws here. Fonts already assigned
                // in this call stay in place.
                if (log.IsDebugEnabled) { log.Debug("SetMaxTextSize :: EXCEPTION =" + ex.Message); }
            }
        }

        /// <summary>
        /// Chooses _maxFontSize from the length of the longest button text, the DPI, the screen's
        /// long and short sides, and the second word of the tablet name. Returns true only when a
        /// value was assigned. When no rule matches, _maxFontSize and the result are left
        /// unchanged.
        /// </summary>
        private bool isGemViewSetMaxFontSize(String _tabletDisplayName, int ScreenWidth, int ScreenHeight, int maxButtonTextLength)
        {
            // The parameter _tabletDisplayName hides the field of the same name, so the name
            // passed by the caller is the one used.
            bool _isTrue = false;
            try
            {
                int maxScreenVal;
                int minScreenVal = 0;
                // Sorting the sides makes the rules independent of orientation. For example,
                // 800x1280 and 1280x800 both give max=1280 and min=800.
                if (ScreenWidth > ScreenHeight)
                {
                    maxScreenVal = ScreenWidth;
                    minScreenVal = ScreenHeight;

                }
                else
                {
                    maxScreenVal = ScreenHeight;
                    minScreenVal = ScreenWidth;
                }
                // Takes the second space-separated word, for example "7" from "GemView 7 Tablet
                // Display". A null name, or one with no space, throws here before any rule is
                // tried, so the method returns false.
                String strSplitPosition = _tabletDisplayName.Split(' ')[1];
                // Texts of 5 characters or fewer match no rule. Texts of 6 to 8 characters use DPI
                // and screen-size rules that do not depend on the tablet name.
                if (maxButtonTextLength > 5 && maxButtonTextLength <= 8)
                {
                    if (_screenDPIX == 96.0f)
                    {
                        if (maxScreenVal >= 1024 && maxScreenVal <= 1280 && minScreenVal >= 600 && minScreenVal <= 800)
                        {
                            _maxFontSize = 16;
                            _isTrue = true;
                        }
                    }
                    else if (_screenDPIX == 120.0f)
                    {
                        if (maxScreenVal >= 1280 && maxScreenVal <= 1600 && minScreenVal >= 800 && minScreenVal <= 1000)
                        {
                            _maxFontSize = 15;
                            _isTrue = true;
                        }
                    }
                    else if (_screenDPIX == 144.0f)
                    {
                        if (maxScreenVal >= 1280 && maxScreenVal <= 1920 && minScreenVal >= 800 && minScreenVal <= 1200)
                        {
                            _maxFontSize = 14;
                            _isTrue = true;
                        }
                    }
                    else if (_screenDPIX == 168.0f)
                    {
                        if (maxScreenVal >= 1280 && maxScreenVal <= 2240 && minScreenVal >= 800 && minScreenVal <= 1400)
                        {
                            _maxFontSize = 12;
                            _isTrue = true;
                        }
                    }
                    else if (_screenDPIX == 192.0f)
                    {
                        // At 192 DPI, the 6-to-8 character rule matches only a screen of exactly
                        // 1280 by 800.
                        if (maxScreenVal == 1280 && minScreenVal == 800)
                        {
                            _maxFontSize = 10;
                            _isTrue = true;
                        }
                    }

                }
                else if (maxButtonTextLength > 8)
                {

                    // For texts over 8 characters, the rules depend on the tablet size word. For
                    // example, "10" at 120 DPI on a 1280x800 screen gives max=1280 and min=800,
                    // both inside their ranges, so _maxFontSize becomes 12.
                    if (strSplitPosition == "10")
                    {
                        if (_screenDPIX == 96.0f)
                        {
                            // At 96 DPI, the "10" rule applies only when a string table other than
                            // the default pDocSignerDuoTD_Strings is in use.
                            if (_stringTblName != "pDocSignerDuoTD_Strings")
                            {
                                if (maxScreenVal >= 1024 && maxScreenVal <= 1280 && minScreenVal >= 600 && minScreenVal <= 800)
                                {
                                    _maxFontSize = 15;
                                    _isTrue = true;
                                }
                            }
                        }
                        else if (_screenDPIX == 120.0f)
                        {
                            if (maxScreenVal >= 1280 && maxScreenVal <= 1600 && minScreenVal >= 800 && minScreenVal <= 1000)
                            {
                                _maxFontSize = 12;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 144.0f)
                        {
                            if (maxScreenVal >= 1280 && maxScreenVal <= 1920 && minScreenVal >= 800 && minScreenVal <= 1200)
                            {
                                _maxFontSize = 10;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 168.0f)
                        {
                            if (maxScreenVal >= 1280 && maxScreenVal <= 2240 && minScreenVal >= 800 && minScreenVal <= 1400)
                            {
                                _maxFontSize = 8.5F;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 192.0f)
                        {
                            if (maxScreenVal >= 1280 && maxScreenVal <= 2560 && minScreenVal >= 800 && minScreenVal <= 1600)
                            {
                                _maxFontSize = 7.5F;
                                _isTrue = true;
                            }
                        }
                    }
                    else if (strSplitPosition == "16")
                    {
                        // For "16" at 96 DPI, 15 is assigned without any screen-size check. The
                        // higher-DPI rules use ranges that start at 1366 by 768.
                        if (_screenDPIX == 96.0f)
                        {
                            _maxFontSize = 15;
                            _isTrue = true;
                        }
                        else if (_screenDPIX == 120.0f)
                        {
                            if (maxScreenVal >= 1366 && maxScreenVal <= 1708 && minScreenVal >= 768 && minScreenVal <= 960)
                            {
                                _maxFontSize = 12;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 144.0f)
                        {
                            if (maxScreenVal >= 1366 && maxScreenVal <= 2049 && minScreenVal >= 700 && minScreenVal <= 1152)
                            {
                                _maxFontSize = 10;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 168.0f)
                        {
                            if (maxScreenVal >= 1366 && maxScreenVal <= 2391 && minScreenVal >= 768 && minScreenVal <= 1344)
                            {
                                _maxFontSize = 8.5F;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 192.0f)
                        {
                            if (maxScreenVal >= 1366 && maxScreenVal <= 2732 && minScreenVal >= 768 && minScreenVal <= 1536)
                            {
                                _maxFontSize = 7.5F;
                                _isTrue = true;
                            }
                        }
                    }
                    else if (strSplitPosition == "7")
                    {
                        // For "7" at 96 DPI, the rule matches only a screen of exactly 1024 by
                        // 600.
                        if (_screenDPIX == 96.0f)
                        {
                            if (maxScreenVal == 1024 && minScreenVal == 600)
                            {
                                _maxFontSize = 12;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 120.0f)
                        {
                            if (maxScreenVal >= 1024 && maxScreenVal <= 1280 && minScreenVal >= 600 && minScreenVal <= 750)
                            {
                                _maxFontSize = 10;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 144.0f)
                        {
                            if (maxScreenVal >= 1024 && maxScreenVal <= 1536 && minScreenVal >= 600 && minScreenVal <= 900)
                            {
                                _maxFontSize = 8.2F;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 168.0f)
                        {
                            if (maxScreenVal >= 1024 && maxScreenVal <= 1792 && minScreenVal >= 600 && minScreenVal <= 1050)
                            {
                                _maxFontSize = 7.2F;
                                _isTrue = true;
                            }
                        }
                        else if (_screenDPIX == 192.0f)
                        {
                            // For "7" at 192 DPI, 6.2 is assigned regardless of screen size.
                            _maxFontSize = 6.2F;
                            _isTrue = true;
                        }
                    }
                    else
                    {
                        // Any other size word, or a name such as "GemView X", gets 6.0 whenever
                        // the longest text exceeds 8 characters, whatever the DPI or screen.
                        _maxFontSize = 6.0F;
                        _isTrue = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the method reports false, and _maxFontSize keeps whatever it
                // held before.
                if (log.IsDebugEnabled) { log.Debug("isGemViewSetMaxFontSize :: EXCEPTION :" + ex.Message); }
            }
            // True means _maxFontSize was set by one of the rules. False means the caller's prior
            // value, 0 when called from SetMaxFontSizeToStringTableButtons, is still in effect.
            return _isTrue;
        }

        #endregion

    } // END OF  public partial class PDFSigner : Form

} // END OF  namespace sytaNor
