/*
 * Asks the operator how to proceed with a signing session (save and close, cancel it, or resume)
 * and returns the choice as an integer in _saveOption. The caller supplies _caption and
 * _screenDPIX. On Load the form may be scaled for a wide, high-DPI primary screen and is then
 * centred on the first screen's working area. OK accepts only when a radio button is checked and
 * sets _IsOK, which tells the FormClosing handler to skip its Yes/No confirmation; any other close
 * asks first and can be refused.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace pDocDuoAutomaticOriginator
{
    public partial class frmSelectSignSession : Form
    {
        /// <summary>
        /// log4net logger named after this class; exceptions from closing and resizing are written
        /// at debug level, and only when debug logging is enabled.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string MSG_OPTION_SELECT_MISSING = "Select one of the options above to proceed.";
        private const string MSG_CLOSE_SAVEFORM = "Closing the Originator will terminate signing session that is in progress.  Do you wish to continue?";
        /// <summary>
        /// Holds a Constants.saveOption value cast to int. Only btnOK_Click writes it, so after any
        /// other close it keeps its prior value, 0 unless the caller set it.
        /// </summary>
        public int _saveOption;
        public string _caption = string.Empty; //Set the form title from external.
        /// <summary>
        /// Not read from the display here; the caller must assign it before showing the form, and
        /// at its default of 0 the Load check fails and nothing is resized.
        /// </summary>
        public float _screenDPIX;
        
        /// <summary>
        /// False from Load until a valid OK click; true means the close comes from the form itself
        /// and needs no confirmation.
        /// </summary>
        private bool _IsOK;

        public frmSelectSignSession()
        {
            InitializeComponent();
        }
        
        private void frmSaveConfirmation_Load(object sender, EventArgs e)
        {
            // _caption defaults to empty, which leaves the title bar blank; the message boxes use
            // the same text as their title.
            this.Text = _caption;
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            if (screenWidth == 1680 || screenWidth > 1680)
            {
                if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                {
                    //Resize the form
                    ResizeForm();
                }
            }
            //Set the center location
            SetCenterToScreen();
            //Initialize this variable to confirm closing the form
            _IsOK = false;
        }

        private void frmSaveConfirmation_Shown(object sender, EventArgs e)
        {
            // Brings the topmost dialog to the foreground and gives it focus once it is first
            // displayed.
            this.Activate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // No radio button is checked in the designer, so until the operator picks one, OK only
            // shows a prompt and the form stays open.
            if (rdoSave.Checked || rdoCancel.Checked || rdoResume.Checked)
            {
                if (rdoSave.Checked)
                {
                    _saveOption = (int)Constants.saveOption.Save;
                }
                else if (rdoCancel.Checked)
                {
                    _saveOption = (int)Constants.saveOption.Cancel;
                }
                else if(rdoResume.Checked)
                {
                    _saveOption = (int)Constants.saveOption.Resume;
                }
                // The flag must be set before Close, because Close raises FormClosing
                // synchronously and the handler checks it there.
                _IsOK = true;
                this.Close();
            }
            else
            {
                MessageBox.Show(MSG_OPTION_SELECT_MISSING, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        
        private void frmSaveConfirmation_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //Sometimes closing the form will cause the confirmation msgbox to popup up to 3 times.
                //to overcome this issue, we need to skip the closing event if the flag has been set to TRUE when btnOK is clicked.
                if (_IsOK)
                {
                    return;
                }
                // Any close other than a valid OK, such as the title bar button or Alt+F4, asks
                // for confirmation; Yes lets the form close with _saveOption unchanged, and No
                // cancels the close.
                DialogResult result = MessageBox.Show(MSG_CLOSE_SAVEFORM, _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (result == DialogResult.No)
                {
                    //cancel the closing event
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // If the message box call throws, e.Cancel is still false, so the close goes
                // ahead.
                if (log.IsDebugEnabled) log.Debug("form closing :: EXCEPTION = " + ex.Message);
            }
        }
        
        /// <summary>
        /// Runs after ResizeForm, so it centres the scaled size; StartPosition is Manual, so this
        /// sets the only placement. It uses the working area of Screen.AllScreens[0] with integer
        /// division: for example, a 1920x1040 area and a 505x260 form give x = 960 - 252 = 708 and
        /// y = 520 - 130 = 390.
        /// </summary>
        private void SetCenterToScreen()
        {
            int screenWidth = 0, screenHeight = 0, x = 0, y = 0;//For display alert to center of screen
            screenWidth = Screen.AllScreens[0].WorkingArea.Width;
            screenHeight = Screen.AllScreens[0].WorkingArea.Height;
            x = screenWidth / 2 - this.Width / 2;
            y = screenHeight / 2 - this.Height / 2;
            this.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// This function allows to resize form to fit each individual screen
        /// </summary>
        private void ResizeForm()
        {
            try
            {
                var screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                var screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                var count = System.Windows.Forms.Screen.AllScreens;

                // These offsets differ from the password form's table; for example, 1920x1080 at
                // 144 DPI gives a target of 1070 by 460, and a form 521 wide is scaled by about
                // 2.05 horizontally.
                if (_screenDPIX == 120)
                {
                    screenHeight -= 670;
                    screenWidth -= 1000;
                }
                else if (_screenDPIX == 144)
                {
                    screenHeight -= 620;
                    screenWidth -= 850;
                }
                else if (_screenDPIX == 168)
                {
                    screenHeight -= 550;
                    screenWidth -= 750;
                }
                else if (_screenDPIX == 192)
                {
                    screenHeight -= 500;
                    screenWidth -= 600;
                }
                else if (_screenDPIX > 192)
                {
                    screenHeight -= 400;
                    screenWidth -= 450;
                }
                var multFormHeight = (float)((float)screenHeight / this.Height);
                var multFormWidth = (float)((float)screenWidth / this.Width);
                // Font-based auto scaling is switched off before Scale; the width and height
                // factors are applied separately, so the proportions can change.
                this.AutoScaleMode = AutoScaleMode.None;
                var mySize = new System.Drawing.SizeF(multFormWidth, multFormHeight);
                this.Scale(mySize);
                // Fonts are recreated at the same size with character set 0, so this step does not
                // enlarge any text.
                foreach (System.Windows.Forms.Control control in this.Controls)
                {
                    if (control.HasChildren)
                    {
                        ResizeControlStore(control);
                    }
                    else
                    {
                        control.Font = new System.Drawing.Font(control.Font.FontFamily, control.Font.Size, control.Font.Style, control.Font.Unit, ((byte)(0)));
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged at debug level, and the form opens at the size already
                // reached.
                if (log.IsDebugEnabled) log.Debug("ResizeForm :: EXCEPTION =" + ex.Message);
            }
        }

        /// <summary>
        /// Recreates the fonts of a container control and all of its child controls
        /// </summary>
        /// <param name="objCtl">container control to process</param>
        private void ResizeControlStore(Control objCtl)
        {
            try
            {
                // Nested containers are handled depth first, each container's own font being
                // replaced after its children's.
                if (objCtl.HasChildren)
                {
                    foreach (Control control in objCtl.Controls)
                    {
                        if (control.HasChildren)
                        {
                            ResizeControlStore(control);
                        }
                        else
                        {
                            control.Font = new System.Drawing.Font(control.Font.FontFamily, control.Font.Size, control.Font.Style, control.Font.Unit, ((byte)(0)));
                        }
                    }
                    objCtl.Font = new System.Drawing.Font(objCtl.Font.FontFamily, objCtl.Font.Size, objCtl.Font.Style, objCtl.Font.Unit, ((byte)(0)));
                }
            }
            catch (Exception ex)
            {
                // A failure ends only this container's subtree; the caller's loop goes on.
                if (log.IsDebugEnabled) log.Debug("ResizeControlStore :: EXCEPTION =" + ex.Message);
            }
        }
    }
}
