/*
 * Validates the settings on the administrator form, collects them into the _configValues
 * dictionary and passes that dictionary to UpdateConfigurationDataXml. SaveInformation is the
 * entry point. It stops at the first failed check, shows a message and returns false; the
 * configuration XML is written only at the end, after every check has passed. Along the way it
 * calls helpers that build the storage folder tree, read the previously saved scroll-bar option,
 * validate a text length and run an external driver-check program. The other helpers arrange the
 * Signer tab, fill the unique identifier list from an XML file under the common application data
 * folder, and fill the monitor dropdown from a native monitor count. CheckForDeviceEnableDisable
 * uses that same count, together with pen display information, to decide whether to call
 * EnableGemView.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SigUtil;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using log4net;
using log4net.Config;
using pDocDuoConfigurationData;

namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {


        /// <summary>
        /// This method validates & saves the information , when user click's on save  button
        /// </summary>
        /// <returns></returns>
        private bool SaveInformation()
        {
            // The whole save runs inside one try block. Any exception thrown by a check, a dialog,
            // a registry write or the XML update is caught at the bottom and logged only when
            // debug logging is on. It then becomes a plain false return, and the user sees no
            // message.
            try
            {
                #region Validations

                //Check for the storage and input folder path

                if (string.IsNullOrEmpty(txtSaveFolder.Text.Trim()))
                {
                    // Each check shows its message and returns false on the first failure, so
                    // later fields are not examined until this one is corrected. Text is trimmed
                    // first, so a box holding only spaces counts as empty.
                    ShowMessage(MSG_STORAGEPATH_EMPTY, false);
                    return false;
                }

                if (string.IsNullOrEmpty(txtInputFolder.Text.Trim()))
                {
                    ShowMessage(MSG_INPUTFOLDERPATH_EMPTY, false);
                    return false;
                }

                //Check for confirmation message
                if (string.IsNullOrEmpty(txtConfirmationMsg.Text.Trim()))
                {
                    ShowMessage(MSG_CONFIRMMSG_EMPTY, false);
                    return false;
                }

                //Check whether the input folder exists
                if (!Directory.Exists(txtInputFolder.Text.Trim()))
                {
                    // Existence is tested on the trimmed text as typed, without expanding
                    // environment variables. The storage folder check further down does expand
                    // them, so a %VAR% marker is looked up literally here but expanded there.
                    ShowMessage(MSG_INPUTFOLDERPATH_NOT_EXISTS, false);
                    return false;
                }

                // The three folder paths must differ pairwise. The comparison is plain string
                // equality on trimmed text, so two spellings that differ only in letter case or a
                // trailing backslash are treated as different folders. An empty selection folder
                // matches neither of the other two, because both were required to be non-empty
                // above.
                if ((txtSaveFolder.Text.Trim() == txtInputFolder.Text.Trim()) ||
                    (txtSaveFolder.Text.Trim() == txtSelectionFolder.Text.Trim()) ||
                    (txtInputFolder.Text.Trim() == txtSelectionFolder.Text.Trim()))
                {
                    ShowMessage(MSG_FOLDERMATCH_ERROR, false);
                    return false;
                }


                // The driver check launches an external program and waits for it. _isFirstInstance
                // is cleared only when one of the two messages is actually shown, so while no
                // message is shown the check runs again on every save. Either message is
                // informational, and the save continues after it.
                if (_isFirstInstance)
                {
                    if (_penOperationChecked)
                    {
                        // CheckForTDMDrivers returns true only when its helper exits with code 1.
                        // With _penOperationChecked set, a true result shows
                        // MSG_PEN_OPERATE_UNINSTALL_GEMVIEW.
                        if (CheckForTDMDrivers())
                        {
                            _isFirstInstance = false;
                            ShowMessage(MSG_PEN_OPERATE_UNINSTALL_GEMVIEW, false);
                        }
                    }
                    else
                    {
                        // With _penOperationChecked clear the test is inverted. A false result
                        // shows MSG_PEN_OPERATE_INSTALL_GEMVIEW, and false also covers a helper
                        // that could not be started at all.
                        if (!CheckForTDMDrivers())
                        {
                            _isFirstInstance = false;
                            ShowMessage(MSG_PEN_OPERATE_INSTALL_GEMVIEW, false);
                        }
                    }
                }


                //if the storage folder does not exists then ask for creating one
                string newStoragePath = string.Empty;

                //check if the storage folder exist or not
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables(txtSaveFolder.Text.Trim())))
                {
                    //get the full path of the new storage folder
                    newStoragePath = Environment.ExpandEnvironmentVariables(txtSaveFolder.Text.Trim());

                    //get only the folder name from folder path
                    string folderName = new DirectoryInfo(newStoragePath).Name;

                    // Reached only when the expanded storage path does not exist. For example,
                    // %USERPROFILE%\Docs\Out expands to a full path whose DirectoryInfo.Name is
                    // Out, and only that last segment appears in the prompt.
                    DialogResult result = MessageBox.Show("The selected storage folder name " + folderName +
                        " does not exist. \nDo you want to create it?", this._caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                    //check user click's on yes ,then create folder
                    if (result == DialogResult.Yes)
                    {
                        // Yes creates the expanded folder and its six fixed subfolders. The text
                        // box keeps what the user typed, so the stored value may still contain
                        // unexpanded variables.
                        CreateSubDirectories(newStoragePath);
                    }
                    else
                    {
                        //No click show the pre-existing storage folder path
                        newStoragePath = _storagePath;
                        // No puts the previously saved _storagePath back into the text box and
                        // rebuilds that folder tree, so the save continues with the old location
                        // instead of stopping.
                        txtSaveFolder.Text = newStoragePath;
                        CreateSubDirectories(Environment.ExpandEnvironmentVariables(newStoragePath));
                    }
                }

                string StorageFolderPath = txtSaveFolder.Text.Trim();
                // This makes sure the stored path ends in a backslash: C:\pDoc\Store becomes
                // C:\pDoc\Store\, and a path already ending in one is left alone. The test uses
                // trimmed text but the append uses the raw text, so the value is trimmed again
                // when it is stored.
                if (!StorageFolderPath.EndsWith(@"\"))
                {
                    txtSaveFolder.Text = txtSaveFolder.Text + @"\";
                }

                string ImageFolderPath = txtImageFolderPath.Text.Trim();
                // The image folder path gets the same trailing backslash whichever idle screen
                // option is selected, because this runs before the idle screen choice is read
                // further down.
                if (!ImageFolderPath.EndsWith(@"\"))
                {
                    txtImageFolderPath.Text = txtImageFolderPath.Text + @"\";
                }

                #endregion

                #region Add Values To Dictionary

                //create the dictionary
                _configValues = new Dictionary<string, Object>();
                // The dictionary is rebuilt on every save. A key set only inside a branch is
                // absent when that branch is not taken; examples are PollingTime, StandardDocName,
                // the name labels, TextFldMaxLength and ScrollBarWidth. The dictionary must exist
                // before CheckTextFieldLength runs, because that helper writes into it.
                _configValues["StorageFolderPath"] = txtSaveFolder.Text.Trim();
                _configValues["InputFolderPath"] = txtInputFolder.Text.Trim();
                _configValues["SelectionFolderPath"] = txtSelectionFolder.Text.Trim();
                _configValues["OriginatorDefaultDocPath"] = txtDefaultDocForOriginator.Text.Trim();

                //Set the document path option
                if (this.chkDocFullPath.Checked == true)
                {
                    // Most flags are stored as the strings "1" and "0". A few keys further down
                    // hold an integer or a decimal instead, so consumers cannot assume every value
                    // is a string.
                    _configValues["DisplayDocFullPath"] = "1";
                }
                else
                {
                    _configValues["DisplayDocFullPath"] = "0";
                }

                //Set the monitoring option 
                if (this.rdbAutomaticMonitoring.Checked == true)
                {
                    // Only the two monitoring radio buttons set MonitoringOption, automatic as "1"
                    // and polling as "2". PollingTime is the up-down control's decimal Value
                    // stored as an object, not text, and it is written for both options.
                    _configValues["MonitoringOption"] = "1";
                    _configValues["PollingTime"] = this.pollingNumericDropDown.Value;
                }
                else if (this.rdbPolling.Checked == true)
                {
                    _configValues["MonitoringOption"] = "2";
                    _configValues["PollingTime"] = this.pollingNumericDropDown.Value;
                }

                //Set whether signed doc should be stored
                if (this.chkStoreSignDoc.Checked == true)
                {
                    _configValues["StoreSignedDocument"] = "1";
                }
                else
                {
                    _configValues["StoreSignedDocument"] = "0";
                }

                /*
                 * Include XML
                 */
                //Set whether signature audit XML file should be included


                if (this.chkIncludeAuditXMLFile.Checked == true)
                {
                    _configValues["IncludeAuditXMLFiles"] = "1";
                }
                else
                {
                    _configValues["IncludeAuditXMLFiles"] = "0";
                }

                //Set the naming convention
                if (this.rdoStandardName.Checked == true)
                {
                    // Standard naming needs either the original document name (option "1") or a
                    // non-empty custom name (option "2"). A custom name made only of spaces is
                    // cleared from the box, and focus returns there before the method fails.
                    _configValues["FileNamingOption"] = "1";

                    if (this.rdoOrgDocName.Checked == true)
                    {
                        _configValues["StandardDocNameOption"] = "1";
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(this.txtDocName.Text.Trim()))
                        {
                            ShowMessage(MSG_THIS_DOCNAME_EMPTY, true);
                            this.txtDocName.Text = String.Empty;
                            this.txtDocName.Focus();
                            return false;
                        }

                        _configValues["StandardDocNameOption"] = "2";
                        _configValues["StandardDocName"] = this.txtDocName.Text.Trim();
                    }
                }
                else if (this.rdoOperatorEnter.Checked == true)
                {
                    // Operator-entered naming stores the three trimmed label texts. Empty labels
                    // are not rejected here.
                    _configValues["FileNamingOption"] = "2";
                    _configValues["FirstNameLabel"] = this.txtFirstName.Text.Trim();
                    _configValues["LastNameLabel"] = this.txtLastName.Text.Trim();
                    _configValues["RoomNumberLabel"] = this.txtRoomNumber.Text.Trim();
                }

                /*
                 * Additional Options include 
                 */
                if (this.chkAddOperatorText.Checked == true)
                {
                    //enable the name inclusion
                    _configValues["AddOperatorNameOption"] = "1";

                    // Required maps to "1" and optional to "2". The two reads of
                    // ShowTextOnFileName just below use the value set here.
                    if (this.rdoRequired.Checked == true)
                    {
                        _configValues["ShowTextOnFileName"] = "1";
                    }
                    else if (this.rdoOptional.Checked == true)
                    {
                        _configValues["ShowTextOnFileName"] = "2";
                    }

                    // Required text needs a field length. An empty box is rejected, and a filled
                    // box must pass CheckTextFieldLength, which also stores TextFldMaxLength. For
                    // example "20" is accepted and stored, while "0" and "51" are rejected.
                    if (_configValues["ShowTextOnFileName"].ToString().Equals("1"))
                    {
                        if (!string.IsNullOrEmpty(this.txtFieldLength.Text))
                        {
                            Boolean result = CheckTextFieldLength(this.txtFieldLength.Text.ToString());
                            if (!result)
                            {
                                this.txtFieldLength.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            ShowMessage(MSG_TEXT_LENGTH_NULL_EMPTY, true);
                            this.txtFieldLength.Focus();
                            return false;
                        }
                    }
                    // Optional text allows an empty length box, in which case TextFldMaxLength is
                    // not written at all. A filled box is validated exactly as for required text.
                    if (_configValues["ShowTextOnFileName"].ToString().Equals("2"))
                    {
                        if (!string.IsNullOrEmpty(this.txtFieldLength.Text))
                        {
                            Boolean result = CheckTextFieldLength(this.txtFieldLength.Text.ToString());
                            if (!result)
                            {
                                this.txtFieldLength.Focus();
                                return false;
                            }
                        }
                    }

                    // Append maps to PositionInFileName "0", and the other position choice maps to
                    // "1".
                    if (this.rdoAppend.Checked == true)
                    {
                        _configValues["PositionInFileName"] = "0";
                    }
                    else
                    {
                        _configValues["PositionInFileName"] = "1";
                    }
                }
                else
                {
                    _configValues["AddOperatorNameOption"] = "0";
                }


                /*
                 * Date Time Option 
                 */
                if (this.rdoNone.Checked == true)
                {
                    // AppendDateAndTime is "0" for none, "1" for date and time and "2" for date
                    // with serial number. When none of the three radios is checked, the key is
                    // left out.
                    _configValues["AppendDateAndTime"] = "0";
                }
                else if (this.rdoDateTime.Checked == true)
                {
                    _configValues["AppendDateAndTime"] = "1";
                }
                else if (this.rdoDateSerialNum.Checked == true)
                {
                    _configValues["AppendDateAndTime"] = "2";
                }

                //Set whether to display PDF 
                if (this.chkDisplayPushedPDF.Checked == true)
                {
                    _configValues["DisplayPushPDF"] = "1";
                }
                else
                {
                    _configValues["DisplayPushPDF"] = "0";
                }

                //Set whether to display PDF 
                if (this.chkDisreceivedPDF.Checked == true)
                {
                    _configValues["DisplayReceivedPDF"] = "1";
                }
                else
                {
                    _configValues["DisplayReceivedPDF"] = "0";
                }


                /*
                 * Print Option
                 */
                if (this.rdoPrintNever.Checked == true)
                {
                    // The three print choices map to "1", "2" and "3" in the order never, ask,
                    // always.
                    _configValues["DocumentPrintOption"] = "1";
                }
                else if (this.rdoPrintAsk.Checked == true)
                {
                    _configValues["DocumentPrintOption"] = "2";
                }
                else if (this.rdoPrintAlways.Checked == true)
                {
                    _configValues["DocumentPrintOption"] = "3";
                }

                //Set whether to display Print Dialog 
                if (this.chkDisplayPrintDialog.Checked == true)
                {
                    _configValues["DisplayPrintDialog"] = "1";
                }
                else
                {
                    _configValues["DisplayPrintDialog"] = "0";
                }


                //Set whether to display Printer Status 
                if (this.chkPrinterStatus.Checked == true)
                {
                    _configValues["PrinterStatus"] = "1";
                }
                else
                {
                    _configValues["PrinterStatus"] = "0";
                }

                //Enable Cancelled Document Print
                if (this.chkCancelledDocument.Checked == true)
                {
                    _configValues["CancelledDocument"] = "1";
                }
                else
                {
                    _configValues["CancelledDocument"] = "0";
                }

                // NumCopiesToPrint is the up-down control's decimal value as text, so 2 becomes
                // "2". The control's own minimum and maximum are the only bounds applied.
                _configValues["NumCopiesToPrint"] = this.numUpDownCopies.Value.ToString();


                /*
                 * On Screen Keyboard Options
                 */
                if (this.rdoOSKAvailable.Checked == true)
                {
                    _configValues["OnScreenKeyboard"] = "1";
                }
                else
                {
                    _configValues["OnScreenKeyboard"] = "0";
                }

                //Scroll Bar Options
                if (this.rdoScrollWidth.Checked == true)
                {
                    //Check for the scroll width
                    string value = this.txtScrollWidth.Text;

                    // The custom scroll width is validated only when that radio is selected. Empty
                    // or non-numeric text shows MSG_SCROLL_WIDTH_NULL_EMPTY, and a number outside
                    // 17 to 85 inclusive shows MSG_SCROLL_WIDTH_LIMITS. The value itself is stored
                    // later, in the scroll bar section.
                    if (string.IsNullOrEmpty(this.txtScrollWidth.Text))
                    {
                        ShowMessage(MSG_SCROLL_WIDTH_NULL_EMPTY, true);

                        this.txtScrollWidth.Focus();
                        return false;
                    }
                    else if (!IsNumber(value))
                    {
                        ShowMessage(MSG_SCROLL_WIDTH_NULL_EMPTY, true);

                        this.txtScrollWidth.Focus();
                        return false;
                    }
                    else if (int.Parse(value) < 17 || int.Parse(value) > 85)
                    {
                        ShowMessage(MSG_SCROLL_WIDTH_LIMITS, true);

                        this.txtScrollWidth.Focus();
                        return false;
                    }
                }

                //Check for the time out value
                if (!string.IsNullOrEmpty(this.txtSigningSessionTimeOut.Text))
                {
                    //Check for time out value alphanumeric values
                    if (!IsNumber(this.txtSigningSessionTimeOut.Text))
                    {
                        // The signing session timeout is mandatory. Non-numeric text is cleared
                        // from the box as well as rejected; an empty box falls through to the else
                        // branch and gets the same message.
                        ShowMessage(MSG_TIMEOUT_NULL_EMPTY, true);

                        this.txtSigningSessionTimeOut.Clear();
                        this.txtSigningSessionTimeOut.Focus();
                        return false;
                    }
                    else
                    {
                        //Remove white space at both ends
                        string val = this.txtSigningSessionTimeOut.Text.TrimEnd(new char[] { });
                        // TrimStart and TrimEnd with an empty character array remove white space
                        // from each end, the same as Trim. The accepted range is 5 to 720
                        // inclusive. The stored key is named in minutes, so 720 corresponds to
                        // twelve hours.
                        val = val.TrimStart(new Char[] { });

                        //Check for time interval
                        if (int.Parse(val) < 5 || int.Parse(val) > 720)
                        {
                            ShowMessage(MSG_TIMEOUT_INTERVAL_LIMTS, true);
                            this.txtSigningSessionTimeOut.Focus();
                            return false;
                        }
                    }
                }
                else
                {
                    ShowMessage(MSG_TIMEOUT_NULL_EMPTY, true);
                    this.txtSigningSessionTimeOut.Focus();
                    return false;
                }

                // The trimmed text is stored, not the parsed number, so any leading zeros that
                // IsNumber accepts, such as "015", are kept as typed.
                _configValues["SigningSessionTimeOutInMinutes"] = this.txtSigningSessionTimeOut.Text.Trim();

                /*
                 * Confirmation message display option
                 */
                if (this.rdoDONESigning.Checked == true)
                {
                    // Done-signing maps to "1" and during-signing to "2".
                    _configValues["ShowConfirmationMsg"] = "1";
                }
                else if (this.rdoDuringSigning.Checked == true)
                {
                    _configValues["ShowConfirmationMsg"] = "2";
                }

                //call the method to update the resource file

                if (!string.IsNullOrEmpty(this.txtConfirmationMsg.Text.Trim()))
                {
                    // The confirmation text was already required to be non-empty at the top, so
                    // this update runs on every save that reaches this point. It runs before the
                    // idle screen checks below. If one of those checks fails, false is returned
                    // after the string table has already been updated but before the XML is
                    // written.
                    UpdateStringTableMessageTxt();
                }


                /*
                 * signature presentation option
                 */
                if (this.rdoStandard.Checked == true)
                {
                    // Standard presentation maps to "1" and enhanced to "2"; with neither checked
                    // the key is left out.
                    _configValues["SignatureFieldPresentation"] = "1";
                }
                else if (this.rdoEnhanced.Checked == true)
                {
                    _configValues["SignatureFieldPresentation"] = "2";
                }


                /*
                 * Idle Screen Options
                 */
                if (this.rdoInfoScreen.Checked == true)
                {
                    // IdleDisplayType codes are "1" for the info screen, "2" for images and "4"
                    // for the disabled display. "3" is set by the final else branch, which stores
                    // VideoPath.
                    _configValues["IdleDisplayType"] = "1";
                }
                else if (this.rdoImageScreen.Checked == true)
                {
                    // Image mode needs a non-empty folder that exists. The text here already ends
                    // in the backslash appended earlier, and Directory.Exists accepts that form.
                    if (string.IsNullOrEmpty(this.txtImageFolderPath.Text.Trim()))
                    {
                        ShowMessage(MSG_IMAGE_PATH_NULL_EMPTY, true);
                        return false;
                    }

                    if (!Directory.Exists(this.txtImageFolderPath.Text.Trim()))
                    {
                        ShowMessage(MSG_IMAGEFOLDERPATH_NOT_EXISTS, false);
                        return false;
                    }

                    string timeInterval = this.txtImagesTimeInterval.Text;


                    // The image interval must be a whole number of seconds from 1 to 300
                    // inclusive. Empty or non-numeric text shares one message, and values out of
                    // range get another.
                    if (string.IsNullOrEmpty(this.txtImagesTimeInterval.Text))
                    {
                        ShowMessage(MSG_TIME_SPAN_NULL_EMPTY, true);

                        this.txtImagesTimeInterval.Focus();
                        return false;
                    }
                    else if (!IsNumber(timeInterval))
                    {
                        ShowMessage(MSG_TIME_SPAN_NULL_EMPTY, true);

                        this.txtImagesTimeInterval.Focus();
                        return false;
                    }
                    else if (int.Parse(timeInterval) < 1 || int.Parse(timeInterval) > 300)
                    {
                        ShowMessage(MSG_TIME_INTERVAL_LIMITS, true);

                        this.txtImagesTimeInterval.Focus();
                        return false;
                    }

                    //get the time interval value
                    int sec = int.Parse(timeInterval);

                    // Seconds are converted to milliseconds, so 30 becomes "30000" and the maximum
                    // of 300 becomes "300000". TimeSpan and ImageFolderPath are written only in
                    // image mode.
                    _configValues["TimeSpan"] = (1000 * sec).ToString();
                    _configValues["IdleDisplayType"] = "2";
                    _configValues["ImageFolderPath"] = this.txtImageFolderPath.Text.Trim();
                }
                else if (this.rdoDisableGemViewDisplay.Checked == true)
                {
                    _configValues["IdleDisplayType"] = "4";
                }
                else
                {
                    // The video path is checked only for emptiness, not existence, and it is
                    // stored without trimming.
                    if (string.IsNullOrEmpty(this.txtVideoPath.Text))
                    {
                        ShowMessage(MSG_VIDEO_PATH_NULL_EMPTY, true);
                        return false;
                    }

                    _configValues["IdleDisplayType"] = "3";
                    _configValues["VideoPath"] = this.txtVideoPath.Text;
                }


                // The video player bar flag is saved whichever idle option is chosen.
                if (this.chkDisplayVideoPlayerBar.Checked == true)
                {
                    _configValues["DisplayVideoBar"] = "1";
                }
                else
                {
                    _configValues["DisplayVideoBar"] = "0";
                }

                /*
                 * Operator Confirmation Option
                 */

                if (this.rdoOptManual.Checked == true)
                {
                    // OperatorConfirmation is "1" for manual, "2" for automatic, and "3" whenever
                    // neither of those two radios is checked.
                    _configValues["OperatorConfirmation"] = "1";
                }
                else if (this.rdoOptAuto.Checked == true)
                {
                    _configValues["OperatorConfirmation"] = "2";
                }
                else
                {
                    _configValues["OperatorConfirmation"] = "3";
                }

                if (chkAutomaticConfirmSign.Checked == true)
                {
                    _configValues["AutomaticallyConfirmSigner"] = "1";
                }
                else
                {
                    _configValues["AutomaticallyConfirmSigner"] = "0";
                }


                /*
                 * Sign Field , Signature Display,Pen Operation flags 
                 */
                //set the check sig spots value
                _configValues["CheckSignatureSpots"] = Convert.ToInt32(this.chkReqSign.Checked);


                //set the add sign fields value
                _configValues["AddSignaturefields"] = Convert.ToInt32(this.chkAddSignField.Checked);


                //Set the field def folder path                
                _configValues["FieldDefinitionFolderPath"] = this.txtFieldDefFolder.Text.ToString();

                //Set the show SignatureStamp
                _configValues["ShowSignatureStamp"] = Convert.ToInt32(this.chkShowSignatureStamp.Checked);


                //Set whether Disable Pen Input is enabled                
                if (this.chkDisablePenInput.Checked == true)
                {
                    // CheckSignatureSpots, AddSignaturefields and ShowSignatureStamp above are
                    // stored as the integers 1 and 0 from Convert.ToInt32 of the check state. This
                    // flag and the ones after it are strings. FieldDefinitionFolderPath above is
                    // stored untrimmed.
                    _configValues["DisablePenInput"] = "1";
                }
                else
                {
                    _configValues["DisablePenInput"] = "0";
                }

                //Set whether Operate Pen Independently is enabled

                if (this.chkMakePenIndipendent.Checked == true)
                {
                    _configValues["OperatePenIndependently"] = "1";
                }
                else
                {
                    _configValues["OperatePenIndependently"] = "0";
                }

                //Set whether Disable GemView When Exiting  is enabled

                if (this.chkDisableGemViewWhenExit.Checked == true)
                {
                    _configValues["DisableGemViewWhenExiting"] = "1";
                }
                else
                {
                    _configValues["DisableGemViewWhenExiting"] = "0";
                }

                //Set the display logo option                
                if (this.chkDisplayTopazlogo.Checked == true)
                {
                    _configValues["DisplayTopazLogo"] = "1";
                }
                else
                {
                    _configValues["DisplayTopazLogo"] = "0";
                }

                //GemView Monitor Number               
                _configValues["GVTDMonitorNumber"] = cmbGVTDMonitorNumber.SelectedIndex.ToString();


                /*
                 * Signature Below Font value, Position, 
                 * Signature ink color and thickness value, Multi Encoding Factor Percentage, 
                 * Line Color and Width
                 */

                if (this.cmbSignPosition.SelectedItem.Equals("Below (single line)"))
                {
                    // The font size comes from the up-down control only when the position item is
                    // "Below (single line)". Every other position saves a fixed "8".
                    _configValues["FontSize"] = this.numUpDownFontSize.Value.ToString();
                }
                else
                {
                    _configValues["FontSize"] = "8";
                }


                //Set the position option
                if (this.cmbSignPosition.SelectedItem.ToString() == "Below (single line)")
                {
                    // That item is saved as the shorter "Below". Any other position is saved with
                    // its item text unchanged, using a cast that assumes the combo box items are
                    // strings.
                    string posBelow = "Below";
                    _configValues["SignPosition"] = posBelow;
                }
                else
                {
                    _configValues["SignPosition"] = (string)(this.cmbSignPosition.SelectedItem);
                }

                //Set the ink color option
                string r1 = HexFromRGB(this.lblSignInkColor.BackColor.R, this.lblSignInkColor.BackColor.G, this.lblSignInkColor.BackColor.B);
                // InkColor holds HexFromRGB's result exactly as returned, while LineColor below
                // gets a "#" prefix, so the two colour keys are stored in different forms.
                _configValues["InkColor"] = r1;

                //Set the Ink Thickness
                _configValues["InkThickness"] = this.numUpDownInkThickness.Value.ToString();

                //Set the MultiEncoding Factor Percentage
                string r2 = "25";
                // MEFPercent is always "25"; no control on the form supplies it.
                _configValues["MEFPercent"] = r2.ToString();

                //Set the Line Color
                string lineRGB = HexFromRGB(this.lblLineInkColor.BackColor.R, this.lblLineInkColor.BackColor.G, this.lblLineInkColor.BackColor.B);
                _configValues["LineColor"] = "#" + lineRGB;

                //Set the Line Width
                _configValues["LineWidth"] = this.numUpDownLineWidth.Value.ToString();

                //Scroll bar display options
                string previousScrollOption = GetPreviousScrollOption();

                // previousScrollOption is read from the configuration file before this save writes
                // it. It is the last saved DisplayScrollBarOption, or null when the file, the
                // element or the read fails. Leaving a custom width that is in effect
                // (_customScrollWidth set and saved option "3") requires a restart confirmation.
                // On No, the custom radio is selected again and DisplayScrollBarOption is not
                // added to the dictionary.
                if (this.rdoNoScroll.Checked == true)
                {
                    if (_customScrollWidth && previousScrollOption == "3")
                    {
                        if (MessageBox.Show(this, MSG_RESTART, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _configValues["DisplayScrollBarOption"] = "1";
                            UpdateRegistry updateRegistry = new UpdateRegistry();
                            // Both the no-scroll and the default-width options write "-255"
                            // through SetScrollWidth. That is the same value a custom width of 17
                            // produces below, since 17 × 15 = 255.
                            string scrollWidth = "-" + 255.ToString();
                            updateRegistry.SetScrollWidth(scrollWidth);
                            _customScrollWidth = false;
                        }
                        else
                        {
                            this.rdoScrollWidth.Checked = true;
                        }
                    }
                    else
                    {
                        // When no custom width is in effect, there is no prompt and the option is
                        // applied directly.
                        _configValues["DisplayScrollBarOption"] = "1";
                        UpdateRegistry updateRegistry = new UpdateRegistry();
                        string scrollWidth = "-" + 255.ToString();
                        updateRegistry.SetScrollWidth(scrollWidth);
                        _customScrollWidth = false;
                    }
                }
                else if (this.rdoScrollDefaultWidth.Checked == true)
                {
                    // Same flow as the no-scroll branch, except that it saves option "2" instead
                    // of "1".
                    if (_customScrollWidth && previousScrollOption == "3")
                    {
                        if (MessageBox.Show(this, MSG_RESTART, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _configValues["DisplayScrollBarOption"] = "2";
                            UpdateRegistry updateRegistry = new UpdateRegistry();
                            string scrollWidth = "-" + 255.ToString();
                            updateRegistry.SetScrollWidth(scrollWidth);
                            _customScrollWidth = false;
                        }
                        else
                        {
                            this.rdoScrollWidth.Checked = true;
                        }
                    }
                    else
                    {
                        _configValues["DisplayScrollBarOption"] = "2";
                        UpdateRegistry updateRegistry = new UpdateRegistry();
                        string scrollWidth = "-" + 255.ToString();
                        updateRegistry.SetScrollWidth(scrollWidth);
                        _customScrollWidth = false;
                    }
                }
                else if (this.rdoScrollWidth.Checked == true)
                {
                    // For a custom width the registry value is the width times 15, negated, so 20
                    // gives "-300" and the maximum of 85 gives "-1275".
                    string newScrollValue = this.txtScrollWidth.Text.Trim();

                    if (_customScrollWidth)
                    {
                        // While a custom width is in effect, a restart prompt appears if the typed
                        // width differs from _prevScrollVal or the saved option is "3". When
                        // neither holds, the else branch applies the width without asking.
                        if (string.Compare(_prevScrollVal, newScrollValue) != 0 || previousScrollOption == "3")
                        {
                            if (MessageBox.Show(this, MSG_RESTART, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // On Yes the new width is remembered in _prevScrollVal before the
                                // option, the width and the registry value are written.
                                _prevScrollVal = newScrollValue;
                                _configValues["DisplayScrollBarOption"] = "3";
                                _configValues["ScrollBarWidth"] = this.txtScrollWidth.Text.Trim();
                                UpdateRegistry updateRegistry = new UpdateRegistry();
                                int width = Convert.ToInt32(this.txtScrollWidth.Text.Trim());
                                string scrollWidth = "-" + (width * 15).ToString();
                                updateRegistry.SetScrollWidth(scrollWidth);
                                _customScrollWidth = true;
                            }
                            else if (previousScrollOption == "2")
                            {
                                // On No the radios are set back to match the saved option and the
                                // text box is reset to _prevScrollVal. None of these paths adds
                                // DisplayScrollBarOption to the dictionary. A null saved option
                                // matches none of the three cases and leaves the controls
                                // unchanged.
                                this.rdoScrollDefaultWidth.Checked = true;
                                this.txtScrollWidth.Text = _prevScrollVal;
                                _customScrollWidth = false;
                            }
                            else if (previousScrollOption == "1")
                            {
                                this.rdoNoScroll.Checked = true;
                                this.txtScrollWidth.Text = _prevScrollVal;
                                _customScrollWidth = false;
                            }
                            else if (previousScrollOption == "3")
                            {
                                this.rdoScrollWidth.Checked = true;
                                this.txtScrollWidth.Text = _prevScrollVal;
                            }
                        }
                        else
                        {
                            // Reached only when the width equals _prevScrollVal and the saved
                            // option is not "3". The width is written to the dictionary and the
                            // registry without a prompt.
                            _configValues["DisplayScrollBarOption"] = "3";
                            _configValues["ScrollBarWidth"] = this.txtScrollWidth.Text.Trim();
                            UpdateRegistry updateRegistry = new UpdateRegistry();
                            int width = Convert.ToInt32(this.txtScrollWidth.Text.Trim());
                            string scrollWidth = "-" + (width * 15).ToString();
                            updateRegistry.SetScrollWidth(scrollWidth);
                            _customScrollWidth = true;
                        }
                    }
                    else if (string.Compare(_prevScrollVal, newScrollValue) != 0)
                    {
                        // With no custom width in effect, a prompt appears only when the typed
                        // width differs from _prevScrollVal. An unchanged width adds no scroll bar
                        // keys and makes no registry write.
                        if (MessageBox.Show(this, MSG_RESTART, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _configValues["DisplayScrollBarOption"] = "3";
                            _configValues["ScrollBarWidth"] = this.txtScrollWidth.Text.Trim();
                            UpdateRegistry updateRegistry = new UpdateRegistry();
                            int width = Convert.ToInt32(this.txtScrollWidth.Text.Trim());
                            string scrollWidth = "-" + (width * 15).ToString();
                            updateRegistry.SetScrollWidth(scrollWidth);
                        }
                        else if (previousScrollOption == "2")
                        {
                            // On No the controls revert exactly as in the branch above, keyed on
                            // the saved option.
                            this.rdoScrollDefaultWidth.Checked = true;
                            this.txtScrollWidth.Text = _prevScrollVal;
                            _customScrollWidth = false;
                        }
                        else if (previousScrollOption == "1")
                        {
                            this.rdoNoScroll.Checked = true;
                            this.txtScrollWidth.Text = _prevScrollVal;
                            _customScrollWidth = false;
                        }
                        else if (previousScrollOption == "3")
                        {
                            this.rdoScrollWidth.Checked = true;
                            this.txtScrollWidth.Text = _prevScrollVal;
                        }
                    }
                }

                // The other-language flag is stored as "1" or "0" like the other check boxes.
                if (this.chkOtherLangSupport.Checked == true)
                {
                    _configValues["CheckForOtherLanguage"] = "1";
                }
                else
                {
                    _configValues["CheckForOtherLanguage"] = "0";
                }

                #endregion

                #region Write to XML

                // The collected dictionary is handed over only after all validation has passed. If
                // this call throws, the catch below returns false.
                UpdateConfigurationDataXml(_configValues);
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    // Only the exception message is logged, and only at debug level; the caller
                    // receives a plain false.
                    log.Debug("ADMINISTRATOR:: SaveInformation EXCEPTION:" + ex.Message);
                }

                return false;
            }
        }//end of function SaveInformation



        /// <summary>
        /// This method creates the storage folder and its sub-folders
        /// </summary>
        /// <param name="storagePath"></param>
        private void CreateSubDirectories(string storagePath)
        {
            // Exceptions such as an invalid path or denied access are logged and swallowed, so
            // SaveInformation continues even when the folders could not be created.
            try
            {
                DirectoryInfo storageFolderInfo = new DirectoryInfo(storagePath);

                //create directory if not present
                if (!storageFolderInfo.Exists)
                {
                    // DirectoryInfo.Create and CreateSubdirectory both succeed without change when
                    // the folder already exists. Calling this on an existing storage path
                    // therefore only fills in any of the six subfolders that are missing.
                    storageFolderInfo.Create();
                }

                #region create sub-directories in StoragFolder
                //Create sub-folders under the StorageFolder

                //create signed folder
                storageFolderInfo.CreateSubdirectory("Signed");
                //create unsigned folder
                storageFolderInfo.CreateSubdirectory("Unsigned");
                //create cancelled folder
                storageFolderInfo.CreateSubdirectory("Cancelled");
                //create terminated folder
                storageFolderInfo.CreateSubdirectory("Terminated");
                //create error folder
                storageFolderInfo.CreateSubdirectory("Error");
                //create timedout folder
                storageFolderInfo.CreateSubdirectory("Timedout");
                #endregion
            }
            catch (Exception exc)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CreateSubDirectories :: EXCEPTION =" + exc.Message);
                }
            }
        }


        /// <summary>
        /// This method retrieves the previous scroll option from the configuration file
        /// </summary>
        /// <returns></returns>
        private string GetPreviousScrollOption()
        {
            try
            {
                // The file at _configurationFilePath is loaded on every call. The XPath is
                // relative to the root element, so it matches
                // Signer/ScrollBar/DisplayScrollBarOption directly under the root, whatever the
                // root is named. A missing root or element gives null, and a load failure is
                // logged and also gives null.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(_configurationFilePath);

                XmlElement xmlElement = xmlDoc.DocumentElement;


                if (xmlElement != null)
                {
                    XmlElement tempPorts = (XmlElement)xmlElement.SelectSingleNode("Signer/ScrollBar/DisplayScrollBarOption");

                    if (tempPorts != null)
                    {
                        // The text is returned exactly as stored, without trimming, so surrounding
                        // whitespace would stop it matching "1", "2" or "3" in SaveInformation.
                        string Port = tempPorts.InnerText;

                        return Port;
                    }
                }

                return null;
            }
            catch (Exception exc)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR:: GetPreviousScrollOption : EXCEPTION:" + exc.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// This function is called from SaveInformation() to check for the textbox length
        /// </summary>
        /// <param name="txtLength"></param>
        /// <returns></returns>
        private Boolean CheckTextFieldLength(string txtLength)
        {
            // Accepts lengths from 1 to 50 inclusive. Non-numeric text shows
            // MSG_TEXT_LENGTH_NULL_EMPTY. Zero, anything below it that IsNumber lets through, and
            // values above 50 show MSG_TEXT_LENGTH_LIMIT.
            if (!IsNumber(txtLength))
            {
                ShowMessage(MSG_TEXT_LENGTH_NULL_EMPTY, true);
                return false;
            }
            else
            {
                if (int.Parse(txtLength) <= 50)
                {
                    if (int.Parse(txtLength) <= 0)
                    {
                        ShowMessage(MSG_TEXT_LENGTH_LIMIT, true);
                        return false;
                    }
                    // On success it stores the raw txtFieldLength text, not its argument, as
                    // TextFldMaxLength, so it must run after SaveInformation has created
                    // _configValues. For example "12" is stored as "12".
                    _configValues["TextFldMaxLength"] = this.txtFieldLength.Text;
                }
                else
                {
                    ShowMessage(MSG_TEXT_LENGTH_LIMIT, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This method arranges the group boxes on the signer tab.
        /// </summary>
        /// <remarks></remarks>
        private void SetSignerTab()
        {
            // Each position is computed from the one before it, so the order of these assignments
            // matters. The capture parameters group takes the pencil group's X and sits 10 pixels
            // above its Y. The on-screen keyboard, scroll bar width and signing session groups
            // each start 5 pixels below the previous group's bottom edge, and the confirmation
            // group starts 4 pixels below. The lower groups change only Y and keep their own X.
            grpSignCaptureParameters.Visible = true;
            grpSignCaptureParameters.Location = new Point(grpPencil.Location.X, grpPencil.Location.Y - 10);
            grpOSK.Location = new Point(grpSignCaptureParameters.Location.X, grpSignCaptureParameters.Location.Y + grpSignCaptureParameters.Height + 5);

            grpScrollBarWidth.Location = new Point(grpScrollBarWidth.Location.X, grpOSK.Location.Y + grpOSK.Height + 5);
            grpSigningSession.Location = new Point(grpSigningSession.Location.X, grpScrollBarWidth.Location.Y + grpScrollBarWidth.Height + 5);

            grpConfirmation.Location = new Point(grpConfirmation.Location.X, grpSigningSession.Location.Y + grpSigningSession.Height + 4);
            // These two assignments give each group its current location, so neither group moves.
            grpReqSigFieldsSign.Location = new Point(grpReqSigFieldsSign.Location.X, grpReqSigFieldsSign.Location.Y);

            grpPenOperation.Location = new Point(grpPenOperation.Location.X, grpPenOperation.Location.Y);

            // The pencil group is hidden only after its location has been used above.
            grpPencil.Visible = false;

            // Only the check box caption changes here; its meaning for SaveInformation stays the
            // same.
            this.chkDisreceivedPDF.Text = "Display received PDF in pDoc Signer";
        }

        /// <summary>
        /// PopulatePDFUniqueIdentifiers() : To populate the PDF Unique Identifier and the relative path of the field definition file
        /// </summary>
        /// <returns></returns>
        private void PopulatePDFUniqueIdentifiers()
        {
            try
            {
                // The file is at a fixed name inside the pDoc Signer Duo folder under the common
                // application data folder. When it does not exist, the method returns without
                // touching the list or the text boxes, so entries from an earlier call stay
                // visible.
                string filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                filePath = filePath + @"\" + "pDoc Signer Duo" + @"\" + @"pDocUniqueIdentifiers.xml";

                if (File.Exists(filePath))
                {
                    //Read the local xml configuration file and extract the values
                    XmlDocument pDocUniqueIdentifiers = new XmlDocument();
                    pDocUniqueIdentifiers.Load(filePath);

                    // The list and the two entry boxes are cleared only after the file has loaded,
                    // so a file that fails to parse leaves the previous contents in place.
                    this.lstFielddefPairs.Items.Clear();
                    //Open the XML document and get the nodes which are below file name
                    XmlNodeList templateLists = pDocUniqueIdentifiers.GetElementsByTagName("PDFUniqueIdentifier");

                    this.txtStaticxmlpath.Text = String.Empty;
                    this.txtuniqueIdentifier.Text = String.Empty;

                    foreach (XmlNode templateNode in templateLists)
                    {
                        // Each PDFUniqueIdentifier element is paired with the element that follows
                        // it, whose text is the field definition file path. Pairs with an empty
                        // identifier or an empty path are skipped. If an identifier has no
                        // following sibling, the resulting exception ends the loop and is logged,
                        // and the rows already added remain.
                        if (!string.IsNullOrEmpty(templateNode.InnerText) && !String.IsNullOrEmpty(templateNode.NextSibling.InnerText))
                        {
                            ListViewItem pdfUniqueIdentifierList = new ListViewItem();
                            pdfUniqueIdentifierList.Text = templateNode.InnerText;
                            //get only field definition file name from field definition file path as we are displaying only file name in the administrator
                            string fieldDefFileName = Path.GetFileName(templateNode.NextSibling.InnerText);
                            // Only the file name is shown, so C:\Defs\Invoice.xml appears as
                            // Invoice.xml. Two definitions with the same name in different folders
                            // therefore look identical in the list.
                            pdfUniqueIdentifierList.SubItems.Add(fieldDefFileName);
                            this.lstFielddefPairs.Items.Add(pdfUniqueIdentifierList);
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Populate PDF UniqueIdentifier :: EXCEPTION :" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Get the monitor count and fill the dropdown
        /// </summary>        
        private void GetMonitorList()
        {
            try
            {
                // One item is added per monitor, labelled "Monitor 1" up to "Monitor n", with the
                // value text matching the label. Items are appended to whatever the dropdown
                // already holds.
                int arrScreenCount = GetScreenCount();

                for (int i = 0; i < arrScreenCount; i++)
                {
                    int iCount = i + 1;
                    ComboboxItem item = new ComboboxItem();
                    item._itemText = "Monitor " + iCount.ToString();
                    item._itemValue = "Monitor " + iCount.ToString();
                    this.cmbGVTDMonitorNumber.Items.Add(item);
                }
                // The last item is preselected; with three monitors and an empty dropdown that is
                // Monitor 3 at index 2. SaveInformation stores this zero-based SelectedIndex as
                // GVTDMonitorNumber, so Monitor 3 is saved as "2". With no items the index becomes
                // -1 and nothing is selected.
                this.cmbGVTDMonitorNumber.SelectedIndex = this.cmbGVTDMonitorNumber.Items.Count - 1;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetMonitorList :: EXCEPTION :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Check whether GemView driver are installed
        /// </summary>
        /// <returns></returns>
        private Boolean CheckForTDMDrivers()
        {
            try
            {

                // The helper executable is looked for next to the entry assembly. The result
                // depends only on its exit code: 1 gives true and any other code gives false.
                String GVDriverFilePath = Assembly.GetEntryAssembly().Location;
                GVDriverFilePath = Path.GetDirectoryName(GVDriverFilePath);
                GVDriverFilePath = Path.Combine(GVDriverFilePath, "pDocCheckForGVTDDrivers.exe");
                ProcessStartInfo startInfo = new ProcessStartInfo(GVDriverFilePath);
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // The second WindowStyle assignment replaces the first, so the style requested is
                // Minimized.
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo);
                // WaitForExit blocks the calling thread until the helper finishes. Reached from
                // SaveInformation, that is the form's own thread, since SaveInformation works
                // directly on its controls.
                process.WaitForExit();


                int exitCode = process.ExitCode;
                if (exitCode == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CheckForTDMDrivers :: EXCEPTION = " + exp.Message);
                }
                // A missing helper, a failed start or any other exception also gives false, the
                // same as an exit code other than 1, so callers cannot tell these cases apart.
                return false;
            }


        }

        private int GetScreenCount()
        {
            try
            {
                int count = 0;
                MonitorEnumProc callback;
                // With no device context and no clip rectangle, EnumDisplayMonitors calls the
                // callback once for each display monitor. The anonymous delegate increments the
                // captured count each time and returns true so enumeration continues.
                callback = delegate(IntPtr hDesktop, IntPtr hdc, ref Rect pRect, int lParam)
                {
                    count++;
                    return true;
                };

                // The call is synchronous, so count is complete when it returns. The local
                // callback variable keeps the delegate reachable for the whole native call.
                EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, callback, 0);
                return count;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetScreenCount :: EXCEPTION = " + exp.Message);
                }
                // On failure it returns 0, which makes GetMonitorList add no items and sends
                // CheckForDeviceEnableDisable down its multi-monitor path.
                return 0;

            }


        }

        /// <summary>
        /// This method checks for the enable/disable and read configurations.
        /// </summary>
        /// <remarks></remarks>
        private void CheckForDeviceEnableDisable()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Main :: Check for device enable desible");
                }
                // Reads pDocSDKConfig.enc from the folder of the executing assembly and asks
                // PenDisplay whether any of the listed tablet displays is connected. When none is
                // connected, nothing else happens.
                PenDisplay display = new PenDisplay();

                String HKKPFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string encFilePath = HKKPFilePath + "\\pDocSDKConfig.enc";
                ReadConfig config = new ReadConfig();
                config.ReadConfigInfo(encFilePath, "CONFIG_KEY_PLACEHOLDER");
                Boolean isTablet = display.IsPenDisplayConnected(config.TabletDisplays);
                if (isTablet)
                {
                    // _ScreenNumber is taken from the pen display before the monitors are counted.
                    // The enable/disable object is then created and kept in _ttcGVEnableDisable
                    // for both the single-monitor and the multi-monitor paths.
                    _ScreenNumber = display.GetTDMonitorNumber();
                    int arrScreenCnt = GetScreenCount();
                    string manufacturerName = display.ManfacturerName;

                    //create _GVObject object                    
                    _ttcGVEnableDisable = new TTCGVEnableDisable();
                    _ttcGVEnableDisable.CreateGVObject();

                    if (arrScreenCnt == 1)
                    {
                        // With exactly one monitor, EnableGemView is called only when
                        // CheckForOriginatorRunning reports false. Its result is kept in
                        // _enableGemView.
                        Boolean originatorRunning = CheckForOriginatorRunning();
                        //if originator is not found to be running then enable GemView
                        if (!originatorRunning)
                        {
                            _enableGemView = _ttcGVEnableDisable.EnableGemView();
                            // Pauses the calling thread for 200 milliseconds after enabling.
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                    else
                    {
                        Boolean isGemViewFound = false;
                        // With any monitor count other than one, each screen's width and height
                        // are passed to isGemView together with the manufacturer name. The loop
                        // does not stop at the first match. EnableGemView is called only when no
                        // screen matches, which includes a count of zero.
                        for (int i = 0; i < arrScreenCnt; i++)
                        {
                            if (isGemView(manufacturerName, Screen.AllScreens[i].Bounds.Width, Screen.AllScreens[i].Bounds.Height))
                            {
                                isGemViewFound = true;
                            }
                        }

                        //if no GemView screen is found then enable GemView
                        if (!isGemViewFound)
                        {
                            _enableGemView = _ttcGVEnableDisable.EnableGemView();
                            System.Threading.Thread.Sleep(200);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    // Any failure, including a config file that cannot be read, is logged at debug
                    // level, and the method returns without enabling anything further.
                    log.Debug("CheckForDeviceEnableDisable :: EXCEPTION :" + exp.Message);
                }
            }
        }
    }
}
