using System;
using System.Drawing;
using System.Windows.Forms;

namespace pDocDuoManualOriginator
{
    /// <summary>
    /// Small "please wait" window shown while the originator checks for the pen display at start.
    /// The caller shows it, does the check on the UI thread, then closes it.
    /// </summary>
    public class frmWait : Form
    {
        public string _caption = string.Empty;
        public float _screenDPIX;

        public frmWait()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 70);
            Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Load += frmWait_Load;
        }

        private void frmWait_Load(object sender, EventArgs e)
        {
            Text = _caption;
            if (_screenDPIX > 96)
            {
                Scale(new SizeF(_screenDPIX / 96f, _screenDPIX / 96f));
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The caller keeps the UI thread busy while this is shown, so it is painted at once.
            if (Visible)
            {
                Update();
            }
        }
    }
}
