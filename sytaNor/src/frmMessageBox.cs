using System;
using System.Drawing;
using System.Windows.Forms;

namespace sytaNor
{
    /// <summary>
    /// The signer's own message box, shown on the pen display: a message with a continue button
    /// (mContinue) and a cancel button (mCancel). _buttonClicked tells which one was pressed
    /// (1 continue, 2 cancel); ShowDialog returns OK for continue and Cancel otherwise.
    /// </summary>
    public partial class frmMessageBox : Form
    {
        public string mMessage = string.Empty;
        public string mCaption = string.Empty;
        public string mContinue = string.Empty;
        public string mCancel = string.Empty;
        /// <summary>"done" makes continue the default button, "cancel" the cancel button.</summary>
        public string ButtonType = string.Empty;
        public bool _ShowContinue = true;
        /// <summary>Opened by the signer's own flow rather than by a touch: kept on top.</summary>
        public bool _Auto;
        public int _screenNumber;
        public bool _noDriverMode;
        public string _tabletDisplayName = string.Empty;
        public float _screenDPIX = 96;
        public int _buttonClicked;

        public frmMessageBox()
        {
            InitializeComponent();
        }

        private void frmMessageBox_Load(object sender, EventArgs e)
        {
            Text = mCaption;
            lblMessage.Text = mMessage;
            btnContinue.Text = mContinue;
            btnContinue.Visible = _ShowContinue;
            btnCancel.Text = mCancel;
            AcceptButton = ButtonType == "done" && _ShowContinue ? btnContinue : btnCancel;
            TopMost = _Auto;
            _buttonClicked = 0;
            // Centred on the pen display's screen.
            Screen[] screens = Screen.AllScreens;
            Rectangle area = screens[_screenNumber >= 0 && _screenNumber < screens.Length ? _screenNumber : 0].WorkingArea;
            Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            _buttonClicked = 1;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _buttonClicked = 2;
            DialogResult = DialogResult.Cancel;
        }
    }
}
