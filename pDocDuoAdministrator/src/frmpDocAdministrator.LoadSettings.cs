/*
 * Loads saved configuration values into the administrator form's tabs and reacts to user edits by
 * enabling or disabling the controls that depend on them. LoadConfigurationData fetches the
 * configuration dictionary once, stores it in _configValues and passes it to one loader per tab in
 * turn. The loaders here check keys, map stored strings such as "1" and "2" to checkbox, radio and
 * combo states, and catch and log their own exceptions, so a failure in one tab does not stop the
 * next from loading. Setting Checked, Text or SelectedIndex from code raises the same events the
 * user would, so several handlers below also run during loading. The context-menu delete and the
 * confirmation-text loaders read and write XML files under the common application data folder
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using pDocDuoConfigurationData;
using System.Linq;
using System.Diagnostics;
using log4net;


namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {
        /// <summary>
        /// Method to show the additional menu option for selected pdf document
        /// unique id
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void lstFielddefPairs_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right click can open the menu; left clicks keep their normal selection
            // behaviour.
            if (e.Button == MouseButtons.Right)
            {
                // The menu appears only when the click lands inside the focused row, so a right
                // click on empty space below the rows shows nothing.
                if (lstFielddefPairs.FocusedItem.Bounds.Contains(e.Location) == true)
                {
                    // Cursor.Position is in screen coordinates, which is what Show expects, unlike
                    // e.Location, which is relative to the list.
                    _contextMnuStrip.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Method event to perform context menu strip clicked action
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void contextMnuStrip_clicked(Object sender, ToolStripItemClickedEventArgs e)
        {
            // Any failure while reading, editing or saving the identifier file is logged at debug
            // level only; the user gets no message.
            try
            {
                // Other menu entries fall through and do nothing here.
                if (e.ClickedItem == _deleteMnu)
                {
                    // Hides the menu before the modal confirmation box so the two do not overlap.
                    _contextMnuStrip.Visible = false;
                    string pdfUniqueId = String.Empty;
                    DialogResult res = MessageBox.Show(MSG_REMOVE_PDFIDENTIFIER, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // On No, neither the list nor the file is touched.
                    if (res == DialogResult.Yes)
                    {
                        // Each selected row is removed from the list, and pdfUniqueId holds the
                        // text of the last row visited when the loop ends.
                        foreach (ListViewItem item in lstFielddefPairs.SelectedItems)
                        {
                            pdfUniqueId = item.Text;
                            lstFielddefPairs.Items.Remove(item);
                        }
                        // The identifier file is found by an absolute path under the machine-wide
                        // application data folder, not through _productMode as the string-table
                        // lookup below is.
                        string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\pDoc Signer Duo\pDocUniqueIdentifiers.xml";
                        // If the file does not exist, only the on-screen list changes.
                        if (File.Exists(path))
                        {
                            XmlDocument doc = new XmlDocument();
                            // Setting XmlResolver to null stops the parser from fetching external
                            // DTDs or entities referenced by the file.
                            doc.XmlResolver = null;
                            doc.Load(path);
                            // Every PDFUniqueIdentifier element in the document is searched,
                            // whatever its depth.
                            XmlNodeList xNodeList = doc.GetElementsByTagName("PDFUniqueIdentifier");
                            foreach (XmlNode unqIdNode in xNodeList)
                            {
                                // Matching is exact and case-sensitive against the element's inner
                                // text.
                                if (unqIdNode.InnerText == pdfUniqueId)
                                {
                                    // Removes the element's parent, the whole record that holds
                                    // the identifier, from the grandparent, then stops at the
                                    // first match, so duplicate records with the same identifier
                                    // keep their later copies.
                                    unqIdNode.ParentNode.ParentNode.RemoveChild(unqIdNode.ParentNode);
                                    break;
                                }
                            }
                            // Saves even when no record matched, rewriting the file with unchanged
                            // content.
                            doc.Save(path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is written only when debug logging is on; otherwise the
                // failure leaves no trace.
                if (log.IsDebugEnabled)
                    log.Debug("Context menu strip clicked :: EXCEPTION = " + ex.Message);
            }
        }

       /// <summary>
       /// Method to enable or disable the buttooon based on the text changed
       /// </summary>
       /// <param name="sender">Object sender</param>
       /// <param name="e">Event arguments</param>
        private void txtuniqueIdentifier_TextChanged(object sender, EventArgs e)
        {
            // Clear stays enabled while either the identifier box or the static XML path box has
            // text, so clearing one box alone does not disable it.
            if (!string.IsNullOrEmpty(txtuniqueIdentifier.Text) || !string.IsNullOrEmpty(txtStaticxmlpath.Text))
            {
                // Example: identifier "Invoice" and an empty path box give a true condition, so
                // the button is enabled.
                btnClear.Enabled = true;
            }
            else
            {
                btnClear.Enabled = false;
            }
        }
        
        /// <summary>
        /// Methos to handle clear button click event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguments</param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Each assignment raises TextChanged; after the second one both boxes are empty, so
            // the handler above disables the Clear button.
            txtuniqueIdentifier.Text = string.Empty;
            txtStaticxmlpath.Text = string.Empty;
        }

        /// <summary>
        /// Method to handle Browse button click event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguemnts</param>
        private void btnBrowseFileName_Click(object sender, EventArgs e)
        {
            // Load an PDF document using openfiledialog
            OpenFileDialog fdlg = new OpenFileDialog();
            // The filter shows only files ending in .PDF; Windows matches that pattern without
            // regard to case, so .pdf files are listed too.
            fdlg.Filter = "PDF Files|*.PDF";
            fdlg.Title = "Select a PDF file";
            // Cancel or closing the dialog leaves the identifier box unchanged.
            DialogResult dlgRet = fdlg.ShowDialog();
            if (dlgRet == DialogResult.OK)
            {
                // Only the bare file name is kept, without folder or extension: choosing
                // C:\Docs\Invoice42.pdf puts "Invoice42" in the box.
                string strfileName = Path.GetFileNameWithoutExtension(fdlg.FileName);
                txtuniqueIdentifier.Text = strfileName;
            }
        }

        /// <summary>
        /// Method to draw the column headers of the field definition list
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void lstFielddefPairs_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // The header font shrinks as the horizontal screen DPI rises.
            Font font = null;
            using (StringFormat sf = new StringFormat())
            {
                // Any DPI of 192 or more uses the smallest size, 7.25 points.
                if (_screenDPIX == 192 || _screenDPIX > 192)
                {
                    font = new Font("Tahoma", 7.25f, FontStyle.Underline);
                }
                else if (_screenDPIX == 168)
                {
                    // Only exactly 168 gets 8.5 points; a value such as 144 falls through to the
                    // 9-point default.
                    font = new Font("Tahoma", 8.5f, FontStyle.Underline);
                }
                else
                {
                    font = new Font("Tahoma", 9, FontStyle.Underline);
                }
                // A near-white fill is painted first so the header text sits on a flat background
                // instead of the default header style.
                SolidBrush sb = new SolidBrush(Color.FromArgb(250, 250, 250));
                e.Graphics.FillRectangle(sb, e.Bounds);
                // The default StringFormat draws the text from the top-left of the header cell.
                e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, e.Bounds, sf);
                e.Graphics.DrawLine(Pens.LightGray, e.Bounds.X, e.Bounds.Y, e.Bounds.Left, e.Bounds.Right);
            }      
        }
        
        /// <summary>
        /// Method to draw the sub items of the field definition list
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void lstFielddefPairs_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Sub-items use the list's default background and text drawing; only the headers are
            // custom drawn.
            e.DrawBackground();
            e.DrawText();
        }
        
        /// <summary>
        /// Method to handle the Polling radio button check changed event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguments</param>
        private void rdbPolling_CheckedChanged(object sender, EventArgs e)
        {
            // The polling interval can be edited only while polling is selected; choosing another
            // monitoring option greys it out but keeps its value.
            if (rdbPolling.Checked == true)
            {
                pollingNumericDropDown.Enabled = true;
            }
            else
            {
                pollingNumericDropDown.Enabled = false;
            }
        }
        
        /// <summary>
        /// Method to handle none radio button check changed event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">event argumnets</param>
        private void rdoNone_CheckedChanged(object sender, EventArgs e)
        {
            // While the form is loading, the None option can be set from saved settings without
            // prompting.
            if (_isOnLoad == true)
                return;
            if (rdoNone.Checked == true)
            {
                // Selecting None asks for confirmation before the date/time suffix is turned off.
                if (MessageBox.Show(this, MSG_APPENDDATETIME_UNSELECTED, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Yes keeps None selected.
                    rdoNone.Checked = true;
                }
                else
                {
                    // No clears None and restores the suffix the user chose last;
                    // _rdoPreviousCheckValue is true after a click on the date-time option and
                    // false after a click on the date-serial option.
                    rdoNone.Checked = false;
                    // Clearing None raises this handler again, but Checked is then false, so no
                    // second prompt appears.
                    if (_rdoPreviousCheckValue == true)
                    {
                        rdoDateTime.Checked = true;
                    }
                    else
                    {
                        rdoDateSerialNum.Checked = true;
                    }
                }
            }
        }

       /// <summary>
       /// Method to handle datetime radio button click event
       /// </summary>
       /// <param name="sender">Object sender</param>
       /// <param name="e">Object e</param>
        private void rdoDateTime_Click(object sender, EventArgs e)
        {
            // Recorded before the checks so that cancelling the None prompt later restores this
            // option.
            _rdoPreviousCheckValue = true;
            if (rdoDateTime.Checked == true)
            {
                // The three date options are set explicitly so that only this one stays selected.
                rdoDateTime.Checked = true;
                rdoDateSerialNum.Checked = false;
                rdoNone.Checked = false;
            }
        }

        /// <summary>
        /// Method to handle dateserialnumber radio button click event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void rdoDateSerialNum_Click(object sender, EventArgs e)
        {
            // False makes a later cancelled None prompt restore the date-serial option rather than
            // the date-time one.
            _rdoPreviousCheckValue = false;
            if (rdoDateSerialNum.Checked == true)
            {
                // Leaves only the date-serial option selected among the three.
                rdoDateSerialNum.Checked = true;
                rdoDateTime.Checked = false;
                rdoNone.Checked = false;
            }
        }

       /// <summary>
       /// Method to hnadle manual verificaiton radio button check changed event
       /// </summary>
       /// <param name="sender">Object sender</param>
       /// <param name="e">Object e</param>
        private void rdoOptManual_CheckedChanged(object sender, EventArgs e)
        {
            // Manual verification rules out the cancelled-document option, so the checkbox is both
            // disabled and cleared.
            if (rdoOptManual.Checked == true)
            {
                chkCancelledDocument.Enabled = false;
                chkCancelledDocument.Checked = false;
            }
            else
            {
                // Leaving manual verification re-enables the checkbox but does not restore an
                // earlier tick.
                chkCancelledDocument.Enabled = true;
            }
        }

        /// <summary>
        /// Method to handle print never redio button check changed event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void rdoPrintNever_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever the print-never option's checked state changes, in either direction.
            lblCopies.Enabled = false;
        }
        
        /// <summary>
        /// Method to handle sign position combobox selected index changed
        /// event
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void cmbSignPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The font size applies only to the "Below (single line)" position; the text must
            // match the item exactly, including case and spacing.
            if (cmbSignPosition.SelectedItem.ToString() == "Below (single line)")
            {
                numUpDownFontSize.Enabled = true;
                lblFontSize.Enabled = true;
            }
            else
            {
                // Every other position greys out the font size control and its label.
                numUpDownFontSize.Enabled = false;
                lblFontSize.Enabled = false;
            }
        }

        /// <summary>
        /// Method to accept only string or character values in confirmation textbox
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void txtConfirmationMsg_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts letters, digits, whitespace, control keys such as Backspace, and the
            // characters '.' and '?'; any other typed character, for example ',' or '!', is
            // swallowed by setting Handled.
            if (!(char.IsLetter(e.KeyChar)) && !(char.IsControl(e.KeyChar)) && !(Char.IsDigit(e.KeyChar))
               && !(char.IsWhiteSpace(e.KeyChar)) && !(e.KeyChar == '.') && !(e.KeyChar == '?'))
                e.Handled = true;
        }
        
        /// <summary>
        /// Method to handle add signature field spots check box check changed
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Object e</param>
        private void chkAddSignField_CheckedChanged(object sender, EventArgs e)
        {
            // The signature stamp group is usable only while adding signature fields is ticked.
            if (chkAddSignField.Checked == true)
            {
                grpSignatureStamp.Enabled = true;
            }
            else
            {
                grpSignatureStamp.Enabled = false;
            }
        }

        /// <summary>
        /// Method to load about tab details
        /// </summary>
        private void LoadAboutTabDetails()
        {
            try
            {
                string keyName = string.Empty;
                // An 8-byte pointer means a 64-bit process, so the key is read from Wow6432Node,
                // where 32-bit installers write under HKLM\Software.
                if (IntPtr.Size == 8)
                {
                    keyName = @"Software\Wow6432Node\" + _productMode;
                }
                else
                {
                    keyName = @"Software\" + _productMode;
                }
                // Opened read-only; nothing in the key is changed.
                Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName, false);
                // If the key is missing, OpenSubKey returns null and both values fall back to empty.
                lblCopyRight.Text = Convert.ToString(myKey?.GetValue("Copyright"));
                // The version is appended to whatever the label already shows, so calling this
                // twice repeats the version text.
                lblVersion.Text = lblVersion.Text + (string)myKey?.GetValue("Version");
                // The product name shown is _productMode itself, the same value used to build the
                // registry path.
                lblProductName.Text = _productMode;
            }
            catch (Exception ex)
            {
                // Registry or conversion failures are shown to the user rather than logged.
                ShowMessage(ex.Message, true);
            }
        }

        /// <summary>
        /// Method to load the configuration data in all tabs
        /// </summary>
        private void LoadConfigurationData()
        {
            try
            {
                // Only the first step logs; the tab loaders log their own failures.
                if (log.IsDebugEnabled)
                    log.Debug("Loading Configuration data from XML File");
                ConfigurationData objConfigData = new ConfigurationData();
                // The dictionary is kept in _configValues and the same instance is passed to every
                // loader.
                _configValues = objConfigData.GetConfigurationData();
                // Document options load first; the other tab loaders follow in the order shown and
                // read the same dictionary.
                LoadDocumentOptions(_configValues);
                LoadFileNamingData(_configValues);
                LoadOperatorOptions(_configValues);
                LoadSignerConfigurationData(_configValues);
                LoadMultipulLanguageSupport(_configValues);
                LoadAddfieldsTab(_configValues);
            }
            catch (Exception ex)
            {
                // Only failures that escape a loader, such as ones from GetConfigurationData,
                // reach this message box, because the loaders in this file catch their own.
                ShowMessage(ex.Message, true);
            }
        }

        /// <summary>
        /// Method to load Add fields tab
        /// </summary>
        /// <param name="ConfigValues">configuration values dictionary object</param>
        private void LoadAddfieldsTab(Dictionary<string, object> ConfigValues)
        {
            try
            {
                // Null or empty configuration leaves the tab's controls at their designer
                // defaults.
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    // The key must be present and non-empty before it is compared or converted.
                    if (ConfigValues.ContainsKey("AddSignaturefields") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["AddSignaturefields"])))
                    {
                        // Only the exact string "1" enables the stamp group; any other value
                        // disables it.
                        if (ConfigValues["AddSignaturefields"].ToString() == "1")
                        {
                            grpSignatureStamp.Enabled = true;
                        }
                        else
                        {
                            grpSignatureStamp.Enabled = false;
                        }
                        // The stored number becomes a Boolean through Int32, so "0" clears the box
                        // and "1" ticks it; a change of state also raises
                        // chkAddSignField_CheckedChanged.
                        chkAddSignField.Checked = Convert.ToBoolean(Convert.ToInt32(ConfigValues["AddSignaturefields"]));
                    }

                    // A present but empty path blanks the folder box; only a missing key leaves it
                    // as it was.
                    if (ConfigValues.ContainsKey("FieldDefinitionFolderPath"))
                    {
                        txtFieldDefFolder.Text = Convert.ToString(ConfigValues["FieldDefinitionFolderPath"]);
                    }
                    if (ConfigValues.ContainsKey("ShowSignatureStamp") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["ShowSignatureStamp"])))
                    {
                        // "1" ticks the stamp checkbox and any other non-empty value clears it.
                        if (ConfigValues["ShowSignatureStamp"].ToString() == "1")
                        {
                            chkShowSignatureStamp.Checked = true;
                        }
                        else
                        {
                            chkShowSignatureStamp.Checked = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("ADMINISTRATOR :: Load add fields tab EXCEPTION =" + ex.Message);
            }
        }

        /// <summary>
        /// Method to load signer configuration data
        /// </summary>
        /// <param name="ConfigValues">Configuration values dictionary object</param>
        private void LoadSignerConfigurationData(Dictionary<string, object> ConfigValues)
        {
            try
            {
                // Each setting below is read only when its key is present, except where the
                // dictionary is indexed directly.
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    if (ConfigValues.ContainsKey("IdleDisplayType"))
                    {
                        // The raw value is kept in _onloadIdleDisplayType; the cast requires the
                        // stored value to be a string.
                        _onloadIdleDisplayType = (string)ConfigValues["IdleDisplayType"];
                        // "1" selects the information screen, "2" the image screen, "4" the option
                        // that disables the display, and any other value the video screen.
                        if (_onloadIdleDisplayType == "1")
                        {
                            rdoInfoScreen.Checked = true;
                            // The disable-when-exiting checkbox stays enabled only for mode "4";
                            // every other mode disables it.
                            chkDisableGemViewWhenExit.Enabled = false;
                        }
                        else if (_onloadIdleDisplayType == "2")
                        {
                            rdoImageScreen.Checked = true;
                            // The image folder box is enabled only for the image screen mode.
                            txtImageFolderPath.Enabled = true;
                            chkDisableGemViewWhenExit.Enabled = false;
                        }
                        else if (_onloadIdleDisplayType == "4")
                        {
                            rdoDisableGemViewDisplay.Checked = true;
                        }
                        else
                        {
                            rdoVideoScreen.Checked = true;
                            chkDisableGemViewWhenExit.Enabled = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("TimeSpan"))
                    {
                        // The interval is stored in milliseconds and shown in whole seconds with
                        // integer division: "5000" shows 5, and "1500" shows 1.
                        int millisecs = int.Parse((string)ConfigValues["TimeSpan"]);
                        txtImagesTimeInterval.Text = (millisecs / 1000).ToString();
                    }
                    if (ConfigValues["DisplayVideoBar"].ToString() == "1")
                    {
                        chkDisplayVideoPlayerBar.Checked = true;
                    }
                    else
                    {
                        chkDisplayVideoPlayerBar.Checked = false;
                    }

                    // An empty or null image folder path clears the box.
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["ImageFolderPath"])))
                    {
                        txtImageFolderPath.Text = ConfigValues["ImageFolderPath"].ToString();
                    }
                    else
                    {
                        txtImageFolderPath.Text = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["SigningSessionTimeOutInMinutes"])))
                    {
                        // The timeout text is copied unchanged; when the value is empty, the box
                        // keeps its current text.
                        txtSigningSessionTimeOut.Text = ConfigValues["SigningSessionTimeOutInMinutes"].ToString();
                    }
                    string confirmText;
                    if (ConfigValues.ContainsKey("ShowConfirmationMsg"))
                    {
                        // Must run before _confirmationMsgTxt is read below, because this call
                        // fills it from the string table file.
                        LoadConfirmationMsg();
                        // Built-in text used when the string table has no non-empty MessageText.
                        confirmText = "Do you agree that the information you have provided is complete and correct, and that you want to conduct business electronically.";
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["ShowConfirmationMsg"])))
                        {
                            // "1" selects showing the confirmation when Done is pressed; any other
                            // non-empty value selects showing it during signing.
                            if (ConfigValues["ShowConfirmationMsg"].ToString() == "1")
                            {
                                rdoDONESigning.Checked = true;
                                // In both modes the message box is enabled and gets the same text,
                                // so only the radio selection differs.
                                txtConfirmationMsg.Enabled = true;
                                if (!string.IsNullOrEmpty(_confirmationMsgTxt))
                                {
                                    txtConfirmationMsg.Text = _confirmationMsgTxt;
                                }
                                else
                                {
                                    txtConfirmationMsg.Text = confirmText;
                                }
                            }
                            else
                            {
                                rdoDuringSigning.Checked = true;
                                txtConfirmationMsg.Enabled = true;
                                if (!string.IsNullOrEmpty(_confirmationMsgTxt))
                                {
                                    txtConfirmationMsg.Text = _confirmationMsgTxt;
                                }
                                else
                                {
                                    txtConfirmationMsg.Text = confirmText;
                                }
                            }
                        }
                    }
                    // "1" ticks automatic signer confirmation and any other non-empty value clears
                    // it.
                    if (ConfigValues.ContainsKey("AutomaticallyConfirmSigner") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["AutomaticallyConfirmSigner"])))
                    {
                        if (ConfigValues["AutomaticallyConfirmSigner"].ToString() == "1")
                        {
                            chkAutomaticConfirmSign.Checked = true;
                        }
                        else
                        {
                            chkAutomaticConfirmSign.Checked = false;
                        }
                    }
                    // An empty value here counts as no on-screen keyboard.
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["OnScreenKeyboard"])))
                    {
                        if (ConfigValues["OnScreenKeyboard"].ToString() == "1")
                        {
                            rdoOSKAvailable.Checked = true;
                        }
                        else
                        {
                            rdoOSKNotAvailable.Checked = true;
                        }
                    }
                    else
                    {
                        rdoOSKNotAvailable.Checked = true;
                    }

                    if (ConfigValues.ContainsKey("CheckSignatureSpots"))
                    {
                        // Converted through Int32, so "0" clears the required-signature box and
                        // "1" ticks it.
                        chkReqSign.Checked = Convert.ToBoolean(Convert.ToInt32(ConfigValues["CheckSignatureSpots"]));
                    }
                    if (ConfigValues.ContainsKey("DisablePenInput") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisablePenInput"])))
                    {
                        if (ConfigValues["DisablePenInput"].ToString() == "1")
                        {
                            chkDisablePenInput.Checked = true;
                        }
                        else
                        {
                            chkDisablePenInput.Checked = false;
                        }
                    }
                    // The pen setting is also kept in _penOperationChecked, so the original state
                    // is still known after the user changes the checkbox.
                    if (ConfigValues.ContainsKey("OperatePenIndependently") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["OperatePenIndependently"])))
                    {
                        if (ConfigValues["OperatePenIndependently"].ToString() == "1")
                        {
                            chkMakePenIndipendent.Checked = true;
                            _penOperationChecked = true;
                        }
                        else
                        {
                            chkMakePenIndipendent.Checked = false;
                            _penOperationChecked = false;
                        }
                    }
                    // The stored number is used directly as a zero-based index into the monitor
                    // combo box.
                    if (ConfigValues.ContainsKey("GVTDMonitorNumber"))
                    {
                        int gvtdMonitorNumber = Convert.ToInt32(ConfigValues["GVTDMonitorNumber"]);
                        // The index is applied only when it is within the list: with three items,
                        // 0 to 2 are used and 3 is ignored, leaving the current selection.
                        if (cmbGVTDMonitorNumber.Items.Count > gvtdMonitorNumber)
                        {
                            cmbGVTDMonitorNumber.SelectedIndex = gvtdMonitorNumber;
                        }
                    }
                    if (ConfigValues.ContainsKey("DisplayTopazLogo") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisplayTopazLogo"])))
                    {
                        if (ConfigValues["DisplayTopazLogo"].ToString() == "1")
                        {
                            chkDisplayTopazlogo.Checked = true;
                        }
                        else
                        {
                            chkDisplayTopazlogo.Checked = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("DisableGemViewWhenExiting") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisableGemViewWhenExiting"])))
                    {
                        if (ConfigValues["DisableGemViewWhenExiting"].ToString() == "1")
                        {
                            chkDisableGemViewWhenExit.Checked = true;
                        }
                        else
                        {
                            chkDisableGemViewWhenExit.Checked = false;
                        }
                    }
                    // Each known position maps to a fixed combo index; every case except "Below"
                    // also disables the font size controls.
                    if (ConfigValues.ContainsKey("SignPosition") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["SignPosition"])))
                    {
                        switch (ConfigValues["SignPosition"].ToString())
                        {
                            case "Behind":
                                cmbSignPosition.SelectedIndex = 0;
                                DisableNumUpDownControl();
                                break;

                            case "Beside":
                                cmbSignPosition.SelectedIndex = 1;
                                DisableNumUpDownControl();
                                break;

                            case "Image Only":
                                cmbSignPosition.SelectedIndex = 2;
                                DisableNumUpDownControl();
                                break;

                            case "Below":
                                // "Below" is the only position that leaves the font size controls
                                // as they are.
                                cmbSignPosition.SelectedIndex = 4;
                                break;

                            default:
                                // An unknown value selects index 3 and disables the font size
                                // controls.
                                cmbSignPosition.SelectedIndex = 3;
                                DisableNumUpDownControl();
                                break;
                        }
                        // The stored text is then also assigned as the selected item, so the
                        // selection follows the raw string when it matches a list item.
                        cmbSignPosition.SelectedItem = Convert.ToString(ConfigValues["SignPosition"]);
                    }
                    if (ConfigValues.ContainsKey("FontSize") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["FontSize"])))
                    {
                        // Both branches set the same value, so any stored size is applied through
                        // Int32; the control raises an exception for values outside its range,
                        // which the catch logs.
                        if (ConfigValues["FontSize"].ToString() == "8")
                        {
                            numUpDownFontSize.Value = Convert.ToInt32(ConfigValues["FontSize"]);
                        }
                        else
                        {
                            numUpDownFontSize.Value = Convert.ToInt32(ConfigValues["FontSize"]);
                        }
                    }
                    if (ConfigValues.ContainsKey("SignatureFieldPresentation") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["SignatureFieldPresentation"])))
                    {
                        // "1" selects standard presentation and "2" enhanced; any other value
                        // leaves the radios unchanged.
                        if (ConfigValues["SignatureFieldPresentation"].ToString() == "1")
                        {
                            rdoStandard.Checked = true;
                        }
                        else if (ConfigValues["SignatureFieldPresentation"].ToString() == "2")
                        {
                            rdoEnhanced.Checked = true;
                        }
                    }

                    if (ConfigValues.ContainsKey("InkColor"))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["InkColor"])))
                        {
                            // Ink colour is stored as hex digits without '#', so one is added:
                            // "1A2B3C" becomes "#1A2B3C".
                            Color inkColor = System.Drawing.ColorTranslator.FromHtml("#" + ConfigValues["InkColor"]);
                            lblSignInkColor.BackColor = inkColor;
                        }
                        else
                        {
                            // An empty ink colour shows black.
                            Color inkColor = System.Drawing.ColorTranslator.FromHtml("#000000");
                            lblSignInkColor.BackColor = inkColor;
                        }
                    }

                    if (ConfigValues.ContainsKey("InkThickness") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["InkThickness"])))
                    {
                        // Ink thickness goes through Int32 into the numeric control, whose range
                        // limits apply.
                        numUpDownInkThickness.Value = Convert.ToInt32(ConfigValues["InkThickness"]);
                    }

                    if (ConfigValues.ContainsKey("LineColor"))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["LineColor"])))
                        {
                            // Unlike the ink colour, the line colour string is parsed as stored,
                            // without adding '#'.
                            Color lineColor = System.Drawing.ColorTranslator.FromHtml(ConfigValues["LineColor"].ToString());
                            lblLineInkColor.BackColor = lineColor;
                        }
                        else
                        {
                            // An empty line colour also shows black.
                            Color inkColor = System.Drawing.ColorTranslator.FromHtml("#000000");
                            lblLineInkColor.BackColor = inkColor;
                        }
                    }

                    if (ConfigValues.ContainsKey("LineWidth") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["LineWidth"])))
                    {
                        numUpDownLineWidth.Value = Convert.ToInt32(ConfigValues["LineWidth"]);
                    }

                    // ScrollBarWidth must be loaded before DisplayScrollBarOption, because the
                    // option branches copy this box's text into _prevScrollVal.
                    if (ConfigValues.ContainsKey("ScrollBarWidth"))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["ScrollBarWidth"])))
                        {
                            txtScrollWidth.Text = Convert.ToString(ConfigValues["ScrollBarWidth"]);
                        }
                        else
                        {
                            // An empty stored width shows 34.
                            txtScrollWidth.Text = "34";
                        }
                    }
                    if (ConfigValues.ContainsKey("DisplayScrollBarOption"))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisplayScrollBarOption"]))) //Validation added for default check
                        {
                            // "1" means no scroll bar and "2" the default width; both keep the
                            // current width in _prevScrollVal and lock the width box.
                            if (ConfigValues["DisplayScrollBarOption"].ToString() == "1")
                            {
                                _prevScrollVal = string.Empty;
                                _prevScrollVal = txtScrollWidth.Text;
                                rdoNoScroll.Checked = true;
                                txtScrollWidth.Enabled = false;
                            }
                            else if (ConfigValues["DisplayScrollBarOption"].ToString() == "2")
                            {
                                _prevScrollVal = string.Empty;
                                _prevScrollVal = txtScrollWidth.Text;
                                rdoScrollDefaultWidth.Checked = true;
                                txtScrollWidth.Enabled = false;
                            }
                            else if (ConfigValues["DisplayScrollBarOption"].ToString() == "3")
                            {
                                // "3" means a custom width, so the box stays editable; its current
                                // text is still saved to _prevScrollVal.
                                _prevScrollVal = txtScrollWidth.Text;
                                rdoScrollWidth.Checked = true;
                                txtScrollWidth.Enabled = true;
                            }
                        }
                        else
                        {
                            // An empty option falls back to the default width with the box locked.
                            rdoScrollDefaultWidth.Checked = true;
                            txtScrollWidth.Enabled = false;
                        }
                    }
                }
                // Runs after the settings block even when the dictionary is null or empty, as long
                // as no exception came first.
                LoadVideoImagePaths();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("ADMINISTRATOR :: Load signer configuration data EXCEPTION =" + ex.Message);
            }
        }

        /// <summary>
        /// Finds which string table file holds the Done-button text, then passes that name to
        /// LoadConfirmationTxt; any failure is logged and _confirmationMsgTxt is left as it was.
        /// </summary>
        private void LoadConfirmationMsg()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // Reads the file at _configurationFilePath directly, not through the dictionary
                // used by the loaders.
                doc.Load(_configurationFilePath);
                if (log.IsDebugEnabled)
                    log.Debug("LoadConfirmationMsg :: Configuration data file path =" + _configurationFilePath);
                // Default table name, used when the configuration file has no non-empty Name
                // element at this path.
                string filePath = "pDocSignerDuoTD_Strings";
                string pathToFolder = @"pDocDuoInformation/StringTableName/Name";
                // The XPath is relative to the document node, so it must start from the
                // pDocDuoInformation root element.
                XmlNode strNode = doc.SelectSingleNode(pathToFolder);
                if (strNode != null && !string.IsNullOrEmpty(strNode.InnerText))
                {
                    filePath = string.Empty;
                    filePath = strNode.InnerText;
                }
                // Only a base name is passed on; LoadConfirmationTxt adds the folder and the .xml
                // extension.
                LoadConfirmationTxt(filePath);
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("ADMINISTRATOR :: Load confirmation message EXCEPTION =" + ex.Message);
            }
        }

        /// <summary>
        /// Sets _StringTableFilePath and, when the table has a non-empty MessageText under
        /// DoneButton, stores it in _confirmationMsgTxt.
        /// </summary>
        private void LoadConfirmationTxt(string stringTableName)
        {
            try
            {
                // Path pattern: common application data, then _productMode, then the table name
                // with .xml appended.
                _StringTableFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _productMode + @"\" + stringTableName + @".xml";
                if (!File.Exists(_StringTableFilePath))
                {
                    if (log.IsDebugEnabled)
                        log.Debug("Unable to find the " + stringTableName + ".xml file");
                    // A missing named table falls back to the default table file in the same
                    // folder; that file is not checked for existence, so a missing default ends up
                    // in the catch.
                    _StringTableFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _productMode + @"\pDocSignerDuoTD_Strings.xml";
                }

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(_StringTableFilePath);
                string pathToFolder = @"pDocDuo/DoneButton";
                // If the DoneButton element is absent, SelectSingleNode returns null and the next
                // line throws into the catch.
                XmlNode strNode = doc.SelectSingleNode(pathToFolder);
                XmlNodeList childNodeList = strNode.ChildNodes;
                if (childNodeList.Count > 0)
                {
                    foreach (XmlNode childNode in childNodeList)
                    {
                        string nodeName = childNode.Name;
                        // Only the first MessageText child with non-empty text is used; later ones
                        // are ignored.
                        if (nodeName == "MessageText" && !string.IsNullOrEmpty(childNode.InnerText))
                        {
                            string strMsgTxt = childNode.InnerText;
                            // Keeps at most the first 150 characters: a 200-character message is
                            // cut to 150, and shorter ones are unchanged.
                            strMsgTxt = new string(strMsgTxt.Take(150).ToArray());
                            _confirmationMsgTxt = strMsgTxt;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("ADMINISTRATOR :: Load confirmation text EXCEPTION =" + ex.Message);
            }
        }

        /// <summary>
        /// Greys out the font size control and its label, matching what
        /// cmbSignPosition_SelectedIndexChanged does for positions other than "Below (single
        /// line)".
        /// </summary>
        private void DisableNumUpDownControl()
        {
            numUpDownFontSize.Enabled = false;
            lblFontSize.Enabled = false;
        }

        /// <summary>
        /// Method to load videos and images paths
        /// </summary>
        private void LoadVideoImagePaths()
        {
            // With no video folder configured, the video path box keeps its current text.
            if (!string.IsNullOrEmpty(_videoFolderPath))
            {
                // Only files directly in the folder are listed, not those in subfolders; a folder
                // that does not exist makes GetFiles throw.
                string[] fileArray = Directory.GetFiles(_videoFolderPath);
                if (fileArray.Length > 0)
                {
                    // The first entry of the listing becomes the video path; an empty folder
                    // leaves the box unchanged.
                    txtVideoPath.Text = fileArray[0];
                }
            }
        }

        /// <summary>
        /// Method to load all the tabs available with containing configuration values
        /// </summary>
        /// <param name="ConfigValues">configuration values dictionary object</param>
        private void LoadDocumentOptions(Dictionary<string, object> ConfigValues)
        {
            try
            {
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    // StorageFolderPath is indexed directly; an empty value falls back to
                    // _storagePath.
                    if (!string.IsNullOrEmpty(ConfigValues["StorageFolderPath"].ToString()))
                    {
                        txtSaveFolder.Text = ConfigValues["StorageFolderPath"].ToString();
                    }
                    else
                    {
                        txtSaveFolder.Text = _storagePath;
                    }

                    if(ConfigValues.ContainsKey("IncludeAuditXMLFiles"))
                    {
                        // "1" ticks including audit XML files and any other value clears it.
                        if (ConfigValues["IncludeAuditXMLFiles"].ToString() == "1")
                        {
                            chkIncludeAuditXMLFile.Checked = true;
                        }
                        else
                        {
                            chkIncludeAuditXMLFile.Checked = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("StoreSignedDocument"))
                    {
                        // Same mapping for storing the signed document: only "1" ticks the box.
                        if (ConfigValues["StoreSignedDocument"].ToString() == "1")
                        {
                            chkStoreSignDoc.Checked = true;
                        }
                        else
                        {
                            chkStoreSignDoc.Checked = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("InputFolderPath"))
                    {
                        // An empty input folder value falls back to _inputFolderPath; a missing
                        // key leaves the box unchanged.
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["InputFolderPath"])))
                        {
                            txtInputFolder.Text = ConfigValues["InputFolderPath"].ToString();
                        }
                        else
                        {
                            txtInputFolder.Text = _inputFolderPath;
                        }
                    }
                    // Selection folder and originator default document both fall back to their
                    // default fields when the stored value is empty or null.
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["SelectionFolderPath"])))
                    {
                        txtSelectionFolder.Text = ConfigValues["SelectionFolderPath"].ToString();
                    }
                    else
                    {
                        txtSelectionFolder.Text = _selectionFolderPath;
                    }
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["OriginatorDefaultDocPath"])))
                    {
                        txtDefaultDocForOriginator.Text = ConfigValues["OriginatorDefaultDocPath"].ToString();
                    }
                    else
                    {
                        txtDefaultDocForOriginator.Text = _defaultDocPathforOriginator;
                    }
                    if (ConfigValues.ContainsKey("DisplayDocFullPath"))
                    {
                        // Only "1" turns on showing the document's full path.
                        if (ConfigValues["DisplayDocFullPath"].ToString() == "1")
                        {
                            chkDocFullPath.Checked = true;
                        }
                        else
                        {
                            chkDocFullPath.Checked = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("MonitoringOption"))
                    {
                        // Option "1" selects automatic monitoring but still copies PollingTime, so
                        // the saved interval stays visible when the user later switches to
                        // polling.
                        if (ConfigValues["MonitoringOption"].ToString() == "1")
                        {
                            rdbAutomaticMonitoring.Checked = true;
                            pollingNumericDropDown.Value = Convert.ToDecimal(ConfigValues["PollingTime"]);
                        }
                        // Option "2" selects polling; checking the radio also runs
                        // rdbPolling_CheckedChanged, which enables the dropdown as well.
                        if (ConfigValues["MonitoringOption"].ToString() == "2")
                        {
                            rdbPolling.Checked = true;
                            if (ConfigValues.ContainsKey("PollingTime"))
                            {
                                // The value must lie within the control's minimum and maximum, or
                                // the assignment throws and the catch below logs it.
                                pollingNumericDropDown.Value = Convert.ToDecimal(ConfigValues["PollingTime"]);
                                pollingNumericDropDown.Enabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here stops the remaining document settings from loading but does not
                // stop the other tabs.
                if (log.IsDebugEnabled)
                    log.Debug("ADMINISTRATOR :: Load document options EXCEPTION =" + ex.Message);
            }
        }
    }
}
