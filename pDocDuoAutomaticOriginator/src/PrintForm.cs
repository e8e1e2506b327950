using System;
using System.Drawing;
using System.Windows.Forms;

namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// Asks which pages (all, or a range within 1..PageCount) and how many copies to print.
    /// On OK, FromPage/ToPage hold the range and _numCopiesToPrint the copies.
    /// </summary>
    public class PrintForm : Form
    {
        /// <summary>
        /// The caller sets PageCount, _caption and _numCopiesToPrint before showing the form,
        /// because Load reads them.
        /// </summary>
        public int PageCount = 1;
        public int FromPage = 1;
        public int ToPage = 1;
        public string _caption = string.Empty;
        public string _numCopiesToPrint = "1";

        private RadioButton rdoAll;
        private RadioButton rdoRange;
        private NumericUpDown numFrom;
        private NumericUpDown numTo;
        private NumericUpDown numCopies;

        public PrintForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // The caller sets Location.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(300, 150);
            rdoAll = new RadioButton { Text = "All pages", Location = new Point(12, 12), AutoSize = true, Checked = true };
            rdoRange = new RadioButton { Text = "Pages", Location = new Point(12, 40), AutoSize = true };
            numFrom = new NumericUpDown { Location = new Point(80, 38), Width = 60, Minimum = 1 };
            Label lblTo = new Label { Text = "to", Location = new Point(148, 42), AutoSize = true };
            numTo = new NumericUpDown { Location = new Point(172, 38), Width = 60, Minimum = 1 };
            Label lblCopies = new Label { Text = "Copies", Location = new Point(12, 76), AutoSize = true };
            numCopies = new NumericUpDown { Location = new Point(80, 72), Width = 60, Minimum = 1, Maximum = 999 };
            Button btnPrint = new Button { Text = "Print", Location = new Point(132, 112) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(213, 112), DialogResult = DialogResult.Cancel };
            // Editing either page number selects the range.
            numFrom.ValueChanged += (s, e) => rdoRange.Checked = true;
            numTo.ValueChanged += (s, e) => rdoRange.Checked = true;
            btnPrint.Click += btnPrint_Click;
            Controls.AddRange(new Control[] { rdoAll, rdoRange, numFrom, lblTo, numTo, lblCopies, numCopies, btnPrint, btnCancel });
            AcceptButton = btnPrint;
            CancelButton = btnCancel;
            Load += PrintForm_Load;
        }

        private void PrintForm_Load(object sender, EventArgs e)
        {
            Text = _caption;
            // A PageCount of 0 or less still gives a maximum of 1.
            numFrom.Maximum = numTo.Maximum = Math.Max(PageCount, 1);
            numTo.Value = numTo.Maximum;
            int copies;
            // The value must fit 1..999 before it is assigned, because NumericUpDown throws
            // outside Minimum..Maximum.
            numCopies.Value = int.TryParse(_numCopiesToPrint, out copies) && copies >= 1 && copies <= 999 ? copies : 1;
            // Setting numTo.Value above fired ValueChanged and selected the range, so "All pages"
            // is selected again here.
            rdoAll.Checked = true;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // For example, pages 5 to 3 are refused and the dialog stays open.
            if (rdoRange.Checked && numFrom.Value > numTo.Value)
            {
                MessageBox.Show("The first page is after the last page.", _caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            FromPage = rdoAll.Checked ? 1 : (int)numFrom.Value;
            // With "All pages", ToPage is PageCount as given, not the clamped maximum.
            ToPage = rdoAll.Checked ? PageCount : (int)numTo.Value;
            _numCopiesToPrint = numCopies.Value.ToString();
            // The Print button has no DialogResult of its own, so the dialog closes only when this
            // line is reached.
            DialogResult = DialogResult.OK;
        }
    }
}
