using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using sytaNor;
using TopazTabletCapture;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The signer capturing signatures: a pushed PDF on the signing screen, a tap on a blank
    /// signature field, ink drawn in the capture dialog, OK or Cancel, Done; the saved PDF is read
    /// back with iTextSharp. The form runs in this process as Program sets it up, so the
    /// certificate lies beside this process's program, where the signer looks for it.
    /// </summary>
    [Collection("Settings folder")]
    public class SignerSigningTests : IDisposable
    {
        static readonly string Certificate = Path.Combine(Application.StartupPath, "pDocSigner.pfx");
        static readonly string Work = Path.Combine(Path.GetTempPath(), "pDocSignerSigning");
        static readonly float[] Field1 = { 100, 500, 300, 560 }, Field2 = { 100, 350, 300, 410 };
        PDFSigner form;

        public SignerSigningTests()
        {
            File.Copy(Path.Combine(Settings.Repo, "bin", "pDocSigner.pfx"), Certificate, true);
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
            Directory.CreateDirectory(Work);
        }

        /// <summary>A PDF with blank signature fields sig1, sig2, ... at the given rectangles.</summary>
        static string Document(params float[][] fields)
        {
            string path = Path.Combine(Work, "Consent.pdf");
            var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.Letter);
            using (var file = new FileStream(path, FileMode.Create))
            {
                var writer = PdfWriter.GetInstance(document, file);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("Consent form"));
                for (int i = 0; i < fields.Length; i++)
                {
                    var field = PdfFormField.CreateSignature(writer);
                    field.FieldName = "sig" + (i + 1);
                    field.SetWidget(new iTextSharp.text.Rectangle(fields[i][0], fields[i][1], fields[i][2], fields[i][3]), PdfAnnotation.HighlightInvert);
                    field.Flags = PdfAnnotation.FLAGS_PRINT;
                    writer.AddAnnotation(field);
                }
                document.Close();
            }
            return path;
        }

        /// <summary>Shows the form with Program's settings from ConfigurationData.xml, as Program does.</summary>
        void Start(params string[] settings)
        {
            SignerTests.Configure(settings);
            const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;
            Type program = typeof(PDFSigner).Assembly.GetType("sytaNor.Program");
            Ui.Run(() =>
            {
                program.GetField("_caption", Static).SetValue(null, "pDoc Signer Duo");
                program.GetMethod("LoadInformationFromConfig", Static).Invoke(null, null);
            });
            form = SignerTests.Show(shown =>
            {
                foreach (string name in new[] { "_showConfigMsgOption", "_CheckSignatureSpots", "_automaticallyConfirmSign", "_standard", "_signPosition", "_fontSize", "_inkColor", "_inkThickness", "_enableAutosigInsert", "_showSignatureStamp" })
                    Ui.SetField(typeof(PDFSigner), shown, name, program.GetField(name, Static).GetValue(null));
            });
        }

        /// <summary>Pushes the PDF over pDocNPIPE2 as an originator does; waits for the signing screen.</summary>
        void Push(string pdf, string newSignatureFields = "")
        {
            using (var client = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out))
            {
                client.Connect(5000);
                byte[] bytes = Encoding.UTF8.GetBytes(pdf + "~TRUE~GemView 10 Tablet Display~0000000001~0~0~" + newSignatureFields + "~1");
                client.Write(bytes, 0, bytes.Length);
            }
            bool shown = false;
            for (var end = DateTime.Now.AddSeconds(20); !shown && DateTime.Now < end;)
                Ui.Run(() => { Ui.Pump(200); shown = (bool)Ui.Field(form, "_SigningScreen") && File.Exists((string)Ui.Field(form, "_pdfFile")); });
            Assert.True(shown, "the signing screen shows the document");
        }

        static void Raise(Control control, string handler, MouseEventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>A rectangle in PDF points as it lies on the page image (origin top left).</summary>
        System.Drawing.Rectangle OnPage(float[] rect)
        {
            float pageHeight = Convert.ToSingle(Ui.Field(form, "pageHeightIn72DPI"));
            float scaleX = Convert.ToSingle(Ui.Field(form, "curPageWidth")) / Convert.ToSingle(Ui.Field(form, "pageWidthIn72DPI"));
            float scaleY = Convert.ToSingle(Ui.Field(form, "curPageHeight")) / pageHeight;
            return System.Drawing.Rectangle.FromLTRB((int)(rect[0] * scaleX), (int)((pageHeight - rect[3]) * scaleY), (int)(rect[2] * scaleX), (int)((pageHeight - rect[1]) * scaleY));
        }

        /// <summary>Pixels of the blue ink the page image shows inside a rectangle (PDF points).</summary>
        int InkOnScreen(float[] rect)
        {
            System.Drawing.Rectangle area = OnPage(rect);
            var image = (System.Drawing.Bitmap)Ui.Control<PictureBox>(form, "_innerpic").Image;
            int ink = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (image.GetPixel(x, y).B > 200 && image.GetPixel(x, y).R < 100 && image.GetPixel(x, y).G < 100) ink++;
            return ink;
        }

        /// <summary>Taps the middle of a rectangle (PDF points) on the page; answers the capture dialog.</summary>
        List<string> Tap(float[] rect, Func<frmSignatureCapture, string> capture)
        {
            return Ui.Run(() =>
            {
                System.Drawing.Rectangle area = OnPage(rect);
                var e = new MouseEventArgs(MouseButtons.Left, 1, area.X + area.Width / 2, area.Y + area.Height / 2, 0);
                Raise(Ui.Control<PictureBox>(form, "_innerpic"), "OnMouseDown", e);
                Raise(Ui.Control<PictureBox>(form, "_innerpic"), "OnMouseUp", e);
            }, text =>
            {
                var dialog = Application.OpenForms.OfType<frmSignatureCapture>().FirstOrDefault();
                return dialog == null ? "OK" : capture(dialog);
            });
        }

        /// <summary>Draws a zig-zag stroke with the mouse in the capture dialog; returns OK's text.</summary>
        static string Sign(frmSignatureCapture dialog)
        {
            var ink = Ui.Control<Control>(dialog, "_inkPanel");
            int w = ink.ClientSize.Width, h = ink.ClientSize.Height;
            Raise(ink, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, w / 10, h / 3, 0));
            for (int i = 1; i <= 16; i++)
                Raise(ink, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, w / 10 + i * w / 20, i % 2 == 0 ? h / 3 : 2 * h / 3, 0));
            Raise(ink, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, w / 10 + 16 * w / 20, h / 3, 0));
            return Ui.Control<Button>(dialog, "_btnOk").Text;
        }

        /// <summary>Hosts pDocNPIPE1 as an originator does while the action runs; returns the status sent.</summary>
        static string Replied(Action action)
        {
            using (var reply = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                IAsyncResult connected = reply.BeginWaitForConnection(null, null);
                action();
                if (!connected.AsyncWaitHandle.WaitOne(10000)) return null;
                reply.EndWaitForConnection(connected);
                var text = new MemoryStream();
                reply.CopyTo(text);
                return Encoding.UTF8.GetString(text.ToArray());
            }
        }

        string Done()
        {
            return Replied(() => Ui.Run(() => Ui.Click(form, "btnDone"), text => "I Agree"));
        }

        bool SigningScreen()
        {
            bool shown = true;
            Ui.Run(() => shown = (bool)Ui.Field(form, "_SigningScreen"));
            return shown;
        }

        static string DocumentSigned(string pdf)
        {
            return XDocument.Load(Path.ChangeExtension(pdf, ".xml")).Root.Element("DocumentSigned").Value;
        }

        /// <summary>The streams an appearance draws with, nested forms and images included.</summary>
        static IEnumerable<PrStream> Streams(PdfDictionary xobject)
        {
            PdfDictionary inner = xobject.GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Xobject);
            foreach (PdfName name in inner == null ? new PdfName[0] : inner.Keys.ToArray())
            {
                var stream = (PrStream)PdfReader.GetPdfObject(inner.Get(name));
                yield return stream;
                foreach (PrStream nested in Streams(stream)) yield return nested;
            }
        }

        /// <summary>
        /// Checks that exactly these fields are signed, each with a signature that verifies, the
        /// custom dictionary with the signature data, and the drawn ink (blue, as configured) in
        /// its appearance; returns each field's appearance text.
        /// </summary>
        static Dictionary<string, string> AssertSigned(string pdf, params string[] fields)
        {
            var reader = new PdfReader(pdf);
            try
            {
                AcroFields acroFields = reader.AcroFields;
                Assert.Equal(fields, acroFields.GetSignatureNames().OrderBy(n => n));
                var texts = new Dictionary<string, string>();
                foreach (string field in fields)
                {
                    Assert.True(acroFields.VerifySignature(field).Verify(), field + " verifies");
                    PdfDictionary blob = acroFields.GetSignatureDictionary(field).GetAsDict(new PdfName("TopazSignBlob"));
                    Assert.NotEmpty(Convert.FromBase64String(blob.GetAsString(new PdfName("SignatureData")).ToUnicodeString()));
                    var streams = Streams(acroFields.GetFieldItem(field).GetWidget(0).GetAsDict(PdfName.Ap).GetAsStream(PdfName.N)).ToList();
                    int ink = 0;
                    foreach (PrStream image in streams.Where(s => PdfName.Image.Equals(s.GetAsName(PdfName.Subtype))))
                    {
                        byte[] rgb = PdfReader.GetStreamBytes(image);
                        for (int i = 0; i + 2 < rgb.Length; i += 3) if (rgb[i] == 0 && rgb[i + 1] == 0 && rgb[i + 2] == 255) ink++;
                    }
                    Assert.True(ink > 100, field + ": " + ink + " ink pixels in the appearance");
                    texts[field] = string.Concat(streams.Where(s => !PdfName.Image.Equals(s.GetAsName(PdfName.Subtype))).Select(s => Encoding.ASCII.GetString(PdfReader.GetStreamBytes(s))));
                }
                return texts;
            }
            finally
            {
                reader.Close();
            }
        }

        public void Dispose()
        {
            File.Copy(Path.Combine(Settings.Repo, "bin", "pDocSigner.pfx"), Certificate, true);
            if (form == null) return;
            for (int i = 0; i < 2; i++)
            {
                (Ui.Field(form, "_pipeServer") as NamedPipeServerStream)?.Dispose();
                System.Threading.Thread.Sleep(300);
            }
            // Closing the signing screen would send ERROR to an originator no test hosts here.
            Ui.Run(() => { Ui.SetField(typeof(PDFSigner), form, "_SigningScreen", false); if (!form.IsDisposed) form.Close(); });
        }

        [Fact]
        public void TappingABlankFieldDrawingAndOkSignsItAndDoneSavesTheSignedDocument()
        {
            Start();
            string pdf = Document(Field1);
            Push(pdf);

            Assert.Empty(Tap(new float[] { 400, 100, 420, 120 }, Sign));   // beside the field: no dialog
            Ui.Run(() => Assert.Equal(0, InkOnScreen(Field1)));
            // OK with no ink says so and leaves the dialog open; ink and OK then sign.
            var message = new List<string>();
            int answered = 0;
            Assert.Equal(2, Tap(Field1, dialog =>
            {
                // OK is tapped from the dialog's queue, as the answering timer would wait out the
                // message it opens; Clear, with no ink yet, changes nothing.
                dialog.BeginInvoke((Action)(() => Ui.Control<Button>(dialog, "_btnOk").PerformClick()));
                if (answered++ == 0) return Ui.Control<Button>(dialog, "_btnClear").Text;
                message.AddRange(Ui.Controls(Application.OpenForms.Cast<Form>().Last(f => f.Modal && f != dialog)).Select(c => c.Text));
                Sign(dialog);   // OK, queued above, is tapped once the message is closed
                return message.Last();   // the message's button
            }).Count);
            Assert.Equal(new[] { "Please sign before tapping OK.", "OK" }, message);
            Ui.Run(() =>
            {
                // On screen: the page is redrawn from the signed working copy, ink in the field.
                Assert.True(InkOnScreen(Field1) > 100, InkOnScreen(Field1) + " ink pixels on screen");
                var reader = new PdfReader((string)Ui.Field(form, "_pdfFile"));
                Assert.Equal(new[] { "sig1" }, reader.AcroFields.GetSignatureNames());
                reader.Close();
                Assert.True(Ui.Control<ToolStripItem>(form, "btnClear").Enabled);
            });

            Assert.StartsWith("DONE", Done());
            AssertSigned(pdf, "sig1");
            Assert.Equal("1", DocumentSigned(pdf));
            Assert.False(SigningScreen());
        }

        [Fact]
        public void CancelInTheCaptureDialogLeavesTheFieldBlankAndTheDocumentUnsigned()
        {
            Start();
            string pdf = Document(Field1);
            Push(pdf);

            Assert.Single(Tap(Field1, dialog => { Sign(dialog); return Ui.Control<Button>(dialog, "_btnCancel").Text; }));
            Assert.True(SigningScreen());

            Assert.Equal("FORMUNCHANGED", Done());
            AssertSigned(pdf);
            Assert.Equal("0", DocumentSigned(pdf));
        }

        [Fact]
        public void TwoFieldsSignedOneAfterTheOtherBothVerifyAndTheNewFieldGetsThePostSignStamp()
        {
            // sig2 is a field the originator inserted: named in the push, stamped when signed.
            Start("AddSignaturefields", "1", "ShowSignatureStamp", "1");
            string pdf = Document(Field1, Field2);
            Push(pdf, "sig2:");

            Assert.Single(Tap(Field1, Sign));
            Assert.Single(Tap(Field2, Sign));

            Assert.StartsWith("DONE", Done());
            Dictionary<string, string> texts = AssertSigned(pdf, "sig1", "sig2");
            Assert.DoesNotContain("(Signed)", texts["sig1"]);
            Assert.Contains("(Signed)", texts["sig2"]);
            Assert.Equal("1", DocumentSigned(pdf));
        }

        [Fact]
        public void AutomaticConfirmationSavesRightAfterTheSignature()
        {
            Start("AutomaticallyConfirmSigner", "1");
            string pdf = Document(Field1);
            Push(pdf);

            Assert.StartsWith("DONE", Replied(() => Tap(Field1, Sign)));
            AssertSigned(pdf, "sig1");
            Assert.Equal("1", DocumentSigned(pdf));
            Assert.False(SigningScreen());
        }

        [Fact]
        public void ACertificateTheStoredPasswordDoesNotOpenEndsTheSessionWithError()
        {
            Start();
            string pdf = Document(Field1);
            Push(pdf);
            // The certificate beside the program now has another password than the one stored.
            var registry = new UpdateRegistry();
            string password = registry.DecryptData((string)registry.GetRegistryValues()["Cert Password"], true);
            var store = new Pkcs12StoreBuilder().Build();
            using (var file = File.OpenRead(Certificate)) store.Load(file, password.ToCharArray());
            using (var file = File.Create(Certificate)) store.Save(file, "another password".ToCharArray(), new SecureRandom());

            Assert.Equal("ERROR", Replied(() => Tap(Field1, Sign)));
            Assert.False(SigningScreen());
            AssertSigned(pdf);
        }
    }
}
