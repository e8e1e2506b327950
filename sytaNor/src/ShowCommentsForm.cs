/*
 * Shows a sticky-note comment in a small read-only window. Callers set Author, CommentsDate,
 * Comments and FontAttributes, and each writes straight into the labels or the text box. The
 * FontAttributes setter parses a CSS-like style string into the text box's font and colour, using
 * GetStringInBetween to pull out single values. On load the window becomes partly transparent and
 * sizes the text box to the form. The close button hides the window instead of closing it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using log4net;

namespace sytaNor
{
    public partial class ShowCommentsForm : Form
    {
        #region Private Members
        private string _date = string.Empty;
        private string _comments = string.Empty;
        private string _fontAttributes = string.Empty;        
       
        #endregion

        public ShowCommentsForm()
        {
            InitializeComponent();
        }      

        #region Public Propeties

        /// <summary>
        /// This property is write-only: the author goes straight to lblAuthor and is not stored.
        /// </summary>
        public string Author
        {
            set
            {
                lblAuthor.Text = value;
            }
        }

        public string CommentsDate
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                lblDate.Text = value;
            }
        }
        public string Comments
        {
            get
            {
                return _comments;
            }

            set
            {
                 _comments = value;              
                // Lone carriage returns become Environment.NewLine, so the multiline text box
                // breaks lines there.
                _comments = _comments.Replace("\r", System.Environment.NewLine);
               txtShowComments.Text = _comments;
            }
        }

        public string FontAttributes
        {
            get
            {
                return _fontAttributes;
            }

            set
            {
                _fontAttributes = value;
                if (_fontAttributes != null)
                {
                   // , font-style:normal;font-weight:normal;color:#000000;text-decoration:none;text-align:left;font-size:6pt;text-transform:none

                    string fontName = _fontAttributes.Substring(_fontAttributes.IndexOf("font-name:") + 10);
                    // font-name is read from its key to the end of the string, so it must come
                    // last. font-weight and color need a trailing ; or they come back empty.
                    string fontWeight = GetStringInBetween("font-weight:", ";", _fontAttributes);
                    string color = GetStringInBetween("color:", ";", _fontAttributes);
                    string fontSize = GetStringInBetween("font-size:", ";", _fontAttributes);
                    // GetStringInBetween returns an empty string when it finds no match, so a
                    // size with no trailing ";" is read up to the end of the attributes. The last two
                    // characters of the size are dropped, so "6pt" becomes "6".
                    if (!string.IsNullOrEmpty(fontSize))
                    {
                        fontSize = fontSize.Substring(0, fontSize.Length - 2); 
                    }
                    else
                    {
                        fontSize = _fontAttributes.Substring(_fontAttributes.IndexOf("font-size:") + 10);
                        fontSize = fontSize.Substring(0, fontSize.Length - 2);  
                    }
                    // Exactly six characters are taken after font-style:, which fits both normal
                    // and italic.
                    string fontStyle = _fontAttributes.Substring(_fontAttributes.IndexOf("font-style:") + 11,6);

                    // Underline is added when text-decoration:underline appears anywhere in the
                    // string. Style and weight then choose bold and italic, and any other pair,
                    // such as oblique or 700, falls back to a plain font, underlined if requested.
                    if (_fontAttributes.IndexOf("text-decoration:underline") != -1)
                    {
                        if ((fontStyle == "normal") && (fontWeight == "normal"))
                        {
                            // The size is parsed with the invariant culture, so 10.5 means ten and
                            // a half on every locale.
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Underline);
                        }
                        else if ((fontStyle == "italic") && (fontWeight == "normal"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Italic | FontStyle.Underline);
                        }
                        else if ((fontStyle == "normal") && (fontWeight == "bold"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Bold | FontStyle.Underline);
                        }
                        else if ((fontStyle == "italic") && (fontWeight == "bold"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                        }
                        else
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Underline);
                        }
                    }
                    else
                    {
                        if ((fontStyle == "normal") && (fontWeight == "normal"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Regular);
                        }
                        else if ((fontStyle == "italic") && (fontWeight == "normal"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Italic);
                        }
                        else if ((fontStyle == "normal") && (fontWeight == "bold"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Bold);
                        }
                        else if ((fontStyle == "italic") && (fontWeight == "bold"))
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Bold | FontStyle.Italic);
                        }
                        else
                        {
                            txtShowComments.Font = new System.Drawing.Font(fontName, float.Parse(fontSize, CultureInfo.InvariantCulture), FontStyle.Regular);
                        }
                    }
                    // The colour value goes to ColorTranslator.FromHtml, so #000000 gives black.
                    // The background is always set to white.
                    txtShowComments.ForeColor = System.Drawing.ColorTranslator.FromHtml(color);
                    txtShowComments.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");

                }
            }
        }

        private string GetStringInBetween(string begin, string end, string source)
        {
            string result = string.Empty;
            // Example: begin color:, end ; and source a;color:#FF0000;b give #FF0000. The end
            // marker is searched for only after the begin marker, and an empty string comes back
            // if either marker is missing.
            int substringStart = source.IndexOf(begin);
            if (substringStart != -1)
            {
                source = source.Substring(substringStart + begin.Length);
                int substringEnd = source.IndexOf(end);
                if (substringEnd != -1)
                {
                    result = source.Substring(0, substringEnd);
                }
            }
            return result;
        }
        #endregion

        #region Event Handlers

        private void ShowCommentsForm_Load(object sender, EventArgs e)
        {
            // An opacity of 0.80 lets the page under the note show through.
            this.Opacity = 0.80;
            btnClose.BackColor = Color.FromArgb(255, 255, 170);
            // The text box is 0 × 0 in the designer and gets its real size here, 18 pixels
            // narrower and 63 shorter than the form, so it fits below the author and date labels.
            txtShowComments.Size = new System.Drawing.Size(this.Width - 18, this.Height - 63);
            txtShowComments.ImeMode = ImeMode.On;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hiding rather than closing keeps the form and its settings, so it can be shown
            // again.
            this.Hide();
        }
        #endregion
    }
}
