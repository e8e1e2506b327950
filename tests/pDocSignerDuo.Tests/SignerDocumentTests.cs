/*
 * Runs the signing form inside the test process and plays an originator against it: PDFs are built
 * with iTextSharp in the test's own folder, pushed and commanded over pDocNPIPE2, and statuses are
 * read back on pDocNPIPE1. Start must run before any push. Reply opens the status pipe before its
 * action, so a status sent while the action runs is not missed. Taps and typing go to the handlers
 * the form wires them to, and private fields, the saved PDF and its XML audit are inspected
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using Microsoft.Win32;
using sytaNor;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The signer (sytaNor) with a pushed document: the form set up as Program sets it up, the
    /// push message and the commands written to pDocNPIPE2 as an originator writes them, the
    /// status read back from pDocNPIPE1, and the person's taps and typing given to the handlers
    /// the form wires them to. No other signer may be running: it would take the pipes.
    /// </summary>
    [Collection("Settings folder")]
    public class SignerDocumentTests : IDisposable
    {
        /// <summary>
        /// The open password given to Protected, and typed into the password form on the second
        /// try.
        /// </summary>
        const string Password = "open1";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, named by a
        /// Guid without hyphens.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pDocSignerDocuments", Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Set by Start; Dispose skips closing when a test never started the form.
        /// </summary>
        PDFSigner form;

        /// <summary>
        /// A fresh settings folder, the product's registry values and the signing certificate
        /// beside the program that shows the form, as the installer lays them out.
        /// </summary>
        public SignerDocumentTests()
        {
            Settings.Reset();
            // Asserting true stops the test here if the default file cannot be written.
            Assert.True(new pDocDuoConfigurationData.ConfigurationData().CreateConfigurationFile());
            string values = Path.Combine(Settings.Repo, "Resources", "Registry", "LocalMachine", "software", "pdoc signer duo", "values.xml");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\pDoc Signer Duo"))
            {
                // Each value element gives the registry value's name in its name attribute and its
                // data as its text.
                foreach (var value in XDocument.Load(values).Root.Elements("value"))
                    key.SetValue((string)value.Attribute("name"), value.Value);
            }
            // Overwrite is on, so a copy left by an earlier test does not make File.Copy throw.
            File.Copy(Path.Combine(Settings.Repo, "bin", "pDocSigner.pfx"), Path.Combine(Application.StartupPath, "pDocSigner.pfx"), true);
        }

        public void Dispose()
        {
            // Only keyboards whose parent is this process are ended; any others on the machine are
            // left running.
            foreach (Process osk in Process.GetProcessesByName("osk").Where(Started))
                osk.Kill();
            if (form != null)
            {
                // The field is read again on each of the two passes, so a server it holds after
                // the 300 ms pause is disposed as well.
                for (int i = 0; i < 2; i++)
                {
                    (Ui.Field(form, "_pipeServer") as NamedPipeServerStream)?.Dispose();
                    System.Threading.Thread.Sleep(300);
                }
                // The signing-screen flag is cleared before Close, and Close is skipped for a form
                // that is already disposed.
                Ui.Run(() => { Ui.SetField(typeof(PDFSigner), form, "_SigningScreen", false); if (!form.IsDisposed) form.Close(); });
            }
            Directory.Delete(folder, true);
        }

        /// <summary>Whether this process (the form in it) started the program.</summary>
        static bool Started(Process p)
        {
            // In /proc/<pid>/stat the text after the command name's closing parenthesis starts
            // with a space, so splitting it on spaces gives an empty string, the state and then
            // the parent PID: for ") S 4321 ..." index 2 is 4321. A process that ends before the
            // read throws IOException and counts as not started here.
            try { return File.ReadAllText("/proc/" + p.Id + "/stat").Split(')')[1].Split(' ')[2] == Process.GetCurrentProcess().Id.ToString(); }
            catch (IOException) { return false; }
        }

        #region documents

        /// <summary>
        /// Two pages: on page 1 a title, a text field, a read-only text field, a check box, a
        /// radio group, a list, a combo, a blank signature field and two sticky notes (one as
        /// Acrobat writes it, with rich text and a date, one with text only); page 2 a title.
        /// </summary>
        string FormDocument(string name = "Consent.pdf")
        {
            // Rectangles are in points from the bottom-left of the 612 by 792 Letter page; the
            // field tests convert them to top-left pixels using 792 - y.
            string path = Path.Combine(folder, name);
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.Letter);
                PdfWriter writer = PdfWriter.GetInstance(doc, stream);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("PAGE ONE", iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA, 40)));
                var text = new TextField(writer, new iTextSharp.text.Rectangle(100, 600, 300, 625), "name") { Text = "initial" };
                writer.AddAnnotation(text.GetTextField());
                // Read-only with the value "fixed": the form must not let it be edited, and the
                // saved file must keep the flag.
                var locked = new TextField(writer, new iTextSharp.text.Rectangle(100, 560, 300, 585), "locked") { Text = "fixed", Options = BaseField.READ_ONLY };
                writer.AddAnnotation(locked.GetTextField());
                var check = new RadioCheckField(writer, new iTextSharp.text.Rectangle(100, 520, 115, 535), "agree", "Yes") { CheckType = RadioCheckField.TYPE_CHECK };
                writer.AddAnnotation(check.CheckField);
                // The radio widgets have no names of their own; the group made from the first
                // carries the name "choice", with export values a and b.
                var first = new RadioCheckField(writer, new iTextSharp.text.Rectangle(100, 480, 115, 495), null, "a");
                var second = new RadioCheckField(writer, new iTextSharp.text.Rectangle(130, 480, 145, 495), null, "b");
                PdfFormField group = first.GetRadioGroup(true, false);
                group.FieldName = "choice";
                group.AddKid(first.RadioField);
                PdfFormField secondWidget = second.RadioField;
                secondWidget.Remove(PdfName.F);   // annotation flags are optional
                group.AddKid(secondWidget);
                writer.AddAnnotation(group);
                // ChoiceSelection 0 starts the list on Red and 1 starts the combo on M; the
                // audit's old values reflect these.
                var list = new TextField(writer, new iTextSharp.text.Rectangle(100, 380, 250, 440), "colors") { Choices = new[] { "Red", "Green", "Blue" }, ChoiceSelection = 0 };
                writer.AddAnnotation(list.GetListField());
                var combo = new TextField(writer, new iTextSharp.text.Rectangle(300, 420, 450, 440), "size") { Choices = new[] { "S", "M", "L" }, ChoiceSelection = 1 };
                writer.AddAnnotation(combo.GetComboField());
                // A signature field with no signature, which the blank-signature test relies on.
                PdfFormField signature = PdfFormField.CreateSignature(writer);
                signature.FieldName = "sig1";
                signature.SetWidget(new iTextSharp.text.Rectangle(100, 200, 300, 250), PdfAnnotation.HighlightInvert);
                signature.Flags = PdfAnnotation.FLAGS_PRINT;
                writer.AddAnnotation(signature);
                PdfAnnotation rich = PdfAnnotation.CreateText(writer, new iTextSharp.text.Rectangle(400, 700, 420, 720), "Reviewer", "Read page two", false, "Comment");
                rich.Put(PdfName.Creationdate, new PdfString("D:20260102030405"));
                rich.Put(PdfName.Rc, new PdfString("<?xml version=\"1.0\"?><body xmlns=\"http://www.w3.org/1999/xhtml\"><p><span style=\"font-size:12.0pt;font-style:normal;font-weight:normal;color:#0000FF;font-name:Arial\">Read page two</span></p></body>"));
                writer.AddAnnotation(rich);
                // This note has neither /RC nor a creation date, so it covers the text-only case.
                writer.AddAnnotation(PdfAnnotation.CreateText(writer, new iTextSharp.text.Rectangle(450, 700, 470, 720), "Clerk", "Plain note", false, "Comment"));
                doc.NewPage();
                doc.Add(new iTextSharp.text.Paragraph("PAGE TWO", iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA, 40)));
                doc.Close();
            }
            return path;
        }

        /// <summary>The form document encrypted with an open password (or none) and the given rights.</summary>
        string Protected(string name, string openPassword, int permissions)
        {
            // A null open password leaves the file openable without a password while the rights
            // still apply; the owner password is fixed, and the last argument selects 128-bit
            // keys.
            string plain = FormDocument("plain-" + name);
            string path = Path.Combine(folder, name);
            using (var stream = new FileStream(path, FileMode.Create))
                PdfEncryptor.Encrypt(new PdfReader(plain), stream, openPassword == null ? null : Encoding.UTF8.GetBytes(openPassword), Encoding.UTF8.GetBytes("owner"), permissions, true);
            return path;
        }

        /// <summary>The form document certified with no changes allowed (DocMDP level 1 in the catalog's /Perms).</summary>
        string Certified()
        {
            var reader = new PdfReader(FormDocument("plain.pdf"));
            string path = Path.Combine(folder, "Certified.pdf");
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var stamper = new PdfStamper(reader, stream);
                // The catalog gets /Perms /DocMDP with a reference whose TransformParams /P is 1,
                // with no real signature behind it.
                var transform = new PdfDictionary();
                transform.Put(PdfName.P, new PdfNumber(1));
                var reference = new PdfDictionary();
                reference.Put(new PdfName("TransformParams"), transform);
                var signature = new PdfDictionary();
                signature.Put(new PdfName("Reference"), new PdfArray(reference));
                var perms = new PdfDictionary();
                perms.Put(new PdfName("DocMDP"), signature);
                reader.Catalog.Put(new PdfName("Perms"), perms);
                stamper.Close();
            }
            // Confirms that iTextSharp reads this as certification level 1, which is what the
            // refusal test depends on.
            Assert.Equal(1, new PdfReader(path).GetCertificationLevel());
            return path;
        }

        #endregion

        #region the form, the pipes and the person

        /// <summary>Opens the pen display and shows the form as Program.StartHomeScreen does, with the settings Program passes.</summary>
        void Start(bool checkSignatureSpots = false)
        {
            form = SignerTests.Show(shown =>
            {
                // _showConfigMsgOption follows the ShowConfirmationMsg setting; the signature-spot
                // check stays off unless a test asks for it.
                Ui.SetField(typeof(PDFSigner), shown, "_showConfigMsgOption", Settings.Get("ShowConfirmationMsg") == "1");
                Ui.SetField(typeof(PDFSigner), shown, "_CheckSignatureSpots", checkSignatureSpots);
            });
        }

        /// <summary>Writes one message to pDocNPIPE2 as an originator does (connect, write UTF-8, close).</summary>
        static void Write(string message)
        {
            using (var client = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out))
            {
                // Throws TimeoutException when no signer is listening within 5 s.
                client.Connect(5000);
                // Nothing but the close at the end of the using block marks the end of the
                // message, so each connection carries exactly one message.
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                client.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Listens on pDocNPIPE1 as an originator does, does the action, and lets the form run
        /// (answering its dialogs) until a status comes back, the condition holds or the wait
        /// ends; returns the status or null.
        /// </summary>
        string Reply(Action action, Func<string, string> answer = null, Func<bool> until = null, int wait = 15000)
        {
            // One instance only, and asynchronous, so the wait for the signer can run while the
            // form is pumped here.
            using (var reply = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                IAsyncResult connected = reply.BeginWaitForConnection(null, null);
                bool done = false;
                action();
                var end = DateTime.Now.AddMilliseconds(wait);
                // Pumps in 100 ms steps until the signer connects, until() holds or the wait runs
                // out; answer replies to whatever the form shows in the meantime.
                while (!connected.IsCompleted && !done && DateTime.Now < end)
                    Ui.Run(() => { Ui.Pump(100); done = until != null && until(); }, answer);
                // A further 300 ms lets the form finish its work after the status arrives or the
                // condition holds.
                Ui.Run(() => Ui.Pump(300), answer);
                // No connection means no status; a push that only shows the page returns null.
                if (!connected.IsCompleted) return null;
                reply.EndWaitForConnection(connected);
                var text = new MemoryStream();
                reply.CopyTo(text);
                return Encoding.UTF8.GetString(text.ToArray());
            }
        }

        /// <summary>Pushes a document as 001 does (frmpDocManualOriginator.cs:1227); returns the status if one comes back.</summary>
        string Push(string pdf, string osk = "0", Func<string, string> answer = null)
        {
            // Fields are separated by "~", with the document path first and the keyboard flag
            // sixth. The wait ends once the page is shown, so a good push returns null and a
            // refused one returns its status, such as ERROR.
            return Reply(() => Write(pdf + "~TRUE~GemView 10 Tablet Display~0000000001~0~" + osk + "~~1"), answer, () => Shown() != null);
        }

        /// <summary>Clicks a button of the form as a person does; returns the status sent back, if any.</summary>
        string Tap(string button, Func<string, string> answer = null, int wait = 3000)
        {
            // The click runs inside Reply's action with the same answer function; buttons that
            // send nothing return null after the 3 s default.
            return Reply(() => Ui.Run(() => Ui.Click(form, button), answer), answer, null, wait);
        }

        /// <summary>The page image shown on the signing screen, or null.</summary>
        Bitmap Shown()
        {
            var picture = Ui.Field(form, "_innerpic") as PictureBox;
            // Null unless the signing flag is set and the picture box is still attached to a
            // parent, so a leftover image from a finished session is not counted.
            return (bool)Ui.Field(form, "_SigningScreen") && picture != null && picture.Parent != null ? picture.Image as Bitmap : null;
        }

        T Get<T>(string field)
        {
            // The cast throws if T does not match the field's type, and a null field read as a
            // value type throws NullReferenceException.
            T value = default(T);
            Ui.Run(() => value = (T)Ui.Field(form, field));
            return value;
        }

        /// <summary>The controls placed over the page for its fields.</summary>
        List<Control> FieldControls()
        {
            var controls = new List<Control>();
            Ui.Run(() => controls.AddRange(((PictureBox)Ui.Field(form, "_innerpic")).Controls.Cast<Control>()));
            return controls;
        }

        bool OnIdleScreen()
        {
            bool idle = false;
            Ui.Run(() => idle = Idle());
            return idle;
        }

        bool Idle()
        {
            // Idle means the signing flag is off, the home panel is visible and the document
            // toolbar is hidden.
            return !(bool)Ui.Field(form, "_SigningScreen") && Ui.Control<Panel>(form, "pnlHomeScreen").Visible && !Ui.Control<ToolStrip>(form, "toolStrip3").Visible;
        }

        /// <summary>Answers the form's own message box (frmMessageBox, captioned with the product) with a button.</summary>
        static Func<string, string> Choose(string button, List<string> messages = null)
        {
            return text =>
            {
                // The visible frmMessageBox's mMessage is recorded, or the raw text when no such
                // box is showing.
                var box = Application.OpenForms.OfType<frmMessageBox>().FirstOrDefault(f => f.Visible);
                messages?.Add(box != null ? box.mMessage : text);
                return button;
            };
        }

        static int DarkPixels(Bitmap image)
        {
            int dark = 0;
            // Every second column and row is sampled, a quarter of the pixels: a 400 by 300 image
            // is checked at 200 by 150 points, and brightness under 0.3 counts as dark.
            for (int x = 0; x < image.Width; x += 2)
                for (int y = 0; y < image.Height; y += 2)
                    if (image.GetPixel(x, y).GetBrightness() < 0.3f) dark++;
            return dark;
        }

        #endregion

        [Fact]
        public void APushedDocumentIsShownPageByPageWithPageButtonsSwipeZoomAndScroll()
        {
            Start();
            Assert.Null(Push(FormDocument()));

            Bitmap page1 = null;
            Ui.Run(() =>
            {
                page1 = Shown();
                Assert.NotNull(page1);
                Assert.True(DarkPixels(page1) > 200, "page 1 drawn");   // the title and the fields' frames
                Assert.Equal(form.Width - 17, page1.Width);              // the page fills the form, less the scroll bar
                Assert.Equal("1 / 2", Ui.Control<ToolStripLabel>(form, "lblPageNo").Text);
                Assert.False(Ui.Control<ToolStripButton>(form, "btnPreviousPage").Enabled);

                Ui.Click(form, "btnNextPage");
                Assert.Equal("2 / 2", Ui.Control<ToolStripLabel>(form, "lblPageNo").Text);
                Assert.False(Ui.Control<ToolStripButton>(form, "btnNextPage").Enabled);
                // The page-two title gives a different count of dark pixels, which shows that a
                // new page was drawn.
                Assert.NotEqual(DarkPixels(page1), DarkPixels(Shown()));

                // A left-to-right swipe on the page goes back one page.
                var panel = (Panel)Ui.Field(form, "_pnlDefaultPanel");
                // A press at x 100 and a release at x 300 make a 200-pixel left-to-right swipe
                // with 5 pixels of vertical drift.
                Ui.Call(form, "_pnlDefaultPanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, 100, 300, 0));
                Ui.Call(form, "_pnlDefaultPanel_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 200, 305, 0));
                Ui.Call(form, "_pnlDefaultPanel_MouseUp", panel, new MouseEventArgs(MouseButtons.Left, 1, 300, 305, 0));
                Assert.Equal("1 / 2", Ui.Control<ToolStripLabel>(form, "lblPageNo").Text);

                Ui.Click(form, "btnZoomOut");
                Assert.Equal("75%", Ui.Control<ToolStripLabel>(form, "lblZoomPercent").Text);
                // Each step is 25 percentage points, with 2 pixels allowed for rounding; 75% of a
                // 1000-pixel page must be 748 to 752.
                Assert.InRange(Shown().Width, page1.Width * 3 / 4 - 2, page1.Width * 3 / 4 + 2);
                Ui.Click(form, "btnZoomOut");
                Assert.Equal("50%", Ui.Control<ToolStripLabel>(form, "lblZoomPercent").Text);
                Assert.InRange(Shown().Width, page1.Width / 2 - 2, page1.Width / 2 + 2);
                Assert.False(Ui.Control<ToolStripButton>(form, "btnZoomOut").Enabled);
                Ui.Click(form, "btnZoomIn");
                Ui.Click(form, "btnZoomIn");
                Assert.Equal("100%", Ui.Control<ToolStripLabel>(form, "lblZoomPercent").Text);
                Assert.Equal(page1.Width, Shown().Width);

                Ui.Click(form, "btnScrollDown");
                Assert.Equal((int)form.CreateGraphics().DpiX, -panel.AutoScrollPosition.Y);   // one inch down
                Assert.True(Ui.Control<ToolStripButton>(form, "btnScrollUp").Enabled);
                Ui.Click(form, "btnScrollUp");
                Assert.Equal(0, panel.AutoScrollPosition.Y);
            });
            // With a document open, the signer answers APPNAME with TDAPP; on the idle screen the
            // other tests get HSAPP.
            Assert.Equal("TDAPP", Reply(() => Write("APPNAME")));
        }

        [Fact]
        public void AnOpenPasswordIsAskedForAgainAfterAWrongOneAndGoesBackWithTheResult()
        {
            string pdf = Protected("Secret.pdf", Password, PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_PRINTING);
            Start();
            var texts = new List<string>();
            // Counts password prompts: the first gets "wrong" and every later one the real
            // password.
            int tries = 0;
            Func<string, string> answer = text =>
            {
                texts.Add(text);
                var secure = Application.OpenForms.OfType<pDocDuoAutomaticOriginator.SecureForm>().FirstOrDefault(f => f.Visible);
                if (secure != null)
                    Ui.Controls(secure).OfType<TextBox>().Single().Text = tries++ == 0 ? "wrong" : Password;
                return "OK";
            };

            Assert.Null(Push(pdf, "0", answer));

            // The prompt, the wrong-password message and the second prompt, in that order.
            Assert.Equal(new[] { "Open Password", "The password is incorrect. Please try again.", "Open Password" }, texts);
            Assert.NotNull(Get<Bitmap>("_Bmp"));
            Assert.True(Get<bool>("_secureWithOpenPwd"));
            // The originator gets the password with the outcome, to reopen the file.
            Assert.Equal("FORMUNCHANGED~" + Password, Tap("btnDone", Choose("I Agree")));
        }

        [Fact]
        public void CertifiedNoFillInAndUnopenedProtectedDocumentsAreRefusedWithErrorAndTheNextDocumentOpens()
        {
            Start();

            // A certified document is refused with ERROR, and the idle screen comes back.
            Assert.Equal("ERROR", Push(Certified()));
            Assert.True(OnIdleScreen());
            // Printing alone, without fill-in, is refused as well.
            Assert.Equal("ERROR", Push(Protected("NoFillIn.pdf", null, PdfWriter.ALLOW_PRINTING)));
            Assert.True(OnIdleScreen());
            // Rights outside SetPermissions' table are refused, and only for that document.
            Assert.Equal("ERROR", Push(Protected("NoFillInAnnotate.pdf", null, PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_MODIFY_ANNOTATIONS)));
            // After three refusals, a plain document still opens and can be finished.
            Assert.Null(Push(FormDocument()));
            Assert.NotNull(Shown());
            Assert.Equal("FORMUNCHANGED", Tap("btnDone", Choose("I Agree")));
            // Cancelling the password prompt also refuses the document with ERROR.
            Assert.Equal("ERROR", Push(Protected("Secret.pdf", Password, PdfWriter.ALLOW_FILL_IN), "0", text => "Cancel"));
            Assert.True(OnIdleScreen());
            Assert.Equal("HSAPP", Reply(() => Write("APPNAME")));
        }

        [Fact]
        public void FieldsAppearOverTheirPlacesAndTheirValuesAreWrittenOnDone()
        {
            string pdf = FormDocument();
            Start();
            Assert.Null(Push(pdf));
            // Collected once after the push; these are the page picture's child controls.
            var controls = FieldControls();
            float scale = Get<Bitmap>("_Bmp").Width / 612f;   // pixels per point of the Letter page

            TextBox name = controls.OfType<TextBox>().Single(t => t.Text == "initial");
            // With scale 1.5 the name field's left edge is 150 px and its top is (792 - 625) × 1.5
            // = 250.5, truncated to 250; 3 pixels are allowed either way.
            Assert.InRange(name.Left, (int)(100 * scale) - 3, (int)(100 * scale) + 3);
            Assert.InRange(name.Top, (int)((792 - 625) * scale) - 3, (int)((792 - 625) * scale) + 3);
            Assert.InRange(name.Width, (int)(200 * scale) - 4, (int)(200 * scale) + 4);
            // The read-only field is either absent from the editable controls or shown disabled or
            // read-only.
            Assert.DoesNotContain(controls, c => c.Text == "fixed" && c.Enabled && !(c is TextBox && ((TextBox)c).ReadOnly));
            CheckBox agree = controls.OfType<CheckBox>().Single();
            Assert.InRange(agree.Top, (int)((792 - 535) * scale) - 3, (int)((792 - 535) * scale) + 3);
            // The rightmost radio button is the one at x 130, with export value b.
            RadioButton second = controls.OfType<RadioButton>().OrderBy(r => r.Left).Last();
            ListBox colors = controls.OfType<ListBox>().Single();
            ComboBox size = controls.OfType<ComboBox>().Single();
            Assert.Equal(2, controls.OfType<RadioButton>().Count());
            Assert.Equal(new[] { "Red", "Green", "Blue" }, colors.Items.Cast<object>().Select(i => i.ToString()));

            Ui.Run(() =>
            {
                name.Focus();
                name.Text = "Jane Roe";
                // Each change is followed by the handler the form wires to it, as a real key press
                // or tap would fire it.
                Ui.Call(form, "txtBox_KeyDown", name, new KeyEventArgs(Keys.E));
                agree.Checked = true;
                Ui.Call(form, "chkbox_Click", agree, EventArgs.Empty);
                second.PerformClick();
                colors.SelectedIndex = 2;
                size.SelectedIndex = 2;
            });
            // DONE rather than FORMUNCHANGED, because field values changed.
            Assert.Equal("DONE", Tap("btnDone", Choose("I Agree")));

            var saved = new PdfReader(pdf);
            Assert.Equal("Jane Roe", saved.AcroFields.GetField("name"));
            Assert.Equal("Yes", saved.AcroFields.GetField("agree"));
            Assert.Equal("b", saved.AcroFields.GetField("choice"));
            Assert.Equal("Blue", saved.AcroFields.GetField("colors"));
            Assert.Equal("L", saved.AcroFields.GetField("size"));
            Assert.Equal("fixed", saved.AcroFields.GetField("locked"));
            // The read-only field keeps its value and the read-only bit in its field flags.
            Assert.NotEqual(0, saved.AcroFields.GetFieldItem("locked").GetMerged(0).GetAsNumber(PdfName.Ff).IntValue & PdfFormField.FF_READ_ONLY);
            // The audit sits beside the PDF with the same name and an .xml extension; each record
            // is "~"-separated and ends with the field name, the old value and the new value.
            var audit = XDocument.Load(Path.ChangeExtension(pdf, ".xml")).Root.Element("Audit").Elements().Select(r => r.Value).ToList();
            Assert.Contains("1~1~2~name~initial~Jane Roe", audit);
            Assert.Contains("1~1~6~agree~Off~Yes", audit);
            Assert.Contains("1~1~5~colors~Red~Blue", audit);
        }

        [Fact]
        public void DoubleClickingAStickyNoteShowsItsTextAuthorAndDateWithOrWithoutRichText()
        {
            Start();
            Assert.Null(Push(FormDocument()));
            float scale = Get<Bitmap>("_Bmp").Width / 612f;
            var texts = new List<string>();

            // 400 and 450 are the notes' left edges in points; each is hit 10 points in, at the
            // middle height of 710.
            foreach (int left in new[] { 400, 450 })
            {
                texts.AddRange(Ui.Run(() => Ui.Call(form, "_innerpic_MouseDoubleClick", Ui.Field(form, "_innerpic"), new MouseEventArgs(MouseButtons.Left, 2, (int)((left + 10) * scale), (int)((792 - 710) * scale), 0))));
                var note = Get<ShowCommentsForm>("_showCommentsFrm");
                Assert.True(note.Visible);
                Assert.Equal(left == 400 ? "Read page two" : "Plain note", note.Comments);
                Assert.Equal(left == 400 ? "Reviewer" : "Clerk", Ui.Control<Label>(note, "lblAuthor").Text);
                // The date is expected as DateTime.ToString in the current culture; the note
                // without a date shows an empty string.
                Assert.Equal(left == 400 ? new DateTime(2026, 1, 2, 3, 4, 5).ToString() : string.Empty, note.CommentsDate);
            }
            Assert.Empty(texts);   // no error message
        }

        [Fact]
        public void ClearReloadsTheOriginalAndCancelRepliesCancelAndReturnsToTheIdleScreen()
        {
            string pdf = FormDocument();
            Start();
            Assert.Null(Push(pdf));
            TextBox name = FieldControls().OfType<TextBox>().Single(t => t.Text == "initial");
            Ui.Run(() =>
            {
                name.Text = "Jane Roe";
                Ui.Call(form, "txtBox_KeyDown", name, new KeyEventArgs(Keys.E));
                Ui.Click(form, "btnNextPage");   // turning the page writes the value into the working copy
            });
            // _pdfFile names the working copy the form edits, and the typed value is already in
            // it.
            Assert.Equal("Jane Roe", new PdfReader(Get<string>("_pdfFile")).AcroFields.GetField("name"));

            var messages = new List<string>();
            Assert.Null(Tap("btnClear", Choose("Yes", messages)));
            Assert.Equal(new[] { "Do you want to clear all changes made to this document?" }, messages);
            Assert.Equal("initial", new PdfReader(Get<string>("_pdfFile")).AcroFields.GetField("name"));
            // The working copy is byte-for-byte the original again, not just equal in field
            // values.
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Get<string>("_pdfFile")));

            // No keeps the document open and sends nothing.
            Assert.Null(Tap("btnCancel", Choose("No")));
            Assert.False(OnIdleScreen(), "still open after No");
            Assert.Equal("CANCEL", Tap("btnCancel", Choose("Yes")));
            Assert.True(OnIdleScreen());
            // Cancelling writes no audit file.
            Assert.False(File.Exists(Path.ChangeExtension(pdf, ".xml")), "no audit");
        }

        [Fact]
        public void DoneSaysSoWhileASignatureFieldIsBlankThenAsksSavesWritesTheAuditAndRepliesFormUnchanged()
        {
            string pdf = FormDocument();
            Start(checkSignatureSpots: true);
            Assert.Null(Push(pdf));
            // Page 2 is visited so that PagesVisited below reads 1,2.
            Ui.Run(() => Ui.Click(form, "btnNextPage"));

            var messages = new List<string>();
            // With the check on and sig1 still blank, Done only warns, sends no status and leaves
            // the document open.
            Assert.Null(Tap("btnDone", Choose("OK", messages)));
            Assert.Equal(new[] { "This document still has an unsigned signature field. Please sign it before tapping Done." }, messages);
            Assert.False(OnIdleScreen());

            Ui.Run(() => Ui.SetField(typeof(PDFSigner), form, "_CheckSignatureSpots", false));
            messages.Clear();
            // I Do Not Agree sends nothing and keeps the document open, so the agreement is asked
            // a second time.
            Assert.Null(Tap("btnDone", Choose("I Do Not Agree", messages)));
            Assert.False(OnIdleScreen());
            Assert.Equal("FORMUNCHANGED", Tap("btnDone", Choose("I Agree", messages)));
            // Both agreement prompts, the declined one and the accepted one, start with the same
            // wording.
            Assert.Equal(2, messages.Count(m => m.StartsWith("By tapping I Agree")));
            Assert.True(OnIdleScreen());
            var xml = XDocument.Load(Path.ChangeExtension(pdf, ".xml")).Root;
            Assert.Equal("1,2", xml.Element("PagesVisited").Value);
            Assert.Equal("0", xml.Element("DocumentSigned").Value);
            var audit = xml.Element("Audit").Elements().Select(r => r.Value).ToList();
            Assert.StartsWith("2~2~", audit.First());   // opened
            Assert.Contains("1~2~1~1~2", audit);        // the turn to page 2
            Assert.StartsWith("2~1~", audit.Last());    // saved
        }

        [Fact]
        public void ASecondDocumentStartsWithoutTheChangesAuditAndPagesOfTheFirst()
        {
            string first = FormDocument("First.pdf"), second = FormDocument("Second.pdf");
            Start();
            Assert.Null(Push(first));
            Ui.Run(() =>
            {
                TextBox name = ((PictureBox)Ui.Field(form, "_innerpic")).Controls.OfType<TextBox>().Single(t => t.Text == "initial");
                name.Text = "Jane Roe";
                Ui.Call(form, "txtBox_KeyDown", name, new KeyEventArgs(Keys.E));
                Ui.Click(form, "btnNextPage");
            });
            Assert.Equal("DONE", Tap("btnDone", Choose("I Agree")));

            Assert.Null(Push(second));
            Assert.Equal("FORMUNCHANGED", Tap("btnDone", Choose("I Agree")));
            var xml = XDocument.Load(Path.ChangeExtension(second, ".xml")).Root;
            // Only page 1 was visited and there are two audit records, so nothing from the first
            // document carried over.
            Assert.Equal("1", xml.Element("PagesVisited").Value);
            Assert.Equal(2, xml.Element("Audit").Elements().Count());   // opened, saved
        }

        [Fact]
        public void SaveSignedDocAsksOnTheFormsThreadAndRepliesDisagreeOrDone()
        {
            Start();
            Assert.Null(Push(FormDocument()));
            var threads = new List<bool>();
            // A local function builds one answer function per button, and each records whether the
            // message box and the form are on the current thread.
            Func<string, string> answer(string button) => text =>
            {
                var box = Application.OpenForms.OfType<frmMessageBox>().Single(f => f.Visible);
                threads.Add(!box.InvokeRequired && !form.InvokeRequired);   // the answer runs on the form's thread
                return button;
            };

            // Declining a save requested by the originator sends DISAGREE and keeps the document
            // open.
            Assert.Equal("DISAGREE", Reply(() => Write("SAVESIGNEDDOC"), answer("I Do Not Agree")));
            Assert.False(OnIdleScreen());
            Assert.Equal("FORMUNCHANGED", Reply(() => Write("SAVESIGNEDDOC"), answer("I Agree")));
            Assert.True(OnIdleScreen());
            Assert.Equal(new[] { true, true }, threads);
        }

        [Fact]
        public void UnansweredSaveSignedDocTimesOutResumeSigningRestartsTheTimerAndSaveConfirmedSaves()
        {
            string pdf = FormDocument();
            Start();
            Assert.Null(Push(pdf));
            // The confirmation timeout is cut to 1.5 s, so the test does not wait the configured
            // time.
            Ui.Run(() => Ui.SetField(typeof(PDFSigner), form, "_confirmationTimeout", 1500));
            // The person does not answer: the dialog stays until the timeout closes it.
            Func<string, string> wait = text =>
            {
                // Waits up to 10 s, pumping messages, for the box to close by itself.
                var end = DateTime.Now.AddSeconds(10);
                while (Application.OpenForms.OfType<frmMessageBox>().Any(f => f.Visible) && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                return "-";
            };

            Assert.Equal("MESSAGETIMEOUT", Reply(() => Write("SAVESIGNEDDOC"), wait));
            Ui.Run(() =>
            {
                // After the timeout, the dialog field is cleared and Done is disabled.
                Assert.Null(Ui.Field(form, "_dlgMessage"));
                Assert.False(Ui.Control<ToolStripButton>(form, "btnDone").Enabled);
            });

            // RESUMESIGNING sends no status; the wait ends once Done is enabled again, within 3 s.
            Assert.Null(Reply(() => Write("RESUMESIGNING"), null, () => Ui.Control<ToolStripButton>(form, "btnDone").Enabled, 3000));
            Assert.NotNull(Get<System.Threading.Timer>("_timer"));
            Assert.True(Get<ToolStripButton>("btnDone").Enabled);
            Assert.Equal("MESSAGETIMEOUT", Reply(() => { }, null, null, 5000));   // the restarted timer runs out in turn

            // SAVECONFIRMED saves without asking and replies FORMUNCHANGED, and the audit file
            // shows that the save happened.
            Assert.Equal("FORMUNCHANGED", Reply(() => Write("SAVECONFIRMED")));
            Assert.True(OnIdleScreen());
            Assert.True(File.Exists(Path.ChangeExtension(pdf, ".xml")));
        }

        [Fact]
        public void ZeroEndsTheSession()
        {
            Start();
            Assert.Null(Push(FormDocument()));
            Assert.False(OnIdleScreen());

            // The message "0" sends no status; the wait ends as soon as Idle holds, within 3 s.
            Assert.Null(Reply(() => Write("0"), null, Idle, 3000));
            Assert.True(OnIdleScreen());
            Assert.Equal("HSAPP", Reply(() => Write("APPNAME")));
        }

        [Fact]
        public void TheOnScreenKeyboardComesWithATextFieldsFocusOnlyWhenAskedForAndGoesWithTheNextTap()
        {
            // The repository's bin folder goes first on the ":"-separated PATH, so the program
            // named osk is found there.
            string bin = Path.Combine(Settings.Repo, "bin");
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.Split(':').Contains(bin)) Environment.SetEnvironmentVariable("PATH", bin + ":" + path);   // as run.sh starts the signer
            Func<int> keyboards = () => Process.GetProcessesByName("osk").Count(Started);
            Start();

            // The push's keyboard flag is tried off and then on, with a fresh document each time.
            foreach (string osk in new[] { "0", "1" })
            {
                Assert.Null(Push(FormDocument(), osk));
                TextBox name = FieldControls().OfType<TextBox>().Single(t => t.Text == "initial");
                Ui.Run(() => { name.Focus(); Ui.Pump(500); });
                // Focus starts one keyboard only when the flag is 1.
                Assert.Equal(osk == "1" ? 1 : 0, keyboards());
                Ui.Run(() => { name.Focus(); Ui.Pump(300); });   // already shown: not started again
                Assert.Equal(osk == "1" ? 1 : 0, keyboards());

                // Tapping scroll ends the keyboard, so none is left running before Cancel.
                Ui.Run(() => { Ui.Click(form, "btnScrollDown"); Ui.Pump(300); });
                Assert.Equal(0, keyboards());
                // Each round ends with Cancel, so the next push starts from the idle screen.
                Assert.Equal("CANCEL", Tap("btnCancel", Choose("Yes")));
            }
        }
    }
}
