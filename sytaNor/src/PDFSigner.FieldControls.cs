/*
 * Builds Windows Forms controls that overlay the AcroForm fields of the page being shown, and
 * keeps `_controlInfolist` in step with the value each field holds. `ReadRadioButton` walks a
 * radio field's widgets with iTextSharp. It reads each widget's appearance states, tooltip and
 * flags, then hands them to `CreateRadioButtonControl`, which positions a `MyRadioButton` on
 * `_innerpic`. The text box and check box builders map PDF points to pixels the same way, encode a
 * semicolon-delimited Tag and record the initial value through `CheckControlExists` or
 * `ReadControlInformation`. `SetFontStyles` picks a font from the XML configuration and the screen
 * size, and `RadioButtonClicked` enforces single selection within a group.
 */
namespace sytaNor
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Collections;
    using System.Drawing;
    using System.Linq;
    using System.Diagnostics;
    using SigUtil;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Xml;
    using System.Text.RegularExpressions;
    using AxWMPLib;
    using WMPLib;
    using System.Management;
    using log4net;
    using log4net.Config;
    using pDocDuoConfigurationData;

    /// <summary>
    /// Summary description for PDFSigner.
    /// </summary>
    public partial class PDFSigner : System.Windows.Forms.Form
    {
        #region Radio Buttons

        // Find all the widgets associated with this radio control, and for each widget create the appropriate 
        // control type (i.e. the radio diamond, or the "on state") and add it to the overlay list
        private void ReadRadioButton(AcroFields acroFlds, string radioButtonName)
        {
            // Any exception thrown while a widget is being read ends the whole loop, so later
            // widgets of the field get no control; the error text is shown in a message box.
            try
            {
                // start from the top level and try and read all the widgets (kids) - warning they could have names and attributes
                // and partial names , for example base_Option_Payment[0].lbl_Card_Type[0].Ref_CardType[0].Radio_CheckingAccount[1]
                // will be "expanded" to get the full radio (leaf nodes)
                IList<FieldPosition> widgetFieldPosition = FieldPosition.Of(acroFlds.GetFieldPositions(radioButtonName));
                if (widgetFieldPosition.Count > 0)
                {

                    // One pass per widget; the field item is fetched again on each pass, and
                    // `_tabIndex` is passed through unchanged, so every widget of this field gets
                    // the same tab index.
                    for (int k = 0; k < widgetFieldPosition.Count; k++)
                    {
                        AcroFields.Item item = acroFlds.GetFieldItem(radioButtonName);
                        string toolTip = string.Empty;
                        string currentState = string.Empty;
                        string onState = string.Empty;
                        bool isUnison = false;
                        PdfObject pdfObject = null;
                        if (item != null)
                        {
                            PdfDictionary widgetDict = null;
                            widgetDict = item.GetWidget(k);
                            // Page numbers from iTextSharp are 1-based and `_currentPageNumber` is
                            // 0-based; widgets on other pages are skipped without a control.
                            if (widgetDict != null && Convert.ToInt32(_currentPageNumber + 1) == widgetFieldPosition[k].page)
                            {
                                // The keys of the normal appearance dictionary are the widget's
                                // states; if the widget has no /AP or /N entry, this throws and
                                // the outer catch takes over.
                                PdfDictionary ap = widgetDict.GetAsDict(PdfName.Ap).GetAsDict(PdfName.N);

                                // Every key other than /Off overwrites `onState`, so when several
                                // on-states exist the last one enumerated wins; the name is
                                // decoded and given back its leading slash, e.g. a key /Card gives
                                // "/Card".
                                foreach (PdfName key in ap.Keys)
                                {
                                    if (key.ToString() != "/Off")
                                    {
                                        onState = PdfName.DecodeName(key.ToString());
                                        onState = "/" + onState;
                                    }

                                }
                                // A widget whose only appearance is /Off is given "/Off" as its
                                // on-state, so its export value can never differ from its off
                                // state.
                                if (onState == string.Empty)
                                {
                                    onState = "/Off";
                                }

                                // The /AS entry is the state currently shown; when it is missing,
                                // `currentState` stays empty, and `CreateRadioButtonControl`
                                // treats that as unchecked.
                                pdfObject = widgetDict.Get(PdfName.As);
                                if (pdfObject != null)
                                {
                                    currentState = pdfObject.ToString();
                                }

                                {
                                    string exportValue = string.Empty;
                                    PdfDictionary formFieldDictParent = null;
                                    formFieldDictParent = widgetDict.GetAsDict(PdfName.Parent);

                                    // Under XFA the export value is derived from /Opt. Without
                                    // XFA, `exportValue` stays empty and only `onState` is used
                                    // later, because `CreateRadioButtonControl` reads
                                    // `actualValue` only when `_XFAPresent` is set.
                                    if (_XFAPresent)
                                    {
                                        if (formFieldDictParent != null)
                                        {
                                            if (onState != string.Empty)
                                            {
                                                int number;
                                                // Only numeric on-states are treated as indexes into
                                                // /Opt; a state such as "/Yes" fails to parse and is
                                                // used as it is.
                                                if (int.TryParse(onState.Substring(1), out number))
                                                {
                                                    PdfArray optArray = formFieldDictParent.GetAsArray(PdfName.Opt);
                                                    if (optArray != null)
                                                    {
                                                        // Example: on-state "/1" with a parent /Opt of
                                                        // ("Card", "Check") selects element 1 and yields
                                                        // "/Check"; an index past the end of the array
                                                        // throws and ends the whole field.
                                                        exportValue = optArray[Convert.ToInt32(onState.Substring(1))].ToString();
                                                        exportValue = "/" + exportValue;
                                                    }
                                                    else
                                                    {
                                                        // When the parent has no /Opt, the widget's own /Opt
                                                        // is tried, and failing that the on-state itself
                                                        // becomes the export value.
                                                        PdfArray optArrayChild = widgetDict.GetAsArray(PdfName.Opt);
                                                        if (optArrayChild != null)
                                                        {
                                                            exportValue = optArrayChild[Convert.ToInt32(onState.Substring(1))].ToString();
                                                            exportValue = "/" + exportValue;
                                                        }
                                                        else
                                                        {
                                                            // Numeric state with no /Opt anywhere: the number
                                                            // itself, e.g. "/2", is kept as the export value.
                                                            exportValue = onState;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    exportValue = onState;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            exportValue = onState;
                                        }

                                        #region For the widget we need to try and look at the parent, and if we don't find it there fallback to the widget

                                        // Tooltip (/TU) and field flags (/Ff) live on the parent
                                        // field when the widget is a kid; the widget's own /Ff is
                                        // read only when the parent carries none.
                                        formFieldDictParent = widgetDict.GetAsDict(PdfName.Parent);
                                        if (formFieldDictParent != null)
                                        {
                                            PdfString tempString = formFieldDictParent.GetAsString(PdfName.Tu);
                                            if (tempString != null)
                                            {
                                                toolTip = tempString.ToUnicodeString();
                                            }

                                            PdfNumber p = formFieldDictParent.GetAsNumber(PdfName.Ff);
                                            if (p != null)
                                            {
                                                // A read-only field gets no overlay control at all;
                                                // `continue` moves on to the next widget, and the
                                                // same test repeats in every branch below.
                                                if ((p.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                                {
                                                    continue;
                                                }
                                                // The radios-in-unison flag is carried into the
                                                // control's Tag so widgets sharing one on-state can
                                                // be toggled together.
                                                if ((p.IntValue & PdfFormField.FF_RADIOSINUNISON) == PdfFormField.FF_RADIOSINUNISON)
                                                {
                                                    isUnison = true;
                                                }
                                            }
                                            else
                                            {
                                                // Fallback flag lookup on the widget itself, used
                                                // only when the parent dictionary has no /Ff entry.
                                                PdfNumber p1 = widgetDict.GetAsNumber(PdfName.Ff);
                                                if (p1 != null)
                                                {
                                                    if ((p1.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                                    {
                                                        continue;
                                                    }
                                                    if ((p1.IntValue & PdfFormField.FF_RADIOSINUNISON) == PdfFormField.FF_RADIOSINUNISON)
                                                    {
                                                        isUnison = true;
                                                    }
                                                }
                                            }

                                            // GetAsNumber returns null when /F is missing, and the
                                            // flag test is then skipped.
                                            PdfNumber pNum = widgetDict.GetAsNumber(PdfName.F);
                                            if (pNum != null && (pNum.IntValue & PdfFormField.FLAGS_LOCKED) == PdfFormField.FLAGS_LOCKED)
                                            {
                                            }
                                        }

                                        else
                                        {
                                            // XFA widget with no parent: the widget is its own
                                            // field, so tooltip and flags are read from it
                                            // directly.
                                            PdfString tempString = widgetDict.GetAsString(PdfName.Tu);
                                            if (tempString != null)
                                            {
                                                toolTip = tempString.ToUnicodeString();
                                            }
                                            PdfNumber p = widgetDict.GetAsNumber(PdfName.Ff);
                                            if (p != null)
                                            {
                                                if ((p.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                                {
                                                    continue;
                                                }

                                                if ((p.IntValue & PdfFormField.FF_RADIOSINUNISON) == PdfFormField.FF_RADIOSINUNISON)
                                                {
                                                    isUnison = true;
                                                }
                                            }

                                            PdfNumber pNum = widgetDict.GetAsNumber(PdfName.F);
                                            if (pNum != null && (pNum.IntValue & PdfFormField.FLAGS_LOCKED) == PdfFormField.FLAGS_LOCKED)
                                            {
                                            }
                                        }
                                        #endregion For the widget we need to try and look at the parent, and if we don't find it there fallback to the widget

                                    }

                                    else if (formFieldDictParent != null)
                                    {
                                        #region RadioGroup
                                        // Non-XFA widget that is a kid of a radio group: tooltip
                                        // and flags come from the group; unlike the XFA branch,
                                        // there is no fallback to the widget's /Ff.
                                        PdfString tempString = formFieldDictParent.GetAsString(PdfName.Tu);
                                        if (tempString != null)
                                        {
                                            toolTip = tempString.ToUnicodeString();
                                        }

                                        PdfNumber p = formFieldDictParent.GetAsNumber(PdfName.Ff);
                                        if (p != null)
                                        {
                                            if ((p.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                            {
                                                continue;
                                            }
                                            if ((p.IntValue & PdfFormField.FF_RADIOSINUNISON) == PdfFormField.FF_RADIOSINUNISON)
                                            {
                                                isUnison = true;
                                            }

                                        }

                                        PdfNumber pNum = widgetDict.GetAsNumber(PdfName.F);
                                        if (pNum != null && (pNum.IntValue & PdfFormField.FLAGS_LOCKED) == PdfFormField.FLAGS_LOCKED)
                                        {
                                        }
                                        #endregion RadioGroup
                                    }

                                    else
                                    {
                                        #region RadioGroup Child
                                        // Non-XFA widget without a parent: tooltip and flags come
                                        // from the widget dictionary itself.
                                        PdfString tempString = widgetDict.GetAsString(PdfName.Tu);
                                        if (tempString != null)
                                        {
                                            toolTip = tempString.ToUnicodeString();
                                        }
                                        PdfNumber p = widgetDict.GetAsNumber(PdfName.Ff);
                                        if (p != null)
                                        {
                                            if ((p.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                            {
                                                continue;
                                            }

                                            if ((p.IntValue & PdfFormField.FF_RADIOSINUNISON) == PdfFormField.FF_RADIOSINUNISON)
                                            {
                                                isUnison = true;
                                            }
                                        }

                                        PdfNumber pNum = widgetDict.GetAsNumber(PdfName.F);
                                        if (pNum != null && (pNum.IntValue & PdfFormField.FLAGS_LOCKED) == PdfFormField.FLAGS_LOCKED)
                                        {

                                        }
                                        #endregion RadioGroup Child
                                    }
                                    // Arguments map onto parameters by position: `currentState`
                                    // becomes `checkedValue`, `onState` becomes `exportValue`, and
                                    // the /Opt-derived `exportValue` becomes `actualValue`. The
                                    // new control is added straight to the page overlay.
                                    _innerpic.Controls.Add(CreateRadioButtonControl(radioButtonName,
                                       widgetFieldPosition[k].position, toolTip, currentState, onState, exportValue, isUnison, _tabIndex));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is built from the configured prefix `_err_msg_exception` plus the
                // exception text.
                System.Windows.Forms.MessageBox.Show(_err_msg_exception + ex.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Radio Buttons

        /// <summary>
        /// Reads text font settings from the TextComments node of the configuration file, then
        /// adjusts the size for the current screen resolution, orientation, zoom and DPI before
        /// applying font and colour to `formField`.
        /// </summary>
        private void SetFontStyles(Control formField)
        {
            string fontName = string.Empty;
            string fontColor = string.Empty;
            float fontSize = 0;
            int isUnderline = 0;
            string fontStyle = string.Empty;

            // With no configuration path, the calls below run and the method then carries on with
            // an empty font name, size 0 and an empty colour.
            if (string.IsNullOrEmpty(_configurationFilePath))
            {
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
            else
            {
                // Each child element of this node sets one setting, chosen by element name.
                string xmlPath = @"pDocDuoInformation/Signer/TextComments";
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs or external entities named by the configuration file are
                // not fetched while it loads.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_configurationFilePath);
                XmlNode codeNodes = xmlDoc.SelectSingleNode(xmlPath);

                if (codeNodes != null)
                {
                    XmlNodeList xnl = codeNodes.ChildNodes;
                    if (xnl.Count > 0)
                    {
                        // Later children overwrite earlier ones, so a repeated element keeps its
                        // last value.
                        foreach (XmlNode xn in xnl)
                        {
                            switch (xn.Name)
                            {
                                // `float.Parse` uses the current culture, so the decimal separator
                                // must match it; non-numeric text throws out of this method.
                                case "TCFSize":
                                    fontSize = float.Parse(xn.InnerText);
                                    break;
                                case "TCFStyle":
                                    fontStyle = xn.InnerText;
                                    break;
                                case "TCFEffect":
                                    // Only "false" or "0", in any letter case, turn underline off;
                                    // any other text, including empty, turns it on.
                                    if (xn.InnerText.ToLower() == "false" || xn.InnerText.ToLower() == "0")
                                    {
                                        isUnderline = 0;
                                    }
                                    else
                                    {
                                        isUnderline = 1;
                                    }
                                    break;
                                case "TCFName":
                                    fontName = xn.InnerText;
                                    break;
                                // Every element not named above is taken as the colour, so with
                                // several unknown children the last one wins; it must be a form
                                // `ColorTranslator.FromHtml` accepts.
                                default:
                                    fontColor = xn.InnerText;
                                    break;

                            }
                        }
                    }
                }
            }

            // `_ScreenNum` must be a valid index into `Screen.AllScreens`; the bounds chosen here
            // select one of the fixed tuning branches below.
            int dsWidth = Screen.AllScreens[_ScreenNum].Bounds.Width;
            int dsHeight = Screen.AllScreens[_ScreenNum].Bounds.Height;
            // Configured size is adjusted by a fixed offset per orientation and zoom. Example: 24
            // in landscape at 75% zoom gives 24 - 4 = 20; at a zoom other than 50 or 75 it gives
            // 24 + 4 = 28.
            if (dsWidth == 2160 && dsHeight == 1440)
            {
                // A form taller than it is wide counts as portrait, and the offset then ignores
                // zoom.
                if (this.Width < this.Height)
                {
                    fontSize = fontSize - 12;
                }
                else
                {
                    if (_zoomPercentage == 50)
                    {
                        fontSize = fontSize - 14;
                    }
                    else if (_zoomPercentage == 75)
                    {
                        fontSize = fontSize - 4;
                    }
                    else
                    {
                        fontSize = fontSize + 4;
                    }
                }

                // Above 96 DPI, the adjusted size is discarded and replaced by a fixed base scaled
                // by image DPI over the panel's DPI. Example: base 12, `_imageDPI` 144, DpiX 96
                // gives 12 * 144 / 96 = 18.
                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 10;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 12;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                }
            }
            else if (dsWidth == 1920 && dsHeight == 1080)
            {
                // Same scheme as the branch above, with larger reductions; e.g. configured 24 in
                // landscape at 75% zoom gives 16.
                if (this.Width < this.Height)
                {
                    fontSize = fontSize - 12;
                }
                else
                {
                    if (_zoomPercentage == 50)
                    {
                        fontSize = fontSize - 15;
                    }
                    else if (_zoomPercentage == 75)
                    {
                        fontSize = fontSize - 8;
                    }
                    else
                    {
                        fontSize = fontSize - 2;
                    }
                }

                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 10;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 12;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                }
            }
            else if ((dsWidth == 1280 && dsHeight == 800) || (dsWidth == 800 && dsHeight == 1280))
            {
                // For these bounds, in either orientation, the configured size is not used at all;
                // a fixed size is chosen by orientation and zoom.
                if (this.Width < this.Height)
                {
                    fontSize = 12;
                }
                else
                {
                    if (_zoomPercentage == 50)
                    {
                        fontSize = 9;
                    }
                    else if (_zoomPercentage == 75)
                    {
                        fontSize = 12;
                    }
                    else
                    {
                        fontSize = 14;
                    }
                }

                // The same DPI override as the other branches applies, with a portrait base of 8
                // instead of 10.
                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 8;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 12;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                }
            }
            else if ((dsWidth == 1024 && dsHeight == 600) || (dsWidth == 600 && dsHeight == 1024))
            {
                if (this.Width < this.Height)
                {
                    fontSize = 12;
                }
                else
                {
                    if (_zoomPercentage == 50)
                    {
                        fontSize = 9;
                    }
                    else if (_zoomPercentage == 75)
                    {
                        fontSize = 12;
                    }
                    else
                    {
                        fontSize = 14;
                    }
                }
                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 7;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 10;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                }
            }
            else if ((dsWidth == 1366 && dsHeight == 768) || (dsWidth == 768 && dsHeight == 1366))
            {
                // For this resolution, `_useTabletDisplay` chooses between fixed sizes and offsets
                // from the configured size.
                if (_useTabletDisplay)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 12;
                    }
                    else
                    {
                        if (_zoomPercentage == 50)
                        {
                            fontSize = 9;
                        }
                        else if (_zoomPercentage == 75)
                        {
                            fontSize = 12;
                        }
                        else
                        {
                            fontSize = 14;
                        }
                    }
                }
                else
                {
                    // Offsets for a non-tablet display; e.g. configured 30 in landscape at 50%
                    // zoom gives 30 - 19 = 11.
                    if (this.Width < this.Height)
                    {
                        fontSize = fontSize - 18;
                    }
                    else
                    {
                        if (_zoomPercentage == 50)
                        {
                            fontSize = fontSize - 19;
                        }
                        else if (_zoomPercentage == 75)
                        {
                            fontSize = fontSize - 13;
                        }
                        else
                        {
                            fontSize = fontSize - 9;
                        }
                    }
                }

                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 10;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 12;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                }
            }

            else
            {
                // Any other resolution is scaled against a 2160 by 1440 reference. Example: 1600
                // by 900 gives ratios of about 0.741 and 0.625, so landscape size 20 at other
                // zooms becomes 20 * 0.625 * 0.741 * 1.3, about 12.0.
                float widthRatio = (float)dsWidth / 2160;
                float heightRatio = (float)dsHeight / 1440;
                if (this.Width < this.Height)
                {
                    // A portrait screen 1440 wide only has 6 subtracted and skips the ratio
                    // scaling.
                    if (Screen.AllScreens[_ScreenNum].Bounds.Width != 1440)
                    {
                        fontSize = fontSize - 8;
                        fontSize = fontSize * heightRatio * widthRatio * 1.3f;
                    }
                    else
                    {
                        fontSize = fontSize - 6;
                    }
                }
                else
                {
                    // In landscape, zooms other than 50 or 75 leave the configured size unshifted
                    // before scaling.
                    if (_zoomPercentage == 50)
                    {
                        fontSize = fontSize - 10;
                    }
                    else if (_zoomPercentage == 75)
                    {
                        fontSize = fontSize - 4;
                    }

                    // Scaling is skipped only when the width equals the reference 2160.
                    if (Screen.AllScreens[_ScreenNum].Bounds.Width != 2160)
                    {
                        fontSize = fontSize * heightRatio * widthRatio * 1.3f;
                    }
                }

                if (_screenDPIX > 96)
                {
                    if (this.Width < this.Height)
                    {
                        fontSize = 8;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;
                    }
                    else
                    {
                        fontSize = 12;
                        fontSize = (fontSize * _imageDPI) / _innerpic.CreateGraphics().DpiX;

                    }
                }
            }
            // Underline is combined with the style flags; style names must match "Italic", "Bold"
            // or "Bold Italic" exactly, and anything else falls back to plain or underline only.
            if (isUnderline == 1)
            {

                switch (fontStyle)
                {
                    case "Italic":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Italic | FontStyle.Underline);
                        break;
                    case "Bold":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Bold | FontStyle.Underline);
                        break;
                    case "Bold Italic":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                        break;
                    default:
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Underline);
                        break;
                }

            }
            else
            {
                switch (fontStyle)
                {
                    case "Italic":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Italic);
                        break;
                    case "Bold":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Bold);
                        break;
                    case "Bold Italic":
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Bold | FontStyle.Italic);
                        break;
                    default:
                        formField.Font = new System.Drawing.Font(fontName, fontSize,
                            FontStyle.Regular);
                        break;
                }

            }
            // Colour is applied after the font; an empty or unparseable colour string is handled
            // entirely by `ColorTranslator.FromHtml`.
            formField.ForeColor = ColorTranslator.FromHtml(fontColor);
        }

        #region TextBox
        // Create a TextBox control with all textbox related items set, and them all it to the 
        // data collection that represents the current overlay for this page
        private TextBox CreateTextBoxControl(string fieldName, string text, iTextSharp.text.Rectangle fldPosition,
            bool multiLine, string toolTip, int tabIndex, int aligment)
        {
            // Creates a positioned, styled text box for one PDF text field. Its text is recorded
            // in `_controlInfolist`, and the control is returned for the caller to add to the
            // overlay.
            if (log.IsDebugEnabled)
            {
                log.Debug("Before creating textbox : " + fieldName);
            }
            TextBox textBoxControl = new TextBox();
            try
            {
                string delim = ";";

                #region To override TAB key
                textBoxControl.TabIndex = tabIndex;
                // Key, focus and mouse handlers are attached here so TAB and focus handling go
                // through the form's own methods rather than the default behaviour.
                textBoxControl.KeyDown += new KeyEventHandler(this.txtBox_KeyDown);
                textBoxControl.MouseEnter += new System.EventHandler(txtBox_MouseEnter);
                textBoxControl.LostFocus += new EventHandler(txtBox_LostFocus);
                textBoxControl.GotFocus += new EventHandler(txtBox_GotFocus);
                #endregion To Override TAB Key

                textBoxControl.Visible = true;

                textBoxControl.ImeMode = ImeMode.On;

                // Maps PDF points to panel pixels by the ratio of rendered page size to page size
                // in points, with integer division truncating. Example: `curPageWidth` 1224, page
                // width 612, Left 72 gives 1224 * 72 / 612 = 144.
                int textBoxLeft = (int)(curPageWidth * fldPosition.Left) / (int)(pageWidthIn72DPI);
                // PDF y grows upward from the page bottom, so the field top is subtracted from the
                // page height first. Example: height 792 rendered at 1584, Top 720 gives 1584 * 72
                // / 792 = 144.
                int textBoxTop = (int)(curPageHeight * (pageHeightIn72DPI - fldPosition.Top)) / (int)(pageHeightIn72DPI);
                int textBoxWidth = (int)(curPageWidth * fldPosition.Width) / (int)(pageWidthIn72DPI);
                int textBoxHeight = (int)(curPageHeight * fldPosition.Height) / (int)(pageHeightIn72DPI);

                // Font and colour come from configuration and screen settings; `SetFontStyles` can
                // also trigger the home-screen path when no configuration path is set.
                SetFontStyles(textBoxControl);
                string dataTagStr = string.Empty;
                if (multiLine)
                {
                    textBoxControl.ScrollBars = ScrollBars.Vertical;
                    // Tag layout: kind; tooltip; left; bottom; right; top; field name. The field
                    // name is the last segment and the coordinates are the original PDF points,
                    // not pixels.
                    dataTagStr = "Multiline" + delim + toolTip + delim + fldPosition.Left + delim +
                            fldPosition.Bottom + delim + fldPosition.Right + delim +
                            fldPosition.Top + delim + fieldName;
                }
                else
                {
                    textBoxControl.ScrollBars = ScrollBars.None;
                    dataTagStr = "Singleline" + delim + toolTip + delim + fldPosition.Left + delim +
                           fldPosition.Bottom + delim + fldPosition.Right + delim +
                           fldPosition.Top + delim + fieldName;
                }

                textBoxControl.Tag = dataTagStr;
                // The control is multi-line whatever the field type; only the scroll bars and the
                // Tag's first segment tell single-line from multi-line.
                textBoxControl.Multiline = true;

                // Normalises line breaks to CRLF: "a\rb" becomes "a\r\nb", and "a\r\nb" first
                // becomes "a\r\n\nb", then returns to "a\r\nb". A bare "\n" is left as it is.
                text = text.Replace("\r", "\r\n");
                text = text.Replace("\n\n", "\n");
                textBoxControl.Text = text;
                // The control extends 2 pixels beyond the field on every side, hence the -2
                // offsets and the +4 in size.
                textBoxControl.Left = textBoxLeft - 2;
                textBoxControl.Top = textBoxTop - 2;
                textBoxControl.Width = textBoxWidth + 4;
                textBoxControl.Height = textBoxHeight + 4;
                textBoxControl.ShortcutsEnabled = false;

                // 0 aligns left, 1 centres, and any other value aligns right.
                if (aligment == 0)
                {
                    textBoxControl.TextAlign = HorizontalAlignment.Left;
                }
                else if (aligment == 1)
                {
                    textBoxControl.TextAlign = HorizontalAlignment.Center;
                }
                else
                {
                    textBoxControl.TextAlign = HorizontalAlignment.Right;
                }
                // Adds the field's text on first sight, or overwrites the stored value when the
                // name is already present; the result is also left in `_CheckControlExists`.
                _CheckControlExists = CheckControlExists(fieldName, textBoxControl.Text);
                if (!_CheckControlExists)
                {
                    _controlInfolist.Add(fieldName, textBoxControl.Text);
                }
                else
                {
                    _controlInfolist[fieldName] = textBoxControl.Text;
                }
                return textBoxControl;
            }
            catch (Exception ex)
            {
                // On failure the partly configured text box is still returned after the
                // home-screen path runs, so the caller always receives a control.
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return textBoxControl;
            }
        }
        #endregion TextBox

        /// <summary>
        /// Counts the keyboard devices reported by WMI's Win32_Keyboard class; `Count` enumerates
        /// the instances to produce the number.
        /// </summary>
        private int GetKeyboardCount()
        {
            ManagementClass mc = new ManagementClass("Win32_Keyboard");
            ManagementObjectCollection moc = mc.GetInstances();
            return moc.Count;
        }

        #region CheckBox
        // Create a CheckBox control with all CheckBox related items set, and them all it to the 
        // data collection that represents the current overlay for this page
        private CheckBox CreateCheckBoxControl(string fieldName, iTextSharp.text.Rectangle fldPosition,
            string toolTip, string checkedValue, string exportValue, int tabIndex)
        {
            // Creates a positioned check box for one PDF check box widget. It records the field's
            // value through `ReadControlInformation`, and the control is returned for the caller
            // to add.
            MyCheckBox chkbox = new MyCheckBox();
            try
            {
                #region Tab
                chkbox.TabIndex = tabIndex;
                chkbox.TabStop = true;
                #endregion Tab

                #region Events
                chkbox.Click += new System.EventHandler(chkbox_Click);
                chkbox.MouseEnter += new System.EventHandler(this.chkbox_MouseEnter);
                chkbox.GotFocus += new EventHandler(chkbox_GotFocus);
                #endregion Events

                chkbox.Visible = true;

                // Same point-to-pixel mapping as the text box, with the top flipped from PDF's
                // bottom-up y axis.
                int chkboxLeft = (int)(curPageWidth * fldPosition.Left) / (int)(pageWidthIn72DPI);
                int chkboxTop = (int)(curPageHeight * (pageHeightIn72DPI - fldPosition.Top)) / (int)(pageHeightIn72DPI);
                int chkboxWidth = (int)(curPageWidth * fldPosition.Width) / (int)(pageWidthIn72DPI);
                int chkboxHeight = (int)(curPageHeight * fldPosition.Height) / (int)(pageHeightIn72DPI);
                string delim = ";";

                // Tag layout: export value; tooltip; left; bottom; right; top; field name, with
                // coordinates in PDF points.
                string dataTagStr = exportValue + delim + toolTip + delim + fldPosition.Left + delim +
                        fldPosition.Bottom + delim + fldPosition.Right + delim +
                        fldPosition.Top + delim + fieldName;
                chkbox.Tag = dataTagStr;

                chkbox.Left = chkboxLeft - 2;
                chkbox.Top = chkboxTop - 2;
                chkbox.Width = chkboxWidth + 4;
                chkbox.Height = chkboxHeight + 4;
                chkbox.AutoSize = false;
                chkbox.BackColor = System.Drawing.Color.White;

                // Only "/Off" or an empty state count as unchecked; any other appearance state
                // checks the box.
                if (checkedValue == "/Off" || checkedValue == string.Empty)
                {
                    chkbox.Checked = false;
                }
                else
                {
                    chkbox.Checked = true;
                }
                // A checked box stores its export value for the field; an unchecked one stores
                // "/Off" only if the field has no entry yet.
                ReadControlInformation(fieldName, exportValue, chkbox.Checked);

                return chkbox;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return chkbox;
            }
        }

        /// <summary>
        /// Whenever a check box gains focus, each running process named osk has its main window
        /// sent a minimise system command. `SendNotifyMessage` does not wait for the other process
        /// to handle it.
        /// </summary>
        private void chkbox_GotFocus(object sender, EventArgs e)
        {
            if (Process.GetProcessesByName("osk").Length > 0)
            {
                Process[] p = Process.GetProcessesByName("osk");
                foreach (Process v in p)
                {
                    SendNotifyMessage(v.MainWindowHandle, WM_SYSCOMMAND, new IntPtr(SC_MINIMIZE), new IntPtr(0));
                }
            }
        }


        #endregion CheckBox

        #region Radio Buttons
        // Create a Radio button control with all the Radio button related items set, and them all it to the 
        // data collection that represents the current overlay for this page
        private MyRadioButton CreateRadioButtonControl(string fieldName,
            iTextSharp.text.Rectangle fldPosition, string toolTip, string checkedValue,
            string exportValue, string actualValue, bool isUnison, int tabIndex)
        {
            // `exportValue` here is the widget's appearance on-state and `actualValue` is the
            // /Opt-derived value, which is used instead only under XFA.
            MyRadioButton radioButton = new MyRadioButton();

            try
            {
                #region Tab
                radioButton.TabIndex = tabIndex;
                radioButton.TabStop = true;
                #endregion Tab

                #region Events
                radioButton.Click += new System.EventHandler(RadioBtn_Click);
                radioButton.MouseEnter += new System.EventHandler(this.RadioBtn_MouseEnter);
                radioButton.GotFocus += new EventHandler(radioBtn_GotFocus);
                #endregion Events

                radioButton.Visible = true;

                // Same point-to-pixel mapping as the other controls; the radio button is grown by
                // 3 pixels rather than 4.
                int raidoButtonLeft = (int)(curPageWidth * fldPosition.Left) / (int)(pageWidthIn72DPI);
                int raidoButtonTop = (int)(curPageHeight * (pageHeightIn72DPI - fldPosition.Top)) / (int)(pageHeightIn72DPI);
                int raidoButtonWidth = (int)(curPageWidth * fldPosition.Width) / (int)(pageWidthIn72DPI);
                int raidoButtonHeight = (int)(curPageHeight * fldPosition.Height) / (int)(pageHeightIn72DPI);
                string delim = ";";

                // Tag layout: on-state; tooltip; unison flag as "True" or "False"; left; bottom;
                // right; top; field name.
                string dataTagStr = exportValue + delim + toolTip + delim + isUnison + delim + fldPosition.Left + delim +
                        fldPosition.Bottom + delim + fldPosition.Right + delim +
                        fldPosition.Top + delim + fieldName;
                radioButton.Tag = dataTagStr;
                radioButton.Left = raidoButtonLeft - 2;
                radioButton.Top = raidoButtonTop - 2;
                radioButton.Width = raidoButtonWidth + 3;
                radioButton.Height = raidoButtonHeight + 3;
                // `Group` holds the field name, which `RadioButtonClicked` uses to find the
                // widgets that must change together.
                radioButton.Group = fieldName;

                // The value compared between widgets on click is the /Opt-derived one under XFA
                // and the appearance on-state otherwise.
                if (_XFAPresent)
                {
                    radioButton.exportValue = actualValue;
                }
                else
                {
                    radioButton.exportValue = exportValue;
                }

                radioButton.AutoSize = false;
                radioButton.BackColor = System.Drawing.Color.White;

                // Checked when the /AS state is anything but "/Off" or empty.
                if (checkedValue == "/Off" || checkedValue == string.Empty)
                {
                    radioButton.Checked = false; // Unchecked
                }
                else
                {
                    radioButton.Checked = true; // Checked
                }

                // Records the same value that was assigned to `exportValue` above, so the stored
                // field value and click matching agree.
                if (_XFAPresent)
                {
                    ReadControlInformation(fieldName, actualValue, radioButton.Checked);
                }
                else
                {
                    ReadControlInformation(fieldName, exportValue, radioButton.Checked);
                }

                return radioButton;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
                return radioButton;
            }
        }

        /// <summary>
        /// Same osk minimising as the check box focus handler, run whenever a radio button gains
        /// focus.
        /// </summary>
        private void radioBtn_GotFocus(object sender, EventArgs e)
        {
            if (Process.GetProcessesByName("osk").Length > 0)
            {
                Process[] p = Process.GetProcessesByName("osk");
                foreach (Process v in p)
                {
                    SendNotifyMessage(v.MainWindowHandle, WM_SYSCOMMAND, new IntPtr(SC_MINIMIZE), new IntPtr(0));
                }
            }
        }

        /// <summary>
        /// Keeps one value per field name in `_controlInfolist`; a checked widget always wins over
        /// unchecked ones, whatever order they are read in.
        /// </summary>
        private void ReadControlInformation(string fieldName, string exportValue, Boolean CheckedValue)
        {
            if (CheckedValue)
            {
                // Overwrites or adds the value. Example: group widgets "/A" (off) then "/B" (on)
                // first store "/Off", then replace it with "/B".
                List<KeyValuePair<string, object>> keyValuelist = _controlInfolist.Where(i => i.Key == fieldName).ToList();
                if (keyValuelist.Count > 0)
                {
                    _controlInfolist[fieldName] = exportValue;
                }
                else
                {
                    _controlInfolist.Add(fieldName, exportValue);
                }
            }
            else
            {
                // An unchecked widget only fills in "/Off" when nothing is stored; e.g. "/B" (on)
                // read before "/A" (off) keeps "/B".
                List<KeyValuePair<string, object>> keyValuelist = _controlInfolist.Where(i => i.Key == fieldName).ToList();
                if (keyValuelist.Count <= 0)
                    _controlInfolist.Add(fieldName, "/Off");
            }
        }

        /// <summary>
        /// Selects `senderRB` and updates every radio button of the same group on the overlay.
        /// </summary>
        private void RadioButtonClicked(MyRadioButton senderRB)
        {
            try
            {
                // Clicking an already selected radio button leaves the group unchanged, so a click
                // never clears a selection.
                if (senderRB.Checked)
                {
                    return;
                }
                senderRB.Checked = !senderRB.Checked;

                // Scans every control on the overlay panel, not just the current field, filtering
                // on `Group`.
                foreach (Control ctrl in _innerpic.Controls)
                {
                    if (ctrl is MyRadioButton)
                    {
                        MyRadioButton radioBtn = (MyRadioButton)ctrl;
                        if (radioBtn.Group == senderRB.Group)
                        {
                            // Widgets sharing the sender's export value, including the sender
                            // itself, are checked and all others in the group are cleared.
                            // Example: values "/Card", "/Check", "/Card" with a click on the first
                            // leave both "/Card" widgets checked.
                            if (radioBtn.exportValue == senderRB.exportValue)
                            {
                                radioBtn.Checked = senderRB.Checked;
                            }
                            else
                            {
                                radioBtn.Checked = !senderRB.Checked;
                            }
                        }
                    }
                }
                // The scroll position is restored only when `_radioBtnDirty` is set.
                if (_radioBtnDirty)
                {
                    SetCurrentScrollPosition();
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged at debug level and the home-screen path runs; the
                // group may be left partly updated.
                if (log.IsDebugEnabled)
                {
                    log.Debug(_err_msg_exception + ex.Message);
                }
                SendPDFToSocketApp(2, true);
                StartHomeScreen();
            }
        }
        #endregion Radio Buttons
    }
}
