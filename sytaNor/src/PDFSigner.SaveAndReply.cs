/*
 * Draws sign-here markers on the bitmap of the page being shown, writes edited combo box choices
 * back into the PDF, runs the per-kind form saves, and reports the session's outcome to another
 * local process over a named pipe. The PDF methods here share the _reader, _stamper and
 * _memoryStream fields: each of them reopens _pdfFile from disk, using the open password when
 * _secureWithOpenPwd is set, and closes the reader in its finally block, so a save made by one
 * call is what the next call reads. DrawUnsignedFields stores each field's pixel box in
 * _sigX0.._sigY1 before calling HighlightTheUnSignField, which reads those same fields back, so
 * the two must run in that order. SaveAllFormFields sets _formDirty, which SendPDFToSocketApp
 * later reads to choose between reporting DONE and FORMUNCHANGED.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Management;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using log4net;
using TopazTabletCapture;
using Rectangle = System.Drawing.Rectangle;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        #region /* Method */

        /// <summary>
        /// Get the list of unsigned signature field names
        /// Fill that unsigned signature field names with CLICK CIRCLE TO SIGN image 
        /// </summary>
        private void DrawUnsignedFields()
        {
            // Every failure inside the loop, including one while opening the file, ends in the
            // catch below, so the whole page's markers are skipped and the user sees one error box
            // rather than a partial redraw followed by a crash.
            try
            {
                // Cleared first so that, if the PdfReader constructor throws, the finally block
                // finds null and does not close a reader left over from an earlier call.
                _reader = null;
                if (_secureWithOpenPwd)
                {
                    // A password-protected file can only be parsed with its open password, turned
                    // into bytes with the same _encoding that the other open calls in this class
                    // use.
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }
               
                AcroFields af = _reader.AcroFields;
                // Only signature fields that do not yet carry a signature are returned, so signed
                // fields get no marker and no prompt.
                IList<string> list = af.GetBlankSignatureNames();

                if (list.Count > 0)
                {
                    // Starts as a copy of the blank names and drops every name that also appears
                    // in _listNewSigFields, leaving the blank fields that were already in the
                    // document; these are the fields handled by the last prompt branch below.
                    List<string> dynamicControlList = new List<string>(list);
                    foreach (string controlName in list)
                    {
                        foreach (string sigfields in _listNewSigFields)
                        {
                            if (sigfields == controlName)
                            {
                                dynamicControlList.Remove(sigfields);
                            }
                        }
                    }
                    // Each blank field is looked at in turn, but only the first widget position of
                    // a field is used for page matching and placement.
                    for (int k = 0; k < list.Count; k++)
                    {
                        IList<FieldPosition> fieldPositions = FieldPosition.Of(af.GetFieldPositions(list[k].ToString()));
                        if (fieldPositions.Count > 0)
                        {
                            // iText numbers pages from 1 while _currentPageNumber counts from 0,
                            // hence the +1; fields on other pages are skipped entirely and are not
                            // registered in _controlInfolist either.
                            if (_currentPageNumber + 1 == fieldPositions[0].page)
                            {
                                string controlName = list[k].ToString();
                                List<KeyValuePair<string, object>> control =
                                _controlInfolist.Where(j => j.Key == controlName).ToList();
                                // A name is registered as unsigned only when _controlInfolist does
                                // not hold it yet, so a value already stored for it (for example
                                // by CheckControlExists) is kept and redrawing the page does not
                                // add the key a second time.
                                if (control.Count <= 0)
                                {
                                    _controlInfolist.Add(controlName, "unsigned");
                                }

                                #region [ Get Field Co-ordinates ]

                                _sigX0 = 0;
                                _sigX1 = 0;
                                _sigY0 = 0;
                                _sigY1 = 0;

                                // Converts PDF points into bitmap pixels by scaling with the ratio
                                // of the rendered page size to the page size at 72 DPI. The
                                // product is rounded up, cast to int, then divided as integers, so
                                // the result is truncated: with curPageWidth 1275,
                                // pageWidthIn72DPI 612 and Left 100, 127500 / 612 gives 208.
                                _sigX0 = (int)Math.Ceiling(curPageWidth * fieldPositions[0].position.Left) / (int)pageWidthIn72DPI;
                                // The Y values stay in PDF orientation, measured up from the
                                // bottom of the page; they are flipped only when a rectangle is
                                // built, as _innerpic.Height minus _sigY1. For example, Height
                                // 1650 with _sigY0 200 and _sigY1 260 puts the top edge at 1650 -
                                // 260 + 1 = 1391.
                                _sigY0 = (int)Math.Ceiling(curPageHeight * fieldPositions[0].position.Bottom) / (int)pageHeightIn72DPI;
                                _sigX1 = (int)Math.Ceiling(curPageWidth * fieldPositions[0].position.Right) / (int)pageWidthIn72DPI;
                                _sigY1 = (int)Math.Ceiling(curPageHeight * fieldPositions[0].position.Top) / (int)pageHeightIn72DPI;

                                #endregion

                                //To check whether the field is RO or not
                                if (!(SignFieldReadOnly(_reader, list[k].ToString())))
                                {
                                    // Draw a rectangle at the filed position with LightBlue Color
                                    Rectangle rect = new Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1, _sigX1 - _sigX0 - 2, _sigY1 - _sigY0 - 1);
                                    // Reached only for fields that are not read-only. The fill is
                                    // inset one pixel on the left and top and is drawn straight
                                    // onto _Bmp, the page image, so it lasts until that bitmap is
                                    // rendered again.
                                    using (Graphics graphics = Graphics.FromImage(_Bmp))
                                    {
                                        // An alpha of 128 makes the light blue half transparent,
                                        // so any printed text under the field stays readable.
                                        Brush brush = new SolidBrush(Color.FromArgb(128, 154, 204, 245));
                                        graphics.FillRectangle(brush, rect);
                                    }

                                    #region[Get Text Size]

                                    // These sizes match the rectangle drawn above. The font size
                                    // is picked from them: for wide fields by height, for tall
                                    // fields by width.
                                    int fieldWidth = _sigX1 - _sigX0 - 2;
                                    int fieldHeight = _sigY1 - _sigY0 - 1;
                                    float textFont = 0;

                                    // The ranges share their end points and the first match wins,
                                    // so a height of exactly 30 gives 12, 50 gives 14, 75 gives 16
                                    // and 100 gives 22. For example, a field 200 by 40 pixels gets
                                    // 14.
                                    if (fieldWidth > fieldHeight)
                                    {
                                        if (fieldHeight >= 7 && fieldHeight <= 30)
                                        {
                                            textFont = 12;
                                        }
                                        else if (fieldHeight >= 30 && fieldHeight <= 50)
                                        {
                                            textFont = 14;
                                        }
                                        else if (fieldHeight >= 50 && fieldHeight <= 75)
                                        {
                                            textFont = 16;
                                        }
                                        else if (fieldHeight >= 75 && fieldHeight <= 100)
                                        {
                                            textFont = 22;
                                        }
                                        else if (fieldHeight >= 100)
                                        {
                                            textFont = 26;
                                        }
                                    }
                                    else if (fieldWidth < fieldHeight)
                                    {
                                        // Tall, narrow fields are sized by width: more than 70
                                        // pixels gives 13, more than 25 gives 9, and anything
                                        // narrower falls through to the minimum below.
                                        if (fieldWidth > 70)
                                        {
                                            textFont = 13;
                                        }
                                        else if (fieldWidth > 25)
                                        {
                                            textFont = 9;
                                        }
                                    }

                                    // Zero means no range matched: a wide field less than 7 pixels
                                    // high, a tall field at most 25 pixels wide, or a field whose
                                    // width equals its height. All of them get the smallest size,
                                    // 5.
                                    if (textFont == 0)
                                    {
                                        textFont = 5;
                                    }
                                    #endregion

                                    // With both the stamp and automatic insertion on, only fields
                                    // listed in _listNewSigFields get text here, and _preSign
                                    // takes priority over _promptToSign.
                                    if (_showSignatureStamp == true && _enableAutosigInsert == true)
                                    {
                                        // Nothing is drawn when both texts are empty, so the field
                                        // keeps only its blue fill.
                                        if (!(string.IsNullOrEmpty(_preSign)) || !(string.IsNullOrEmpty(_promptToSign)))
                                        {
                                            // The inner break stops at the first matching name, so
                                            // a name listed twice in _listNewSigFields is still
                                            // drawn only once.
                                            foreach (string sigfield in _listNewSigFields)
                                            {
                                                if (sigfield == list[k].ToString())
                                                {
                                                    Rectangle textRect = new Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1, _sigX1 - _sigX0 - 2, _sigY1 - _sigY0 - 1);
                                                    Graphics graphic = Graphics.FromImage(_Bmp);

                                                    FontFamily fontFamily = new FontFamily("Arial");

                                                    Font font = new Font(fontFamily, textFont, FontStyle.Bold);

                                                    graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                                    graphic.TextContrast = 12;

                                                    StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                                                    string text = string.Empty;

                                                    // _preSign is used whenever it has text;
                                                    // _promptToSign is the fallback.
                                                    if (!(string.IsNullOrEmpty(_preSign)))
                                                    {
                                                        text = _preSign;
                                                    }
                                                    else
                                                    {
                                                        text = _promptToSign;
                                                    }
                                                    // Settings can hold line breaks typed as a backslash
                                                    // and a letter; these are turned into real CR and LF
                                                    // characters so that DrawString breaks the line
                                                    // inside the field.
                                                    text = text.Replace("\\r\\n", "\r\n");
                                                    text = text.Replace("\\n", "\n");
                                                    text = text.Replace("\\r", "\r");
                                                    // Centred both ways inside the same inset rectangle
                                                    // as the fill. Text that does not fit is clipped to
                                                    // the field.
                                                    graphic.DrawString(text, font, Brushes.Black, textRect, stringFormat);
                                                    graphic.Flush();
                                                    font.Dispose();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (_showSignatureStamp == false && _enableAutosigInsert == true)
                                    {
                                        // With the stamp off but automatic insertion on, new
                                        // fields get the plain prompt, and only in non-standard
                                        // mode. There is no break here, so each time the name
                                        // appears in _listNewSigFields the prompt is drawn again.
                                        if (_standard == false && !(string.IsNullOrEmpty(_promptToSign)))
                                        {
                                            foreach (string sigfield in _listNewSigFields)
                                            {
                                                if (sigfield == list[k].ToString())
                                                {
                                                    HighlightTheUnSignField(textFont);
                                                }
                                            }
                                        }
                                    }

                                    // Applies whatever the stamp flags are: in non-standard mode
                                    // with a prompt set, blank fields that were already in the
                                    // document (not in _listNewSigFields) also get the prompt.
                                    if (_standard == false && !(string.IsNullOrEmpty(_promptToSign)))
                                    {
                                        foreach (string sigfields in dynamicControlList)
                                        {
                                            if (sigfields == list[k].ToString())
                                            {
                                                HighlightTheUnSignField(textFont);
                                            }
                                        }
                                    }

                                }

                                #region Draw Sign Here Image

                                // The marker image is drawn for every blank field on this page,
                                // read-only ones included, because this region lies outside the
                                // read-only check above.
                                Bitmap img = Resource1.unsigned;
                                // The resource bitmap is saved as PNG into memory and loaded
                                // again, so the drawing uses a new Image instead of the Resource1
                                // bitmap itself.
                                MemoryStream stream = new MemoryStream();
                                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                                Image imgData = Image.FromStream(stream);
                                stream.Dispose();

                                // Placed at the field's top-left corner at the image's own pixel
                                // size, without scaling, so on a small field the image can spill
                                // past the field's edges.
                                Rectangle rectImg = new Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1, imgData.Width, imgData.Height);

                                using (Graphics imgGraph = Graphics.FromImage(_Bmp))
                                {
                                    imgGraph.DrawImage(imgData, rectImg);
                                }

                                #endregion
                            }
                        }
                    }
                }

                if (_reader != null)
                {
                    _reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, the field lookups or the drawing reaches the user as
                // one message box; the finally block still closes the reader.
                MessageBox.Show(_err_msg_exception + ex.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Draws _promptToSign centred in the field box that the caller has just stored in
        /// _sigX0.._sigY1, so it must only be called after those four fields hold the current
        /// field's coordinates. The float is the point size chosen by DrawUnsignedFields.
        /// </summary>
        private void HighlightTheUnSignField(float Font)
        {
            try
            {
                // Same inset rectangle as the blue fill drawn by DrawUnsignedFields, so the text
                // lines up with it.
                Rectangle textRect = new Rectangle(_sigX0 + 1, _innerpic.Height - (_sigY1 - _sigY0) - _sigY0 + 1, _sigX1 - _sigX0 - 2, _sigY1 - _sigY0 - 1);
                Graphics graphic = Graphics.FromImage(_Bmp);

                FontFamily fontFamily = new FontFamily("Arial");

                Font font = new Font(fontFamily, Font, FontStyle.Bold);

                graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                graphic.TextContrast = 12;

                StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                // The escape conversion is written back into _promptToSign itself, so later calls
                // and the other checks in DrawUnsignedFields see the converted text; the
                // conversion can run again without changing it, because the result no longer holds
                // the backslash sequences.
                _promptToSign = _promptToSign.Replace("\\r\\n", "\r\n");
                _promptToSign = _promptToSign.Replace("\\n", "\n");
                _promptToSign = _promptToSign.Replace("\\r", "\r");
                graphic.DrawString(_promptToSign, font, Brushes.Black, textRect, stringFormat);

                graphic.Flush();
                font.Dispose();
            }
            catch (Exception ex)
            {
                // Failures are only logged, and only when debug logging is on; the field then just
                // lacks its prompt text and the caller carries on.
                if (log.IsDebugEnabled)
                {
                    log.Debug("sytaNor :: HeiglightUnSignField :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes the value shown in every ComboBox on the page panel into the matching AcroForm
        /// field and overwrites _pdfFile with the result. Returns true when there are no child
        /// controls at all or when the write succeeded, and false when the stamper could not be
        /// created or any later step threw.
        /// </summary>
        private bool SaveAllComboBoxValues()
        {
            bool returnVal = false;
            try
            {
                // With no child controls on _innerpic, nothing is opened or written and the method
                // still reports success.
                if (_innerpic.Controls.Count > 0)
                {
                    _reader = null;

                    if (_secureWithOpenPwd)
                    {
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd)); // load the pdf into PdfReader
                    }
                    else
                    {
                        _reader = new PdfReader(_pdfFile);
                    }

                    _memoryStream = null;
                    // The edited PDF is built fully in memory and copied over _pdfFile only at the
                    // end, so a failure before that point leaves the file on disk unchanged.
                    using (_memoryStream = new MemoryStream())
                    {
                        _stamper = null;

                        try
                        {
                            // The stamper is opened in append mode ('\0' keeps the original PDF
                            // version), so iText keeps the original bytes and adds the field
                            // changes as an incremental update, which leaves signatures already in
                            // the file intact.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("SaveAllComboBoxValues :: Problem in reading the document :: EXCEPTION = " + ex.Message);
                            }

                            returnVal = false;
                            return returnVal;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug(_err_msg_exception + ex.Message);
                            }

                            returnVal = false;
                            return returnVal;
                        }

                        // _controlList collects the field names already audited in this pass, so
                        // each field gets at most one audit record per save.
                        _controlList.Clear();

                        for (int m = 0; m < _innerpic.Controls.Count; m++)
                        {
                            if (_innerpic.Controls[m] is ComboBox)
                            {
                                ComboBox comboBox = (ComboBox)_innerpic.Controls[m];

                                // The PDF field name is the part of the control's Tag after its
                                // last semicolon; for a Tag of "combo;3;Country" that is
                                // "Country". A Tag with no semicolon gives LastIndexOf -1, so the
                                // whole Tag is used.
                                string fieldKey = comboBox.Tag.ToString().Substring((comboBox.Tag.ToString().LastIndexOf(";") + 1));

                                string valueToWrite = string.Empty;

                                //Get value as itemValue if its exists, else itemText
                                pListBoxItem pListBoxItemTemp = (pListBoxItem)comboBox.SelectedItem;
                                // A selected item is cast to pListBoxItem, so a selected item of
                                // any other type throws and the method returns false through the
                                // outer catch. With an item selected, its itemValue is written
                                // when it is not empty, otherwise its itemText.
                                if (pListBoxItemTemp != null)
                                {
                                    if (!String.IsNullOrEmpty(pListBoxItemTemp.itemValue))
                                    {
                                        valueToWrite = pListBoxItemTemp.itemValue.ToString();
                                        _stamper.AcroFields.SetField(fieldKey, pListBoxItemTemp.itemValue.ToString());
                                    }
                                    else
                                    {
                                        valueToWrite = pListBoxItemTemp.itemText.ToString();
                                        _stamper.AcroFields.SetField(fieldKey, pListBoxItemTemp.itemText.ToString());
                                    }
                                }
                                else
                                {
                                    // With nothing selected, whatever text is in the box's edit
                                    // part is written, which can be free text not in the list.
                                    valueToWrite = comboBox.Text;
                                    _stamper.AcroFields.SetField(fieldKey, comboBox.Text);
                                }

                                //Audit Trail Required
                                string PreviousComboboxvalue = GetPreviousControlValue(fieldKey);

                                string ItemTextForAudit = string.Empty;

                                // An audit record is made only when the value now being written
                                // differs from the value GetPreviousControlValue holds for this
                                // field.
                                if (PreviousComboboxvalue != valueToWrite)
                                {
                                    if (!_controlList.Contains(fieldKey))
                                    {
                                        //To Copy the ItemText based on ItemValue of Previous control
                                        List<pListBoxItem> OldItem = comboBox.Items.Cast<pListBoxItem>().Where(item => item.itemValue == PreviousComboboxvalue).ToList<pListBoxItem>();

                                        // The previous value is usually an itemValue, so the list
                                        // is searched for the item holding it to log a readable
                                        // itemText; if no item matches, the raw previous value is
                                        // logged. Cast on all items throws if any item is not a
                                        // pListBoxItem.
                                        if (OldItem.Count() > 0)
                                        {
                                            ItemTextForAudit = OldItem[0].itemText.ToString();
                                        }
                                        else
                                        {
                                            ItemTextForAudit = PreviousComboboxvalue;
                                        }

                                        _controlList.Add(fieldKey);

                                        // The new value logged is the combo's displayed Text, not
                                        // valueToWrite, so when items carry separate values the
                                        // audit shows item text on both sides.
                                        CreateAuditRecord(PageLevelEvents.ComboSelectionChange, fieldKey, ItemTextForAudit, comboBox.Text.ToString());
                                    }
                                }
                            }
                        }

                        Thread.Sleep(500);

                        // Closing the stamper is what writes the finished PDF into _memoryStream,
                        // so it has to happen before ToArray below.
                        if (_stamper != null)
                        {
                            _stamper.Close();
                        }
                        // The reader is closed before the same path is overwritten by
                        // WriteAllBytes.
                        if (_reader != null)
                        {
                            _reader.Close();
                        }

                        //Write to Actual Pdf
                        File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        // The dirty flag is cleared only after the file write has succeeded; any
                        // earlier failure leaves it set so a later save tries again.
                        _comboBoxDirty = false;
                    }
                }

                // Also reached when there were no controls, with the dirty flag then left
                // unchanged.
                returnVal = true;
                return returnVal;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                // Reached for a failure in the read, the write or the audit; the finally block
                // still releases the stamper and the reader.
                returnVal = false;
                return returnVal;
            }
            finally
            {
                if (_stamper != null)
                {
                    // Not closed here when the document has XFA, and the field is set to null in
                    // both cases, so later methods never see this stamper instance.
                    if (_XFAPresent == false)
                    {
                        _stamper.Close();
                    }
                    _stamper = null;
                }

                if (_reader != null)
                {
                    _reader.Close();
                }
            }
        }

        /// <summary>
        /// Saves every kind of form control that has unsaved edits, in a fixed order: text boxes,
        /// check boxes, radio buttons, list boxes, combo boxes and text annotations. Returns false
        /// at the first save that fails and skips the rest, and returns true when nothing was dirty
        /// or every save worked.
        /// </summary>
        private bool SaveAllFormFields()
        {
            bool returnValue = true;

            // Marks the form as changed before anything is saved. _formDirty is only ever set
            // here, never cleared, so once any edit has been seen, SendPDFToSocketApp reports DONE
            // rather than FORMUNCHANGED.
            if (_textBoxDirty || _chkBoxDirty || _radioBtnDirty || _listBoxDirty || _comboBoxDirty || _textAnnotDirty)
            {
                _formDirty = true;
            }

            // See if any textbox is dirty
            if (_textBoxDirty)
            {
                // Each save reopens _pdfFile from disk, so every later save in this sequence
                // builds on the file written by the earlier ones.
                returnValue = SaveAllTextBoxValues();

                if (!returnValue)
                {
                    // A failure stops the chain here; later kinds keep their dirty flags and stay
                    // unsaved.
                    return false;
                }
            }

            if (_chkBoxDirty)
            {
                returnValue = SaveAllCheckBoxValues();
                if (!returnValue)
                {
                    return false;
                }
            }           

            if (_radioBtnDirty)
            {
                returnValue = SaveAllRadioBtnValues();
                if (!returnValue)
                {
                    return false;
                }
            }

            if (_listBoxDirty)
            {
                returnValue = SaveAllListBoxValues();
                if (!returnValue)
                {
                    return false;
                }
            }

            if (_comboBoxDirty)
            {
                // On success this call clears _comboBoxDirty itself.
                returnValue = SaveAllComboBoxValues();
                if (!returnValue)
                {
                    return false;
                }
            }

            if (_textAnnotDirty)
            {
                returnValue = SaveAllTextAnnotValues();
                if (!returnValue)
                {
                    return false;
                }
            }

            // True here either because no flag was set or because every save that ran returned
            // true.
            return returnValue;
        }

        /// <summary>
        /// Raises the general unsaved-changes flag; SendPDFToSocketApp clears it again whenever a
        /// message is sent.
        /// </summary>
        private void SetDirtyFlag()
        {
            _dirty = true;
        }

        /// <summary>
        /// Tells whether the PDF on disk has an AcroForm field with exactly this name. The match is
        /// ordinal and case-sensitive on the full field name. Any failure while opening the file
        /// returns false and also switches the window back to the home screen.
        /// </summary>
        private bool CheckFieldExists(string fieldName)
        {
            AcroFields af = null;

            try
            {
                _reader = null;               

                if (_secureWithOpenPwd)
                {
                    _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                }
                else
                {
                    _reader = new PdfReader(_pdfFile);
                }

                // The field collection is taken before the reader is closed, and the names are
                // then compared after the close.
                af = _reader.AcroFields;
                if (_reader != null)
                {
                    _reader.Close();
                }

                // A linear scan over every field, stopping at the first exact match.
                foreach (KeyValuePair<string, iTextSharp.text.pdf.AcroFields.Item> fd in af.Fields)
                {
                    if (fieldName == fd.Key.ToString())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                // A file that cannot be opened here ends the session as well as giving a false
                // answer.
                StartHomeScreen();
                return false;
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
        /// Copies the machine's manufacturer and model from WMI into the stored registry values. If
        /// more than one row comes back, the last one wins. Returns false when it failed and has
        /// ended the session.
        /// </summary>
        private bool SetSystemInformation()
        {
            try
            {
                String Manufacturer = String.Empty;
                String Model = String.Empty;

                // With no result rows, both values stay empty and empty strings are stored. A row
                // whose manufacturer or model is null throws on ToString and takes the failure
                // path.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
                foreach (ManagementObject share in searcher.Get())
                {
                    Manufacturer = share["manufacturer"].ToString();
                    Model = share["model"].ToString();
                }

                UpdateRegistry objUpdateRegistry = new UpdateRegistry();
                // The existing registry values are read first so that only the two keys below
                // change and all other entries are written back as they were.
                Dictionary<string, object> dict = objUpdateRegistry.GetRegistryValues();

                dict["Manufacturer Name"] = Manufacturer;
                dict["Model Name"] = Model;
                objUpdateRegistry.SetRegistryValues(dict);
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                // Error is true, so the Cancel case sends ERROR rather than CANCEL to the pipe.
                SendPDFToSocketApp((int)Messages.Cancel, true);
                StartHomeScreen();
                return false;
            }
        }

        /// <summary>
        /// Reapplies the panel's current scroll offset. The AutoScrollPosition getter returns
        /// negative offsets while the setter expects positive ones, so the values are made
        /// absolute: a reading of (0, -300) is set back as (0, 300), keeping the view where it is.
        /// </summary>
        private void SetCurrentScrollPosition()
        {
            Point currentPoint = _pnlDefaultPanel.AutoScrollPosition;
            _pnlDefaultPanel.AutoScrollPosition = new Point(Math.Abs(currentPoint.X), Math.Abs(currentPoint.Y));
        }

        /// <summary>
        /// Sends one status word, chosen by the Messages code, to the local named pipe pDocNPIPE1.
        /// Each case opens its own outbound client, waits up to 10 seconds for the server, starts
        /// an async write with AsyncSend as callback and the stream as state, then returns true. A
        /// connect timeout is only logged, so the result is still true; any other exception leads
        /// to false. A code that matches no case sends nothing and returns true.
        /// </summary>
        public bool SendPDFToSocketApp(Int32 sendPDF, bool error)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In SendPDFToSocketApp");
                }

                // Cleared for every code, so after any message the form no longer counts as having
                // unsaved changes; _CheckUserClose is set for every code too.
                _dirty = false;
                _CheckUserClose = true;
                switch (sendPDF)
                {
                    #region DONE

                    case (int)Messages.Done:
                        {

                            // The Done and Cancel cases both end the no-driver mode and drop
                            // _timer before anything is written to the pipe.
                            CloseNoDriverMode();
                            _timer = null;

                            NamedPipeClientStream _objNamedPipeClientStream = null;
                            try
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe object");
                                }
                                _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                _objNamedPipeClientStream.Connect(10000);
                                Byte[] arrToWrite = null;

                                // DONE is sent when any form edit was saved during the session and
                                // FORMUNCHANGED otherwise. For a password-protected file the open
                                // password follows a "~" so the receiving side can open the file.
                                if (_formDirty)
                                {
                                    if (_secureWithOpenPwd)
                                    {
                                        arrToWrite = Encoding.UTF8.GetBytes("DONE" + "~" + _openPwd);
                                    }
                                    else
                                    {
                                        arrToWrite = Encoding.UTF8.GetBytes("DONE");
                                    }
                                }
                                else
                                {
                                    if (_secureWithOpenPwd)
                                    {
                                        arrToWrite = Encoding.UTF8.GetBytes("FORMUNCHANGED" + "~" + _openPwd);
                                    }
                                    else
                                    {
                                        arrToWrite = Encoding.UTF8.GetBytes("FORMUNCHANGED");
                                    }
                                }

                                if (log.IsDebugEnabled)
                                {
                                    // Only the part before the first "~" is logged, so the
                                    // password is kept out of the log.
                                    log.Debug("Data written to the socket app is " + Encoding.UTF8.GetString(arrToWrite).Split('~')[0]);
                                }

                                // BeginWrite only starts the write; the 200 ms sleep gives it time
                                // to go through before the method returns.
                                _objNamedPipeClientStream.BeginWrite(arrToWrite, 0, arrToWrite.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                Thread.Sleep(200);
                            }
                            catch (TimeoutException ex)
                            {
                                System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("NPipe Catch = " + ex.Message);
                                }
                                // Cleanup is done only when the stream is already connected;
                                // otherwise the timeout is just logged.
                                if (_objNamedPipeClientStream.IsConnected)
                                {
                                    _objNamedPipeClientStream.Flush();
                                    _objNamedPipeClientStream.Close();
                                    _objNamedPipeClientStream.Dispose();
                                }
                            }
                            return true;
                        }

                    #endregion

                    case (int)Messages.Cancel:
                        {
                            _timer = null;

                            CloseNoDriverMode();

                            // Normal cancellation sends CANCEL, while error set to true sends
                            // ERROR instead, as SetSystemInformation does when it fails.
                            if (error == false)
                            {
                                NamedPipeClientStream _objNamedPipeClientStream = null;
                                try
                                {
                                    log.Debug("Before calling NamedPipe object");
                                    _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                    _objNamedPipeClientStream.Connect(10000);
                                    Byte[] PdfData = Encoding.UTF8.GetBytes("CANCEL");
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Before calling NamedPipe Begin write");
                                    }
                                    _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                    Thread.Sleep(200);
                                }
                                catch (TimeoutException ex)
                                {
                                    System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("NPipe Catch = " + ex.Message);
                                    }

                                    if (_objNamedPipeClientStream.IsConnected)
                                    {
                                        _objNamedPipeClientStream.Flush();
                                        _objNamedPipeClientStream.Close();
                                        _objNamedPipeClientStream.Dispose();
                                    }
                                }
                            }
                            else
                            {
                                // Code Added for Defect 8516 :: Client called is Error Key then we should send the data as Error.
                                // Else Scenario is for Defect 8634.
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("ERROR");
                                }

                                NamedPipeClientStream _objNamedPipeClientStream = null;
                                try
                                {
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Before calling NamedPipe object");
                                    }
                                    _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                    _objNamedPipeClientStream.Connect(10000);
                                    Byte[] PdfData = Encoding.UTF8.GetBytes("ERROR");
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Before calling NamedPipe Begin write");
                                    }
                                    _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                    Thread.Sleep(200);
                                }
                                catch (TimeoutException ex)
                                {
                                    System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("NPipe Catch = " + ex.Message);
                                    }
                                    if (_objNamedPipeClientStream.IsConnected)
                                    {
                                        _objNamedPipeClientStream.Flush();
                                        _objNamedPipeClientStream.Close();
                                        _objNamedPipeClientStream.Dispose();
                                    }
                                }
                            }
                            return true;
                        }

                    #region DISAGREE

                    // Sends DISAGREE with no other state change beyond the flags reset at the top
                    // of the method.
                    case (int)Messages.Disagree:
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("DISAGREE");
                            }

                            NamedPipeClientStream _objNamedPipeClientStream = null;
                            try
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe object");
                                }
                                _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                _objNamedPipeClientStream.Connect(10000);
                                Byte[] PdfData = Encoding.UTF8.GetBytes("DISAGREE");
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe Begin write");
                                }
                                _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                Thread.Sleep(200);
                            }
                            catch (TimeoutException ex)
                            {
                                System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("NPipe Catch = " + ex.Message);
                                }

                                if (_objNamedPipeClientStream.IsConnected)
                                {
                                    _objNamedPipeClientStream.Flush();
                                    _objNamedPipeClientStream.Close();
                                    _objNamedPipeClientStream.Dispose();
                                }

                            }
                            return true;
                        }

                    #endregion

                    #region MESSAGETIMEOUT

                    // Sends MESSAGETIMEOUT through the same connect, write and pause steps as the
                    // other cases.
                    case (int)Messages.MessageTimeOut:
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("MESSAGETIMEOUT");

                            }
                            NamedPipeClientStream _objNamedPipeClientStream = null;
                            try
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe object");
                                }
                                _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                _objNamedPipeClientStream.Connect(10000);
                                Byte[] PdfData = Encoding.UTF8.GetBytes("MESSAGETIMEOUT");
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe Begin write");
                                }
                                _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                Thread.Sleep(200);
                            }
                            catch (TimeoutException ex)
                            {
                                System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("NPipe Catch = " + ex.Message);
                                }
                                if (_objNamedPipeClientStream.IsConnected)
                                {
                                    _objNamedPipeClientStream.Flush();
                                    _objNamedPipeClientStream.Close();
                                    _objNamedPipeClientStream.Dispose();
                                }
                            }
                            return true;
                        }

                    #endregion

                    #region MSGRUNNING

                    // Sends MSGRUNNING through the same connect, write and pause steps as the
                    // other cases.
                    case (int)Messages.MessageRunning:
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("MSGRUNNING");
                            }
                            NamedPipeClientStream _objNamedPipeClientStream = null;
                            try
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe object");
                                }
                                _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                _objNamedPipeClientStream.Connect(10000);
                                Byte[] PdfData = Encoding.UTF8.GetBytes("MSGRUNNING");
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe Begin write");
                                }
                                _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                                Thread.Sleep(200);
                            }
                            catch (TimeoutException ex)
                            {
                                System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("NPipe Catch = " + ex.Message);
                                }
                                if (_objNamedPipeClientStream.IsConnected)
                                {
                                    _objNamedPipeClientStream.Flush();
                                    _objNamedPipeClientStream.Close();
                                    _objNamedPipeClientStream.Dispose();
                                }
                            }
                            return true;
                        }

                    #endregion

                    #region name of the app

                    case (int)Messages.AppName:
                        {
                            String appName = String.Empty;
                            // Sends TDAPP while _SigningScreen is set and HSAPP otherwise. Unlike
                            // the other cases, there is no 200 ms pause after BeginWrite.
                            if (_SigningScreen)
                            {
                                appName = "TDAPP";
                            }
                            else
                            {
                                appName = "HSAPP";
                            }

                            if (log.IsDebugEnabled)
                            {
                                log.Debug("appName");
                            }
                            NamedPipeClientStream _objNamedPipeClientStream = null;
                            try
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe object");
                                }
                                _objNamedPipeClientStream = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
                                _objNamedPipeClientStream.Connect(10000);
                                Byte[] PdfData = Encoding.UTF8.GetBytes(appName);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Before calling NamedPipe Begin write");
                                }
                                _objNamedPipeClientStream.BeginWrite(PdfData, 0, PdfData.Length, new AsyncCallback(AsyncSend), _objNamedPipeClientStream);
                            }
                            catch (TimeoutException ex)
                            {
                                System.Diagnostics.Trace.WriteLine("NPipe Catch = " + ex.Message);
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("NPipe Catch = " + ex.Message);
                                }
                                if (_objNamedPipeClientStream.IsConnected)
                                {
                                    _objNamedPipeClientStream.Flush();
                                    _objNamedPipeClientStream.Close();
                                    _objNamedPipeClientStream.Dispose();
                                }
                            }
                            return true;
                        }

                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                // Connection failures other than a timeout, such as an IOException from the pipe,
                // end up here and make the method return false.
                System.Diagnostics.Trace.WriteLine("SendPDFToSocketApp catch = " + ex.Message);
                if (log.IsDebugEnabled)
                {
                    log.Debug("SendPDFToSocketApp catch = " + ex.Message);
                }
                return false;
            }
        }

        private void CreateStatusBar()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("In CreateStatusBar");
                }
                statusPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
                statusPanel.AutoSize = StatusBarPanelAutoSize.Spring;
                mainStatusBar.Panels.Add(statusPanel);

                copyrightpanel.BorderStyle = StatusBarPanelBorderStyle.Raised;
                UpdateRegistry objUpdateRegistry = new UpdateRegistry();
                Dictionary<string, object> dict = objUpdateRegistry.GetAboutRegistryValues();
                copyrightpanel.Text = (string)dict["CopyRight"];
                copyrightpanel.AutoSize = StatusBarPanelAutoSize.Contents;
                mainStatusBar.Panels.Add(copyrightpanel);

                if (!String.IsNullOrEmpty(_OskValue) && _OskValue == "1")
                {
                    Icon keyboard = Resource1.keyboard;

                    oskPanel.Icon = keyboard;
                    oskPanel.Width = keyboard.Width + 10;
                    oskPanel.Name = "osk";
                    oskPanel.ToolTipText = "On Screen Keyboard";

                    oskPanel.Style = StatusBarPanelStyle.Text;
                    oskPanel.BorderStyle = StatusBarPanelBorderStyle.Raised;

                    // The click handler is attached only when the keyboard panel is added.
                    mainStatusBar.PanelClick += new StatusBarPanelClickEventHandler(mainStatusBar_PanelClick);

                    mainStatusBar.Panels.Add(oskPanel);
                }

                mainStatusBar.ShowPanels = true;
                this.Controls.Add(mainStatusBar);
                // Set only after the bar has been added to the form, so it stays false whenever
                // setup failed part way.
                _isStatusBarPresent = true;
                if (log.IsDebugEnabled)
                {
                    log.Debug("Out CreateStatusBar");
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("CreateStatusBar Error = " + ex.Message);
            }
        }

        //Code added for Defect 8516.
        private bool CheckControlExists(string controlName, object controlData)
        {
            // When controlName is already in _controlInfolist, its stored value is replaced with
            // controlData and true is returned. An unknown name is not added and gives false, so
            // callers must register new names themselves, as DrawUnsignedFields does with
            // unsigned.
            List<KeyValuePair<string, object>> control = _controlInfolist.Where(j => j.Key == controlName).ToList();
            if (control.Count > 0)
            {
                _controlInfolist[controlName] = controlData;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
