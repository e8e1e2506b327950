/*
 * Drives the manual originator form end to end against a FakeSigner, each test on a freshly
 * prepared settings folder and PDF. A test builds the form with Start, feeds it PDFs through
 * Browse and Push, reads what it sent the signer with Sent, replies with a status through the
 * signer, and waits in Finished for the first row to take one of three colors. Every form
 * interaction runs through Ui.Run on the form's thread, whose answer function replies to each
 * prompt text and whose returned list holds those texts for assertions. Results are checked in the
 * form's controls, the settings and activity files, the storage folders and the pushed PDFs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using Microsoft.Win32;
using pDocDuoManualOriginator;
using TopazTabletCapture;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// Shares the settings folder collection, so these tests do not run alongside other users of
    /// the same folder.
    /// </summary>
    [Collection("Settings folder")]
    public class ManualOriginatorTests
    {
        /// <summary>
        /// Scratch folder for the PDFs and field definitions each test pushes; Prepare empties it.
        /// </summary>
        static readonly string Work = Path.Combine(Path.GetTempPath(), "pDocManualOriginatorTests");
        /// <summary>
        /// Row colors the tests read as outcomes: DONE with a signed document gives Green,
        /// FORMUNCHANGED Yellow, and CANCEL, ERROR, TIMEDOUT and termination give Red.
        /// </summary>
        static readonly Color Green = Color.FromArgb(113, 212, 69), Yellow = Color.FromArgb(255, 255, 102), Red = Color.FromArgb(243, 78, 78);
        /// <summary>
        /// Root of the storage folders (Signed, Unsigned, Cancelled, Error, Timedout, Terminated)
        /// that Files reads.
        /// </summary>
        static string Storage { get { return Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "Documents", "pDoc Signer Duo"); } }

        static ManualOriginatorTests()
        {
            // The originator finds sytaNor.exe and the driver check beside its entry assembly. The
            // test domain has none, so a program of bin/ (its Main only returns) is made the entry,
            // loaded from bin/ itself rather than from xunit's shadow copy.
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.SetShadowCopyPath(Path.GetTempPath());
                // Runs only when no entry assembly exists yet, so a host that already has one is
                // left as it is.
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Settings.Repo, "bin", "pDocCheckForGVTDDrivers.exe"));
            }
        }

        /// <summary>A fresh settings folder with the given settings, and a PDF to push.</summary>
        static string Prepare(string pdfName, params string[] settings)
        {
            // Pairs in settings are name then value, so an odd count throws on settings[i + 1];
            // Set runs after the configuration file is written.
            Settings.Reset();
            new pDocDuoConfigurationData.ConfigurationData().CreateConfigurationFile();
            for (int i = 0; i < settings.Length; i += 2) Settings.Set(settings[i], settings[i + 1]);
            // Deleting Work and Storage lets Files and the later asserts see only what this test
            // produced.
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
            if (Directory.Exists(Storage)) Directory.Delete(Storage, true);
            Directory.CreateDirectory(Work);
            return MakePdf(Path.Combine(Work, pdfName + ".pdf"));
        }

        /// <summary>
        /// With a password it becomes the user password, with "owner" as owner password, 128-bit
        /// standard encryption and printing, fill-in and content changes allowed.
        /// </summary>
        static string MakePdf(string path, string password = null)
        {
            var document = new iTextSharp.text.Document();
            using (var file = new FileStream(path, FileMode.Create))
            {
                var writer = PdfWriter.GetInstance(document, file);
                if (password != null)
                    writer.SetEncryption(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes("owner"), PdfWriter.AllowPrinting | PdfWriter.AllowFillIn | PdfWriter.AllowModifyContents, PdfWriter.STANDARD_ENCRYPTION_128);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("Consent form"));
                // Closing the document inside the using writes the PDF out before the stream is
                // disposed.
                document.Close();
            }
            return path;
        }

        /// <summary>Starts the originator as Program does: a new form, shown (Load runs).</summary>
        static frmpDocManualOriginator Start()
        {
            frmpDocManualOriginator form = null;
            // Building and showing the form inside Ui.Run keeps the form owned by the thread every
            // later Ui.Run call uses.
            Ui.Run(() => { form = new frmpDocManualOriginator(); form.Show(); });
            return form;
        }

        static List<string> Browse(frmpDocManualOriginator form, string pdf)
        {
            // The prompt titled "Select a file" gets the PDF path and every other prompt OK; the
            // returned texts let callers assert on refusals.
            return Ui.Run(() => Ui.Click(form, "btnDocBrowse"), t => t == "Select a file" ? pdf : "OK");
        }

        /// <summary>Adds the PDF with Browse, types the operator text and presses Push.</summary>
        static List<string> Push(frmpDocManualOriginator form, string pdf, Func<string, string> answer = null)
        {
            // Browse first, so the pushed PDF is the newly listed document.
            Browse(form, pdf);
            return Ui.Run(() =>
            {
                // The operator text shows up in the stored name, e.g.
                // Consent-Ann-D20240101T101010.pdf.
                Ui.Control<TextBox>(form, "txtAddOperatorName").Text = "Ann";
                Ui.Click(form, "btnPushDoc");
            }, answer);
        }

        static ListViewItem Row(frmpDocManualOriginator form)
        {
            ListViewItem row = null;
            // Null when the list view is empty, which the Confirm test uses to prove rows were
            // removed.
            Ui.Run(() => row = Ui.Control<ListView>(form, "lvwDocuments").Items.Cast<ListViewItem>().FirstOrDefault());
            return row;
        }

        /// <summary>Lets the originator's UI thread run until its first row is finished.</summary>
        static ListViewItem Finished(frmpDocManualOriginator form)
        {
            // Polls for at most 20 seconds, pumping the UI for 200 ms each pass so status replies
            // from the signer get handled.
            var end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                // A "Print a copy" prompt is answered No so finishing does not stop on printing;
                // other prompts get OK.
                Ui.Run(() => Ui.Pump(200), t => t.StartsWith("Print a copy") ? "No" : "OK");
                var row = Row(form);
                // A row still out for signing keeps another color, so only Green, Yellow or Red
                // ends the wait.
                if (row != null && (row.BackColor == Green || row.BackColor == Yellow || row.BackColor == Red)) return row;
            }
            throw new TimeoutException("the row was not finished");
        }

        static void Close(frmpDocManualOriginator form)
        {
            // Every prompt, including any close confirmation, is answered Yes so the form really
            // closes.
            Ui.Run(() => form.Close(), t => "Yes");
        }

        /// <summary>Starts the originator beside a fake signer, runs the action on its UI thread, closes it.</summary>
        static void Started(Action<frmpDocManualOriginator> action, Func<string, string> answer = null)
        {
            // The signer outlives the form: Close runs in finally before the using disposes the
            // FakeSigner, even when the action throws.
            using (new FakeSigner())
            {
                var form = Start();
                try { Ui.Run(() => action(form), answer); }
                finally { Close(form); }
            }
        }

        static string[] Files(params string[] folder)
        {
            string path = Path.Combine(Storage, Path.Combine(folder));
            // A folder that was never created gives an empty array, so Assert.Single fails rather
            // than throwing.
            return Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).ToArray() : new string[0];
        }

        /// <summary>The next command the originator sent the signer other than APPNAME, split on '~'.</summary>
        static string[] Sent(FakeSigner signer)
        {
            string message;
            // APPNAME queries come before pushes; skipping them leaves the command itself, e.g.
            // eight '~'-separated fields for a push.
            do { message = signer.Next(); } while (message == "APPNAME");
            return message.Split('~');
        }

        /// <summary>What the signer leaves beside the document when it is done.</summary>
        static void SignerSaved(string pushedPdf, string signed)
        {
            // DocumentSigned is 1 for a signed document and 0 for an unsigned one in the tests
            // below.
            File.WriteAllText(Path.ChangeExtension(pushedPdf, ".xml"), "<pDocSignerDuo><DocumentSigned>" + signed + "</DocumentSigned></pDocSignerDuo>");
        }

        [Fact]
        public void StartShowsTheDefaultDocumentAndTheNamingFieldsTheSettingsAskFor()
        {
            // Default settings: the sample document is selected, the operator text box is shown
            // and the name group is hidden.
            Prepare("unused");
            string first = null;
            bool operatorText = false, nameFields = true;
            Started(form =>
            {
                first = Ui.Control<ListBox>(form, "lstDocuments").SelectedItem.ToString();
                operatorText = Ui.Control<TextBox>(form, "txtAddOperatorName").Visible;
                nameFields = Ui.Control<GroupBox>(form, "grpFieldRequired").Visible;
            });
            Assert.Equal("pDoc Signer Duo Sample Document", first);
            Assert.True(operatorText);
            Assert.False(nameFields);

            // FileNamingOption 2 shows the name group, the labels take their configured text plus
            // a colon, and the last name box stays hidden.
            Prepare("unused", "FileNamingOption", "2", "FirstNameLabel", "Patient", "RoomNumberLabel", "Room");
            string firstLabel = null, roomLabel = null;
            bool lastName = true;
            Started(form =>
            {
                nameFields = Ui.Control<GroupBox>(form, "grpFieldRequired").Visible;
                firstLabel = Ui.Control<Label>(form, "lblFirstName").Text;
                roomLabel = Ui.Control<Label>(form, "lblRoomNumber").Text;
                lastName = Ui.Control<TextBox>(form, "txtLastName").Visible;
            });
            Assert.True(nameFields);
            Assert.Equal("Patient:", firstLabel);
            Assert.Equal("Room:", roomLabel);
            Assert.False(lastName);
        }

        [Fact]
        public void BrowseAddsAPdfToTheListAndTheSettingsAndRightClickRemovesIt()
        {
            // Consent is the valid PDF; Locked and Con~sent are each refused for their own reason.
            string pdf = Prepare("Consent");
            string readOnly = MakePdf(Path.Combine(Work, "Locked.pdf"));
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            string tilde = MakePdf(Path.Combine(Work, "Con~sent.pdf"));
            using (var signer = new FakeSigner())
            {
            var form = Start();

            Browse(form, pdf);
            // Browse writes the added path into the first Document element of the configuration
            // file.
            Assert.Equal(pdf, XDocument.Load(Settings.ConfigFile).Descendants("Document").First().Value);
            // Read-only, '~' in the name and a duplicate are each refused with a prompt, and none
            // reaches the list.
            Assert.Contains(Browse(form, readOnly), t => t.StartsWith("The selected PDF file is read-only"));
            Assert.Contains(Browse(form, tilde), t => t.Contains("special character ~"));
            Assert.Contains(Browse(form, pdf), t => t.Contains("already exists in the document list"));
            string[] listed = null;
            Ui.Run(() => listed = Ui.Control<ListBox>(form, "lstDocuments").Items.Cast<object>().Select(i => i.ToString()).ToArray());
            // Only Consent was added, placed before the sample document.
            Assert.Equal(new[] { "Consent", "pDoc Signer Duo Sample Document" }, listed);

            var texts = Ui.Run(() =>
            {
                var list = Ui.Control<ListBox>(form, "lstDocuments");
                Rectangle item = list.GetItemRectangle(0);
                // Right mouse down over the first item selects it, so the context menu's remove
                // item acts on Consent.
                Ui.Call(form, "lstDocuments_MouseDown", list, new MouseEventArgs(MouseButtons.Right, 1, item.X + 2, item.Y + 2, 0));
                ((ToolStripItem)Ui.Field(form, "_removeDocumentFromList")).PerformClick();
                listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
            }, t => "Yes");
            Assert.Contains(texts, t => t.StartsWith("Do you want to remove the document from the list"));
            // The removal also drops Consent's path from the settings, leaving only the sample
            // document.
            Assert.Equal(new[] { "pDoc Signer Duo Sample Document" }, listed);
            Assert.Equal(new[] { "/usr/share\\pDoc Signer Duo\\Standard Forms\\pDoc Signer Duo Sample Document.pdf" }, XDocument.Load(Settings.ConfigFile).Descendants("Document").Select(d => d.Value));
            // Clears the attribute so Work holds no read-only file when the next Prepare deletes
            // it.
            File.SetAttributes(readOnly, FileAttributes.Normal);
            Close(form);
            }
        }

        [Fact]
        public void PushSendsTheDocumentToTheSignerAndDoneFilesItAsSignedOrUnsigned()
        {
            // Two pushes of one PDF, answered DONE then FORMUNCHANGED, check both ways a finished
            // document is filed.
            string pdf = Prepare("Consent");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                string[] message = Sent(signer);
                // The push command has eight fields; only the path, the second and the last are
                // checked here.
                Assert.Equal(8, message.Length);
                string pushed = message[0];
                Assert.True(File.Exists(pushed));
                // Backslashes become slashes before taking the file name, since the pushed path
                // may use either separator.
                Assert.Equal("Consent.pdf", Path.GetFileName(pushed.Replace('\\', '/')));
                Assert.Equal(new[] { "True", "1" }, new[] { message[1], message[7] });

                // The signer's XML is written before the status, so it is in place when DONE is
                // handled.
                SignerSaved(pushed, "1");
                signer.Send("DONE");
                var row = Finished(form);
                Assert.Equal(Green, row.BackColor);
                string stored = Files("Signed").Single(f => f.EndsWith(".pdf"));
                // Stored name is the document name, the operator text and a D-date-T-time stamp,
                // e.g. Consent-Ann-D20240101T101010.pdf.
                Assert.Matches(@"^Consent-Ann-D\d{8}T\d{6}\.pdf$", stored);
                Assert.Contains(Path.ChangeExtension(stored, ".xml"), Files("Signed"));
                // The signed PDF also appears under Documents/Signed in the settings folder.
                Assert.True(File.Exists(Path.Combine(Settings.Folder, "Documents", "Signed", stored)));
                // The pushed copy is removed once filed.
                Assert.False(File.Exists(pushed));

                Push(form, pdf);
                pushed = Sent(signer)[0];
                SignerSaved(pushed, "0");
                // DocumentSigned 0 with FORMUNCHANGED files the document as unsigned with a Yellow
                // row.
                signer.Send("FORMUNCHANGED");
                Assert.Equal(Yellow, Finished(form).BackColor);
                Assert.Single(Files("Unsigned"), f => f.EndsWith(".pdf"));
                Close(form);
                // Closing the form ends the process named sytaNor.
                Assert.False(signer.Running);
            }
        }

        [Fact]
        public void CancelErrorAndTimeoutAreFiledInTheirFoldersWithARedRow()
        {
            string pdf = Prepare("Consent");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                // Runs three pushes in turn, one per outcome, each ending in a Red row and its own
                // folder.
                foreach (var outcome in new[] { "CANCEL", "ERROR", "TIMEDOUT" })
                {
                    Push(form, pdf);
                    Sent(signer);
                    if (outcome == "TIMEDOUT")
                    {
                        // Calls the timeout handler from a pool thread with null state, as a timer
                        // callback would; the originator then tells the signer "0".
                        ThreadPool.QueueUserWorkItem(s => Ui.Call(form, "OnSigningTimeout", new object[] { null }));
                        Assert.Equal(new[] { "0" }, Sent(signer));
                    }
                    else
                    {
                        signer.Send(outcome);
                    }
                    var row = Finished(form);
                    Assert.Equal(Red, row.BackColor);
                    // Clearing the rows makes Finished read the next push's row, not the one
                    // already Red.
                    Ui.Run(() => Ui.Control<ListView>(form, "lvwDocuments").Items.Clear());
                }
                // Each outcome filed exactly one document in its folder.
                Assert.Single(Files("Cancelled"));
                Assert.Single(Files("Error"));
                Assert.Single(Files("Timedout"));
                Close(form);
            }
        }

        [Fact]
        public void TerminateAsksEndsTheSessionFilesTheDocumentAndStopsTheTimeout()
        {
            string pdf = Prepare("Consent");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                Sent(signer);
                // The timer is read before terminating so its state can be checked after.
                var timer = (System.Threading.Timer)Ui.Field(form, "_timer");

                // Termination asks first; answering Yes goes on to end the session.
                var texts = Ui.Run(() => Ui.Click(form, "btnTerminateSigningSession"), t => "Yes");
                Assert.Contains(texts, t => t.StartsWith("This action will delete any signatures"));
                // The signer gets "0", the same command the timeout sends.
                Assert.Equal(new[] { "0" }, Sent(signer));
                var row = Row(form);
                Assert.Equal(Red, row.BackColor);
                Assert.EndsWith("(Terminated)", row.SubItems[0].Text);
                Assert.Single(Files("Terminated"));
                // Change throws ObjectDisposedException on a disposed timer, which shows the
                // timeout was stopped.
                Assert.Throws<ObjectDisposedException>(() => timer.Change(0, Timeout.Infinite));
                Close(form);
            }
        }

        [Fact]
        public void APushWhileTheSignerIsBusyIsRefused()
        {
            // HSAPP answers let a push go ahead, no answer lets it go ahead too, and TDAPP refuses
            // it.
            string pdf = Prepare("Consent");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                Sent(signer);
                signer.AppName = null;                  // no answer in time: taken as not busy
                Push(form, pdf);
                // The second push still asks APPNAME, and its command follows once the wait ends.
                Assert.Equal("APPNAME", signer.Next());
                Sent(signer);
                signer.AppName = "TDAPP";
                var texts = Push(form, pdf);
                // With TDAPP answered the push is refused with a prompt about the Tablet Display.
                Assert.Contains(texts, t => t.StartsWith("Connection with the Tablet Display could not be established"));
                Assert.Equal("APPNAME", signer.Next());
                // Nothing after APPNAME was sent, so the refused push never reached the signer.
                Assert.Empty(signer.Received);
                Close(form);
            }
        }

        [Fact]
        public void FieldDefinitionBesideThePdfOrByIdentifierAddsSignatureFieldsBeforeThePush()
        {
            // AddSignaturefields 1 turns on adding fields before the push.
            string pdf = Prepare("Consent", "AddSignaturefields", "1");
            // A definition named after the PDF, beside it in Work, gives Consent a Patient field.
            File.WriteAllText(Path.Combine(Work, "Consent.XML"), "<FieldDefinition><SignatureField Name=\"Patient\" Page=\"1\" Left=\"72\" Bottom=\"72\" Right=\"272\" Top=\"122\" /></FieldDefinition>");
            string byIdentifier = MakePdf(Path.Combine(Work, "Admission 2024.pdf"));
            string definitions = Path.Combine(Settings.Folder, "Field Definition Files");
            File.WriteAllText(Path.Combine(definitions, "admission.xml"), "<FieldDefinition><SignatureField Name=\"Witness\" Page=\"1\" Left=\"300\" Bottom=\"72\" Right=\"500\" Top=\"122\" /></FieldDefinition>");
            // Admission 2024 has no file beside it; its name contains the identifier Admission,
            // which points to admission.xml and a Witness field.
            File.WriteAllText(Path.Combine(Settings.Folder, "pDocUniqueIdentifiers.xml"), "<pDocUniqueIdentifierInformation><PDFDocument><PDFUniqueIdentifier>Admission</PDFUniqueIdentifier><FieldDefinitionFile>admission.xml</FieldDefinitionFile></PDFDocument></pDocUniqueIdentifierInformation>");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                foreach (var expected in new[] { new { Pdf = pdf, Field = "Patient" }, new { Pdf = byIdentifier, Field = "Witness" } })
                {
                    Push(form, expected.Pdf);
                    string[] message = Sent(signer);
                    // The seventh field of the command carries the added field name with a colon.
                    Assert.Equal(expected.Field + ":", message[6]);
                    var reader = new PdfReader(message[0].Replace('\\', '/'));
                    // The pushed copy holds exactly the one blank signature field from its
                    // definition.
                    Assert.Equal(new[] { expected.Field }, reader.AcroFields.GetBlankSignatureNames());
                    reader.Close();
                    // CANCEL finishes each push so the next one is accepted.
                    signer.Send("CANCEL");
                    Finished(form);
                }
                Close(form);
            }
        }

        [Fact]
        public void AProtectedPdfAsksForItsPasswordBeforeFieldsAreAdded()
        {
            Prepare("unused", "AddSignaturefields", "1");
            string pdf = MakePdf(Path.Combine(Work, "Private.pdf"), "secret");
            File.WriteAllText(Path.Combine(Work, "Private.XML"), "<FieldDefinition><SignatureField Name=\"Patient\" Page=\"1\" Left=\"72\" Bottom=\"72\" Right=\"272\" Top=\"122\" /></FieldDefinition>");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                string password = "wrong";
                Func<string, string> answer = t =>
                {
                    // Only the password prompt is filled in; every other prompt just gets OK.
                    var prompt = Application.OpenForms.OfType<pDocDuoAutomaticOriginator.SecureForm>().FirstOrDefault();
                    if (prompt == null) return "OK";
                    // The first try enters "wrong" and every later one "secret", so the
                    // incorrect-password prompt shows once before the push goes on.
                    Ui.Control<TextBox>(prompt, "txtSecurePassword").Text = password;
                    password = "secret";
                    return "OK";
                };
                var texts = Push(form, pdf, answer);
                Assert.Contains(texts, t => t.StartsWith("The password provided is incorrect"));
                string[] message = Sent(signer);
                var reader = new PdfReader(message[0].Replace('\\', '/'), Encoding.UTF8.GetBytes("secret"));
                // The pushed copy stays encrypted with the same password while gaining the Patient
                // field.
                Assert.True(reader.IsEncrypted());
                Assert.Equal(new[] { "Patient" }, reader.AcroFields.GetBlankSignatureNames());
                reader.Close();
                signer.Send("CANCEL");
                Finished(form);
                Close(form);
            }
        }

        [Fact]
        public void ASignedProtectedDocumentIsPrintedWithTheLongPasswordTheSignerSends()
        {
            // A 60-character password, sent after DONE and a '~', must reach the originator whole.
            string password = new string('p', 60);
            // DocumentPrintOption 3 has the originator print after DONE; output is counted in the
            // Personal PDF folder.
            Prepare("unused", "DocumentPrintOption", "3");
            string pdf = MakePdf(Path.Combine(Work, "Printed.pdf"), password);
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            // Counting files before the push lets the wait tell new output apart from earlier
            // output.
            int before = Directory.Exists(printed) ? Directory.GetFiles(printed).Length : 0;
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                string pushed = Sent(signer)[0];
                SignerSaved(pushed, "1");
                signer.Send("DONE~" + password);
                Assert.Equal(Green, Finished(form).BackColor);
                // The password after the '~' is kept in _openPwd.
                Assert.Equal(password, (string)Ui.Field(form, "_openPwd"));
                var end = DateTime.Now.AddSeconds(20);
                while ((Directory.Exists(printed) ? Directory.GetFiles(printed).Length : 0) == before && DateTime.Now < end) Thread.Sleep(250);
                Assert.True(Directory.GetFiles(printed).Length > before, "nothing came out of the virtual printer");
                Close(form);
            }
        }

        [Fact]
        public void ConfirmWritesFinishedRowsToTheActivityLogAndRemovesThem()
        {
            string pdf = Prepare("Consent");
            // The log is named by today's date; deleting it first lets Single find only this
            // test's activity.
            string log = Path.Combine(Settings.Folder, "ActivityLog." + DateTime.Now.ToString("yyyy-MM-dd") + ".xml");
            File.Delete(log);
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                Sent(signer);
                signer.Send("CANCEL");
                // The row text is kept to match the DocumentName the log records.
                string name = Finished(form).SubItems[0].Text;

                Ui.Run(() =>
                {
                    // Setting the box and clicking it selects every finished row before Confirm.
                    Ui.Control<CheckBox>(form, "chkboxSelectAll").Checked = true;
                    Ui.Click(form, "chkboxSelectAll");
                    Ui.Click(form, "btnConfirm");
                }, t => "Yes");
                // Confirmed rows leave the list.
                Assert.Null(Row(form));
                XNamespace ns = "http://www.talvatix.com/pDocProServer";
                var activity = XDocument.Load(log).Descendants(ns + "Activity").Single();
                // One Confirm activity names the confirmed document.
                Assert.Equal("Confirm", activity.Attribute("Type").Value);
                Assert.Equal(name, activity.Element(ns + "DocumentName").Value);
                Close(form);
            }
        }

        [Fact]
        public void CloseWithADocumentOutForSigningAsksAndThenStopsTheSigner()
        {
            string pdf = Prepare("Consent");
            using (var signer = new FakeSigner())
            {
                var form = Start();
                Push(form, pdf);
                string pushed = Sent(signer)[0];
                // The pen input option read at close is off, where each OS version keeps it.
                var penInput = new[] { Registry.ClassesRoot.CreateSubKey(@"VirtualStore\MACHINE\SOFTWARE\Wow6432Node\Topaz Systems, Inc.\GemView"), Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\Topaz Systems, Inc.\GemView") };
                try
                {
                    // EnablePenInput is set to 0 under both keys, so whichever key is read finds
                    // it off.
                    foreach (var key in penInput) key.SetValue("EnablePenInput", 0);

                    // Answering No to the close warning cancels the close: the form stays and the
                    // signer keeps running.
                    var texts = Ui.Run(() => form.Close(), t => "No");
                    Assert.Contains(texts, t => t.StartsWith("Closing the Originator will delete all entries"));
                    Assert.False(form.IsDisposed);
                    Assert.True(signer.Running);
                    // Even with pen input set off, Enable reads true while the session goes on.
                    Assert.True(new GemViewDisplay().Enable);   // the session goes on with the pen on

                    // Answering Yes closes the form, ends the signer and deletes the pushed copy.
                    Ui.Run(() => form.Close(), t => "Yes");
                    Assert.True(form.IsDisposed);
                    // Half a second lets the signer process exit before it is checked.
                    Thread.Sleep(500);
                    Assert.False(signer.Running);
                    Assert.False(File.Exists(pushed.Replace('\\', '/')));
                }
                finally
                {
                    // Removes the values and turns pen input back on so later tests start from the
                    // same state.
                    foreach (var key in penInput) key.DeleteValue("EnablePenInput", false);
                    new GemViewDisplay().Enable = true;
                }
            }
        }

        [Fact]
        public void StoredNamesTakeADailySerialAStampOrTheOperatorsChoiceWhenTheNameExists()
        {
            // The trailing slash lets file names be appended directly.
            string unsigned = Path.Combine(Storage, "Unsigned") + "/";
            string today = DateTime.Now.ToString("DyyyyMMdd", CultureInfo.InvariantCulture);
            Func<frmpDocManualOriginator, string, string> named = (form, stored) =>
                (string)Ui.Call(form, "UpdatePDFFileName", "D20240101T101010", "/x/Consent.pdf", stored, "DONE");

            // AppendDateAndTime 2 adds the date and a three-digit serial counted per day and name.
            Prepare("unused", "AppendDateAndTime", "2");
            Started(form =>
            {
                // No earlier file today gives serial 001.
                Assert.Equal("Consent-" + today + "-001", named(form, "Consent"));
                File.WriteAllText(unsigned + "Consent-" + today + "-007.pdf", "");
                File.WriteAllText(unsigned + "Other-D20000101-042.pdf", "");
                // Consent-today-007 exists, so the next is 008; the Other file of another name and
                // date is ignored.
                Assert.Equal("Consent-" + today + "-008", named(form, "Consent"));
            });

            // AppendDateAndTime 1 appends the stamp, replacing one already at the end of the name.
            Prepare("unused", "AppendDateAndTime", "1");
            Started(form =>
            {
                Assert.Equal("Consent-D20240101T101010", named(form, "Consent-D20231231T235959"));
                // Dx is not a D-date-T-time stamp, so Con-Dx is kept and the stamp is appended.
                Assert.Equal("Con-Dx-D20240101T101010", named(form, "Con-Dx"));
            });

            // AppendDateAndTime 0 keeps the name as it is, so an existing Consent.pdf in Unsigned
            // collides.
            Prepare("unused", "AppendDateAndTime", "0");
            // Prepare deleted Storage, so the folder is made before the colliding file is written.
            Directory.CreateDirectory(unsigned);
            File.WriteAllText(unsigned + "Consent.pdf", "");
            string kept = null, chosen = null;
            var texts = new List<string>();
            // Answering Yes to the collision keeps the name Consent.
            Started(form => kept = named(form, "Consent"), t => "Yes");
            // Answering No opens the file name dialog, whose first text box gets the new name.
            Started(form => chosen = named(form, "Consent"), t =>
            {
                texts.Add(t);
                var dialog = Application.OpenForms.OfType<pDocDuoAutomaticOriginator.frmFileName>().FirstOrDefault();
                if (dialog == null) return "No";
                Ui.Controls(dialog).OfType<TextBox>().First().Text = "Consent second";
                return "OK";
            });
            Assert.Equal("Consent", kept);
            Assert.Contains(texts, t => t.StartsWith("File with the specified name already exists"));
            Assert.Equal("Consent second", chosen);
        }
    }
}
