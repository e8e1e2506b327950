/*
 * Radio button that paints itself as a black circle, with a green dot when checked and a light
 * yellow ring while the pointer hovers. The inherited IsDefault property serves as the hover flag:
 * the mouse handlers set and clear it, and OnPaint reads it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace sytaNor
{
    internal class MyRadioButton : RadioButton
    {
        RectangleF innerRect;
        public string Group;
        public string exportValue;

        public MyRadioButton()
        {
            // With AutoCheck off, clicking never changes Checked; the owning code must set it.
            this.AutoCheck = false;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.BackColor);

            innerRect = new RectangleF(0, 0, this.Width - 2, this.Height - 2);
            RectangleF outerRect = new RectangleF(0, 0, this.Width - 2, this.Height - 2);
            g.DrawEllipse(new Pen(Color.Black), innerRect);
            if (this.Checked == true)
            {
                // Integer division sizes the dot: a 20x20 control has an 18x18 outline, shrunk by
                // 5 on each side to an 8x8 dot at (5,5).
                innerRect.Inflate(-this.Width / 4, -this.Height / 4);
                g.FillEllipse(new SolidBrush(Color.Green), innerRect);
            }
            if (this.IsDefault)
            {
                outerRect.Inflate(-this.Width / 10, -this.Height / 10);
                g.DrawEllipse(new Pen(Color.LightYellow, this.Width / 7), outerRect);
            }
            if (this.Focused)
            {
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                ControlPaint.DrawFocusRectangle(g, r, this.ForeColor, this.BackColor);
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            this.IsDefault = true;
        }
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            this.IsDefault = false;
        }
    }
}
