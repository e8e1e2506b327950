/*
 * Each test runs whole sessions of the automatic originator: it writes settings, makes a PDF in a
 * per-test temp input folder with iTextSharp, pushes it, and plays the signer by sending replies
 * such as DONE, CANCEL, ERROR or MESSAGETIMEOUT through the fake signer, then reads what the
 * originator sends back. Results are judged by which storage subfolder (Signed, Unsigned,
 * Cancelled, Error, Terminated, Timedout) holds the filed PDF and by whether the input PDF is
 * gone. The constructor resets settings and builds the folders before each test. Dispose closes
 * any session window still open and then disposes the fake signer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using pDocDuoAutomaticOriginator;
using pDocDuoConfigurationData;
using TopazTabletCapture;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The automatic originator's cycle through its own code: Program's monitor and push, and the
    /// session form, against a fake signer on the real pipes (pDocNPIPE2 in, pDocNPIPE1 out) and a
    /// process named sytaNor so that the form finds "the signer" running.
    /// </summary>
    [Collection("Settings folder")]
    public class AutomaticOriginatorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named root
        /// (format "N": 32 hex digits, no dashes) and never sees another test's files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "pDocAuto-" + Guid.NewGuid().ToString("N"));
        readonly string input;
        readonly string storage;
        readonly FakeSigner signer;
        Dictionary<string, object> settings;
        frmpDocAutoOriginator form;

        public AutomaticOriginatorTests()
        {
            Settings.Reset();
            new ConfigurationData().CreateConfigurationFile();
            input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
            // Storage is kept with a trailing "/", as the setting holds it; Filed joins subfolder
            // names onto it with Path.Combine, which accepts the trailing separator.
            storage = Directory.CreateDirectory(Path.Combine(root, "store")).FullName + "/";
            // These override the program's own defaults: with OperatorConfirmation "2", a CANCEL
            // from the signer closes the window without Confirm Cancel, as
            // CancelOnTheSignerFilesTheDocumentUnderCancelled expects; tests that need the confirm
            // step call Configure("OperatorConfirmation", "1").
            Configure("InputFolderPath", input, "StorageFolderPath", storage, "OperatorConfirmation", "2", "DocumentPrintOption", "1");
            // Created after the settings are in place.
            signer = new FakeSigner();
        }

        public void Dispose()
        {
            // Tests that waited for the close leave a disposed form, so it is only closed here if
            // it is still open.
            if (form != null && !form.IsDisposed)
            {
                // "Yes" answers the close question, so a session still running is ended rather
                // than left open for the next test.
                Ui.Run(() => form.Close(), t => "Yes");
            }
            signer.Dispose();
        }

        /// <summary>Sets elements of ConfigurationData.xml and reads the settings as Main does.</summary>
        void Configure(params string[] pairs)
        {
            // Pairs run name, value, name, value: Configure("A", "1", "B", "2") sets two elements;
            // an odd count throws at pairs[i + 1].
            for (int i = 0; i < pairs.Length; i += 2) Settings.Set(pairs[i], pairs[i + 1]);
            // Settings are read again after every change, so a later Configure call also picks up
            // the values an earlier one set.
            settings = new ConfigurationData().GetConfigurationData();
        }

        static string MakePdf(string path, int pages = 1, string userPassword = null)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document();
                var writer = PdfWriter.GetInstance(document, stream);
                // With a user password the PDF is encrypted (128-bit standard encryption, owner
                // password "owner", printing allowed), which the protected-print test needs.
                if (userPassword != null)
                    writer.SetEncryption(Encoding.UTF8.GetBytes(userPassword), Encoding.UTF8.GetBytes("owner"), PdfWriter.AllowPrinting, PdfWriter.STANDARD_ENCRYPTION_128);
                document.Open();
                // NewPage comes before every page after the first, so pages = 3 gives three pages
                // headed "Page 1" to "Page 3".
                for (int page = 1; page <= pages; page++)
                {
                    if (page > 1) document.NewPage();
                    document.Add(new Paragraph("Page " + page));
                }
                document.Close();
            }
            return path;
        }

        /// <summary>What the signer writes beside the PDF when it is done.</summary>
        static void WriteSidecar(string pdfPath, bool signed)
        {
            // The sidecar takes the PDF's name with an .xml extension; DocumentSigned is "1" or
            // "0", and the tests use it to decide between Signed and Unsigned.
            File.WriteAllText(Path.ChangeExtension(pdfPath, ".xml"),
                "<pDocSignerDuo><PDFName>" + Path.GetFileName(pdfPath) + "</PDFName><DocumentSigned>" + (signed ? "1" : "0") + "</DocumentSigned></pDocSignerDuo>");
        }

        /// <summary>Pushes a new PDF and opens its session window, as Program.Monitor does.</summary>
        string Push(string name = "Lease", string operatorText = "Smith", int pages = 1)
        {
            string pdf = MakePdf(Path.Combine(input, name + ".pdf"), pages);
            string left;
            // Drains anything still queued so that signer.Next below reads this push and not an
            // APPNAME left over from the last session.
            while (signer.Received.TryTake(out left)) { }     // the close handshake of an earlier session
            Assert.True(Program.PushDocument(pdf, settings));
            // The push message starts with the PDF path followed by "~True~"; the full layout is
            // checked in the monitor test.
            Assert.StartsWith(pdf + "~True~", signer.Next());
            Ui.Run(() =>
            {
                form = Program.CreateOriginator(pdf, settings);
                form.Show();
                Ui.Control<TextBox>(form, "txtAddOperatorName").Text = operatorText;
            });
            return pdf;
        }

        /// <summary>Lets the form work (pipe callbacks, timers) until it closes, answering dialogs.</summary>
        List<string> WaitForClose(Func<string, string> answer = null, int seconds = 20)
        {
            var texts = new List<string>();
            var end = DateTime.Now.AddSeconds(seconds);
            while (!form.IsDisposed && DateTime.Now < end) texts.AddRange(Ui.Run(() => Ui.Pump(200), answer));
            Assert.True(form.IsDisposed, "the session window stayed open");
            return texts;
        }

        /// <summary>Waits for the Confirm Cancel button and clicks it, as the operator does.</summary>
        List<string> ConfirmCancel(Func<string, string> answer = null)
        {
            var button = Ui.Control<Button>(form, "btnSaveSignedDoc");
            // Polls for up to 50 × 100 ms, about 5 seconds, until the button is both enabled and
            // relabelled for the cancel case.
            for (int i = 0; i < 50 && !(button.Enabled && button.Text == "Confirm Cancel"); i++) Ui.Run(() => Ui.Pump(100));
            Assert.Equal("Confirm Cancel", button.Text);
            var texts = Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"), answer);
            // Clicking Confirm Cancel files the document, and the window should then close by
            // itself.
            WaitForClose();
            return texts;
        }

        string[] Filed(string folder)
        {
            string path = Path.Combine(storage, folder);
            // A subfolder that was never created gives an empty array, so Assert.Empty holds
            // before anything has been filed there.
            return Directory.Exists(path) ? Directory.GetFiles(path, "*.pdf").Select(Path.GetFileName).ToArray() : new string[0];
        }

        [Theory]
        [InlineData("1")]
        [InlineData("2")]
        public void EachPdfDroppedIntoTheInputFolderIsPushedAndGetsItsSessionOneAtATime(string monitoringOption)
        {
            // The folder written as the settings write it, joined with '\'.
            Configure("InputFolderPath", root + "\\in\\", "MonitoringOption", monitoringOption, "PollingTime", "1", "AddOperatorNameOption", "0");
            // Monitor opens forms, so it runs on an STA thread; as a background thread it does not
            // keep the test process alive after the test ends.
            var monitor = new Thread(() => Program.Monitor(settings)) { IsBackground = true };
            monitor.SetApartmentState(ApartmentState.STA);
            monitor.Start();
            // Gives the monitor time to start watching before the files appear.
            Thread.Sleep(500);
            string first = MakePdf(Path.Combine(input, "first.pdf"));
            Thread.Sleep(100);
            string second = MakePdf(Path.Combine(input, "second.pdf"));

            string push = signer.Next();
            // The screen field is the last screen index, so a machine with two screens expects 1
            // there.
            Assert.Equal(first + "~True~GemView 10 Tablet Display~0000000001~" + (Screen.AllScreens.Length - 1) + "~1~~1", push);
            Thread.Sleep(1500);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is frmpDocAutoOriginator);
            // Nothing more has arrived: the second PDF is held back until the first session ends.
            Assert.Empty(signer.Received);        // the second waits for the first session

            signer.Send("CANCEL");
            // Closing the window sends APPNAME; only after that is the second PDF pushed.
            Assert.Equal("APPNAME", signer.Next());           // the window closes: the close handshake
            Assert.StartsWith(second + "~True~", signer.Next());
            signer.Send("CANCEL");
            Assert.Equal("APPNAME", signer.Next());
            Thread.Sleep(500);
            // Cuts each stored name at its first '-' (for example "first-D…pdf" becomes "first"),
            // so the comparison ignores the appended date and time.
            Assert.Equal(new[] { "first", "second" }, Filed("Cancelled").Select(f => f.Substring(0, f.IndexOf('-'))).OrderBy(f => f));
            // Filing moves the PDFs out of the input folder.
            Assert.False(File.Exists(first) || File.Exists(second));
        }

        [Fact]
        public void SaveSignedDocumentAsksTheSignerToSaveFilesTheSignedDocumentAndClosesAfterThePrintQuestion()
        {
            Configure("OperatorConfirmation", "1", "DocumentPrintOption", "2");   // the defaults: confirm, ask before printing
            string pdf = Push();
            // "Yes" answers the save question whose text is checked next.
            var texts = Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"), t => "Yes");
            Assert.Contains(texts, t => t.StartsWith("This action will save"));
            Assert.Equal("SAVESIGNEDDOC", signer.Next());

            WriteSidecar(pdf, true);
            signer.Send("DONE");
            // The operator takes a moment to answer the print question; the window closes after it.
            Assert.Contains("Print a copy of the signed document?", WaitForClose(t => { Ui.Pump(500); return "No"; }));

            string stored = Assert.Single(Filed("Signed"));
            // Stored name is document name, operator name, then "D" with an eight-digit date, "T"
            // and a six-digit time.
            Assert.Matches(@"^Lease-Smith-D\d{8}T\d{6}\.pdf$", stored);
            Assert.True(File.Exists(Path.Combine(storage, "Signed", Path.ChangeExtension(stored, ".xml"))));  // audit XML
            Assert.False(File.Exists(pdf));
            Assert.Empty(Filed("Error"));                     // the close is no error
        }

        [Fact]
        public void WithOperatorConfirmationConfirmSaveStoresTheDocumentTheSignerFinished()
        {
            Configure("OperatorConfirmation", "1", "DisablePenInput", "1");
            string pdf = Push();
            WriteSidecar(pdf, false);
            signer.Send("DONE");
            var button = Ui.Control<Button>(form, "btnSaveSignedDoc");
            for (int i = 0; i < 50 && button.Text != "Confirm Save"; i++) Ui.Run(() => Ui.Pump(100));
            Assert.Equal("Confirm Save", button.Text);
            // Read before it is turned back on, and restored before the assert, so a failing
            // assert does not leave pen input off for later tests.
            bool penInput = new GemViewDisplay().Enable;   // the setting turns it off once the signer is done
            new GemViewDisplay().Enable = true;
            Assert.False(penInput);
            // Nothing is filed until the operator presses Confirm Save.
            Assert.Empty(Filed("Unsigned"));

            Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"));
            WaitForClose();
            // The sidecar said DocumentSigned 0, so the document goes under Unsigned.
            Assert.Matches(@"^Lease-Smith-D\d{8}T\d{6}\.pdf$", Assert.Single(Filed("Unsigned")));
        }

        [Fact]
        public void CancelOnTheSignerFilesTheDocumentUnderCancelled()
        {
            string pdf = Push();
            signer.Send("CANCEL");
            WaitForClose();
            Assert.Single(Filed("Cancelled"));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void ConfirmCancelAfterASaveRequestAsksBeforeOverwritingAnExistingName()
        {
            // With no date and no operator name, the stored name is plain "Lease.pdf", which
            // collides with the file written below.
            Configure("OperatorConfirmation", "1", "AppendDateAndTime", "0", "AddOperatorNameOption", "0");
            Directory.CreateDirectory(Path.Combine(storage, "Cancelled"));
            File.WriteAllText(Path.Combine(storage, "Cancelled", "Lease.pdf"), "old");
            Push();
            Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"), t => "Yes");
            Assert.Equal("SAVESIGNEDDOC", signer.Next());
            signer.Send("CANCEL");
            // Answering "Yes" to the overwrite question replaces the old file.
            Assert.Contains(ConfirmCancel(t => "Yes"), t => t.StartsWith("File with the specified name already exists"));
            // The stored file now starts with the PDF header instead of "old".
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(storage, "Cancelled", "Lease.pdf")));
        }

        [Fact]
        public void WithOperatorConfirmationConfirmCancelFilesAnErrorUnderError()
        {
            Configure("OperatorConfirmation", "1");
            string pdf = Push();
            signer.Send("ERROR");
            ConfirmCancel();
            Assert.Single(Filed("Error"));
            Assert.Empty(Filed("Cancelled"));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void TerminateAsksEndsTheSessionOnTheSignerAndFilesItUnderTerminated()
        {
            string pdf = Push();
            var texts = new List<string>();
            texts.AddRange(Ui.Run(() => Ui.Click(form, "btnTerminateSigningSession"), t => "Yes"));
            Assert.Contains(texts, t => t.StartsWith("This action will delete any signatures"));
            // Terminating sends "0" to the signer.
            Assert.Equal("0", signer.Next());
            Assert.Single(Filed("Terminated"));
            Assert.False(File.Exists(pdf));
        }

        /// <summary>The signer reports that its confirmation message timed out; the operator picks an option.</summary>
        void SignerDidNotConfirm(string option)
        {
            signer.Send("MESSAGETIMEOUT");
            var end = DateTime.Now.AddSeconds(10);
            bool answered = false;
            while (!answered && DateTime.Now < end)
            {
                Ui.Run(() => Ui.Pump(200), t =>
                {
                    // The callback looks for the visible option dialog; until it opens, any other
                    // dialog just gets "OK".
                    var dialog = Application.OpenForms.OfType<frmSelectSignSession>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return "OK";
                    // Checks the radio button for the option under test before "OK" closes the
                    // dialog.
                    Ui.Control<RadioButton>(dialog, option).Checked = true;
                    answered = true;
                    return "OK";
                });
            }
            Assert.True(answered, "frmSelectSignSession did not open");
        }

        [Fact]
        public void SignerDidNotConfirmSaveResumeAndCancelEachDoWhatTheySay()
        {
            Configure("OperatorConfirmation", "1");
            string pdf = Push();

            SignerDidNotConfirm("rdoResume");
            Assert.Equal("RESUMESIGNING", signer.Next());
            // Resume keeps the session open, so the next option can be tried on the same window.
            Assert.False(form.IsDisposed);

            SignerDidNotConfirm("rdoSave");
            Assert.Equal("SAVECONFIRMED", signer.Next());
            Assert.False(form.IsDisposed);

            SignerDidNotConfirm("rdoCancel");
            Assert.Equal("0", signer.Next());
            WaitForClose();
            Assert.Single(Filed("Cancelled"));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void SignerDidNotConfirmWithoutOperatorConfirmationFilesOneTimedoutCopy()
        {
            string pdf = Push();
            signer.Send("MESSAGETIMEOUT");
            WaitForClose();
            Assert.Single(Filed("Timedout"));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void TheSessionTimeoutEndsTheSessionAndFilesItUnderTimedout()
        {
            Configure("OperatorConfirmation", "1");
            string pdf = Push();
            // Runs on another task so that this thread can go on to read the "0" the timeout
            // sends.
            Task.Run(() => Ui.Call(form, "OnSigningTimeout", (object)null));   // the session timer fires
            Assert.Equal("0", signer.Next());
            ConfirmCancel();
            Assert.Single(Filed("Timedout"));
            Assert.Empty(Filed("Cancelled"));
            Assert.False(File.Exists(pdf));
        }

        static string NextPrint(string[] before, Func<string, string> answer = null)
        {
            // The print output is looked for in the PDF folder under the user profile.
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Polls for up to 100 × 100 ms, about 10 seconds.
            for (int i = 0; i < 100; i++)
            {
                Ui.Run(() => Ui.Pump(100), answer);
                // Except(before) picks the first file that was not there before the test started.
                string file = Directory.Exists(printed) ? Directory.GetFiles(printed).Except(before).FirstOrDefault() : null;
                if (file != null)
                {
                    Thread.Sleep(500);                        // cups-pdf finishes writing it
                    return file;
                }
            }
            throw new Exception("nothing was printed");
        }

        static string[] Printed()
        {
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            return Directory.Exists(printed) ? Directory.GetFiles(printed) : new string[0];
        }

        static int PageCount(string pdf)
        {
            var reader = new PdfReader(pdf);
            // The reader is closed in finally so the file is released even if reading the count
            // throws.
            try { return reader.NumberOfPages; } finally { reader.Close(); }
        }

        [Fact]
        public void AStoredDocumentIsPrintedWithThePagesChosen()
        {
            var before = Printed();
            // DocumentPrintOption 3 with DisplayPrintDialog 1 makes the print dialog appear, where
            // the range is chosen.
            Configure("OperatorConfirmation", "1", "DocumentPrintOption", "3", "DisplayPrintDialog", "1", "PrinterStatus", "1");
            string pdf = Push(pages: 3);
            Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"), t => "Yes");
            Assert.Equal("SAVESIGNEDDOC", signer.Next());
            WriteSidecar(pdf, true);
            signer.Send("DONE");
            bool asked = false;
            string file = NextPrint(before, t =>
            {
                var print = Application.OpenForms.OfType<PrintForm>().FirstOrDefault(f => f.Visible);
                if (print == null) return "OK";
                asked = true;
                // Pages 2 to 3 of the three-page document give the two pages asserted below.
                Ui.Control<NumericUpDown>(print, "numFrom").Value = 2;
                Ui.Control<NumericUpDown>(print, "numTo").Value = 3;
                return "Print";
            });
            Assert.True(asked);
            Assert.Equal(2, PageCount(file));
        }

        [Fact]
        public void AProtectedPdfIsPrintedFromADecryptedCopyOfTheRangeAsked()
        {
            var before = Printed();
            string pdf = MakePdf(Path.Combine(input, "Protected.pdf"), 3, "secret");

            new PdfPrint(pdf, 2, 3, "secret").Print(true);

            Assert.Equal(2, PageCount(NextPrint(before)));
        }

        [Fact]
        public void WithThePrinterCheckOnAPrintFailsWhenNoSpoolerAnswers()
        {
            string pdf = MakePdf(Path.Combine(input, "Lease.pdf"));
            // Port 1 has no listener, so the print can find no spooler.
            Environment.SetEnvironmentVariable("CUPS_SERVER", "localhost:1");     // nothing listens there
            try
            {
                var error = Assert.Throws<Exception>(() => new PdfPrint(pdf, 1, 1, "").Print(true));
                // The test name ties Print(true) to the printer check, so this test expects an
                // exception rather than silently losing the print job.
                Assert.Equal("The RPC server is unavailable", error.Message);   // logged as the printer not available
            }
            finally
            {
                // Reset in finally so later tests print through the default server.
                Environment.SetEnvironmentVariable("CUPS_SERVER", null);
            }
        }

        [Fact]
        public void ClosingTheWindowWhileTheSignerIsBusyAsksThenEndsTheSessionAndFilesIt()
        {
            string pdf = Push();
            // From here the fake signer answers APPNAME with "TDAPP", which the window takes as
            // the signer being busy, so closing asks first.
            signer.AppName = "TDAPP";
            var texts = Ui.Run(() => form.Close(), t => "No");
            Assert.Contains(texts, t => t.StartsWith("Closing the Originator"));
            Assert.Equal("APPNAME", signer.Next());
            // Answering "No" keeps the session and the window.
            Assert.False(form.IsDisposed);

            texts = Ui.Run(() => form.Close(), t => "Yes");
            Assert.Equal("APPNAME", signer.Next());
            // After "Yes", the window asks APPNAME once more and then ends the session with "0"
            // before it closes.
            Assert.Equal("0", signer.Next());
            Assert.True(form.IsDisposed);
            Assert.Single(Filed("Terminated"));
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void ClosingTheWindowWhenTheSignerDoesNotAnswerClosesItAfterAWait()
        {
            Push();
            // The fake signer now gives no answer; the window still closes after its wait.
            signer.AppName = null;
            Ui.Run(() => form.Close());
            Assert.Equal("APPNAME", signer.Next());
            Assert.True(form.IsDisposed);
        }

        /// <summary>The operator enters the name fields and confirms a cancelled session; returns the stored name.</summary>
        string CancelledName(Action<frmpDocAutoOriginator> enter)
        {
            Push();
            Ui.Run(() => enter(form));
            signer.Send("CANCEL");
            ConfirmCancel();
            // The "-004" file that DateSerialNumbersCountUpWithinTheDay writes is left out, so
            // Single finds only the name this session stored.
            return Filed("Cancelled").Except(new[] { "Lease-D" + DateTime.Now.ToString("yyyyMMdd") + "-004.pdf" }).Single();
        }

        [Fact]
        public void NameFieldsEnteredAloneStillNameTheFile()
        {
            // With only the last-name label set, FileNamingOption 2 names the file from that field
            // alone: "Doe" gives "Doe-D…pdf".
            Configure("OperatorConfirmation", "1", "FileNamingOption", "2", "FirstNameLabel", "", "LastNameLabel", "Last", "RoomNumberLabel", "");
            Assert.Matches(@"^Doe-D\d{8}T\d{6}\.pdf$", CancelledName(f => Ui.Control<TextBox>(f, "txtLastName").Text = "Doe"));
            // Removed so that the next CancelledName call finds a single new file.
            File.Delete(Path.Combine(storage, "Cancelled", Filed("Cancelled")[0]));

            Configure("LastNameLabel", "", "RoomNumberLabel", "Room");
            Assert.Matches(@"^12B-D\d{8}T\d{6}\.pdf$", CancelledName(f => Ui.Control<TextBox>(f, "txtRoomNumber").Text = "12B"));
        }

        [Fact]
        public void DateSerialNumbersCountUpWithinTheDay()
        {
            Configure("OperatorConfirmation", "1", "AppendDateAndTime", "2", "AddOperatorNameOption", "0");
            string day = DateTime.Now.ToString("yyyyMMdd");
            Directory.CreateDirectory(Path.Combine(storage, "Cancelled"));
            // An existing -004 for today means the next serial is 005.
            File.WriteAllText(Path.Combine(storage, "Cancelled", "Lease-D" + day + "-004.pdf"), "");
            Assert.Equal("Lease-D" + day + "-005.pdf", CancelledName(f => { }));
        }

        [Fact]
        public void AnExistingNameAsksToOverwriteAndTheNameDialogRefusesATakenName()
        {
            Configure("OperatorConfirmation", "1", "AppendDateAndTime", "0", "AddOperatorNameOption", "0");
            Directory.CreateDirectory(Path.Combine(storage, "Signed"));
            File.WriteAllText(Path.Combine(storage, "Signed", "Lease.pdf"), "old");
            File.WriteAllText(Path.Combine(storage, "Signed", "Taken.pdf"), "old");
            string pdf = Push();
            WriteSidecar(pdf, true);
            Ui.Run(() => Ui.Click(form, "btnSaveSignedDoc"), t => "Yes");
            Assert.Equal("SAVESIGNEDDOC", signer.Next());
            // The operator types a taken name first (its refusal opens inside the name dialog, so a
            // timer of its own answers that), then a free one.
            var refusals = new List<string>();
            System.Windows.Forms.Timer operatorTimer = null;
            Ui.Run(() =>
            {
                operatorTimer = new System.Windows.Forms.Timer { Interval = 100 };
                operatorTimer.Tick += (s, e) =>
                {
                    // The refusal box is found through its private msgbox_text field rather than
                    // by its type.
                    var refusal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (Ui.Field(f, "msgbox_text") as string ?? "").StartsWith("A document with this name"));
                    var dialog = Application.OpenForms.OfType<frmFileName>().FirstOrDefault(f => f.Visible);
                    if (refusal != null)
                    {
                        refusals.Add((string)Ui.Field(refusal, "msgbox_text"));
                        Ui.Controls(refusal).OfType<Button>().First().PerformClick();
                    }
                    else if (dialog != null && refusals.Count > 0)
                    {
                        Ui.Controls(dialog).OfType<TextBox>().First().Text = "Renamed";
                        Ui.Controls(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }
                };
                operatorTimer.Start();
            });
            signer.Send("DONE");
            WaitForClose(t =>
            {
                // Declining to overwrite Lease.pdf makes the name dialog open, where "Taken" is
                // typed first.
                if (t.StartsWith("File with the specified name already exists")) return "No";
                var dialog = Application.OpenForms.OfType<frmFileName>().FirstOrDefault(f => f.Visible);
                if (dialog != null) Ui.Controls(dialog).OfType<TextBox>().First().Text = "Taken";
                return "OK";
            });
            // The timer was created on the form thread, so it is disposed there too.
            Ui.Run(() => operatorTimer.Dispose());
            Assert.Single(refusals);
            // The old Lease.pdf and Taken.pdf remain, and the signed document is stored as
            // Renamed.pdf.
            Assert.Equal(new[] { "Lease.pdf", "Renamed.pdf", "Taken.pdf" }, Filed("Signed").OrderBy(f => f));
            // The declined overwrite left the old content in place.
            Assert.Equal("old", File.ReadAllText(Path.Combine(storage, "Signed", "Lease.pdf")));
        }
    }
}
