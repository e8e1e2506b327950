/*
 * Asks for a document's open password in a topmost dialog and hands the trimmed entry back through
 * SecurePwd. The constructor records the display's DPI. On Load, the caller-supplied captions
 * replace the designer texts. When the primary screen is at least 1680 pixels wide and the DPI is
 * 120, 144, 168, 192 or above, ResizeForm scales the form and walks its controls through
 * ResizeControlStore. The OK handler rejects an empty or whitespace-only entry by resetting
 * DialogResult, so the dialog stays open; the caller reads SecurePwd after it closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace pDocDuoAutomaticOriginator
{
    public partial class SecureForm : Form
    {
        /// <summary>
        /// Horizontal DPI read in the constructor; it decides whether Load resizes the form and
        /// which offsets ResizeForm subtracts. It is public, so a caller can overwrite it before
        /// the form is shown.
        /// </summary>
        public float _screenDPIX;
        private float _screenDPIY;
        /// <summary>
        /// Starts empty, so a Cancel leaves SecurePwd empty unless the caller assigned it first.
        /// </summary>
        private string strSecurePassword = string.Empty;
        // Set by the signer (sytaNor) before it shows the form on the pen display.
        public bool _isDedicated;
        public int _ScreenNum;
        public string MessageCaption, _OskValue, _openPwdTitle, _displayTxtProtectDoc, _okButTxt, _blankPwdTxt, _wrongPwdTxt, _okFrmBtn, _cancelFrmBtn;

        public SecureForm()
        {
            InitializeComponent();
            //Read screen resolution
            Graphics gr = this.CreateGraphics();
            // The Graphics object is disposed in finally, so it is released even if reading DpiX
            // or DpiY throws.
            try
            {
                //Returns the horizontal sreen resolution
                _screenDPIX = gr.DpiX;
                //Returns the vertical sreen resolution
                _screenDPIY = gr.DpiY;
            }
            finally
            {
                gr.Dispose();
            }
        }

        /// <summary>
        /// Contains password string which user has supplied
        /// </summary>
        public string SecurePwd
        {
            get
            {
                return strSecurePassword;
            }
            set
            {
                strSecurePassword = value;
            }
        }
        
        /// <summary>
        /// Assign password value in strSecurePassword,when user clicked OK button
        /// and close form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender,EventArgs e)
        {
            // The trimmed text is written back into the box, so leading and trailing spaces never
            // reach SecurePwd and an entry of only spaces counts as empty.
            txtSecurePassword.Text = txtSecurePassword.Text.Trim();
            // btnOK carries DialogResult.OK, which would close the modal form after this handler
            // returns; the blank branch resets it to None to keep the prompt open.
            if (txtSecurePassword.Text == string.Empty)
            {
                txtSecurePassword.Clear();
                // After Clear the length is 0, so this puts the caret at the start of the empty
                // box.
                txtSecurePassword.Select( (int)txtSecurePassword.Text.Length,0);
                txtSecurePassword.Focus();
                //Keep open Secure form
                DialogResult = DialogResult.None;
                return;
            }         

            // The password is stored before closing, and the button's DialogResult.OK becomes the
            // form's result, letting the caller tell an accepted entry from a cancel.
            SecurePwd = txtSecurePassword.Text;         
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel is also the form's CancelButton, so Esc arrives here too; SecurePwd is
            // left unchanged.
            this.Close();
        }


        private void SecureForm_Load(object sender, EventArgs e)
        {
            // The signer passes its string table's texts; without them the designer's stay.
            if (!string.IsNullOrEmpty(_openPwdTitle)) Text = _openPwdTitle;
            if (!string.IsNullOrEmpty(_displayTxtProtectDoc)) lblPassword.Text = _displayTxtProtectDoc;
            if (!string.IsNullOrEmpty(_okFrmBtn)) btnOK.Text = _okFrmBtn;
            if (!string.IsNullOrEmpty(_cancelFrmBtn)) btnCancel.Text = _cancelFrmBtn;
            //Check screen width is wide as 1680
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // Only a primary screen 1680 pixels or wider with one of the listed DPI values, or any
            // DPI above 192, gets resized; at 96 DPI, or for example 130, the designer layout is
            // kept.
            if (screenWidth == 1680 || screenWidth > 1680)
            {
                if (_screenDPIX == 120 || _screenDPIX == 144 || _screenDPIX == 168 || _screenDPIX == 192 || _screenDPIX > 192)
                {
                    //Resize the form
                    ResizeForm();
                }
            }
        }
        #region FORM RESIZE WITH DIFFERENT SCREEN RESOLUTION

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
                // Each DPI band subtracts its own fixed amounts from the primary screen size to
                // get the target form size; for example, 1920x1080 at 120 DPI gives a target 620
                // wide by 280 high. Only values that passed the Load check reach here.
                if (_screenDPIX == 120)
                {
                    screenHeight -= 800;
                    screenWidth -= 1300;
                }
                else if (_screenDPIX == 144)
                {
                    screenHeight -= 700;
                    screenWidth -= 1200;
                }
                else if (_screenDPIX == 168)
                {
                    screenHeight -= 650;
                    screenWidth -= 1100;
                }
                else if (_screenDPIX == 192)
                {
                    screenHeight -= 650;
                    screenWidth -= 1100;
                }
                else if (_screenDPIX > 192)
                {
                    screenHeight -= 550;
                    screenWidth -= 900;
                }
                // Each factor is target size over current size; with float division, a form 200
                // high with a 280 target gets 1.4. Width and height are scaled independently, so
                // the proportions can change.
                var multFormHeight = (float)((float)screenHeight / this.Height);
                var multFormWidth = (float)((float)screenWidth / this.Width);
                // Font-based auto scaling is switched off before Scale, which then multiplies the
                // bounds of the form and its child controls by the two factors.
                this.AutoScaleMode = AutoScaleMode.None;
                var mySize = new System.Drawing.SizeF(multFormWidth, multFormHeight);
                this.Scale(mySize);
                // Scale does not change font sizes, and this loop does not enlarge text either:
                // each leaf control gets a new font of the same family, size, style and unit with
                // character set 0, and containers such as the group box go through
                // ResizeControlStore.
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
                // Any exception during the resize is shown to the user, and the form opens with
                // whatever scaling was already applied.
                MessageBox.Show(ex.Message);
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
                // Children are handled before the container's own font is replaced, recursing
                // through nested containers to any depth; a control without children passed in
                // here is left alone.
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
                // A failure ends the rest of this container's subtree, but because it is caught
                // here, the caller's loop goes on with the next control.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

    }
}
