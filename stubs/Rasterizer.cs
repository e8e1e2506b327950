// Stand-in for the PDF page rasterizer (ceTe.DynamicPDF.Rasterizer): page sizes are read with
// iTextSharp.LGPLv2.Core and a page is rendered by Debian's pdftoppm (poppler-utils).
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;

namespace ceTe.DynamicPDF.Rasterizer
{
    public enum BitmapColorFormat
    {
        Format32bppArgb
    }

    /// <summary>Width and height in pixels of the bitmap a page is drawn to.</summary>
    public class FixedImageSize
    {
        public FixedImageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; private set; }

        public float Height { get; private set; }
    }

    /// <summary>A PDF held in memory (with its open password) and the sizes of its pages.</summary>
    public class InputPdf : IDisposable
    {
        public InputPdf(byte[] pdfData) : this(pdfData, null)
        {
        }

        public InputPdf(byte[] pdfData, string password)
        {
            Data = pdfData;
            Password = password;
            PdfReader reader = password == null ? new PdfReader(pdfData) : new PdfReader(pdfData, Encoding.UTF8.GetBytes(password));
            try
            {
                Pages = new InputPdfPageList(reader);
            }
            finally
            {
                reader.Close();
            }
        }

        internal byte[] Data { get; private set; }

        internal string Password { get; private set; }

        public InputPdfPageList Pages { get; private set; }

        public void Dispose()
        {
            Data = null;
        }
    }

    /// <summary>Pages of an InputPdf, indexed from 0.</summary>
    public class InputPdfPageList
    {
        private readonly InputPdfPage[] _pages;

        internal InputPdfPageList(PdfReader reader)
        {
            _pages = new InputPdfPage[reader.NumberOfPages];
            for (int i = 0; i < _pages.Length; i++)
            {
                // The size as shown, that is with the page's /Rotate applied, as pdftoppm draws it.
                iTextSharp.text.Rectangle size = reader.GetPageSizeWithRotation(i + 1);
                _pages[i] = new InputPdfPage(size.Width, size.Height);
            }
        }

        public InputPdfPage this[int index]
        {
            get { return _pages[index]; }
        }
    }

    /// <summary>A page's size in points (1/72 inch).</summary>
    public class InputPdfPage
    {
        internal InputPdfPage(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; private set; }

        public float Height { get; private set; }
    }

    /// <summary>Draws the pages of an InputPdf to bitmaps.</summary>
    public class PdfRasterizer : IDisposable
    {
        public PdfRasterizer(InputPdf inputPdf)
        {
            Pages = new RasterizerPageList(inputPdf);
        }

        public RasterizerPageList Pages { get; private set; }

        public void Dispose()
        {
        }
    }

    /// <summary>Pages of a PdfRasterizer, indexed from 0.</summary>
    public class RasterizerPageList
    {
        private readonly InputPdf _input;

        internal RasterizerPageList(InputPdf input)
        {
            _input = input;
        }

        public RasterizerPage this[int index]
        {
            get
            {
                // Out of range throws as an array would.
                _ = _input.Pages[index];
                return new RasterizerPage(_input, index + 1);
            }
        }
    }

    /// <summary>One page to draw; pdftoppm renders it from a temporary copy of the PDF.</summary>
    public class RasterizerPage
    {
        private readonly InputPdf _input;
        private readonly int _pageNumber;

        internal RasterizerPage(InputPdf input, int pageNumber)
        {
            _input = input;
            _pageNumber = pageNumber;
        }

        public Bitmap DrawToBitmap(BitmapColorFormat colorFormat, FixedImageSize imageSize)
        {
            int width = Math.Max(1, (int)Math.Round(imageSize.Width));
            int height = Math.Max(1, (int)Math.Round(imageSize.Height));
            string dir = Path.Combine(Path.GetTempPath(), "pdocraster-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string pdfPath = Path.Combine(dir, "in.pdf");
                string outRoot = Path.Combine(dir, "page");
                File.WriteAllBytes(pdfPath, _input.Data);

                ProcessStartInfo psi = new ProcessStartInfo("pdftoppm");
                psi.Arguments = string.Format(CultureInfo.InvariantCulture, "-png -singlefile -f {0} -l {0} -scale-to-x {1} -scale-to-y {2}{3} \"{4}\" \"{5}\"",
                    _pageNumber, width, height, _input.Password == null ? string.Empty : " -upw \"" + _input.Password.Replace("\"", "\\\"") + "\"", pdfPath, outRoot);
                psi.UseShellExecute = false;
                psi.RedirectStandardError = true;
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;
                string errors;
                using (Process p = Process.Start(psi))
                {
                    p.StandardOutput.ReadToEnd();
                    errors = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0 || !File.Exists(outRoot + ".png"))
                    {
                        throw new InvalidOperationException("pdftoppm could not render page " + _pageNumber + ": " + errors.Trim());
                    }
                }

                // The PNG is copied into a bitmap of its own so the temporary file can go.
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                using (Image png = Image.FromFile(outRoot + ".png"))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawImage(png, 0, 0, width, height);
                }
                return bmp;
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
    }
}
