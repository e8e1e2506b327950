// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer) and its
// settings interface (WMPLib): no media engine here, so the control only shows, on a black
// area, the name of the file it was told to play and whether it loops.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    /// <summary>The player's play settings.</summary>
    public interface IWMPSettings
    {
        void setMode(string mode, bool value);
        bool getMode(string mode);
    }
}

namespace AxWMPLib
{
    /// <summary>Player control: plays nothing, paints what it would play.</summary>
    public class AxWindowsMediaPlayer : Control, WMPLib.IWMPSettings
    {
        private string _url = string.Empty;
        private bool _loop;

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        /// <summary>"full" shows the player controls, "none" hides them.</summary>
        public string uiMode { get; set; } = "full";

        public bool stretchToFit { get; set; }

        public string URL
        {
            get { return _url; }
            set { _url = value ?? string.Empty; Invalidate(); }
        }

        public WMPLib.IWMPSettings settings { get { return this; } }

        public void setMode(string mode, bool value)
        {
            if (mode == "loop")
            {
                _loop = value;
                Invalidate();
            }
        }

        public bool getMode(string mode)
        {
            return mode == "loop" && _loop;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_url.Length > 0)
            {
                string text = Path.GetFileName(_url.Replace('\\', '/')) + (_loop ? " (loop)" : string.Empty);
                TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
