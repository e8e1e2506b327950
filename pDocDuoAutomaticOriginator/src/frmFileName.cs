using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// Asks the operator for a new name when the stored document's name already exists in
    /// storagePath. It closes only on a valid name not yet in storagePath; fileName is that name
    /// without ".pdf".
    /// </summary>
    public class frmFileName : Form
    {
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        const string MSG_FILE_EXISTS = "A document with this name already exists. Enter another name.";
        const string MSG_INVALID_NAME = "Enter a valid file name.";

        /// <summary>
        /// The caller sets this before showing the form. For example, 144 gives a scale factor of
        /// 1.5, and 96 or below is left unscaled.
        /// </summary>
        public float _screenDPIX;
        public string storagePath = string.Empty;
        public string fileName = string.Empty;

        private TextBox txtFileName;

        public frmFileName()
        {
            Text = "File Name";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Label lblFileName = new Label { Text = "Enter a new name for the document:", Location = new Point(12, 12), AutoSize = true };
            txtFileName = new TextBox { Location = new Point(12, 36), Width = 336 };
            Button btnOK = new Button { Text = "OK", Location = new Point(273, 72) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lblFileName, txtFileName, btnOK });
            AcceptButton = btnOK;
            Load += frmFileName_Load;
            // The dialog may be shown again for another document.
            VisibleChanged += (s, e) => { if (Visible) { fileName = string.Empty; txtFileName.Clear(); } };
        }

        private void frmFileName_Load(object sender, EventArgs e)
        {
            if (_screenDPIX > 96)
            {
                Scale(new SizeF(_screenDPIX / 96f, _screenDPIX / 96f));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtFileName.Text.Trim();
            // For example, "report.PDF" becomes "report". A bare ".pdf" becomes empty and is
            // refused below.
            if (name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 4);
            }
            // On Unix the invalid set holds only '\0' and '/'. '\\' is tested as well because
            // callers join paths with it.
            if (name == string.Empty || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new char[] { '\\', '/' }) >= 0)
            {
                MessageBox.Show(MSG_INVALID_NAME, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Callers build the stored path as storagePath + name + ".pdf".
            if (File.Exists(storagePath + name + ".pdf"))
            {
                if (log.IsDebugEnabled) log.Debug("frmFileName :: " + name + ".pdf exists in " + storagePath);
                MessageBox.Show(MSG_FILE_EXISTS, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // fileName is set only on success, without ".pdf". It stays empty otherwise.
            fileName = name;
            DialogResult = DialogResult.OK;
        }
    }
}
