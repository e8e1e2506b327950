/*
 * Builds WinForms list-box overlays for PDF form fields and writes the user's edits on all runtime
 * controls back into the PDF file. The create methods map a field's rectangle from PDF points onto
 * the rendered page image. They put the field's kind, tooltip, rectangle and name in a
 * semicolon-separated Tag, and record its starting value in _controlInfolist. Each save method
 * reopens _pdfFile, stamps one kind of control from _innerpic.Controls into the AcroFields through
 * an append-mode PdfStamper over a MemoryStream, and writes an audit record for each field whose
 * value differs from the recorded one, deduplicated through _controlList. It then overwrites
 * _pdfFile and clears that kind's dirty flag, so each save reads the file the previous one wrote.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using log4net.Config;
using System;

using System.Collections.Generic;    
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SysImg = System.Drawing.Image;
using ceTe.DynamicPDF.Rasterizer;
using System.Linq;

namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        /// <summary>
        /// Builds a plain ListBox over a PDF list field, fills it with display/export pairs,
        /// preselects the items whose export values appear in lstSelection, and records the first
        /// selected value as the audit baseline. The field rectangle arrives in PDF points with the
        /// origin at the bottom-left, and is converted to pixels on the rendered page with the
        /// origin at the top-left.
        /// </summary>
        private ListBox CreateListBoxControl(string fieldName, string[] lstSelection, string[] lstDisplay,
            string[] lstExportValues, iTextSharp.text.Rectangle fldPosition, bool multiSelect, string toolTip, Int32 tabIndex)
        {

            ListBox lstBox = new ListBox();

            try
            {
                lstBox.SelectedIndexChanged += lstBox_SelectedIndexChanged;
                lstBox.MouseEnter += lstBox_MouseEnter;
                lstBox.LostFocus += lstBox_LostFocus;
                lstBox.GotFocus += lstBox_GotFocus;

                lstBox.Visible = true;

                //compute the list box position
                int x, y, width, height;
                // The product is cast to int before the integer division, so the result truncates;
                // e.g. curPageWidth 1224 on a 612-point page with Left 100 gives 122400 / 612 =
                // 200 pixels.
                x = (int)(curPageWidth * fldPosition.Left) / (int)pageWidthIn72DPI;
                // PDF y grows upward, so the distance from the page top is pageHeight minus Top;
                // e.g. Top 700 on a 792-point page rendered 1584 pixels high gives 1584 * 92 / 792
                // = 184.
                y = (int)(curPageHeight * (pageHeightIn72DPI - fldPosition.Top)) / (int)pageHeightIn72DPI;
                width = (int)(curPageWidth * fldPosition.Width) / (int)pageWidthIn72DPI;
                height = (int)(curPageHeight * fldPosition.Height) / (int)pageHeightIn72DPI;               

                //set the list box properties
                String controlTag = string.Empty;

                if (multiSelect)
                {
                    // The Tag layout is mode;tooltip;left;bottom;right;top;fieldName. The save
                    // methods take the field name as the text after the last ';', so it must stay
                    // the final segment.
                    controlTag = "MultiSelect" + ";" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right
                       + ";" + fldPosition.Top + ";" + fieldName;
                }
                else
                {
                    controlTag = "SingleSelect" + ";" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right
                       + ";" + fldPosition.Top + ";" + fieldName;
                }

                lstBox.Tag = controlTag;
                lstBox.Items.Clear();

                //Add the fields
                if (lstDisplay != null)
                {
                    // lstExportValues is indexed by the display index, so it needs at least as
                    // many entries as lstDisplay. When lstDisplay is null the box stays empty and
                    // no selection is applied.
                    for (int i = 0; i < lstDisplay.Length; i++)
                    {
                        pListBoxItem item = new pListBoxItem();
                        item.itemText = lstDisplay[i];
                        item.itemValue = lstExportValues[i];
                        lstBox.Items.Add(item);
                    }

                    //Set the seleciton
                    for (int i = 0; i < lstBox.Items.Count; i++)
                    {
                        pListBoxItem listItem = lstBox.Items[i] as pListBoxItem;

                        // Matching is done on export values, not display text: with items
                        // ("Red","R") and ("Blue","B") and lstSelection {"B"}, only the second
                        // item is selected.
                        for (int j = 0; j < lstSelection.Length; j++)
                        {
                            if (listItem.itemValue == lstSelection[j])
                            {
                                lstBox.SetSelected(i, true);
                                break;
                            }
                        }
                    }
                }

                // The mode is applied after the preselection loop. While that loop runs, the
                // ListBox still has its default single-selection mode.
                if (multiSelect)
                    lstBox.SelectionMode = SelectionMode.MultiExtended;
                else
                    lstBox.SelectionMode = SelectionMode.One;

                // The box is widened by 2 pixels on each side and made 6 pixels taller than the
                // mapped field; e.g. a 200 x 20 field becomes a 204 x 26 control placed at (x-2,
                // y-2).
                lstBox.Left = (x - 2);
                lstBox.Top = (y - 2);
                lstBox.Width = (width + 4);
                lstBox.Height = (height + 6);

                // TabIndex comes from the caller so that keyboard order across the overlays
                // follows the order the caller assigns.
                lstBox.TabIndex = tabIndex;
                lstBox.TabStop = true;
                lstBox.UseTabStops = true;

                SetFontStyles(lstBox);

                // hack code so that height can accomodate less than character height
                lstBox.IntegralHeight = false;
                // Height is set again after IntegralHeight is turned off. Otherwise the box could
                // keep a height rounded to whole item rows rather than the mapped field height.
                lstBox.Height = (height + 6);

                // lstSelection[0] is read here even when lstDisplay is null, so callers pass at
                // least one entry. The value is only added when CheckControlExists returns false,
                // and SaveAllListBoxValues compares against it through GetPreviousControlValue.
                _CheckControlExists = CheckControlExists(fieldName, lstSelection[0]);

                if (!_CheckControlExists)
                    _controlInfolist.Add(fieldName, lstSelection[0]);

                // return the constructed list box
                return lstBox;
            }
            catch (Exception ex)
            {
                // On failure the problem is logged, ProblemInDocument is sent to the socket app
                // and the home screen is started. The partly built box is still returned, so
                // callers never get null.
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);

                SendPDFToSocketApp((int)PDFEvents.ProblemInDocument, true);
                StartHomeScreen();
                return lstBox;

            }
        }

        /// <summary>
        /// This method will creates the list box whenever required.
        /// Single or Multiselect 
        /// </summary>
        private CheckedListBox CreateCheckedListBoxControl(string fieldName, string[] lstSelection, string[] lstDisplay,
            string[] lstExportValues, iTextSharp.text.Rectangle fldPosition, bool multiSelect, string toolTip, Int32 tabIndex)
        {
            // Unlike CreateListBoxControl, the choice is carried by check marks rather than
            // highlight. The whole lstSelection array is stored as the baseline, and
            // SaveAllListBoxValues casts it back to string[].
            CheckedListBox lstBox = new CheckedListBox();
            
            try
            {
                lstBox.TabIndex = tabIndex;
                lstBox.SelectedIndexChanged += lstBox_SelectedIndexChanged;
                lstBox.MouseEnter += lstBox_MouseEnter;
                lstBox.LostFocus += lstBox_LostFocus;
                lstBox.GotFocus += lstBox_GotFocus;
                lstBox.Visible = true;

                //compute the list box position
                int x, y, width, height;
                // Same point-to-pixel mapping as in CreateListBoxControl; e.g. Height 10 points on
                // a 792-point page rendered 1584 pixels high gives 20 pixels.
                x = (int)(curPageWidth * fldPosition.Left) / (int)pageWidthIn72DPI;
                y = (int)(curPageHeight * (pageHeightIn72DPI - fldPosition.Top)) / (int)pageHeightIn72DPI;
                width = (int)(curPageWidth * fldPosition.Width) / (int)pageWidthIn72DPI;
                height = (int)(curPageHeight * fldPosition.Height) / (int)pageHeightIn72DPI;               

                //set the list box properties
                String controlTag =string.Empty;

                // The Tag keeps the same mode;tooltip;left;bottom;right;top;fieldName layout, so
                // both list-box kinds are parsed the same way when saving.
                if (multiSelect)
                {
                    controlTag = "MultiSelect" + ";" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right
                       + ";" + fldPosition.Top + ";" + fieldName;
                }
                else
                {
                    controlTag = "SingleSelect" + ";" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" + fldPosition.Right
                       + ";" + fldPosition.Top + ";" + fieldName;
                }

                lstBox.Tag = controlTag;
                lstBox.Items.Clear();

                //Add the fields
                if (lstDisplay != null)
                {
                    for (int i = 0; i < lstDisplay.Length; i++)
                    {
                        // Each display entry is paired with the export value at the same index, so
                        // lstExportValues must be at least as long as lstDisplay.
                        pListBoxItem item = new pListBoxItem();
                        item.itemText = lstDisplay[i];
                        item.itemValue = lstExportValues[i];
                        lstBox.Items.Add(item);
                       
                    }

                    //Set the seleciton
                    for (int i = 0; i < lstBox.Items.Count; i++)
                    {
                        pListBoxItem listItem = lstBox.Items[i] as pListBoxItem;

                        // An item is checked when its export value appears anywhere in
                        // lstSelection; e.g. {"R","G"} checks both Red and Green. The break stops
                        // at the first match for each item.
                        for (int j = 0; j < lstSelection.Length; j++)
                        {
                            if (listItem.itemValue == lstSelection[j])
                            {
                                lstBox.SetSelected(i, true);
                                // SaveAllListBoxValues reads CheckedItems, so the check mark, not
                                // the highlight, is what gets written back to the PDF.
                                lstBox.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }

                // CheckedListBox accepts only None or One as its SelectionMode, so multi-select
                // fields are still handled through check marks while the highlight stays single.
                lstBox.SelectionMode = SelectionMode.One;    

                // With CheckOnClick one click toggles an item's check. Without it the first click
                // would only highlight the item.
                lstBox.CheckOnClick = true;               

                // Same 2-pixel and 6-pixel margins as the plain list box, so both kinds line up
                // with the field border alike.
                lstBox.Left = (x - 2);
                lstBox.Top = (y - 2);
                lstBox.Width = (width + 4);
                lstBox.Height = (height + 6);

                SetFontStyles(lstBox);

                // hack code so that height can accomodate less than character height
                lstBox.IntegralHeight = false;

                // The full selection array becomes the baseline, unlike the plain list box, which
                // stores only its first value.
                _CheckControlExists = CheckControlExists(fieldName, lstSelection);

                if (!_CheckControlExists)
                    _controlInfolist.Add(fieldName, lstSelection);

                // return the constructed list box
                return lstBox;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);

                SendPDFToSocketApp((int)PDFEvents.ProblemInDocument, true);
                StartHomeScreen();
                return lstBox;
            }
        }

        /// <summary>
        /// Writes the state of every list box in _innerpic into the PDF's list fields and logs
        /// audit records for changed selections. It returns false if the stamper cannot be opened
        /// or anything throws, and true otherwise, including when no controls are present.
        /// </summary>
        private bool SaveAllListBoxValues()
        {
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    // The reader is opened with the open password when _secureWithOpenPwd is set;
                    // _encoding turns the password text into the bytes PdfReader expects.
                    _reader = null;
                    if (_secureWithOpenPwd)
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    else
                        _reader = new PdfReader(_pdfFile);

                    _memoryStream = null;

                    using (_memoryStream = new System.IO.MemoryStream())
                    {
                        _stamper = null;
                        try
                        {
                            // In append mode PdfStamper writes changes as an incremental update
                            // after the original bytes, so earlier revisions in the file are kept;
                            // '\0' leaves the PDF version unchanged.
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException dex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("SaveAllListBoxValues :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                            // Returning from inside the using block still disposes the memory
                            // stream, and the finally block below closes the reader.
                            return false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug(_err_msg_exception + ex.Message);
                            return false;
                        }

                        // _controlList holds the field names already audited in this pass, so a
                        // field backed by several controls yields one record.
                        _controlList.Clear();
                        for (int i = 0; i < _innerpic.Controls.Count; i++)
                        {
                            if (_innerpic.Controls[i] is CheckedListBox)
                            {
                                CheckedListBox lstBox = (CheckedListBox)_innerpic.Controls[i];
                                // The field name is the Tag text after the last ';'; e.g.
                                // "MultiSelect;tip;10;20;110;60;Colors" gives "Colors".
                                string listBoxName = lstBox.Tag.ToString().Substring(lstBox.Tag.ToString().LastIndexOf(";") + 1);
                                List<string> lstSelection = new List<string>();
                                string strCurrentValues = string.Empty;
                                string strPreviousValues = string.Empty;
                                // Export values go to the PDF, while display texts are joined for
                                // the audit text; e.g. checked Red and Blue give the selection
                                // {"R","B"} and the text "Red,Blue," before trimming.
                                foreach (pListBoxItem item in lstBox.CheckedItems)
                                {
                                    lstSelection.Add(item.itemValue);
                                    strCurrentValues = (strCurrentValues + (item._itemText + ","));
                                }

                                // Remove at LastIndexOf(',') cuts off the trailing comma, turning
                                // "Red,Blue," into "Red,Blue". The empty check skips this when
                                // nothing is checked.
                                if (!string.IsNullOrEmpty(strCurrentValues))
                                    strCurrentValues = strCurrentValues.Remove(strCurrentValues.LastIndexOf(','));

                                // SetListSelection takes the export values of all checked items,
                                // so a multi-select field receives every choice at once.
                                _stamper.AcroFields.SetListSelection(listBoxName, lstSelection.ToArray());

                                // The baseline is the array stored by CreateCheckedListBoxControl
                                // for this field name. With no entry, no audit record is made.
                                List<KeyValuePair<string, object>> itemlist = _controlInfolist.Where(
                                        itemdata => itemdata.Key == listBoxName).ToList();

                                if (itemlist.Count > 0)
                                {
                                    string[] previousValue = (string[])itemlist[0].Value;
                                    // CompareListBoxValues decides whether the baseline and
                                    // current selections match; a false result counts as a change.
                                    bool value = CompareListBoxValues(previousValue, lstSelection);

                                    if (!value)
                                    {
                                        if (!_controlList.Contains(listBoxName))
                                        {
                                            _controlList.Add(listBoxName);
                                            foreach (pListBoxItem item in lstBox.Items)
                                            {
                                                // The previous audit text is rebuilt from the items
                                                // whose export values were in the baseline, so it
                                                // lists display texts in list order, e.g. "Red".
                                                if (previousValue.Contains(item.itemValue))
                                                    strPreviousValues = (strPreviousValues + (item.itemText + ","));
                                            }

                                            if (!string.IsNullOrEmpty(strPreviousValues))
                                                strPreviousValues = strPreviousValues.Remove(strPreviousValues.LastIndexOf(','));

                                            // The record holds the display texts before and after,
                                            // e.g. "Red" and "Red,Blue".
                                            CreateAuditRecord(PageLevelEvents.ListSelectionChange, listBoxName,
                                                strPreviousValues, strCurrentValues);
                                        }
                                    }
                                }

                                lstSelection.Clear();
                                // When no item is highlighted, the value (/V) and selected-index
                                // (/I) entries are removed from the field's first value
                                // dictionary, so the stamped field keeps no selection.
                                if (lstBox.SelectedItems.Count == 0)
                                {
                                    iTextSharp.text.pdf.AcroFields.Item listItem = _stamper.AcroFields.GetFieldItem(listBoxName);
                                    iTextSharp.text.pdf.PdfDictionary itemDictionary = null;
                                    itemDictionary = listItem.GetValue(0);
                                    itemDictionary.Remove(iTextSharp.text.pdf.PdfName.V);
                                    itemDictionary.Remove(iTextSharp.text.pdf.PdfName.I);
                                }
                            }
                            else if (_innerpic.Controls[i] is ListBox)
                            {
                                // CheckedListBox derives from ListBox, so this branch is reached
                                // only by plain list boxes because the checked branch is tested
                                // first.
                                ListBox lstBox = (ListBox)_innerpic.Controls[i];
                                string listBoxName = lstBox.Tag.ToString().Substring(lstBox.Tag.ToString().LastIndexOf(";") + 1);
                                List<string> lstSelection = new List<string>();
                                // SelectedItems holds the highlighted items; for single-select
                                // boxes that is at most one.
                                foreach (pListBoxItem item in lstBox.SelectedItems)
                                {
                                    lstSelection.Add(item.itemValue);
                                }

                                // Only the first selected export value is written with SetField.
                                // With nothing selected the field is left to the removal step
                                // below.
                                if (lstSelection.Count > 0)
                                    _stamper.AcroFields.SetField(listBoxName, lstSelection[0].ToString());

                                // The baseline here is the single export value stored by
                                // CreateListBoxControl, or an empty string if none was recorded.
                                string value = GetPreviousControlValue(listBoxName);
                                string previousValueText = string.Empty;
                                if (lstSelection.Count > 0)
                                {
                                    // An audit record is made only when something is selected and
                                    // it differs from the baseline; e.g. baseline "A" and
                                    // selection "B" give a record from "A" to "B".
                                    if (lstSelection[0] != value)
                                    {
                                        if (!_controlList.Contains(listBoxName))
                                        {
                                            _controlList.Add(listBoxName);
                                            // The previous text is the export value of the item
                                            // matching the baseline, or an empty string when no
                                            // item has that value.
                                            List<pListBoxItem> previousItem = lstBox.Items.Cast<pListBoxItem>().Where(item => item.itemValue == value).ToList();
                                            if (previousItem.Count() > 0)
                                                previousValueText = previousItem[0].itemValue.ToString();
                                            CreateAuditRecord(PageLevelEvents.ListSelectionChange, listBoxName,
                                                previousValueText, lstSelection[0].ToString());
                                        }
                                    }
                                }

                                lstSelection.Clear();
                                // Clears /V and /I when nothing is selected, the same as for
                                // checked list boxes.
                                if (lstBox.SelectedItems.Count == 0)
                                {
                                    iTextSharp.text.pdf.AcroFields.Item listItem = _stamper.AcroFields.GetFieldItem(listBoxName);
                                    iTextSharp.text.pdf.PdfDictionary itemDictionary = null;
                                    itemDictionary = listItem.GetValue(0);
                                    itemDictionary.Remove(iTextSharp.text.pdf.PdfName.V);
                                    itemDictionary.Remove(iTextSharp.text.pdf.PdfName.I);
                                }
                            }
                        }

                        // make sure changes to the stamped PDF are finished
                        System.Threading.Thread.Sleep(500);

                        // Closing the stamper finishes the incremental update into the memory
                        // stream, so ToArray below sees the complete document.
                        if (_stamper != null)
                            _stamper.Close();
                        if (_reader != null)
                            _reader.Close();

                        // The whole in-memory result replaces _pdfFile on disk, and the next save
                        // method reads this new file.
                        System.IO.File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        // The dirty flag is cleared only after the file has been written; any
                        // earlier failure leaves it set.
                        _listBoxDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                return false;
            }
            finally
            {
                // On every exit path the reader is closed. The stamper is closed here only when no
                // XFA form is present, and the field is always reset to null.
                if (_stamper != null)
                {
                    if (!_XFAPresent)
                        _stamper.Close();

                    _stamper = null;
                }
                if (_reader != null)
                    _reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Detaches the runtime overlays from _innerpic, keeping other controls. It reports a
        /// failure through the socket app and the home screen, then returns false.
        /// </summary>
        private bool ReleaseAllRuntimeControls()
        {
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    // The loop runs from the last index down, so removing a control does not shift
                    // the indices still to be visited.
                    for (int i = _innerpic.Controls.Count; i > 0; i--)
                    {
                        // release the runtime control
                        Control cntTemp = _innerpic.Controls[i - 1];
                        if (_innerpic.Controls.Count > 0)
                        {
                            // Each control type is tested separately; CheckedListBox matches the
                            // ListBox test, so both list-box kinds are removed.
                            if (cntTemp is TextBox)
                                _innerpic.Controls.Remove(cntTemp);
                            if (cntTemp is CheckBox)
                                _innerpic.Controls.Remove(cntTemp);
                            if (cntTemp is MyRadioButton)
                                _innerpic.Controls.Remove(cntTemp);
                            if (cntTemp is ListBox)
                                _innerpic.Controls.Remove(cntTemp);
                            if (cntTemp is ComboBox)
                                _innerpic.Controls.Remove(cntTemp);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);

                SendPDFToSocketApp((int)PDFEvents.ProblemInDocument, true);
                StartHomeScreen();
                return false;
            }
        }

        /// <summary>
        /// Writes the selected option of each radio group into the PDF and audits changes. Only
        /// checked buttons are written, so a group with no checked button keeps its stored value.
        /// </summary>
        private bool SaveAllRadioBtnValues()
        {
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    _reader = null;
                    if (_secureWithOpenPwd)
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    else
                        _reader = new PdfReader(_pdfFile);

                    _memoryStream = null;

                    using (_memoryStream = new System.IO.MemoryStream())
                    {
                        _stamper = null;
                        try
                        {
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException dex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("SaveAllRadioBtnValues :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug(_err_msg_exception + ex.Message);
                            return false;
                        }

                        _controlList.Clear();

                        // Every checked button writes its field; two checked buttons with the same
                        // field name would each call SetField, the later one last.
                        for (int i = 0; i < _innerpic.Controls.Count; i++)
                        {
                            if (_innerpic.Controls[i] is MyRadioButton)
                            {
                                MyRadioButton btn = (MyRadioButton)_innerpic.Controls[i];
                                if (btn.Checked)
                                {
                                    // get the value from the tag of the control.
                                
                                    string fieldName = btn.Tag.ToString().Substring(btn.Tag.ToString().LastIndexOf(";") + 1);
                                    // populate the value
                                    string fieldValue = btn.Tag.ToString().Substring(0, btn.Tag.ToString().IndexOf(";"));

                                    // With an XFA form the button's exportValue is written;
                                    // otherwise the value from the Tag is used.
                                    if (this._XFAPresent)
                                    {
                                        // Substring(1) drops the first character of the stored
                                        // value; e.g. "/2" is written as "2".
                                        _stamper.AcroFields.SetField(fieldName, btn.exportValue.Substring(1));
                                        string values = GetPreviousControlValue(fieldName);
                                        // The baseline and the new value are compared after
                                        // dropping their first characters, and only when both are
                                        // non-empty; e.g. "/1" against "/2" records "1" to "2".
                                        if (!string.IsNullOrEmpty(btn.exportValue) && !string.IsNullOrEmpty(values) && 
                                            (values.Substring(1) != btn.exportValue.Substring(1)))
                                        {
                                            if (!_controlList.Contains(fieldName))
                                            {
                                                _controlList.Add(fieldName);
                                                CreateAuditRecord(PageLevelEvents.RadioButtonSelectionChange, fieldName,
                                                    values.Substring(1), btn.exportValue.Substring(1));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _stamper.AcroFields.SetField(fieldName, fieldValue.Substring(1));
                                        string values = GetPreviousControlValue(fieldName);
                                        // Same rule for the Tag value: a field with no recorded
                                        // baseline yields no audit record.
                                        if (!string.IsNullOrEmpty(fieldValue) && !string.IsNullOrEmpty(values) &&
                                            (values.Substring(1) != fieldValue.Substring(1)))
                                        {
                                            if (!_controlList.Contains(fieldName))
                                            {
                                                _controlList.Add(fieldName);
                                                CreateAuditRecord(PageLevelEvents.RadioButtonSelectionChange, fieldName, 
                                                    values.Substring(1), fieldValue.Substring(1));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // make sure changes to the stamped PDF are finished
                        System.Threading.Thread.Sleep(500);

                        if (_stamper != null)
                            _stamper.Close();
                        if (_reader != null)
                            _reader.Close();

                        System.IO.File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        // Marks the radio buttons as saved once the new file bytes are on disk.
                        _radioBtnDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                return false;
            }
            finally
            {
                if (_stamper != null)
                {
                    if (!_XFAPresent)
                        _stamper.Close();

                    _stamper = null;
                }
                if (_reader != null)
                    _reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Returns the baseline recorded for a control name by calling ToString on the first
        /// matching entry, or an empty string when there is none. Entries stored as string[] would
        /// give the array's type name, so the checked-list path reads its arrays directly.
        /// </summary>
        private string GetPreviousControlValue(string controlName)
        {
            List<KeyValuePair<string, object>> itemlist = _controlInfolist.Where(
                    item => item.Key == controlName).ToList();

            if (itemlist.Count > 0)
            {
                string previousValue = itemlist[0].Value.ToString();
                return previousValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes checkbox states into the PDF in two passes. The first pass resolves each field
        /// once through ProcessCheckBoxesWithName, which tags every checkbox of that field with the
        /// "Processed" name suffix. The second pass clears those names.
        /// </summary>
        private bool SaveAllCheckBoxValues()
        {
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    _reader = null;
                    if (_secureWithOpenPwd)
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    else
                        _reader = new PdfReader(_pdfFile);

                    // For XFA documents the template's name-to-node map is taken from TemplateSom,
                    // so ProcessCheckBoxesWithName can read each field's on and off values.
                    // Otherwise the map stays null.
                    IDictionary<string, XmlNode> name2nodepairs = null;
                    if (_XFAPresent
                        && null != ((iTextSharp.text.pdf.XfaForm.Xml2Som)_xfaform.TemplateSom).Name2Node)
                    {
                        name2nodepairs = ((iTextSharp.text.pdf.XfaForm.Xml2Som)_xfaform.TemplateSom).Name2Node;
                    }

                    _memoryStream = null;

                    using (_memoryStream = new System.IO.MemoryStream())
                    {
                        _stamper = null;
                        try
                        {
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException dex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("SaveAllCheckBoxValues :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug(_err_msg_exception + ex.Message);
                            return false;
                        }

                        // _controlList is cleared before the first pass so each field is audited
                        // at most once in this save.
                        _controlList.Clear();
                        for (int i = 0; i < _innerpic.Controls.Count; i++)
                        {
                            if (_innerpic.Controls[i] is CheckBox)
                            {
                                CheckBox chkbox = (CheckBox)_innerpic.Controls[i];

                                // A checkbox that already carries the suffix was handled as part
                                // of an earlier field in this pass, so it is skipped.
                                if (!chkbox.Name.EndsWith("Processed"))       // Ignore Processed checkboxes
                                {
                                    // get the value from the tag of the control.                                                                
                                    string fieldName = chkbox.Tag.ToString().Substring(chkbox.Tag.ToString().LastIndexOf(";") + 1);

                                    // The returned value starts with a character that is dropped
                                    // before writing; e.g. "/Off" is written as "Off".
                                    string value = ProcessCheckBoxesWithName(_stamper, fieldName, name2nodepairs);

                                    // set the value
                                    _stamper.AcroFields.SetField(fieldName, value.Substring(1));

                                    string values = GetPreviousControlValue(fieldName);
                                    // Comparison drops the first character of both sides and needs
                                    // a recorded baseline; e.g. "/Off" against "/Yes" records
                                    // "Off" to "Yes".
                                    if (!string.IsNullOrEmpty(values) && (Convert.ToString(values).Substring(1) != value.Substring(1)))
                                    {
                                        if (!_controlList.Contains(fieldName))
                                        {
                                            _controlList.Add(fieldName);
                                            CreateAuditRecord(PageLevelEvents.CheckBoxSelectionChange, fieldName,
                                                    Convert.ToString(values).Substring(1), value.Substring(1));
                                            // Drops the recorded baseline once a change is
                                            // audited, so later calls to GetPreviousControlValue
                                            // return an empty string and produce no further record
                                            // for this field.
                                            _controlInfolist.Remove(fieldName);
                                        }
                                    }
                                }
                            }
                        }
                        // The second pass sets the name of each marked checkbox to an empty
                        // string, not to its old name without the suffix, so the next save starts
                        // with no checkbox marked.
                        _controlList.Clear();
                        for (int i = 0; i < _innerpic.Controls.Count; i++)
                        {
                            if (_innerpic.Controls[i] is CheckBox)
                            {
                                CheckBox chkbox = (CheckBox)_innerpic.Controls[i];

                                if (chkbox.Name.EndsWith("Processed")) // Reset the processed checkboxes
                                {
                                    chkbox.Name = String.Empty;
                                }
                            }
                        }

                        // make sure changes to the stamped PDF are finished
                        System.Threading.Thread.Sleep(500);

                        if (_stamper != null)
                            _stamper.Close();
                        if (_reader != null)
                            _reader.Close();

                        System.IO.File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        // Clears the checkbox dirty flag once the rewritten file is on disk.
                        _chkBoxDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                return false;
            }
            finally
            {
                if (_stamper != null)
                {
                    if (!_XFAPresent)
                        _stamper.Close();

                    _stamper = null;
                }
                if (_reader != null)
                    _reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Method to get the proper value of checkbox based on the number of checkboxes with the same name
        /// </summary>
        private string ProcessCheckBoxesWithName(PdfStamper _stamper, String chkBoxName, IDictionary<string, XmlNode> name2nodepairs)
        {
            // Finds the single value for a checkbox field shared by several controls and appends
            // "Processed" to each matching control's name. Without XFA, the last checked box's Tag
            // value wins, and "/Off" is returned when none is checked. With XFA, the on value is
            // returned if any box is checked, otherwise the template's off value.
            try
            {
                int count = 0;
                String fieldValue = string.Empty;

                // Every control in _innerpic is matched by the Tag text after its last ';'. A
                // matching control is cast to CheckBox, and any exception is caught below.
                for (int i = 0; i < _innerpic.Controls.Count; i++)
                {
                    // get the value from the tag
                    if (_innerpic.Controls[i].Tag.ToString().Substring(_innerpic.Controls[i].Tag.ToString().LastIndexOf(";") + 1) == chkBoxName)
                    {
                        string exportValue = string.Empty;
                        string styledOffValue = string.Empty;

                        if (_XFAPresent)
                        {
                            CheckBox chk = (CheckBox)_innerpic.Controls[i];

                            string[] retValues = GetFieldsValues(name2nodepairs, chkBoxName);
                            // When the template lists item values, index 0 becomes the checked
                            // value and index 1 the unchecked value, each with "/" added in front.
                            // Otherwise the Tag value and "/Off" are used.
                            if (retValues[0] != null)
                            {
                                exportValue = "/" + retValues[0];
                                styledOffValue = "/" + retValues[1];
                            }
                            else
                            {
                                exportValue = chk.Tag.ToString().Substring(0, chk.Tag.ToString().IndexOf(";"));
                                styledOffValue = "/Off";
                            }

                            // Once any box is checked, count is above zero and later unchecked
                            // boxes no longer overwrite the value; e.g. unchecked, checked,
                            // unchecked gives the on value.
                            if (chk.Checked)
                            {
                                count++;
                                fieldValue = exportValue;
                            }
                            else if (count == 0)
                            {
                                fieldValue = styledOffValue;
                            }
                            chk.Name = chk.Name + "Processed";
                        }
                        else
                        {
                            CheckBox chk = (CheckBox)_innerpic.Controls[i];

                            // Without XFA only checked boxes set fieldValue, so with two checked
                            // boxes the later one in control order wins.
                            if (chk.Checked)
                            {
                                count++;
                                fieldValue = chk.Tag.ToString().Substring(0, chk.Tag.ToString().IndexOf(";"));
                            }
                            chk.Name = chk.Name + "Processed";
                        }
                    }
                }

                // With XFA, fieldValue is already the on or off value, or empty when no control
                // matched.
                if (_XFAPresent)
                    return fieldValue;

                if (count != 0)
                    return fieldValue;

                // Without XFA, a field with no checked box is written as "Off" after the caller
                // drops the first character.
                return "/Off";
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);

                SendPDFToSocketApp((int)PDFEvents.ProblemInDocument, true);
                StartHomeScreen();
                // After logging and reporting the problem, "/Off" is returned so the caller still
                // writes the field as unchecked.
                return "/Off";

            }
        }

        /// <summary>
        /// Reads the text values listed under the template node's "items" element for a field name.
        /// It returns a three-slot array filled in order, leaves the slots null when the field is
        /// not in the map or has no items element, and returns null when the mapped node itself is
        /// null.
        /// </summary>
        string[] GetFieldsValues(IDictionary<string, XmlNode> name2nodepairs, string chkBoxName)
        {
            string[] retValues = new string[3];
            try
            {
                if (null != name2nodepairs && name2nodepairs.ContainsKey(chkBoxName))
                {
                    XmlNode node = name2nodepairs[chkBoxName];
                    if (node == null) return null;
                    for (XmlNode n = node.FirstChild; n != null; n = n.NextSibling)
                    {
                        if (n.NodeType != XmlNodeType.Element)
                            continue;
                        // Only the first element child named "items" is used; the loop returns as
                        // soon as it is found.
                        if (n.LocalName == "items")
                        {
                            int nCount = 0;
                            foreach (XmlNode subNode in n.ChildNodes)
                            {
                                // Child texts fill slots 0, 1 and 2 in order. A fourth child makes
                                // the index go out of range, and the catch returns the slots
                                // filled so far.
                                retValues[nCount] = subNode.InnerText.ToString();
                                nCount = nCount + 1;
                            }
                            return retValues;
                        }
                    }
                }
            }
            catch
            {
                return retValues;
            }

            return retValues;
        }

        /// <summary>
        /// This method will save the values of all the text box controls
        /// 
        /// </summary>
        private bool SaveAllTextBoxValues()
        {

            // Writes the text of every TextBox into the PDF field named by its Tag and audits each
            // field whose text differs from the baseline. A field with no baseline compares
            // against an empty string, so entering "abc" records "" to "abc".
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    _reader = null;
                    if (_secureWithOpenPwd)
                        _reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                    else
                        _reader = new PdfReader(_pdfFile);

                    _memoryStream = null;

                    using (_memoryStream = new System.IO.MemoryStream())
                    {
                        _stamper = null;
                        try
                        {
                            _stamper = new PdfStamper(_reader, _memoryStream, '\0', true);
                        }
                        catch (DocumentException dex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("SetAllTextBoxValues :: Problem in reading the document :: EXCEPTION = " + dex.Message);
                            return false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug(_err_msg_exception + ex.Message);
                            return false;
                        }
                       
                        string fldName;
                        _controlList.Clear();
                        for (int i = 0; i < _innerpic.Controls.Count; i++)
                        {
                            if (_innerpic.Controls[i] is TextBox)
                            {
                                // get the actual fieldname
                                TextBox tbField = (TextBox)_innerpic.Controls[i];
                                fldName = tbField.Tag.ToString().Substring(tbField.Tag.ToString().LastIndexOf(";") + 1);
                               
                                _stamper.AcroFields.SetField(fldName, tbField.Text);
                                string values = GetPreviousControlValue(fldName);
                                // The comparison is exact, so a change of case or whitespace alone
                                // also creates an audit record.
                                if (values != tbField.Text)
                                {
                                    if (!_controlList.Contains(fldName))
                                    {
                                        _controlList.Add(fldName);
                                        CreateAuditRecord(PageLevelEvents.TextBoxChange, fldName,
                                            values, tbField.Text.ToString());
                                    }
                                }
                            }
                        }                        

                        // make sure changes to the stamped PDF are finished
                        System.Threading.Thread.Sleep(500);

                        if (_stamper != null)
                            _stamper.Close();
                        if (_reader != null)
                            _reader.Close();

                        System.IO.File.WriteAllBytes(_pdfFile, _memoryStream.ToArray());
                        // Clears the text-box dirty flag once the file has been rewritten.
                        _textBoxDirty = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                return false;
            }
            finally
            {
                if (_stamper != null)
                {
                    if (!_XFAPresent)
                        _stamper.Close();

                    _stamper = null;
                }
                if (_reader != null)
                    _reader.Close();
            }

            return true;
        }

        /// <summary>
        /// Saves text annotations edited in the overlays. Only text boxes named exactly
        /// "TextAnnotUpdated" are sent to UpdateTextAnnotation. The first failure returns false,
        /// which leaves later annotations, the names and the dirty flag unchanged.
        /// </summary>
        private bool SaveAllTextAnnotValues()
        {
            try
            {
                if (_innerpic.Controls.Count > 0)
                {
                    int i;
                    TextBox tbAnnot;

                    for (i = 0; i < _innerpic.Controls.Count; i++)
                    {
                        if (_innerpic.Controls[i] is TextBox)
                        {
                            tbAnnot = (TextBox)_innerpic.Controls[i];
                            if (tbAnnot.Name != "TextAnnotUpdated")
                                continue;

                            // Tag segments 2 to 5 hold the rectangle (left, bottom, right, top)
                            // and segment 6 holds the content passed to UpdateTextAnnotation, so
                            // the Tag needs at least seven segments.
                            string[] annotFieldValues = tbAnnot.Tag.ToString().Split(';');
                            string fieldLeft = annotFieldValues[2];
                            string fieldbottom = annotFieldValues[3];
                            string fieldright = annotFieldValues[4];
                            string fieldTop = annotFieldValues[5];
                            string fieldContent = annotFieldValues[6];

                            // Numbers are parsed with the document's culture, and the rectangle is
                            // shrunk by adding 1 to left and bottom and taking 2 from right and
                            // top; e.g. 100,200,300,250 becomes 101,201,298,248.
                            PdfRectangle annotPosition = new PdfRectangle(float.Parse(fieldLeft, _pDocCulture) + 1, float.Parse(fieldbottom, _pDocCulture) + 1,
                                float.Parse(fieldright, _pDocCulture) - 2, float.Parse(fieldTop, _pDocCulture) - 2);

                            bool value = UpdateTextAnnotation(fieldContent, tbAnnot.Text, annotPosition, tbAnnot);

                            if (!value)
                                return false;
                        }
                    }

                    // A second loop resets the marker names only after every update has succeeded,
                    // so a failed save keeps the boxes marked for the next attempt.
                    for (i = 0; i < _innerpic.Controls.Count; i++)
                    {
                        if (_innerpic.Controls[i] is TextBox)
                        {
                            tbAnnot = (TextBox)_innerpic.Controls[i];
                            if (tbAnnot.Name.EndsWith("TextAnnotUpdated"))
                            {
                                tbAnnot.Name = String.Empty;
                            }
                        }
                    }

                    // This method does not open a stamper itself. The dirty flag is cleared once
                    // UpdateTextAnnotation has succeeded for every marked box.
                    _textAnnotDirty = false;
                }

                if (log.IsDebugEnabled)
                    log.Debug("All the text annotations are saved successfully.");

                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug(_err_msg_exception + ex.Message);
                return false;
            }
        }
    }
}
