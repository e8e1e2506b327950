/*
 * Handles user input on the PDF signing form: pen or mouse strokes on the page picture box
 * _innerpic, page navigation, zoom, scrolling, and the form-field controls laid over the page
 * image. Each field control carries a semicolon-separated Tag. Its first segment is a field type,
 * its second is tooltip text and its last is a group key, and the lost-focus handlers copy a value
 * to every sibling control with the same key. Edits set a per-kind dirty flag, call SetDirtyFlag
 * and enable btnClear unless _automaticallyConfirmSign is set. Dialogs go through _dlgMessage,
 * which is created on demand, shown after CloseNoDriverMode and nulled after each ShowDialog. Most
 * handlers that catch exceptions log them, send a Cancel result through SendPDFToSocketApp and
 * return to the home screen.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using System.Windows.Forms;
using Microsoft.Win32;
using SigUtil;
using iTextSharp.text;
using iTextSharp.text.pdf;

using iTextSharp.text.xml;
using log4net;
using log4net.Config;

namespace sytaNor
{
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        #region "event handlers"

        /// <summary>
        /// The event handler for the mouse move event on the innerpic box -  used to implement the scroll up and down buttons
        /// As the user is drawing in the window it nocks the scroll buttons to the scroll position and the resets the 
        /// tablet location 
        /// </summary>
        private void _innerpic_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Scroll-button state is refreshed on every move, so the buttons follow the panel
            // position while the user draws or scrolls by other means.
            try
            {
                // Raises the form above other windows each time the pointer moves over the page.
                this.BringToFront();
                // Button state is only recomputed when the form is wider than it is tall; in
                // portrait the buttons keep whatever state was set before.
                if (this.Width > this.Height)
                {
                    Point mAutoScrollPosition = _pnlDefaultPanel.AutoScrollPosition;
                    // AutoScrollPosition reports negative coordinates once the panel has scrolled,
                    // so negating Y gives the scroll offset as a positive number of pixels.
                    int offsetY = -mAutoScrollPosition.Y;
                    // An offset of 0 means the panel is at the top, so there is nothing to scroll
                    // up to.
                    if (offsetY == 0)
                        btnScrollUp.Enabled = false;
                    else
                        btnScrollUp.Enabled = true;

                    // The scrollable overflow is the image height minus the visible panel height,
                    // plus one scroll step of _screenDPIX pixels.
                    int fullPageSize = _innerpic.Height - _pnlDefaultPanel.Height + Convert.ToInt32(_screenDPIX);

                    // Down stays enabled while one more step still fits. For example, with an
                    // image 3000 high, a panel 800 high and _screenDPIX 96, fullPageSize is 2296;
                    // at offset 2200, 2200 + 96 is not below 2296, so Down is disabled.
                    if (((offsetY + _screenDPIX) < fullPageSize))
                        btnScrollDown.Enabled = true;
                    else
                        btnScrollDown.Enabled = false;
                }

                // Without the PDF on disk the move is not recorded as part of a stroke.
                if (!File.Exists(_pdfFile))
                    return;

                // A move only counts once the button is already down (bInnerPicMouseDown). Events
                // at X or Y equal to 0 are ignored, so a stroke touching the left or top edge does
                // not start a drag.
                if (bInnerPicMouseDown && e.X != 0 && e.Y != 0)
                    bInnerPicMouseMove = true;
            }
            catch (Exception ex)
            {
                // If the picture box is already gone, the exception is swallowed without
                // cancelling the session.
                if (_innerpic == null)
                    return;

                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                // Any failure while tracking the pen abandons the signing session: the caller is
                // told it was cancelled and the form returns to the home screen.
                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// The event handler for the mouse up event on the innerpic box - on the signing screen - as the user draws
        /// signatures on the canvas
        /// </summary>
        private void _innerpic_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Completes a stroke started by the mouse-down handler and flagged by
            // _innerpic_MouseMove. It is turned into a start/end pair only when both flags are
            // set.
            try
            {
                // With no PDF file on disk the release is ignored and no coordinates are stored.
                if (!File.Exists(_pdfFile))
                    return;

                // Converts the release point from image pixels to PDF points at 72 per inch. For
                // example, e.X = 300 with _imageDPI = 150 gives _X2 = 144.
                _X2 = (e.X * 72) / _imageDPI;
                _Y2 = (e.Y * 72) / _imageDPI;

                // A click without any movement leaves bInnerPicMouseMove false, so no end point is
                // processed and both flags stay as they were.
                if (e.X != 0 && e.Y != 0 && bInnerPicMouseDown && bInnerPicMouseMove)
                {
                    // Logged unconditionally at debug level, unlike the guarded exception logging
                    // below.
                    log.Debug("Mouse Up X: " + e.X + " Y: " + e.Y + " Delta: " + e.Delta);
                    // endP holds the release point in screen pixels, while _X2/_Y2 hold it in
                    // points; ProcessStartEndPts works from the stored pair.
                    endP = new Point(e.X, e.Y);
                    ProcessStartEndPts();
                    // Both flags are reset only after processing, so the next stroke needs a fresh
                    // mouse-down and move.
                    bInnerPicMouseMove = false;
                    bInnerPicMouseDown = false;
                }
            }
            catch (Exception ex)
            {
                // A null picture box means the form is being torn down, so the error is dropped
                // silently.
                if (_innerpic == null)
                    return;

                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                // A failure while finishing a stroke is treated like a user cancel: the result is
                // returned and the home screen is shown.
                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// the event handler for the double click event on the innerpic event - on the show comments screen
        /// </summary>
        private void _innerpic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Guards against a double click arriving after the page picture box has been released.
            if (_innerpic == null)
                return;

            // Passes the raw pixel position; ShowComments is left to decide which comment, if any,
            // lies under it.
            ShowComments(e.X, e.Y);
        }

        /// <summary>
        /// The event handler for the click event on the previous bitmap button
        /// Used to navigate to the previous page bitmap image
        /// </summary>
        private void btnPreviousPage_Click(System.Object sender, System.EventArgs e)
        {
            // The on-screen keyboard is hidden before the page changes so it does not cover the
            // new page.
            HideSoftKeyBoard();

            // Page numbers here are zero-based. Nothing happens on the first page (0) or if the
            // current index has somehow passed the last page.
            if (_currentPageNumber <= (_totalPagesCount - 1) && _currentPageNumber > 0)
            {
                // Moving focus to the label first makes any field being edited lose focus, so its
                // lost-focus handler copies its value to grouped fields before the page is
                // redrawn.
                lblInformation.Focus();
                btnPreviousPage.Select();
                // The audit record uses one-based page numbers, so the page being left is captured
                // before the index changes.
                string fromPage = Convert.ToString(_currentPageNumber + 1);
                // _currentPageNumber and _pageNumber are kept equal here; both take the
                // decremented _pageNumber.
                _currentPageNumber = _pageNumber = _pageNumber - 1;
                DrawImageForPage();
                // For example, leaving index 3 logs navigation from page "4" to page "3".
                CreateAuditRecord(PageLevelEvents.PageNavigation, "", fromPage, Convert.ToString(_currentPageNumber + 1));
                // _absolutePageNumber is moved in step with the index but is kept separately.
                _absolutePageNumber--;
                // Both buttons are re-enabled while not on the first page; arriving at page 0
                // leaves their state unchanged here.
                if (_currentPageNumber > 0)
                {
                    btnNextPage.Enabled = true;
                    btnPreviousPage.Enabled = true;
                }

            }
        }

        /// <summary>
        /// The event handler for the click event on the next bitmap button - used to navigate to the next page.
        /// </summary>
        private void btnNextPage_Click(System.Object sender, System.EventArgs e)
        {
            // Hides the keyboard and any open comments window before the page image is replaced.
            HideSoftKeyBoard();

            if (_showCommentsFrm != null)
                _showCommentsFrm.Hide();

            // Advances only while a later page exists; on the last page the click just returns
            // focus to the page.
            if (_pageNumber < (_totalPagesCount - 1))
            {
                lblInformation.Focus();
                btnNextPage.Select();
                // Both page counters move together, as in btnPreviousPage_Click.
                _currentPageNumber = _pageNumber = _pageNumber + 1;
                DrawImageForPage();
                // After the increment, _currentPageNumber equals the old one-based page number.
                // Moving from index 2 to 3 therefore logs from "3" to "4".
                CreateAuditRecord(PageLevelEvents.PageNavigation, "", _currentPageNumber.ToString(), Convert.ToString(_currentPageNumber + 1));
                _absolutePageNumber++;
            }
            // Focus goes back to the page picture box whether or not the page changed.
            _innerpic.Focus();
        }

        #region "Text Box Event Handlers"

        /// <summary>
        /// event handler for when the focus if lost from the text box.
        /// New values are updated for all the matching text boxes specified by the tag value
        /// </summary>
        private void txtBox_LostFocus(object sender, System.EventArgs e)
        {
            // Group synchronisation runs only on the signing screen; elsewhere losing focus does
            // nothing.
            try
            {
                if (!_SigningScreen)
                    return;

                TextBox txt1 = (TextBox)sender;

                // The group key is everything after the last semicolon of the Tag. For example,
                // "Singleline;Name;grp1" gives "grp1".
                string txt1Tag = txt1.Tag.ToString().Substring(txt1.Tag.ToString().LastIndexOf(";") + 1);

                // Every TextBox on the page with the same key receives this box's text, including
                // the sender itself. This keeps a field that appears several times in one document
                // consistent.
                for (int i = 0; i < _innerpic.Controls.Count; i++)
                {
                    if (_innerpic.Controls[i] is TextBox)
                    {
                        TextBox txt2 = (TextBox)_innerpic.Controls[i];
                        string txt2Tag = txt2.Tag.ToString().Substring(txt2.Tag.ToString().LastIndexOf(";") + 1);

                        if (txt1Tag == txt2Tag)
                        {
                            txt2.Text = txt1.Text;
                        }
                    }
                }

                // After an edit, SetCurrentScrollPosition is called so the view stays where the
                // user was typing.
                if (_textBoxDirty)
                {
                    SetCurrentScrollPosition();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Tooltip for the text box when hovering the mouse
        /// </summary>
        private void txtBox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Tooltips for text boxes are shown only on the signing screen.
                if (!_SigningScreen)
                    return;

                TextBox txt1 = (TextBox)sender;
                int time = 500;
                // A new ToolTip is created on every mouse enter and shown for 500 ms, 20 pixels
                // above the box.
                ToolTip tt = new ToolTip();
                // The tooltip text is the second Tag segment. "Singleline;Name;grp1" shows "Name".
                // A Tag with fewer than two semicolons makes Substring throw, which ends in the
                // cancel path below.
                string txt1Tag = txt1.Tag.ToString().Substring(txt1.Tag.ToString().IndexOf(";") + 1);
                tt.Show(txt1Tag.Substring(0, txt1Tag.IndexOf(";")), txt1, 0, -20, time);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Event handler for the key down events - for the text boxes on the signing screen
        /// As soon as the user has drawn there is no need to check for those boxes again
        /// The screen is marked dirty and on the save or the scroll the screen is scrolled back to same position
        /// </summary>
        private void txtBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Keystrokes outside the signing screen neither mark the form dirty nor block
                // keys.
                if (!_SigningScreen)
                    return;

                // _textBoxDirty tells txtBox_LostFocus to restore the scroll position after
                // syncing.
                _textBoxDirty = true;

                // When signing is confirmed automatically, Clear stays disabled even after an
                // edit.
                if (_automaticallyConfirmSign)
                    btnClear.Enabled = false;
                else
                    btnClear.Enabled = true;

                // SetDirtyFlag is called after the per-kind flag, for every kind of field edit in
                // this file.
                SetDirtyFlag();

                TextBox txt1 = (TextBox)sender;
                // The first Tag segment is the field type; only the exact value "Singleline" is
                // handled specially.
                string newTxt1Tag = (txt1.Tag.ToString().Substring(0, txt1.Tag.ToString().IndexOf(";")));
                // Enter is swallowed in single-line fields so it cannot add a line break.
                if (newTxt1Tag == "Singleline" && e.KeyCode == Keys.Return)
                    e.SuppressKeyPress = true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }
        #endregion

        #region "CheckBox Event Handlers"

        /// <summary>
        /// The event handler for the click event on the check box
        /// All the check boxes are checked in the function CheckBoxClicked that are part of the same group
        /// </summary>
        private void chkbox_Click(System.Object sender, System.EventArgs e)
        {
            // Unlike the text-box handlers, this has no signing-screen check and no exception
            // handler, so any click marks the form dirty.
            _chkBoxDirty = true;

            if (_automaticallyConfirmSign)
                btnClear.Enabled = false;
            else
                btnClear.Enabled = true;

            SetDirtyFlag();

            // CheckBoxClicked receives the clicked box and handles the other boxes in its group.
            CheckBox chk = (CheckBox)sender;
            CheckBoxClicked(chk);
        }

        /// <summary>
        /// Tooltip for the check boxes when hovering the mouse over them.
        /// </summary>
        private void chkbox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Check-box tooltips are shown on any screen, since there is no _SigningScreen
                // test here.
                CheckBox chk = (CheckBox)sender;
                int time = 500;
                ToolTip tt = new ToolTip();

                // Takes the text between the first and second semicolons of the Tag, as for text
                // boxes; a malformed Tag throws into the cancel path.
                string newTag = chk.Tag.ToString().Substring(chk.Tag.ToString().IndexOf(";") + 1);
                tt.Show(newTag.Substring(0, newTag.IndexOf(";")), chk, 0, -20, time);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }
        #endregion

        #region "Radio Button Event Handlers"

        /// <summary>
        /// Event handler for the mouse enter event for the radio buttons
        /// Used to show the tooltip
        /// </summary>
        private void RadioBtn_MouseEnter(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The sender must be the MyRadioButton type; any other control would fail the cast
                // and cancel the session.
                MyRadioButton radioBtn = (MyRadioButton)sender;
                int time = 500;
                ToolTip tt = new ToolTip();
                // Same tooltip rule as the other fields: the second Tag segment is shown for 500
                // ms.
                string newTag = radioBtn.Tag.ToString().Substring(radioBtn.Tag.ToString().IndexOf(";") + 1);
                tt.Show(newTag.Substring(0, newTag.IndexOf(";")), radioBtn, 0, -20, time);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Event handler for the radio button click event
        /// Dirty screen is set on the radio button click, and all the other radio buttons part of the same
        /// group will be selected
        /// </summary>
        private void RadioBtn_Click(System.Object sender, System.EventArgs e)
        {
            // Marks the form dirty before RadioButtonClicked updates the group, whether or not the
            // selection actually changed.
            _radioBtnDirty = true;

            if (_automaticallyConfirmSign)
                btnClear.Enabled = false;
            else
                btnClear.Enabled = true;

            SetDirtyFlag();

            MyRadioButton radioBtn = (MyRadioButton)sender;
            // RadioButtonClicked receives the clicked button and handles the other buttons in its
            // group.
            RadioButtonClicked(radioBtn);
        }
        #endregion

        #region "ListBox Event Handlers"

        /// <summary>
        /// Event Handler for the listbox Selected Index event on all the list boxes on the canvas
        /// </summary>
        private void lstBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Selection changes are ignored while _createListBoxCtrl is set.
            if (!_createListBoxCtrl)
            {
                // _listBoxDirty later tells lstBox_LostFocus to restore the scroll position.
                _listBoxDirty = true;
                if (_automaticallyConfirmSign)
                    btnClear.Enabled = false;
                else
                    btnClear.Enabled = true;
                SetDirtyFlag();
            }
        }

        /// <summary>
        /// Tooltip for the listbox when hovering the mouse
        /// </summary>
        private void lstBox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            try
            {
                // List boxes show their tooltip on any screen, as check boxes do.
                ListBox lstBox = (ListBox)sender;
                int time = 500;
                ToolTip tt = new ToolTip();
                // Tooltip text is again the second Tag segment.
                string newTag = lstBox.Tag.ToString().Substring(lstBox.Tag.ToString().IndexOf(";") + 1);
                tt.Show(newTag.Substring(0, newTag.IndexOf(";")), lstBox, 0, -20, time);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Event handler for the lost Focus event for the list box - when the focus is lost - all the matched list
        /// boxes with the same tag values as the one on the focus are selected
        /// </summary>
        private void lstBox_LostFocus(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The exact runtime type name decides the mode: a plain ListBox is single-select,
                // and any subclass such as CheckedListBox is treated as multi-select.
                if (sender.GetType().Name == "ListBox")
                    _lstMultiSelect = false;
                else
                    _lstMultiSelect = true;

                // The checked-list path runs only when _isNotPC is set. Otherwise even a
                // CheckedListBox goes through the plain ListBox branch, which works because
                // CheckedListBox derives from ListBox.
                if (_isNotPC && _lstMultiSelect)
                {
                    CheckedListBox lstBox1 = (CheckedListBox)sender;
                    // Appending "Processed" to the sender's name marks it, so the loop below skips
                    // it and any other control already marked.
                    lstBox1.Name = lstBox1.Name + "Processed";
                    // Controls are matched on the part of the Tag after the last semicolon, as for
                    // text boxes.
                    string lstBox1Tag = lstBox1.Tag.ToString().Substring(lstBox1.Tag.ToString().LastIndexOf(";") + 1);

                    for (int i = 0; i < _innerpic.Controls.Count; i++)
                    {
                        if (_innerpic.Controls[i] is CheckedListBox)
                        {
                            CheckedListBox lstBox2 = (CheckedListBox)_innerpic.Controls[i];

                            if (!lstBox2.Name.Contains("Processed"))
                            {
                                string lstBox2Tag = lstBox2.Tag.ToString().Substring(lstBox2.Tag.ToString().LastIndexOf(";") + 1);

                                if (lstBox1Tag == lstBox2Tag)
                                {
                                    // The handler is detached while the copy's selection is
                                    // changed from code, so these changes do not mark the form
                                    // dirty. It is reattached afterwards.
                                    lstBox2.SelectedIndexChanged -= lstBox_SelectedIndexChanged;
                                    // Only the selection is cleared; check marks already set on
                                    // the target are not removed by this call.
                                    lstBox2.ClearSelected();

                                    // Every item checked in the source is checked in the copy.
                                    foreach (int check in lstBox1.CheckedIndices)
                                    {
                                        lstBox2.SetItemChecked(check, true);
                                    }

                                    // Then each selected index is selected in the copy. If that
                                    // item is unchecked in the source, it is unchecked in the copy
                                    // too, so a selected-but-unchecked item cannot stay checked.
                                    foreach (int select in lstBox1.SelectedIndices)
                                    {
                                        lstBox2.SelectedIndex = select;
                                        if (lstBox1.GetItemCheckState(select).ToString() == "Unchecked")
                                        {
                                            lstBox2.SetItemChecked(select, false);
                                        }
                                    }

                                    lstBox2.SelectedIndexChanged += lstBox_SelectedIndexChanged;
                                }
                            }
                        }
                    }
                    // The sender's name is cleared rather than restored, so a later focus change
                    // will append "Processed" to an empty name.
                    lstBox1.Name = string.Empty;
                }
                else
                {
                    // Single-select path: the copies take the sender's selected indices; their
                    // checked state is not touched.
                    ListBox lstBox1 = (ListBox)sender;
                    lstBox1.Name = lstBox1.Name + "Processed";
                    string lstBox1Tag = lstBox1.Tag.ToString().Substring(lstBox1.Tag.ToString().LastIndexOf(";") + 1);

                    for (int i = 0; i < _innerpic.Controls.Count; i++)
                    {
                        if (_innerpic.Controls[i] is ListBox)
                        {
                            ListBox lstBox2 = (ListBox)_innerpic.Controls[i];

                            // Skipping names containing "Processed" also skips the sender, so the
                            // source list is never rewritten from itself.
                            if (!lstBox2.Name.Contains("Processed"))
                            {
                                string lstBox2Tag = lstBox2.Tag.ToString().Substring(lstBox2.Tag.ToString().LastIndexOf(";") + 1);

                                if (lstBox1Tag == lstBox2Tag)
                                {
                                    // Detaching the handler prevents lstBox_SelectedIndexChanged
                                    // from firing for each programmatic selection.
                                    lstBox2.SelectedIndexChanged -= lstBox_SelectedIndexChanged;
                                    lstBox2.ClearSelected();

                                    foreach (int select in lstBox1.SelectedIndices)
                                    {
                                        lstBox2.SelectedIndex = select;
                                    }

                                    lstBox2.SelectedIndexChanged += lstBox_SelectedIndexChanged;
                                }
                            }
                        }
                    }
                    // As in the multi-select branch, the sender ends with an empty name.
                    lstBox1.Name = string.Empty;
                }
                // Only restores the scroll position when a list selection has been changed by the
                // user since the flag was last reset.
                if (_listBoxDirty)
                {
                    SetCurrentScrollPosition();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }
        #endregion

        #region "ComboBox Event Handlers"

        /// <summary>
        /// Event handler for the text update event on the combo boxes
        /// </summary>
        private void cmbBox_TextUpdate(System.Object sender, System.EventArgs e)
        {
            // Typing in an editable combo counts as an edit only on the signing screen.
            if (!_SigningScreen)
                return;

            // _comboBoxDirty makes cmbBox_LostFocus restore the scroll position later.
            _comboBoxDirty = true;
            if (_automaticallyConfirmSign)
                btnClear.Enabled = false;
            else
                btnClear.Enabled = true;
            SetDirtyFlag();
        }

        /// <summary>
        /// Event handler for the lost focus event for the combo box as combo boxes are handled
        /// differently here as they are combination of appearing and acting like a list of item box 
        /// and a typeable text box - need to be taken into consideration
        /// </summary>
        private void cmbBox_LostFocus(object sender, System.EventArgs e)
        {
            try
            {
                // Combo boxes are synchronised only on the signing screen.
                if (!_SigningScreen)
                    return;

                ComboBox cb1 = (ComboBox)sender;
                // A trailing "Z" marks the sender so the loop skips it; any other combo whose name
                // already ends in "Z" is skipped as well.
                cb1.Name = cb1.Name + "Z";
                // The group key is the text after the last semicolon of the Tag.
                string cb1Tag = cb1.Tag.ToString().Substring(cb1.Tag.ToString().LastIndexOf(";") + 1);
                for (int i = 0; i < _innerpic.Controls.Count; i++)
                {
                    if (_innerpic.Controls[i] is ComboBox)
                    {
                        ComboBox cb2 = (ComboBox)_innerpic.Controls[i];
                        if (!cb2.Name.EndsWith("Z"))
                        {
                            string cb2Tag = cb2.Tag.ToString().Substring(cb2.Tag.ToString().LastIndexOf(";") + 1);

                            if (cb1Tag == cb2Tag)
                            {
                                // Copies the text rather than the selected index, so both typed
                                // values and list picks reach the other combos in the group.
                                cb2.Text = cb1.Text;
                            }
                        }
                    }
                }
                // The marker is stripped again, leaving the sender's original name.
                cb1.Name = cb1.Name.Substring(0, cb1.Name.Length - 1);
                // The scroll position is restored only after a combo edit.
                if (_comboBoxDirty)
                {
                    SetCurrentScrollPosition();
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Tooltip for the combobox when hovering the mouse
        /// </summary>
        private void cmbBox_MouseEnter(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Combo tooltips, like text-box ones, appear only on the signing screen.
                if (!_SigningScreen)
                    return;

                ComboBox cmb = (ComboBox)sender;
                int time = 500;
                ToolTip tt = new ToolTip();
                // Shows the second Tag segment for 500 ms above the combo.
                string newTag = cmb.Tag.ToString().Substring(cmb.Tag.ToString().IndexOf(";") + 1);
                tt.Show(newTag.Substring(0, newTag.IndexOf(";")), cmb, 0, -20, time);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }

        /// <summary>
        /// Event handler for the selected index changed for the combo box
        /// </summary>
        private void cmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selection changes outside the signing screen are ignored.
            if (!_SigningScreen)
                return;
            
            // Changes made while _createComboBoxCtrl is set do not mark the form dirty.
            if (!_createComboBoxCtrl)
            {
                _comboBoxDirty = true;
                if (_automaticallyConfirmSign)
                    btnClear.Enabled = false;
                else
                    btnClear.Enabled = true;
                SetDirtyFlag();
            }
        }
        #endregion
        #region "Text Annotation Event"

        /// <summary>
        /// Used as there is only 1 text annotation per document - no need to check for groups and look into further
        /// </summary>
        private void textAnnot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // The text annotation can be edited only on the signing screen.
                if (!_SigningScreen)
                    return;

                // Once _isDocumentSigned is set, keystrokes no longer mark the annotation or the
                // form dirty.
                if (!_isDocumentSigned)
                {
                    _textAnnotDirty = true;
                    if (_automaticallyConfirmSign)
                        btnClear.Enabled = false;
                    else
                        btnClear.Enabled = true;

                    SetDirtyFlag();

                    TextBox tb = (TextBox)sender;
                    // The box is renamed to a fixed marker so it can later be told apart as an
                    // edited annotation.
                    tb.Name = "TextAnnotUpdated";
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }

                SendPDFToSocketApp(SocketReturnResult.Cancel, true);
                StartHomeScreen();
            }
        }
        #endregion

        #region general
        /// <summary>
        /// The event handler for the click event on the button - used to clear all the signatures
        /// </summary>
        private void btnClear_Click(System.Object sender, System.EventArgs e)
        {
            // The no-driver mode is closed while the modal dialog is up and re-initialised
            // afterwards, whichever answer is given.
            CloseNoDriverMode();

            // _dlgMessage is created on demand and set back to null after ShowDialog, so each
            // confirmation uses a freshly configured dialog.
            if (_dlgMessage == null)
                _dlgMessage = new frmMessageBox();

            _dlgMessage._screenNumber = _ScreenNum;
            _dlgMessage.mMessage = _clearMessageTxt;
            _dlgMessage.mContinue = _clearYes;
            _dlgMessage.mCancel = _clearNo;
            _dlgMessage.ButtonType = "cancel";
            _dlgMessage.mCaption = _caption;
            _dlgMessage._noDriverMode = _noDriverMode;
            _dlgMessage._tabletDisplayName = _tabletDisplayName;
            _dlgMessage._screenDPIX = _screenDPIX;
            DialogResult rslt = DialogResult.None;
            // The vertical scroll value is saved in _cursorYPos before the dialog opens.
            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
            rslt = _dlgMessage.ShowDialog();
            _dlgMessage = null;

            // Only an OK answer clears the signatures; any other result leaves the page as it was.
            if (rslt == DialogResult.OK)
            {
                ClearSign();
            }

            InitializeNoDriverMode();
        }

        /// <summary>
        /// Event handler for the click event on the cancel button
        /// </summary>
        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            // Moving focus to the label first makes any field being edited lose focus, so its
            // handler runs before the cancel prompt.
            lblInformation.Focus();
            HideSoftKeyBoard();
            CloseNoDriverMode();

            if (_dlgMessage == null)
                _dlgMessage = new frmMessageBox();

            _dlgMessage._screenNumber = _ScreenNum;
            _dlgMessage.mMessage = _cancelMessageText;
            _dlgMessage.mContinue = _cancelYes;
            _dlgMessage.mCancel = _cancelNo;
            _dlgMessage.ButtonType = "cancel";
            _dlgMessage.mCaption = _caption;
            _dlgMessage._noDriverMode = _noDriverMode;
            _dlgMessage._tabletDisplayName = _tabletDisplayName;
            _dlgMessage._screenDPIX = _screenDPIX;
            DialogResult rslt = DialogResult.None;
            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
            rslt = _dlgMessage.ShowDialog();
            _dlgMessage = null;

            // On OK the dirty flag is dropped, the caller is sent a Cancel result with false as
            // the second argument (the exception paths pass true), and the home screen is shown.
            if (rslt == DialogResult.OK)
            {
                _dirty = false;
                SendPDFToSocketApp(SocketReturnResult.Cancel, false);
                StartHomeScreen();
            }
            else
            {
                // When the user declines, the form's DialogResult is reset to None, the saved
                // scroll position is restored and no-driver mode is re-initialised.
                DialogResult = DialogResult.None;
                SetCursorPosition();
                InitializeNoDriverMode();
            }
        }

        /// <summary>
        /// Event handler for the done on the main screen
        /// First navigates to the Finalize screen to see if it has all the signature boxes marked
        /// If all are not, the finalize page is shown first - else the done process is executed.
        /// </summary>
        private void btnDone_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // First the finalize page needs to be validated to see if there are any signature boxes that are not 
                // signed at all and set to ReadOnly='False' and Required='False'
                if (_CheckSignatureSpots)
                {
                    // With _CheckSignatureSpots set and a PDF reader loaded, unsigned signature
                    // fields are counted before saving is allowed.
                    if (_reader != null)
                    {
                        if (_reader.AcroFields.GetBlankSignatureNames().Count > 0)
                        {
                            CloseNoDriverMode();

                            // Counts blank signature fields that have at least one position on a
                            // page and are not excluded by
                            // SignFieldReadOnlyForRequireAllSignatureFields. For example, three
                            // blank fields with one excluded gives 2.
                            int unreadOnlySignatures = 0;
                            IList<string> fields = _reader.AcroFields.GetBlankSignatureNames();
                            for (int i = 0; i < fields.Count; i++)
                            {
                                IList<FieldPosition> fieldpos = FieldPosition.Of(_reader.AcroFields.GetFieldPositions(fields[i].ToString()));
                                if (fieldpos.Count > 0 && !SignFieldReadOnlyForRequireAllSignatureFields(_reader, fields[i].ToString()))
                                    unreadOnlySignatures++;
                            }

                            // If any such field remains, an information-only dialog is shown and
                            // the handler returns without saving.
                            if (unreadOnlySignatures > 0)
                            {
                                if (_dlgMessage == null)
                                    _dlgMessage = new frmMessageBox();

                                _dlgMessage._screenNumber = _ScreenNum;
                                // One field uses the singular message; otherwise the count is
                                // placed between two text parts. A count of 2 reads _stringOne + "
                                // 2 " + _stringTwo.
                                if (unreadOnlySignatures == 1)
                                    _dlgMessage.mMessage = _singleSign;
                                else
                                    _dlgMessage.mMessage = _stringOne + " " +
                                    unreadOnlySignatures + " " + _stringTwo;

                                // Hiding Continue and labelling Cancel "OK" leaves a single
                                // dismiss button, so the result is not checked.
                                _dlgMessage._ShowContinue = false;
                                _dlgMessage.mCancel = "OK";
                                _dlgMessage.ButtonType = "done";
                                _dlgMessage.mCaption = _caption;
                                _dlgMessage._noDriverMode = _noDriverMode;
                                _dlgMessage._tabletDisplayName = _tabletDisplayName;
                                _dlgMessage._screenDPIX = _screenDPIX;
                                _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
                                _dlgMessage.ShowDialog();
                                _dlgMessage = null;
                                InitializeNoDriverMode();
                                return;
                            }
                        }

                        // When every required spot is signed, _showConfigMsgOption decides whether
                        // a confirmation is asked before saving.
                        if (_showConfigMsgOption)
                        {
                            CloseNoDriverMode();

                            if (_dlgMessage == null)
                                _dlgMessage = new frmMessageBox();

                            _dlgMessage._screenNumber = _ScreenNum;
                            _dlgMessage.mMessage = _doneMessageText;
                            _dlgMessage.mContinue = _doneContinue;
                            _dlgMessage.mCancel = _doneCancel;
                            _dlgMessage.ButtonType = "done";
                            _dlgMessage.mCaption = _caption;
                            _dlgMessage._noDriverMode = _noDriverMode;
                            _dlgMessage._tabletDisplayName = _tabletDisplayName;
                            _dlgMessage._screenDPIX = _screenDPIX;
                            DialogResult rslt = DialogResult.None;
                            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
                            rslt = _dlgMessage.ShowDialog();
                            _dlgMessage = null;
                            // Only Cancel aborts. Any other dialog result saves, and on that path
                            // no-driver mode is not re-initialised.
                            if (rslt == DialogResult.Cancel)
                            {
                                SetCursorPosition();
                                InitializeNoDriverMode();
                            }
                            else
                            {
                                SaveSignedPDFDocument();
                            }
                        }
                        else
                        {
                            // With confirmation turned off, saving starts at once.
                            SaveSignedPDFDocument();
                        }
                    }
                    else
                    {
                        // no reader has been set - nothing to be shown for the finalize page
                        if (_showConfigMsgOption)
                        {
                            CloseNoDriverMode();

                            if (_dlgMessage == null)
                                _dlgMessage = new frmMessageBox();

                            _dlgMessage._screenNumber = _ScreenNum;
                            _dlgMessage.mMessage = _doneMessageText;
                            _dlgMessage.mContinue = _doneContinue;
                            _dlgMessage.mCancel = _doneCancel;
                            _dlgMessage.ButtonType = "done";
                            _dlgMessage.mCaption = _caption;
                            _dlgMessage._noDriverMode = _noDriverMode;
                            _dlgMessage._tabletDisplayName = _tabletDisplayName;
                            _dlgMessage._screenDPIX = _screenDPIX;
                            DialogResult rslt = DialogResult.None;
                            _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
                            rslt = _dlgMessage.ShowDialog();
                            _dlgMessage = null;
                            if (rslt == DialogResult.Cancel)
                            {
                                SetCursorPosition();
                                InitializeNoDriverMode();
                            }
                            else
                            {
                                SaveSignedPDFDocument();
                            }
                        }
                        else
                        {
                            SaveSignedPDFDocument();
                        }
                    }
                }
                else
                {
                    // With _CheckSignatureSpots off, no signature fields are counted; only the
                    // optional confirmation comes before saving.
                    if (_showConfigMsgOption)
                    {
                        CloseNoDriverMode();

                        if (_dlgMessage == null)
                            _dlgMessage = new frmMessageBox();

                        _dlgMessage._screenNumber = _ScreenNum;
                        _dlgMessage.mMessage = _doneMessageText;
                        _dlgMessage.mContinue = _doneContinue;
                        _dlgMessage.mCancel = _doneCancel;
                        _dlgMessage.ButtonType = "done";
                        _dlgMessage.mCaption = _caption;
                        _dlgMessage._noDriverMode = _noDriverMode;
                        _dlgMessage._tabletDisplayName = _tabletDisplayName;
                        _dlgMessage._screenDPIX = _screenDPIX;
                        DialogResult rslt = DialogResult.None;
                        _cursorYPos = _pnlDefaultPanel.VerticalScroll.Value;
                        rslt = _dlgMessage.ShowDialog();
                        _dlgMessage = null;
                        if (rslt == DialogResult.Cancel)
                        {
                            SetCursorPosition();
                            InitializeNoDriverMode();
                        }
                        else
                        {
                            SaveSignedPDFDocument();
                        }
                    }
                    else
                    {
                        SaveSignedPDFDocument();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the field handlers, a failure here is only logged: the session is not
                // cancelled and the form stays as it is.
                if (log.IsDebugEnabled)
                {
                    log.Debug("Done Button :: EXCEPTION = " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Event Handler for the got focus even for the text box on the annotation screen
        /// </summary>
        private void txtBoxShowTextAnnotation_GotFocus(System.Object sender, System.EventArgs e)
        {
            // Shown on every focus, whatever the screen.
            ShowSoftKeyboard();
        }

        /// <summary>
        /// Event handler for the mouse hover event over the zoom out button
        /// </summary>
        private void btnZoomOut_MouseHover(object sender, EventArgs e)
        {
            // Hovering over Zoom Out raises the form above other windows.
            this.BringToFront();
        }

        /// <summary>
        /// Event handler for the click event on the zoom out button
        /// Hides the Onscreen keyboard if open and procedes to zoom out  - reloads the bitmap image
        /// </summary>
        private void btnZoomOut_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Every running process named "osk" has its main window minimized with a posted
                // system command, so the on-screen keyboard does not cover the resized page.
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (Process Proc in Process.GetProcessesByName("osk"))
                    {
                        SendNotifyMessage(Proc.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)0);
                    }
                }

                lblInformation.Focus();
                // Zoom steps by 25 with a floor of 50. From 100 it goes to 75 and then to 50. At
                // 60 the step would reach 35, so nothing changes.
                if (_zoomPercentage > 50)
                {
                    if (_zoomPercentage - 25 >= 50)
                    {
                        _zoomPercentage = _zoomPercentage - 25;
                        DrawImageForPage();
                        // The audit record logs the previous and new percentages, such as "75" to
                        // "50".
                        CreateAuditRecord(PageLevelEvents.ZoomOut, "", Convert.ToString(_zoomPercentage + 25), Convert.ToString(_zoomPercentage));
                    }
                }
                else
                {
                    // At or below 50, Zoom Out is disabled and Zoom In enabled; the step-down
                    // branch above does not change either button.
                    btnZoomOut.Enabled = false;
                    btnZoomIn.Enabled = true;
                }
                // After any click the cursor is reset and the scroll buttons are set as for the
                // top of the page, with Up disabled and Down enabled.
                _innerpic.Cursor = Cursors.Default;
                btnScrollUp.Enabled = false;
                btnScrollDown.Enabled = true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain Zoom out :: EXCEPTION :" + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Event handler for the got focus event for the list box
        /// As the list boxes are designed to accept pen input - need to hide the keyboard by default
        /// </summary>
        private void lstBox_GotFocus(object sender, System.EventArgs e)
        {
            // List boxes take pen input, so the on-screen keyboard is minimized instead of shown.
            if (Process.GetProcessesByName("osk").Length > 0)
            {
                foreach (Process Proc in Process.GetProcessesByName("osk"))
                {
                    SendNotifyMessage(Proc.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)0);
                }
            }
        }

        /// <summary>
        /// Event handler for the got focus for the text box
        /// </summary>
        private void txtBox_GotFocus(Object sender, System.EventArgs e)
        {
            // The keyboard is offered only for text boxes on the signing screen.
            if (!_SigningScreen)
                return;

            ShowSoftKeyboard();
        }

        /// <summary>
        /// Event Handler for the got focus for the combo box - as their behaviour differ based on the settings
        /// </summary>
        private void cmbBox_GotFocus(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (!_SigningScreen)
                    return;

                ComboBox cmb = (ComboBox)sender;
                ComboBoxStyle cbstyle = cmb.DropDownStyle;
                // An editable combo gets the on-screen keyboard; a DropDownList combo cannot be
                // typed into, so the keyboard is minimized instead.
                if (cbstyle != ComboBoxStyle.DropDownList)
                   ShowSoftKeyboard();
                else
                {
                    if (Process.GetProcessesByName("osk").Length > 0)
                    {
                        foreach (Process Proc in Process.GetProcessesByName("osk"))
                        {
                            SendNotifyMessage(Proc.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the session continues.
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain cmbBox_GotFocus :: EXCEPTION :" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Event Handler for the Zoom In Button Event
        /// </summary>
        private void btnZoomIn_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The on-screen keyboard is minimized before zooming, as in btnZoomOut_Click.
                if (Process.GetProcessesByName("osk").Length > 0)
                {
                    foreach (Process Proc in Process.GetProcessesByName("osk"))
                    {
                        SendNotifyMessage(Proc.MainWindowHandle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)0);
                    }
                }

                lblInformation.Focus();
                // Zoom steps up by 25 with a ceiling of 100. From 50 it goes to 75 and then to
                // 100; a value such as 90 is left unchanged because 115 exceeds the limit.
                if (_zoomPercentage < 100)
                {
                    if ((_zoomPercentage + 25) <= 100)
                    {
                        _zoomPercentage = _zoomPercentage + 25;
                        DrawImageForPage();
                        // Logs the zoom change as old and new percentages.
                        CreateAuditRecord(PageLevelEvents.ZoomIn, "", Convert.ToString(_zoomPercentage - 25), _zoomPercentage.ToString());
                    }
                }
                // Zoom button enablement is not changed here; the scroll buttons are reset as if
                // at the top of the page.
                _innerpic.Cursor = Cursors.Default;
                btnScrollUp.Enabled = false;
                btnScrollDown.Enabled = true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain zoom in :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Event handler for the click event on the bottom status bar 
        /// </summary>
        private void mainStatusBar_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
        {
            // Only the status-bar panel named "osk" opens the keyboard; clicks on other panels are
            // ignored.
            if (e.StatusBarPanel.Name == "osk")
            {
                ShowSoftKeyboard();
            }
        }

        /// <summary>
        /// Event Handler for the scroll up button click event
        /// </summary>
        private void btnScrollUp_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                HideSoftKeyBoard();

                // Option "1" scrolls by moving the picture box itself; any other value scrolls the
                // containing panel's AutoScrollPosition.
                if (_scrollBarOption == "1")
                {
                    lblInformation.Focus();
                    // Pending field edits are saved and the page redrawn before the position
                    // changes.
                    if (_dirty)
                    {
                        SaveAllFormFields();
                        DrawImageForPage();
                    }

                    // The step is a quarter of the overflow. An image 2000 high in an 800 panel
                    // gives 1200 and steps of 300.
                    int fullPageSize = _innerpic.Height - _pnlDefaultPanel.Height;
                    int pageSize = fullPageSize / 4;

                    // When the image fits in the panel, Top is left alone and only Down is
                    // re-enabled.
                    if (fullPageSize > 0)
                    {
                        // Top is negative while scrolled down. With steps of 300, -450 becomes
                        // -150; the next click gives 150, which is clamped to 0 and disables Up.
                        if (_innerpic.Top < 0)
                            _innerpic.Top = _innerpic.Top + pageSize;

                        if (_innerpic.Top >= 0)
                        {
                            _innerpic.Top = 0;
                            btnScrollUp.Enabled = false;
                        }
                    }

                    // Scrolling up always leaves room to scroll down again.
                    btnScrollDown.Enabled = true;
                }
                else
                {
                    lblInformation.Focus();
                    // The position is read before the save and redraw below, and the step is
                    // computed from that earlier value.
                    Point mAutoScrollPosition = _pnlDefaultPanel.AutoScrollPosition;
                    if (_dirty == true)
                    {
                        SaveAllFormFields();
                        DrawImageForPage();
                    }

                    // Negating the negative Y reported by AutoScrollPosition gives the current
                    // offset; at the top it is 0 and nothing scrolls.
                    int offsetY = -mAutoScrollPosition.Y;

                    if (offsetY > 0)
                    {
                        // The setter takes positive values, so Math.Abs turns the reported
                        // coordinates back into offsets. Y is moved up by _screenDPIX pixels: from
                        // Y = -500 with 96 it becomes 404.
                        _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(Math.Abs(mAutoScrollPosition.X),
                            Math.Abs(mAutoScrollPosition.Y + Convert.ToInt32(_screenDPIX)));
                        // If the offset was no more than one step, the panel snaps to the top and
                        // Up is disabled. For example, Y = -50 with 96 gives 46, which is at least
                        // 0.
                        if ((mAutoScrollPosition.Y + _screenDPIX) >= 0)
                        {
                            _pnlDefaultPanel.AutoScrollPosition = new System.Drawing.Point(0, 0);
                            btnScrollUp.Enabled = false;
                            btnScrollDown.Enabled = true;
                        }
                        else
                        {
                            btnScrollUp.Enabled = true;
                            btnScrollDown.Enabled = true;
                        }
                    }

                    // In portrait both scroll buttons are left enabled regardless of position.
                    if (this.Width < this.Height)
                    {
                        btnScrollDown.Enabled = true;
                        btnScrollUp.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Scroll errors are only logged and do not end the session.
                if (log.IsDebugEnabled)
                {
                    log.Debug("frmMain scrollUp_Click :: EXCEPTION :" + ex.Message);
                }
            }
        }
        #endregion
        #endregion
    }
}
