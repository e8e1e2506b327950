/*
 * Fills the administrator form's file-naming, operator and language controls from a configuration
 * dictionary, and supplies small helpers for message boxes, hex colours and integer checks. Each
 * Load method first checks that the dictionary is non-null and non-empty. It then maps stored
 * codes such as "1" and "2" onto radio buttons and check boxes, and sets the enabled state of the
 * controls that depend on them. Any exception is caught and written only to the debug log, so a
 * failure partway through leaves earlier controls updated and later ones untouched.
 * LoadFileNamingData also keeps the raw naming code in the _onloadFileNamingOpt field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using pDocDuoConfigurationData;
using System.Drawing.Imaging;
namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {
        #region Standard File Naming Options

        /// <summary>
        /// This function is to LOAD the values in the file naming option.
        /// </summary>
        /// <param name="ConfigValues"></param>
        void LoadFileNamingData(Dictionary<string, object> ConfigValues)
        {
            try
            {
                // A null or empty dictionary skips everything, leaving every control in its
                // current state.
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    //to select on load the radio button checked.
                    if (ConfigValues.ContainsKey("FileNamingOption"))
                    {
                        // The cast throws InvalidCastException if the stored value is not a
                        // string, which goes to the catch. A value other than "1" or "2" is still
                        // stored in the field but changes no control.
                        _onloadFileNamingOpt = (string)ConfigValues["FileNamingOption"];

                        // Option "1" enables the standard-name group and locks the three operator
                        // text boxes. Option "2" does the reverse, so only one of the two input
                        // areas is editable at a time.
                        if (_onloadFileNamingOpt == "1")
                        {
                            this.rdoStandardName.Checked = true;
                            this.grpStandardName.Enabled = true;
                            this.txtFirstName.Enabled = false;
                            this.txtLastName.Enabled = false;
                            this.txtRoomNumber.Enabled = false;
                        }
                        else if (_onloadFileNamingOpt == "2")
                        {
                            this.rdoOperatorEnter.Checked = true;
                            this.txtFirstName.Enabled = true;
                            this.txtLastName.Enabled = true;
                            this.txtRoomNumber.Enabled = true;
                            this.grpStandardName.Enabled = false;
                        }
                    }


                    // Convert.ToString turns a null value into an empty string, so null and empty
                    // labels are both skipped and the text box keeps its existing text.
                    if (ConfigValues.ContainsKey("FirstNameLabel") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["FirstNameLabel"])))
                    {
                        this.txtFirstName.Text = ConfigValues["FirstNameLabel"].ToString();
                    }
                    if (ConfigValues.ContainsKey("LastNameLabel") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["LastNameLabel"])))
                    {
                        this.txtLastName.Text = ConfigValues["LastNameLabel"].ToString();
                    }
                    if (ConfigValues.ContainsKey("RoomNumberLabel") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["RoomNumberLabel"])))
                    {
                        this.txtRoomNumber.Text = ConfigValues["RoomNumberLabel"].ToString();
                    }
                    //Standard Name Option Group box
                    if (ConfigValues.ContainsKey("StandardDocName") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["StandardDocName"])))
                    {
                        this.txtDocName.Text = ConfigValues["StandardDocName"].ToString();
                    }
                    if (ConfigValues.ContainsKey("StandardDocNameOption"))
                    {
                        // "1" selects rdoOrgDocName and disables the document-name box. "2"
                        // selects rdoDocName and enables it. Any other code leaves both radios and
                        // the box as they were.
                        if (ConfigValues["StandardDocNameOption"].ToString() == "1")
                        {
                            this.rdoOrgDocName.Checked = true;
                            this.txtDocName.Enabled = false;
                        }
                        else if (ConfigValues["StandardDocNameOption"].ToString() == "2")
                        {
                            this.rdoDocName.Checked = true;
                            this.txtDocName.Enabled = true;
                        }
                    }
                    if (ConfigValues.ContainsKey("AddOperatorNameOption"))
                    {
                        // Any value other than "1", including "0", unchecks the box and disables
                        // the text-to-add group.
                        if (ConfigValues["AddOperatorNameOption"].ToString() == "1")
                        {
                            this.chkAddOperatorText.Checked = true;
                            this.grpTextToAdd.Enabled = true;
                        }
                        else
                        {
                            this.chkAddOperatorText.Checked = false;
                            this.grpTextToAdd.Enabled = false;
                        }
                    }
                    if (ConfigValues.ContainsKey("ShowTextOnFileName"))
                    {
                        // Both "1" and "2" enable the field-length box and differ only in which
                        // radio is checked. Other values leave the radios and the box unchanged.
                        if (ConfigValues["ShowTextOnFileName"].ToString() == "1")
                        {
                            this.rdoRequired.Checked = true;
                            this.txtFieldLength.Enabled = true;
                        }
                        else if (ConfigValues["ShowTextOnFileName"].ToString() == "2")
                        {
                            this.rdoOptional.Checked = true;
                            this.txtFieldLength.Enabled = true;
                        }
                    }
                    //to select on page load
                    if (ConfigValues["PositionInFileName"].ToString() == "0")
                    {
                        this.rdoAppend.Checked = true;
                    }
                    else if (ConfigValues["PositionInFileName"].ToString() == "1")
                    {
                        this.rdoPrepend.Checked = true;
                    }
                    // As with PositionInFileName just above, this key is read with the indexer and
                    // no ContainsKey check. If either key is absent, a KeyNotFoundException goes
                    // to the catch, and the AppendDateAndTime radios below are not set.
                    this.txtFieldLength.Text = ConfigValues["TextFldMaxLength"].ToString();

                    if (ConfigValues.ContainsKey("AppendDateAndTime"))
                    {
                        // "0", "1" and "2" select rdoNone, rdoDateTime and rdoDateSerialNum in
                        // turn. Any other value leaves all three as they were.
                        if (ConfigValues["AppendDateAndTime"].ToString() == "0")
                        {
                            this.rdoNone.Checked = true;
                        }
                        else if (ConfigValues["AppendDateAndTime"].ToString() == "1")
                        {
                            this.rdoDateTime.Checked = true;
                        }
                        else if (ConfigValues["AppendDateAndTime"].ToString() == "2")
                        {
                            this.rdoDateSerialNum.Checked = true;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // Nothing is shown to the user, and the message is dropped entirely when debug
                // logging is off.
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: Load file naming data EXCEPTION =" + ex.Message);
                }
            }
        }

        #endregion
        #region Operator Option

        /// <summary>
        /// This function is to show the operator attributes.
        /// </summary>
        /// <param name="ConfigValues"></param>
        void LoadOperatorOptions(Dictionary<string, object> ConfigValues)
        {
            try
            {
                // Every key in this method is read straight through the indexer, so one missing
                // key throws and skips all later settings. A present but null or empty value only
                // skips its own control.
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    //Load File Push & Recieved Options
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisplayPushPDF"])))
                    {
                        // Any non-empty value other than "1" unchecks the box, for example "0" or
                        // "yes".
                        if (ConfigValues["DisplayPushPDF"].ToString() == "1")
                        {
                            this.chkDisplayPushedPDF.Checked = true;
                        }
                        else
                        {
                            this.chkDisplayPushedPDF.Checked = false;
                        }
                    }

                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisplayReceivedPDF"])))
                    {
                        if (ConfigValues["DisplayReceivedPDF"].ToString() == "1")
                        {
                            this.chkDisreceivedPDF.Checked = true;
                        }
                        else
                        {
                            this.chkDisreceivedPDF.Checked = false;
                        }
                    }

                    //Print group 
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["DocumentPrintOption"])))

                        if (ConfigValues["DocumentPrintOption"].ToString() == "1")
                        {
                            // The unbraced if makes this whole else-if chain depend on the
                            // IsNullOrEmpty test. "1" disables the print-dialog, printer-status
                            // and copies controls. "2" and "3" only check their radio and do not
                            // re-enable those controls, so they keep whatever enabled state they
                            // already had.
                            this.rdoPrintNever.Checked = true;
                            this.chkDisplayPrintDialog.Enabled = false;
                            this.chkPrinterStatus.Enabled = false;
                            this.numUpDownCopies.Enabled = false;
                        }
                        else if (ConfigValues["DocumentPrintOption"].ToString() == "2")
                        {
                            this.rdoPrintAsk.Checked = true;
                        }
                        else if (ConfigValues["DocumentPrintOption"].ToString() == "3")
                        {
                            this.rdoPrintAlways.Checked = true;
                        }
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["DisplayPrintDialog"])))
                        if (ConfigValues["DisplayPrintDialog"].ToString() == "1")
                        {
                            this.chkDisplayPrintDialog.Checked = true;
                        }
                        else
                        {
                            this.chkDisplayPrintDialog.Checked = false;
                        }
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["PrinterStatus"])))
                        if (ConfigValues["PrinterStatus"].ToString() == "1")
                        {
                            this.chkPrinterStatus.Checked = true;
                        }
                        else
                        {
                            this.chkPrinterStatus.Checked = false;
                        }
                    //Operator Confirmation to store data
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["OperatorConfirmation"])))
                        if (ConfigValues["OperatorConfirmation"].ToString() == "1")
                        {
                            // Each branch sets all three radios explicitly. Manual confirmation
                            // ("1") disables the cancelled-document box, while "2" and every other
                            // non-empty value enable it. Any value other than "1" or "2" selects
                            // rdoOptHide.
                            this.rdoOptManual.Checked = true;
                            this.rdoOptHide.Checked = false;
                            this.rdoOptAuto.Checked = false;
                            this.chkCancelledDocument.Enabled = false;
                        }
                        else if (ConfigValues["OperatorConfirmation"].ToString() == "2")
                        {
                            this.rdoOptAuto.Checked = true;
                            this.rdoOptManual.Checked = false;
                            this.rdoOptHide.Checked = false;
                            this.chkCancelledDocument.Enabled = true;
                        }
                        else
                        {
                            this.rdoOptHide.Checked = true;
                            this.rdoOptAuto.Checked = false;
                            this.rdoOptManual.Checked = false;
                            this.chkCancelledDocument.Enabled = true;
                        }

                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["CancelledDocument"])))
                        if (ConfigValues["CancelledDocument"].ToString() == "1")
                        {
                            // This runs after the confirmation branch, so the box's checked state
                            // is set even when that branch has just disabled it.
                            this.chkCancelledDocument.Checked = true;
                        }
                        else
                        {
                            this.chkCancelledDocument.Checked = false;
                        }
                    if (!string.IsNullOrEmpty(Convert.ToString(ConfigValues["NumCopiesToPrint"])))
                        if (ConfigValues["NumCopiesToPrint"].ToString() == "1")
                        {
                            // The value is converted to an int and assigned the same way in both
                            // branches. Non-numeric text throws FormatException, and a number
                            // outside the NumericUpDown's Minimum and Maximum throws
                            // ArgumentOutOfRangeException. Both go to the catch, and since this is
                            // the last step no other setting is lost.
                            this.numUpDownCopies.Value = Convert.ToInt32(ConfigValues["NumCopiesToPrint"]);
                        }
                        else
                        {
                            this.numUpDownCopies.Value = Convert.ToInt32(ConfigValues["NumCopiesToPrint"]);
                        }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: Load operator options EXCEPTION =" + ex.Message);
                }
            }
        }

        #endregion

        #region Multipul Language Support

        /// <summary>
        /// This function is to load the multipul language support.
        /// </summary>
        /// <param name="ConfigValues"></param>
        void LoadMultipulLanguageSupport(Dictionary<string, object> ConfigValues)
        {
            try
            {
                if (ConfigValues != null && ConfigValues.Count > 0)
                {
                    // This is the only key read here, and it is guarded by both ContainsKey and an
                    // empty check. "1" checks the box, and any other non-empty value unchecks it.
                    if (ConfigValues.ContainsKey("CheckForOtherLanguage") && !string.IsNullOrEmpty(Convert.ToString(ConfigValues["CheckForOtherLanguage"])))
                    {
                        if (ConfigValues["CheckForOtherLanguage"].ToString() == "1")
                        {
                            this.chkOtherLangSupport.Checked = true;
                        }
                        else
                        {
                            this.chkOtherLangSupport.Checked = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other Load methods, the failure is logged only at debug level and the
                // form carries on.
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: Load multipul language support data EXCEPTION =" + ex.Message);
                }
            }
        }

        #endregion

        /// <summary>
        ///  Display the notification box
        /// </summary>        
        private void ShowMessage(string message, bool isError)
        {

            try
            {
                // isError only chooses between the Error and Information icons. The title always
                // comes from _caption and the only button is OK.
                if (isError)
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Any exception thrown while showing the box is swallowed with no logging, so
                    // a failed notification is silent.
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch { }
        }

        /// <summary>
        ///  converting to HEX Colour
        /// </summary>        
        private string HexFromRGB(int r, int g, int b)
        {
            // The colour is written as six lower-case hex digits. For example, (16, 32, 48) gives
            // "102030". Each component is expected to be in 0–255 so it formats as two digits.
            return string.Format("{0:x2}{1:x2}{2:x2}", r, g, b);
        }

        /// <summary>
        /// Returns true only when the whole string parses as an Int32 in the current culture. Null,
        /// empty text and values beyond the int range, such as "3000000000", give false.
        /// Surrounding whitespace and a leading sign are accepted, so " -12" gives true.
        /// </summary>
        private bool IsNumber(string input)
        {
            // The parsed number is discarded; only the success flag from TryParse is returned.
            int num = 0;
            bool isNumber = int.TryParse(input, out num);
            return isNumber;
        }
    }

}
