using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace sytaNor
{
    /// <summary>
    /// Draws a square, adds a green tick when checked and a light yellow frame while the pointer
    /// hovers, like MyRadioButton does for radio buttons.
    /// </summary>
    internal class MyCheckBox : CheckBox
    {
        private bool _hover;

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.BackColor);

            // The box is 2 pixels smaller than the control so the outline stays inside the client
            // area.
            RectangleF box = new RectangleF(0, 0, this.Width - 2, this.Height - 2);
            g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
            if (this.Checked)
            {
                using (Pen tick = new Pen(Color.Green, Math.Max(2, this.Width / 8)))
                {
                    g.DrawLines(tick, new[] {
                        new PointF(box.Width * 0.2f, box.Height * 0.5f),
                        new PointF(box.Width * 0.42f, box.Height * 0.75f),
                        new PointF(box.Width * 0.8f, box.Height * 0.25f) });
                }
            }
            if (_hover)
            {
                box.Inflate(-this.Width / 10, -this.Height / 10);
                using (Pen ring = new Pen(Color.LightYellow, this.Width / 7))
                {
                    g.DrawRectangle(ring, box.X, box.Y, box.Width, box.Height);
                }
            }
            if (this.Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(0, 0, this.Width, this.Height), this.ForeColor, this.BackColor);
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            _hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            _hover = false;
            Invalidate();
        }
    }
}
