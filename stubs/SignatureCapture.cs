// Stand-in for the signature SDK's capture dialog (TopazTabletCapture.frmSignatureCapture) and
// its signature data reader (SigUtil.SignatureData): ink is drawn with the mouse or pen and
// returned as a PNG image and as stroke data in a plain text format of this stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace TopazTabletCapture
{
    /// <summary>
    /// Signature capture dialog. OK with ink returns DialogResult.OK and fills strSignImageData
    /// (base64 PNG of iImgWidth by iImgHeight) and strSignData (base64 stroke data, read back by
    /// SigUtil.SignatureData); Cancel returns DialogResult.Cancel.
    /// </summary>
    public class frmSignatureCapture : Form
    {
        public Color clrInk = Color.Black;
        public int iImgWidth = 600;
        public int iImgHeight = 200;
        public bool bTransparency;
        public int _inkThickness = 2;
        public int _ScreenNumber;
        public string _signWindowMessageTxt;
        public string _okSignWindow;
        public string _okBtn;
        public string _cancelBtn;
        public string _clearBtn;
        public string _startSigning;

        // Settings for the device and its driver; there is none here, so they are kept only.
        public bool bMaxUpScaleFactorEnabled;
        public float fMaxUpScaleFactor;
        public bool ExternalDeviceCheckInfo;
        public bool _useTabletDisplay;
        public string _tabletDisplayName;
        public int _mutipleFactor;
        public string _tabletDisplaySerialNumber;
        public bool _noDriverMode;
        public bool _automaticallyConfirmSign;
        public string _doneMessageText;
        public bool _showConfigMsgOption;
        public int _gvTimeInterval;
        public float _screenDPIX;
        public string _stringTblName;

        public string _deviceInfo = string.Empty;
        public string strSignData = string.Empty;
        public string strSignImageData = string.Empty;

        private readonly List<List<Point>> _strokes = new List<List<Point>>();
        private List<Point> _currentStroke;
        private readonly Panel _inkPanel;
        private readonly Label _lblMessage;
        private readonly Button _btnOk;
        private readonly Button _btnClear;
        private readonly Button _btnCancel;

        public frmSignatureCapture()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.LightGray;

            _lblMessage = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleCenter };
            _inkPanel = new InkPanel { BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Cross };
            _btnOk = new Button();
            _btnClear = new Button();
            _btnCancel = new Button();
            Controls.AddRange(new Control[] { _lblMessage, _inkPanel, _btnOk, _btnClear, _btnCancel });

            _inkPanel.MouseDown += InkPanel_MouseDown;
            _inkPanel.MouseMove += InkPanel_MouseMove;
            _inkPanel.MouseUp += InkPanel_MouseUp;
            _inkPanel.Paint += InkPanel_Paint;
            _btnOk.Click += BtnOk_Click;
            _btnClear.Click += (s, e) => { _strokes.Clear(); _inkPanel.Invalidate(); };
            _btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; };
            CancelButton = _btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = string.IsNullOrEmpty(_startSigning) ? "Sign" : _startSigning;
            _lblMessage.Text = _signWindowMessageTxt ?? string.Empty;
            _btnOk.Text = string.IsNullOrEmpty(_okBtn) ? "OK" : _okBtn;
            _btnClear.Text = string.IsNullOrEmpty(_clearBtn) ? "Clear" : _clearBtn;
            _btnCancel.Text = string.IsNullOrEmpty(_cancelBtn) ? "Cancel" : _cancelBtn;
            strSignData = string.Empty;
            strSignImageData = string.Empty;
            _strokes.Clear();

            // Centred on the pen display's screen.
            Screen[] screens = Screen.AllScreens;
            Rectangle bounds = screens[_ScreenNumber >= 0 && _ScreenNumber < screens.Length ? _ScreenNumber : screens.Length - 1].Bounds;
            Location = new Point(bounds.Left + (bounds.Width - Width) / 2, bounds.Top + (bounds.Height - Height) / 2);
            LayoutControls();
        }

        /// <summary>Message on top, buttons below, and between them an ink area with the image's proportions.</summary>
        private void LayoutControls()
        {
            int margin = 10, buttonHeight = 40, labelHeight = 30;
            Size client = ClientSize;
            _lblMessage.SetBounds(margin, margin, client.Width - 2 * margin, labelHeight);
            int areaTop = margin * 2 + labelHeight;
            int areaWidth = client.Width - 2 * margin;
            int areaHeight = client.Height - areaTop - buttonHeight - 2 * margin;
            float scale = Math.Min((float)areaWidth / Math.Max(1, iImgWidth), (float)areaHeight / Math.Max(1, iImgHeight));
            int inkWidth = Math.Max(1, (int)(iImgWidth * scale)), inkHeight = Math.Max(1, (int)(iImgHeight * scale));
            _inkPanel.SetBounds(margin + (areaWidth - inkWidth) / 2, areaTop + (areaHeight - inkHeight) / 2, inkWidth, inkHeight);
            int buttonWidth = Math.Min(150, (client.Width - 4 * margin) / 3);
            int buttonTop = client.Height - margin - buttonHeight;
            int left = (client.Width - 3 * buttonWidth - 2 * margin) / 2;
            _btnOk.SetBounds(left, buttonTop, buttonWidth, buttonHeight);
            _btnClear.SetBounds(left + buttonWidth + margin, buttonTop, buttonWidth, buttonHeight);
            _btnCancel.SetBounds(left + 2 * (buttonWidth + margin), buttonTop, buttonWidth, buttonHeight);
        }

        private void InkPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            _currentStroke = new List<Point> { e.Location };
            _strokes.Add(_currentStroke);
            _inkPanel.Invalidate();
        }

        private void InkPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (_currentStroke == null) return;
            _currentStroke.Add(e.Location);
            _inkPanel.Invalidate();
        }

        private void InkPanel_MouseUp(object sender, MouseEventArgs e)
        {
            _currentStroke = null;
        }

        private void InkPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawStrokes(e.Graphics, 1f);
        }

        private void DrawStrokes(Graphics g, float scale)
        {
            using (Pen pen = new Pen(clrInk, Math.Max(1, _inkThickness) * scale) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            {
                foreach (List<Point> stroke in _strokes)
                {
                    PointF[] points = stroke.ConvertAll(p => new PointF(p.X * scale, p.Y * scale)).ToArray();
                    if (points.Length == 1)
                    {
                        float r = pen.Width / 2;
                        using (Brush b = new SolidBrush(clrInk)) g.FillEllipse(b, points[0].X - r, points[0].Y - r, 2 * r, 2 * r);
                    }
                    else
                    {
                        g.DrawLines(pen, points);
                    }
                }
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // OK without ink keeps the dialog open and says why, in a message with its own button.
            if (_strokes.Count == 0)
            {
                using (Form message = new Form { Text = Text, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 110), ShowInTaskbar = false, MaximizeBox = false, MinimizeBox = false, TopMost = true })
                {
                    Button ok = new Button { Text = string.IsNullOrEmpty(_okSignWindow) ? "OK" : _okSignWindow, DialogResult = DialogResult.OK, Bounds = new Rectangle(130, 65, 100, 32) };
                    message.Controls.Add(new Label { Text = _signWindowMessageTxt, TextAlign = ContentAlignment.MiddleCenter, Bounds = new Rectangle(10, 10, 340, 45) });
                    message.Controls.Add(ok);
                    message.AcceptButton = ok;
                    message.ShowDialog(this);
                }
                return;
            }

            float scale = (float)iImgWidth / _inkPanel.ClientSize.Width;
            using (Bitmap bmp = new Bitmap(iImgWidth, iImgHeight, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(bTransparency ? Color.Transparent : Color.White);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    DrawStrokes(g, scale);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    strSignImageData = Convert.ToBase64String(ms.ToArray());
                }
            }

            string firstName, lastName, eMail;
            ReadDefaultSigner(out firstName, out lastName, out eMail);
            strSignData = Convert.ToBase64String(SigUtil.SignatureData.Write(firstName, lastName, eMail, _inkPanel.ClientSize, _strokes));
            _deviceInfo = _useTabletDisplay && !string.IsNullOrEmpty(_tabletDisplayName) ? _tabletDisplayName : "Mouse";
            DialogResult = DialogResult.OK;
        }

        /// <summary>The signer stored with the ink: DefaultSigner of the shared pDocSigner.cfg, empty without one.</summary>
        private static void ReadDefaultSigner(out string firstName, out string lastName, out string eMail)
        {
            firstName = lastName = eMail = string.Empty;
            string cfg = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "pDoc Signer"), "pDocSigner.cfg");
            if (!File.Exists(cfg)) return;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(cfg);
                XmlNode signer = doc.DocumentElement == null ? null : doc.DocumentElement.SelectSingleNode("DefaultSigner");
                if (signer == null) return;
                firstName = signer.SelectSingleNode("FirstName")?.InnerText ?? string.Empty;
                lastName = signer.SelectSingleNode("LastName")?.InnerText ?? string.Empty;
                eMail = signer.SelectSingleNode("eMail")?.InnerText ?? string.Empty;
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>A double-buffered panel, so the ink does not flicker while drawn.</summary>
        private class InkPanel : Panel
        {
            public InkPanel()
            {
                DoubleBuffered = true;
            }
        }
    }
}

