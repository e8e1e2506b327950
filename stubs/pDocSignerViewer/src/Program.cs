// Stand-in for "pDoc Signer\pDoc Signer.exe", the read-only viewer the manual originator starts
// to show the pushed or the received PDF. Arguments: "<pdf>" true|false true|false "<name>"; the
// two flags (true true for the pushed copy, false false for the stored result) change nothing
// here. Pages are rendered with Debian's pdftoppm (poppler-utils) and shown one below the other.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace pDocSignerViewer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The originator joins paths with '\'; pdftoppm needs the path Mono resolves.
            string pdf = args.Length > 0 ? Path.GetFullPath(args[0]) : string.Empty;
            if (!File.Exists(pdf))
            {
                MessageBox.Show("Unable to locate the PDF file.", "pDoc Signer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string name = args.Length > 3 ? args[3] : Path.GetFileName(pdf);
            string pageFolder = Path.Combine(Path.GetTempPath(), "pDoc Signer Viewer " + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(pageFolder);
            try
            {
                ProcessStartInfo render = new ProcessStartInfo("pdftoppm", "-png -r 96 \"" + pdf + "\" \"" + Path.Combine(pageFolder, "page") + "\"");
                render.UseShellExecute = false;
                render.RedirectStandardError = true;
                Process renderer = Process.Start(render);
                string error = renderer.StandardError.ReadToEnd();
                renderer.WaitForExit();
                string[] pages = Directory.GetFiles(pageFolder, "page*.png");
                if (renderer.ExitCode != 0 || pages.Length == 0)
                {
                    MessageBox.Show("The document could not be shown. " + error, name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                Array.Sort(pages, StringComparer.Ordinal);

                Form viewer = new Form { Text = name, Size = new Size(900, 1000), StartPosition = FormStartPosition.CenterScreen };
                FlowLayoutPanel pagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
                foreach (string page in pages)
                {
                    using (Image pageImage = Image.FromFile(page))
                    {
                        pagePanel.Controls.Add(new PictureBox { Image = new Bitmap(pageImage), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(8) });
                    }
                }
                viewer.Controls.Add(pagePanel);
                Application.Run(viewer);
            }
            finally
            {
                Directory.Delete(pageFolder, true);
            }
        }
    }
}
