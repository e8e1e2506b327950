/*
 * Updates one FreeText comment in the open PDF and supports three form controls drawn over the
 * page image: linked checkboxes, a combo box and a read-only check on signature fields.
 * UpdateTextAnnotation reopens the file into the shared _reader, _stamper and _memoryStream
 * fields. It finds the comment by its creation date, rewrites its text, rich text, rectangle and
 * appearance stream, and writes the stamped bytes back over _pdfFile. CheckBoxClicked and
 * CreateComboBoxControl read and write semicolon-separated control Tags, and SignFieldReadOnly
 * reads the field flags of the signature widget on the current page. Most failures are logged,
 * reported with SendPDFToSocketApp(2, true) and end in StartHomeScreen.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;



using sytaNor;


namespace sytaNor
{
    public partial class PDFSigner : Form
    {
        ///**************************TextAnnot Update Process******************************/
        private bool UpdateTextAnnotation(string creationDate, string content, PdfRectangle txtBoxRect, TextBox curTextBox)
        {
            // Holds the TextBox Tag, a semicolon-separated string whose eighth segment carries the
            // page number.
            string fieldName;
            try
            {
                #region text Annot
                // The reader is opened from _pdfFile on disk, so it sees the file as last written,
                // including earlier updates.
                this._reader = null;
                // For protected files the open password is turned into bytes with _encoding before
                // being handed to PdfReader.
                if (_secureWithOpenPwd)
                    this._reader = new PdfReader(_pdfFile, _encoding.GetBytes(_openPwd));
                else
                    this._reader = new PdfReader(_pdfFile);
                this._memoryStream = null;
                // The stamper writes the whole modified PDF into this in-memory buffer, and the
                // buffer's bytes are copied to _pdfFile only after the stamper is closed.
                this._memoryStream =  new MemoryStream();
                using (MemoryStream ms = this._memoryStream) 
                {
                    this._stamper =null;
                    try
                    {
                        // Building the stamper can fail on a damaged or unreadable document. Both
                        // catch blocks below return false before anything is written to disk.
                        this._stamper = new PdfStamper(this._reader, ms);
                    }
                    catch (iTextSharp.text.DocumentException  e)
                    {
                        // Only the log text differs from the general catch below. Both branches
                        // send status 2 to the socket app and go back to the home screen.
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("UpdateTextAnnotation :: Problem in reading the document :: EXCEPTION = " + e.Message);
                        }
                        this.SendPDFToSocketApp(2, true);
                        this.StartHomeScreen();
                        return false;
                    }
                    catch (Exception  e)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.Debug(this._err_msg_exception + e.Message);
                        }
                        this.SendPDFToSocketApp(2, true);
                        this.StartHomeScreen();
                        return false;
                    }

                    iTextSharp.text.pdf.PdfDictionary page = null;
                    // Int32.Parse throws if the eighth segment is missing or not numeric, and the
                    // outer catch then handles it.
                    fieldName = curTextBox.Tag.ToString();
                    string[] arr = fieldName.Split(';');
                    int pageNo = Int32.Parse(arr[7].ToString());
                    // A stored page of 0 means the current page. _currentPageNumber is zero-based,
                    // so 1 is added to get iText's one-based page number.
                    if (pageNo != 0)
                    {
                        page = this._reader.GetPageN(pageNo);
                    }
                    else
                    {
                        pageNo = this._currentPageNumber + 1;
                        page = this._reader.GetPageN(pageNo);
                    }
                    // Rotation decides which of the four coordinate branches below builds the
                    // rectangle and draws the text. The rotated page size gives the limits used to
                    // clamp that rectangle.
                    int rotation = this._reader.GetPageRotation(pageNo);
                    iTextSharp.text.Rectangle psize = this._reader.GetPageSizeWithRotation(pageNo);
                    float pageHeight = psize.Top - psize.Bottom;
                    float pageWidth = psize.Right - psize.Left;

                    PdfArray annots = page.GetAsArray(PdfName.Annots);

                    // With no annotations on the page the method returns false without writing the
                    // file. The finally block still runs on this path.
                    if (annots == null || annots.Length == 0)
                    {
                        if (null != this._stamper)
                        {
                            this._stamper.Close();
                        }
                        if (null != this._reader)
                        {
                            this._reader.Close();
                        }
                        return false;
                    }
                    // Every annotation entry is resolved from its reference to a dictionary. Only
                    // FreeText annotations are compared further.
                    foreach (PdfObject a in annots.ArrayList)
                    {
                        PdfDictionary annotDIct = (PdfDictionary)PdfReader.GetPdfObject(a);
                        if (((PdfName)annotDIct.Get(PdfName.Subtype)).Equals(PdfName.Freetext))
                        {
                            // A missing creation date is treated as an empty string in the
                            // comparison below.
                            PdfString cDate = annotDIct.GetAsString(PdfName.Creationdate);
                            string creationDate1 = String.Empty;
                            if (cDate != null)
                            {
                                creationDate1 = cDate.ToUnicodeString();
                            }
                            // An annotation matches only when its creation date equals the one
                            // passed in and the edited TextBox is named "TextAnnotUpdated".
                            // Otherwise the loop moves on and nothing on that annotation changes.
                            if ((creationDate == creationDate1) &&
                                (curTextBox.Name == "TextAnnotUpdated"))
                            {
                                //Create audit Record for TextAnnot

                                string oldComment = Convert.ToString(annotDIct.GetAsString(PdfName.Contents));
                                // An audit record is written only when the text really changed,
                                // with the old and the new text as its values.
                                if (oldComment.ToString() != content)
                                    this.CreateAuditRecord(PageLevelEvents.TextAnnotationChange, "TextComment", oldComment, content.ToString());
                                //Inner Content
                                string newContent = content.Replace("\r\n", "\r");
                                // Windows line breaks are reduced to '\r' before storing. The
                                // appearance code later splits newContent on '\r' to draw one line
                                // per segment. Contents is stored as UTF-16 big-endian text.
                                annotDIct.Put(PdfName.Contents, new PdfString(newContent, "UnicodeBig"));

                                //Page-RC content Reset   
                                #region
                                string fontName = String.Empty;
                                // fSize holds the point size as text and is parsed with
                                // _pDocCulture wherever it is used as a number.
                                string fSize = String.Empty;
                                string fColor = String.Empty;
                                string fStyle = String.Empty;
                                string fUnderline = String.Empty;
                                // fStrikethru is written into the rich text as the font-weight
                                // value ("normal" or "bold"), not as a strike-through setting.
                                string fStrikethru=String.Empty;
                                // The annotation's DS default-style string supplies font name,
                                // size and color. When DS is missing or empty, the stored defaults
                                // from UpdateRegistry are used.
                                PdfString ds = (PdfString)annotDIct.Get(PdfName.Ds);

                                if (ds != null)
                                {
                                    string ds1 = ds.ToUnicodeString();
                                    if (ds1 != String.Empty)
                                    {
                                        // Example: a DS of "font: Helvetica
                                        // 12.0pt;...;color:#FF0000" gives tmpFont[1] = " Helvetica
                                        // 12.0pt". The font name is everything before the last
                                        // space (" Helvetica"). The size is what follows it with
                                        // two trailing characters removed ("12.0"). The color is
                                        // the text after '#' in the last segment ("FF0000").
                                        string[] fPStyle = ds1.Split(';');
                                        string[] tmpFont = fPStyle[0].Split(':');

                                        // Needs a colon in the first DS segment and a space in
                                        // what follows. Otherwise indexing or Substring throws and
                                        // the outer catch returns false.
                                        fontName = tmpFont[1].Substring(0, tmpFont[1].LastIndexOf(" "));
                                        fSize = tmpFont[1].Substring(tmpFont[1].LastIndexOf(" ") + 1);
                                        fSize = fSize.Substring(0, fSize.Length - 2);

                                        string tmpColor = fPStyle[fPStyle.Length - 1];
                                        // On this path fStyle, fUnderline and fStrikethru stay
                                        // empty. They only feed the body style built when the
                                        // annotation has no RC entry.
                                        fColor = tmpColor.Substring(tmpColor.IndexOf("#") + 1);
                                    }
                                    else
                                    {
                                        // The DS string exists but is empty, so the defaults come
                                        // from UpdateRegistry under the keys used below.
                                        UpdateRegistry reg = new UpdateRegistry();

                                        Dictionary<string, object> regVals = reg.GetRegistryValues();

                                        fontName = (string)regVals["Font Name"];
                                        fSize = (string)regVals["Font Size"];
                                        fColor = (string)regVals["Font Color"];
                                        fStyle = (string)regVals["Font Style"];

                                        // Style text maps to a font-style and font-weight pair:
                                        // Regular gives normal/normal, Italic gives italic/normal,
                                        // Bold gives normal/bold, and Bold Italic gives
                                        // italic/bold. Any other value falls back to
                                        // normal/normal.
                                        if (fStyle == "Regular")
                                        {
                                            fStyle = "normal";
                                            fStrikethru = "normal";
                                        }
                                        else if (fStyle == "Italic")
                                        {
                                            fStyle = "italic";
                                            fStrikethru = "normal";
                                        }
                                        else if (fStyle == "Bold")
                                        {
                                            fStyle = "normal";
                                            fStrikethru = "bold";
                                        }
                                        else if (fStyle == "Bold Italic")
                                        {
                                            fStyle = "italic";
                                            fStrikethru = "bold";
                                        }
                                        else
                                        {
                                            fStyle = "normal";
                                            fStrikethru = "normal";
                                        }

                                        // Underline becomes a CSS declaration placed at the front
                                        // of the body style. null adds nothing when the style
                                        // string is concatenated.
                                        if (Convert.ToBoolean(regVals["Font Underline"]))
                                            fUnderline = "text-decoration:underline;";
                                        else
                                            fUnderline = null;
                                    }
                                }
                                else
                                {
                                    // Same registry fallback as above, used when the annotation
                                    // has no DS entry at all.
                                    UpdateRegistry reg = new UpdateRegistry();

                                    Dictionary<string, object> regVals = reg.GetRegistryValues();
                                    fontName = (string)regVals["Font Name"];
                                    fSize = (string)regVals["Font Size"];
                                    fColor = (string)regVals["Font Color"];
                                    fStyle = (string)regVals["Font Style"];

                                    if (fStyle == "Regular")
                                    {
                                        fStyle = "normal";
                                        fStrikethru = "normal";
                                    }
                                    else if (fStyle == "Italic")
                                    {
                                        fStyle = "italic";
                                        fStrikethru = "normal";
                                    }
                                    else if (fStyle == "Bold")
                                    {
                                        fStyle = "normal";
                                        fStrikethru = "bold";
                                    }
                                    else if (fStyle == "Bold Italic")
                                    {
                                        fStyle = "italic";
                                        fStrikethru = "bold";
                                    }
                                    else
                                    {
                                        fStyle = "normal";
                                        fStrikethru = "normal";
                                    }

                                    if (Convert.ToBoolean(regVals["Font Underline"]))
                                        fUnderline = "text-decoration:underline;";
                                    else
                                        fUnderline = null;
                                }


                                // Removes the leading space left by the DS parse, as in "
                                // Helvetica", before the name is used to create a font.
                                fontName = fontName.TrimEnd().TrimStart();
                                // Measures the new text in screen pixels with a GDI font of that
                                // name and size. The result is used to enlarge the rectangle so
                                // the text fits.
                                Size sz = TextRenderer.MeasureText(newContent, new System.Drawing.Font(fontName, float.Parse(fSize, _pDocCulture)));

                                // Each rotation branch converts the on-screen box from pixels to
                                // PDF points. txtBoxRect.Right and .Top are added to Left and
                                // Bottom here, so they act as width and height.
                                float x1 = 0, x2 = 0, y1 = 0, y2 = 0;
                                iTextSharp.text.Rectangle annotRect1 = null;
                                if (rotation == 0)
                                {

                                    x1 = 0.00f; x2 = 0.00f; y1 = 0.00f; y2 = 0.00f;

                                    // Example: with curPageWidth 1224 px and pageWidthIn72DPI 612
                                    // pt the scale is 0.5. Left 100 px and width 200 px give x1 =
                                    // 50 and x2 = 150.
                                    x1 = (float)((float)txtBoxRect.Left * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X1
                                    x2 = (float)((float)(txtBoxRect.Left + txtBoxRect.Right) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X2
                                    // Screen y grows downward and PDF y grows upward, so the box
                                    // is flipped against _innerpic.Height. With height 1584 px,
                                    // page height 792 pt, Bottom 100 and height 40, this gives y1
                                    // = (1584 - 140) * 0.5 = 722 and y2 = 742.
                                    y1 = (float)((float)(_innerpic.Height - (txtBoxRect.Bottom + txtBoxRect.Top)) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y1
                                    y2 = (float)((float)(_innerpic.Height - txtBoxRect.Bottom) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y2

                                    // Both measured dimensions are scaled with the width ratio so
                                    // they are in the same points as the box.
                                    float fontHt = (float)(((float)sz.Height * pageWidthIn72DPI) / (float)this.curPageWidth);//ht
                                    float fontWd = (float)(((float)sz.Width * pageWidthIn72DPI) / (float)this.curPageWidth);//wd
                                    // A box shorter than one line of text grows downward by the
                                    // text height, but never below the page's zero line.
                                    if (fontHt > (y2 - y1))
                                    {
                                        y1 = y1 - fontHt;
                                        if (y1 < 0.00f)
                                            y1 = 0.00f;
                                    }
                                    // A box narrower than the text is widened to the right. Both
                                    // edges are then clamped to the rotated page size.
                                    if (fontWd > (x2 - x1))
                                    {
                                        x2 = x1 + fontWd;
                                    }
                                    if (x2 > pageWidth)
                                    {
                                        x2 = pageWidth;
                                    }
                                    if (y2 > pageHeight)
                                        y2 = pageHeight;

                                    annotRect1 = new iTextSharp.text.Rectangle(x1, y1, x2, y2);
                                }
                                else if (rotation == 90)
                                {
                                    x1 = 0.00f; x2 = 0.00f; y1 = 0.00f; y2 = 0.00f;

                                    // For 90° the y values are not flipped. The measured text is
                                    // converted with 72 / _imageDPI instead of the page ratio.
                                    x1 = (float)((float)txtBoxRect.Left * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X1
                                    x2 = (float)((float)(txtBoxRect.Left + txtBoxRect.Right) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X2
                                    y1 = (float)((float)(txtBoxRect.Bottom + txtBoxRect.Top) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y1
                                    y2 = (float)((float)(txtBoxRect.Bottom) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y2

                                    float fontHt = ((float)sz.Height * 72.00f / _imageDPI);//ht
                                    float fontWd = ((float)sz.Width * 72.00f / _imageDPI);//wd

                                    // Here y1 is the larger y, so the box grows by raising y1 and
                                    // widens by moving x2.
                                    if (fontHt > (y1 - y2))
                                    {
                                        y1 = y1 + fontHt;
                                    }
                                    if (fontWd > (x2 - x1))
                                    {
                                        x2 = x2 + fontWd;
                                    }
                                    // Because the page is turned, x is clamped against the page
                                    // height and y against the page width.
                                    if (x2 > pageHeight)
                                    {
                                        x2 = pageHeight;
                                    }
                                    if (y1 > pageWidth)
                                    {
                                        y1 = pageWidth;
                                    }
                                    // Axes are swapped when the rectangle is built: y2 and y1
                                    // become the horizontal edges and x1 and x2 the vertical
                                    // edges.
                                    annotRect1 = new iTextSharp.text.Rectangle(y2, x1, y1, x2);
                                }
                                else if (rotation == 180)
                                {
                                    x1 = 0.00f; x2 = 0.00f; y1 = 0.00f; y2 = 0.00f;

                                    // For 180° x is mirrored from the right edge of _innerpic
                                    // (with a one-pixel offset), so x1 is the larger x. The box
                                    // therefore widens by lowering x2.
                                    x1 = (float)((float)(_innerpic.Width - txtBoxRect.Left + 1) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X1
                                    x2 = (float)((float)(_innerpic.Width - (txtBoxRect.Left + txtBoxRect.Right) + 1) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X2
                                    y1 = (float)((float)(txtBoxRect.Bottom + txtBoxRect.Top) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y1

                                    y2 = (float)((float)(txtBoxRect.Bottom) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y2

                                    float fontHt = ((float)sz.Height * 72.00f / _imageDPI);//ht
                                    float fontWd = ((float)sz.Width * 72.00f / _imageDPI);//wd

                                    if (fontHt > (y1 - y2))
                                    {
                                        y1 = y1 + fontHt;
                                    }
                                    if (fontWd > (x1 - x2))
                                    {
                                        x2 = x2 - fontWd;
                                    }
                                    if (x1 > pageWidth)
                                    {
                                        x1 = pageWidth;
                                    }
                                    if (y1 > pageHeight)
                                    {
                                        y1 = pageHeight;
                                    }
                                    // Lower-left is (x2, y2) and upper-right is (x1, y1), matching
                                    // the mirrored x order.
                                    annotRect1 = new iTextSharp.text.Rectangle(x2, y2, x1, y1);
                                }
                                else if (rotation == 270)
                                {
                                    x1 = 0.00f; x2 = 0.00f; y1 = 0.00f; y2 = 0.00f;

                                    // For 270° both axes are mirrored against _innerpic, then
                                    // swapped when the rectangle is built.
                                    x1 = (float)((float)(_innerpic.Width - txtBoxRect.Left) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X1
                                    x2 = (float)((float)(_innerpic.Width - (txtBoxRect.Left + txtBoxRect.Right)) * this.pageWidthIn72DPI) / (float)this.curPageWidth;//X2
                                    y1 = (float)((float)(_innerpic.Height - (txtBoxRect.Bottom + txtBoxRect.Top)) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y1

                                    y2 = (float)((float)(_innerpic.Height - txtBoxRect.Bottom) * this.pageHeightIn72DPI) / (float)this.curPageHeight;//Y2

                                    float fontHt = ((float)sz.Height * 72.00f / _imageDPI);//ht
                                    float fontWd = ((float)sz.Width * 72.00f / _imageDPI);//wd

                                    if (fontHt > (y2 - y1))
                                        y1 = y1 - fontHt;
                                    if (fontWd > (x1 - x2))
                                        x2 = x2 - fontWd;
                                    if (y2 > pageHeight)
                                        y2 = pageHeight;
                                    if (x1 > pageWidth)
                                        x1 = pageWidth;
                                    annotRect1 = new iTextSharp.text.Rectangle(y1, x2, y2, x1);

                                }
                                // Replaces the annotation's /Rect with the enlarged and clamped
                                // rectangle. The appearance stream below is sized from the same
                                // rectangle.
                                annotDIct.Put(PdfName.Rect, new PdfRectangle(annotRect1));

                                // '&' must be escaped first. Escaping it after '<' and '>' would
                                // turn "&lt;" into "&amp;lt;".
                                content = content.Replace("&", "&amp;");
                                // This step and the next turn tag brackets in the user's text into
                                // entities so they are not read as markup in the rich text.
                                content = content.Replace("<", "&lt;");
                                content = content.Replace(">", "&gt;");
                                // Line breaks become the "&#13;" entity, which then serves as the
                                // paragraph separator when the rich text is built.
                                content = content.Replace("\r\n", "&#13;");

                                // With an existing RC, everything before its first "<p" is kept:
                                // the XML declaration and the body tag with its style. New
                                // paragraphs follow, then a closing "</body>". An RC without "<p"
                                // makes Substring throw, and the outer catch returns false.
                                PdfString rcContentInfo = (PdfString)annotDIct.Get(PdfName.Rc);
                                string newRcContent = string.Empty;

                                if (rcContentInfo != null)
                                {
                                    // Each line becomes its own paragraph and keeps a trailing
                                    // "&#13;". An empty line still yields an empty paragraph, so
                                    // the line count is preserved.
                                    if (content.Contains("&#13;"))
                                    {
                                        string[] strSeperator5 = { "&#13;" };
                                        string[] splitAnArray5 = content.Split(strSeperator5, StringSplitOptions.None);

                                        if (splitAnArray5.Length > 0)
                                        {
                                            content = string.Empty;
                                            for (int j = 0; j < splitAnArray5.Length; j++)
                                            {
                                                // Example: "Hi&#13;there" becomes two paragraphs,
                                                // each with a span carrying font-family and ending
                                                // in "&#13;".
                                                content = content + "<p dir=\"ltr\"><span style=\" font-family:" + fontName + "\">" + splitAnArray5[j] + "&#13;</span></p>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single-line text becomes one paragraph with no trailing
                                        // line-break entity.
                                        content = "<p dir=\"ltr\"><span style=\"font-family:" + fontName + "\">" + content + "</span></p>";
                                    }
                                    newRcContent = rcContentInfo.ToUnicodeString();
                                    string tmp11 = newRcContent.Substring(0, newRcContent.IndexOf("<p"));
                                    newRcContent = string.Empty;
                                    newRcContent = tmp11 + content + "</body>";
                                }
                                else
                                {
                                    if (content.Contains("&#13;"))
                                    {
                                        string[] strSeperator5 = { "&#13;" };
                                        string[] splitAnArray5 = content.Split(strSeperator5, StringSplitOptions.None);

                                        if (splitAnArray5.Length > 0)
                                        {
                                            content = string.Empty;
                                            for (int j = 0; j < splitAnArray5.Length; j++)
                                            {
                                                // Without an existing RC, the paragraphs carry no
                                                // span. The font settings go on the body style
                                                // instead.
                                                content = content + "<p dir=\"ltr\">" + splitAnArray5[j] + "&#13;</p>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        content = "<p dir=\"ltr\">" + content + "</p>";
                                    }
                                    // Example: size "12", color "FF0000" and style Bold give a
                                    // body style with
                                    // "font-size:12pt;text-align:left;color:#FF0000;font-weight:bold;font-style:normal".
                                    // The underline declaration, when set, comes first.
                                    newRcContent = "<?xml version=\"1.0\"?><body xmlns='http://www.w3.org/1999/xhtml' xmlns:xfa='http://www.xfa.org/schema/xfa-data/1.0/' xfa:APIVersion='Acrobat:8.0.0' xfa:spec='2.0.2' style=\"" + fUnderline + "font-size:" + fSize + "pt;text-align:left;color:#" + fColor + ";font-weight:" + fStrikethru + ";font-style:" + fStyle + ";font-stretch:normal;font-family:" + fontName + ";\">" + content + "</body>";
                                }

                                // Stored as UTF-16 big-endian, like Contents.
                                annotDIct.Put(PdfName.Rc, new PdfString(newRcContent, "UnicodeBig")); //Page-RC

                                //AP 
                                Color cc = System.Drawing.ColorTranslator.FromHtml("#" + fColor);

                                // The appearance template belongs to the stamper's writer, so it
                                // gets an indirect reference that /AP /N can point to.
                                PdfAppearance tp = PdfAppearance.CreateAppearance(this._stamper.Writer, annotRect1.Width, annotRect1.Height);

                                // Begin body of the template
                                tp.SaveState();
                                // The rectangle path is used only for clipping. Clip and NewPath
                                // below end the path without painting it.
                                tp.Rectangle(annotRect1);

                                // In every rotation the bounding box is the rectangle in page
                                // coordinates. The matrix shifts it by (-Left, -Bottom) so the
                                // form lines up with the annotation's /Rect.
                                if (rotation == 0)
                                {
                                    tp.BoundingBox = annotRect1;
                                    tp.SetMatrix(1, 0, 0, 1, -annotRect1.Left, -annotRect1.Bottom);
                                }
                                else if (rotation == 90)
                                {
                                    tp.BoundingBox = annotRect1;

                                    tp.SetMatrix(1, 0, 0, 1,
                                    -annotRect1.Left, -annotRect1.Bottom);
                                }
                                else if (rotation == 180)
                                {
                                    tp.BoundingBox = annotRect1;

                                    tp.SetMatrix(1, 0, 0, 1,
                                    -annotRect1.Left, -annotRect1.Bottom);

                                }
                                else if (rotation == 270)
                                {
                                    tp.BoundingBox = annotRect1;
                                    tp.SetMatrix(1, 0, 0, 1,
                                    -annotRect1.Left, -annotRect1.Bottom);
                                }

                                tp.Clip();
                                tp.NewPath();
                                tp.BeginText();

                                // The iText font is found by the same name used for measuring. Its
                                // base font and size are set on the template, and the fill color
                                // comes from the DS or registry hex color.
                                iTextSharp.text.Font cf = iTextSharp.text.FontFactory.GetFont(fontName, float.Parse(fSize, _pDocCulture), new BaseColor(cc));
                                BaseFont bf = cf.GetCalculatedBaseFont(false);
                                tp.SetFontAndSize(bf, float.Parse(fSize, _pDocCulture));
                                tp.SetColorFill(new BaseColor(cc));

                                // Line spacing equals the font size. For 12 pt the first baseline
                                // is 2 pt in from the left edge and 12 pt below Top, and each
                                // later line is 12 pt lower.
                                if (rotation == 0)
                                {
                                    tp.ConcatCtm(1, 0, 0, 1, 0, 0);
                                    string[] tmpText = newContent.Split('\r');
                                    for (int arin = 0; arin < tmpText.Length; arin++)
                                    {
                                        if (arin == 0)
                                        {
                                            tp.MoveText(annotRect1.Left + 2, annotRect1.Top - float.Parse(fSize, _pDocCulture));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                        else
                                        {
                                            tp.MoveText(0, -(float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                    }

                                }
                                else if (rotation == 90)
                                {
                                    // The matrix (0,1,-1,0) maps a move (u, v) to (-v, u). The
                                    // first move lands at x = Left + size and y = Bottom + 2, so
                                    // text runs upward and each later line steps to the right.
                                    tp.ConcatCtm(0, 1, -1, 0, 0, 0);
                                    string[] tmpText = newContent.Split('\r');

                                    for (int arin = 0; arin < tmpText.Length; arin++)
                                    {
                                        if (arin == 0)
                                        {
                                            tp.MoveText(annotRect1.Bottom + 2, -(annotRect1.Left + float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                        else
                                        {
                                            tp.MoveText(0, -(float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                    }
                                }
                                else if (rotation == 180)
                                {
                                    // The matrix (-1,0,0,-1) maps (u, v) to (-u, -v). The first
                                    // move lands at x = Right - 2 and y = Bottom + size, so text
                                    // runs leftward and each later line steps upward.
                                    tp.ConcatCtm(-1, 0, 0, -1, 0, 0);
                                    string[] tmpText = newContent.Split('\r');
                                    for (int arin = 0; arin < tmpText.Length; arin++)
                                    {
                                        if (arin == 0)
                                        {
                                            tp.MoveText(-(annotRect1.Right - 2), -(annotRect1.Bottom + float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                        else
                                        {
                                            tp.MoveText(0, -(float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                    }

                                }
                                else if (rotation == 270)
                                {
                                    // The matrix (0,-1,1,0) maps (u, v) to (v, -u). The first move
                                    // lands at x = Right - size and y = Top - 2, so text runs
                                    // downward and each later line steps to the left.
                                    tp.ConcatCtm(0, -1, 1, 0, 0, 0);
                                    string[] tmpText = newContent.Split('\r');
                                    for (int arin = 0; arin < tmpText.Length; arin++)
                                    {
                                        if (arin == 0)
                                        {
                                            tp.MoveText(-(annotRect1.Top - 2), (annotRect1.Right - float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                        else
                                        {
                                            tp.MoveText(0, -(float.Parse(fSize, _pDocCulture)));
                                            tp.ShowText(tmpText[arin]);
                                        }
                                    }

                                }
                                tp.EndText();
                                tp.RestoreState();

                                // An existing /AP dictionary is reused so its other entries stay.
                                // Only its normal appearance /N is replaced.
                                PdfDictionary formType = (PdfDictionary)annotDIct.Get(PdfName.Ap);
                                if (formType == null)
                                {
                                    formType = new PdfDictionary();
                                }
                                // Register the appearance stream with the "/N" key as PdfTemplate
                                formType.Put(PdfName.N, tp.IndirectReference);
                                annotDIct.Put(PdfName.Ap, formType);
                                // Only the first matching annotation is updated.
                                break;
                                #endregion
                            }
                        }
                    }

                    System.Threading.Thread.Sleep(500);

                    if (null != this._stamper)
                    {
                        this._stamper.Close();
                    }

                    if (null != this._reader)
                    {
                        this._reader.Close();
                    }

                    // Overwrites the source PDF with the stamped bytes. This happens whenever the
                    // page had annotations, even if none matched, which is also why the method can
                    // return true without a change.
                    File.WriteAllBytes(_pdfFile, this._memoryStream.ToArray());
                }
                return true;
                #endregion
            }
            catch (Exception  e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(this._err_msg_exception + e.Message);
                }
                this.SendPDFToSocketApp(2, true);
                this.StartHomeScreen();
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns above.
                if (null != this._stamper)
                {
                    this._stamper.Close();
                }
                if (null != this._reader)
                {
                    this._reader.Close();
                }
            }
        }

        /// <summary>
        /// CheckBox Click Event.
        /// </summary>
        /// <param name="cb"></param>
        private void CheckBoxClicked(CheckBox cb)
        {
            try
            {
                // The Tag's text after the last ';' is the field name and the text before the
                // first ';' is the export value. A Tag without ';' makes Substring throw, which
                // the catch below handles.
                string fieldName = cb.Tag.ToString().Substring(cb.Tag.ToString().LastIndexOf(";") + 1);
                string expVal = cb.Tag.ToString().Substring(0, cb.Tag.ToString().IndexOf(";"));

                // Checkboxes on the page that share the clicked box's field name act as one group.
                for (int i = 0; i < this._innerpic.Controls.Count; i++)
                {
                    if (this._innerpic.Controls[i] is CheckBox)
                    {
                        CheckBox tmp = (CheckBox)this._innerpic.Controls[i];
                        string fName = tmp.Tag.ToString().Substring(tmp.Tag.ToString().LastIndexOf(";") + 1);
                        string eVal = tmp.Tag.ToString().Substring(0, tmp.Tag.ToString().IndexOf(";"));

                        if (fieldName == fName)
                        {
                            // Boxes with the same export value, including the clicked box itself,
                            // copy its checked state. Example: in a group with values "Yes" and
                            // "No", checking "Yes" leaves "No" unchecked.
                            if (expVal == eVal)
                            {
                                tmp.Checked = cb.Checked;
                                if (cb.Checked)
                                {
                                    cb.CheckState = CheckState.Checked;
                                }
                                else
                                {
                                    cb.CheckState = CheckState.Unchecked;
                                }
                            }
                            else
                            {
                                // Boxes in the group with a different export value are cleared, so
                                // at most one value stays checked.
                                if (tmp.Checked)
                                {
                                    tmp.Checked = false;
                                    tmp.CheckState = CheckState.Unchecked;
                                }
                            }
                        }
                    }
                }
                if (this._chkBoxDirty)
                {
                    this.SetCurrentScrollPosition();
                }
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(this._err_msg_exception + e.Message);
                }
                this.SendPDFToSocketApp(2, true);
                this.StartHomeScreen();
            }
        }

        /// <summary>
        /// CreateComboBoxControl()
        /// </summary>
        /// <param name="fldPosition">Position of the field on the PDF page</param>
        /// <returns>The combobox created with all properties set from PDF</returns>
        private ComboBox CreateComboBoxControl(string fieldName, string[] cmbSelection,
            string[] cmbDisplay, string[] cmbExportValues, iTextSharp.text.Rectangle fldPosition, bool enterText, string toolTip, int kidIndex, int tabIndex)
        {
            ComboBox cmbBox = new ComboBox();
            try
            {
                cmbBox.TabIndex = tabIndex;
                // The kid index is appended so that several widgets of one field get distinct
                // control names.
                cmbBox.Name = fieldName + kidIndex.ToString();
                cmbBox.SelectedIndexChanged += new EventHandler(cmbBox_SelectedIndexChanged);
                cmbBox.MouseEnter += new EventHandler(cmbBox_MouseEnter);
                cmbBox.GotFocus += new EventHandler(cmbBox_GotFocus);
                cmbBox.LostFocus += new EventHandler(cmbBox_LostFocus);
                cmbBox.TextUpdate += new EventHandler(cmbBox_TextUpdate);

                cmbBox.Visible = true;
                // Converts PDF points to pixels with the opposite ratio to the one used for text
                // boxes. Example: curPageWidth 1224, pageWidthIn72DPI 612 and Left 50 give 100 px.
                int left = (int)(this.curPageWidth * fldPosition.Left) / (int)this.pageWidthIn72DPI;
                // PDF y counts from the bottom, so the top offset is taken from the page height
                // minus the field's Top. With heights 1584 and 792 and Top 742, this gives 100 px.
                // The divisors are cast to int, so the division truncates.
                int top = (int)(this.curPageHeight * (this.pageHeightIn72DPI - fldPosition.Top)) / (int)this.pageHeightIn72DPI;
                int width = (int)(this.curPageWidth * fldPosition.Width) / (int)this.pageWidthIn72DPI;
                int height = (int)(this.curPageHeight * fldPosition.Height) / (int)this.pageHeightIn72DPI;
                string tag = string.Empty;

                // Tag layout is "EditTrue" or "EditFalse", then tooltip, left, bottom, right, top
                // and field name, separated by ';'. A tooltip that contains ';' adds extra
                // segments.
                if (enterText)
                {
                    //editable option
                    tag = "EditTrue;" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" +
                                fldPosition.Right + ";" + fldPosition.Top + ";" + fieldName;
                }
                else
                {
                    tag = "EditFalse;" + toolTip + ";" + fldPosition.Left + ";" + fldPosition.Bottom + ";" +
                            fldPosition.Right + ";" + fldPosition.Top + ";" + fieldName;
                }
                cmbBox.Tag = tag;
                cmbBox.Items.Clear();
                cmbBox.ImeMode = ImeMode.On;
                // Editable fields allow typing (DropDown). The others only allow picking from the
                // list (DropDownList).
                if (enterText)
                    cmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
                else
                    cmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

                if (cmbDisplay != null)
                {
                    // Each display text is paired with the export value at the same index, so
                    // cmbExportValues must be at least as long as cmbDisplay.
                    for (int i = 0; i < cmbDisplay.Length; i++)
                    {
                        pListBoxItem tmp = new pListBoxItem();
                        tmp.itemText = cmbDisplay[i];
                        tmp.itemValue = cmbExportValues[i];
                        cmbBox.Items.Add(tmp);
                    }
                    for (int i = 0; i < cmbBox.Items.Count; i++)
                    {
                        pListBoxItem tmpItem = cmbBox.Items[i] as pListBoxItem;
                        // Any item whose export value appears in cmbSelection sets the shown text.
                        // If several match, the last one wins because the outer loop keeps going.
                        for (int j = 0; j < cmbSelection.Length; j++)
                        {
                            if (tmpItem.itemValue == cmbSelection[j])
                            {
                                cmbBox.Text = cmbDisplay[i];
                                break;
                            }
                        }
                    }
                    // When no export value matched, the first selection string is shown as is.
                    if (cmbBox.Text == string.Empty)
                        cmbBox.Text = cmbSelection[0];
                }

                // The control is grown by 2 px on each side around the converted field box.
                cmbBox.Left = (left - 2);
                cmbBox.Top = (top - 2);
                cmbBox.Width = (width + 4);
                cmbBox.Height = (height + 4);

                this.SetFontStyles(cmbBox);

                // cmbSelection[0] is read on every path, so an empty array throws here and the
                // catch returns the partly set-up combo box.
                this._CheckControlExists = CheckControlExists(fieldName, cmbSelection[0]);
                if (!this._CheckControlExists)
                {
                    _controlInfolist.Add(fieldName, cmbSelection[0]);
                }
                return cmbBox;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug(this._err_msg_exception + e.Message);
                }
                this.SendPDFToSocketApp(2, true);
                this.StartHomeScreen();
                return cmbBox;
            }
        }

        /// <summary>
        /// SignFieldRead Only
        /// </summary>
        /// <param name="reader">PdfReader object</param>
        /// <param name="signFldName">Signature field name</param>
        /// <returns></returns>
        private bool SignFieldReadOnly(PdfReader reader, string signFldName)
        {
            try
            {
                // A field can have several widgets. Only widgets on the current page, one-based as
                // in iText, are checked.
                IList<FieldPosition> fp = FieldPosition.Of(reader.AcroFields.GetFieldPositions(signFldName));
                if (fp.Count > 0)
                {
                    for (int i = 0; i < fp.Count; i++)
                    {
                        if (this._currentPageNumber + 1 == fp[i].page)
                        {
                            AcroFields.Item item = reader.AcroFields.GetFieldItem(signFldName);
                            if (item != null)
                            {
                                PdfDictionary merged = null;
                                // Fields with more than one widget use the merged dictionary for
                                // index i. A field with a single widget uses the widget dictionary
                                // itself.
                                if (fp.Count > 1)
                                {
                                    merged = item.GetValue(i);
                                }
                                else
                                {
                                    merged = item.GetWidget(i);
                                }
                                if (merged != null)
                                {
                                    PdfNumber ff = merged.GetAsNumber(PdfName.Ff);
                                    // Ff holds the field flags. For example Ff = 3 has the
                                    // read-only bit set (3 & 1 = 1), so the method returns true at
                                    // the first such widget.
                                    if (ff != null && (ff.IntValue & PdfFormField.FF_READ_ONLY) == PdfFormField.FF_READ_ONLY)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                // Unlike the other handlers here, an error shows a message box and returns false.
                // It does not notify the socket app.
                System.Windows.Forms.MessageBox.Show(this._err_msg_exception + e.Message, this._caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }
    }
}