namespace SigUtil
{
    /// <summary>
    /// Signature data written by frmSignatureCapture: UTF-8 text lines "FirstName=", "LastName=",
    /// "eMail=", "Size=w,h" (the ink area) and one "Stroke=x,y;x,y;..." line per stroke.
    /// </summary>
    public class SignatureData
    {
        public SignatureData(byte[] data)
        {
            SignerFirstName = SignerLastName = SignereMail = string.Empty;
            foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq), value = line.Substring(eq + 1);
                if (key == "FirstName") SignerFirstName = value;
                else if (key == "LastName") SignerLastName = value;
                else if (key == "eMail") SignereMail = value;
            }
        }

        public string SignerFirstName { get; private set; }

        public string SignerLastName { get; private set; }

        public string SignereMail { get; private set; }

        internal static byte[] Write(string firstName, string lastName, string eMail, Size inkArea, List<List<Point>> strokes)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("FirstName=").Append(firstName).Append('\n');
            sb.Append("LastName=").Append(lastName).Append('\n');
            sb.Append("eMail=").Append(eMail).Append('\n');
            sb.Append("Size=").Append(inkArea.Width.ToString(CultureInfo.InvariantCulture)).Append(',').Append(inkArea.Height.ToString(CultureInfo.InvariantCulture)).Append('\n');
            foreach (List<Point> stroke in strokes)
            {
                sb.Append("Stroke=").Append(string.Join(";", stroke.ConvertAll(p => p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture)))).Append('\n');
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
