/*
 * Drives the administrator form inside the test process and checks what it shows, what it writes
 * to the configuration and identifier XML files, the folders it creates and the registry values it
 * sets. Every test resets the shared settings folder first, starts the form through Start so that
 * Load runs, acts on named controls, and closes every form it starts. Actions are passed with a
 * function that maps each shown text to the answer to give, and the returned texts are asserted on
 * where messages matter.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using pDocDuoAdministrator;
using TopazTabletCapture;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The shared collection stops xUnit from running these tests in parallel with the other
    /// classes that reset and read the same settings folder and registry keys.
    /// </summary>
    [Collection("Settings folder")]
    public class AdministratorTests
    {
        /// <summary>Starts the administrator as Program does: a new form, shown (Load runs).</summary>
        static frmpDocAdministrator Start()
        {
            // Declared outside the lambda so that the form built inside it can be handed back to
            // the test.
            frmpDocAdministrator form = null;
            Ui.Run(() => { form = new frmpDocAdministrator(); form.Show(); });
            return form;
        }

        static string Text(frmpDocAdministrator form, string control)
        {
            string text = null;
            // The control is looked up by name under the form, and its text is copied into a local
            // for the same reason as in Start.
            Ui.Run(() => text = Ui.Control<Control>(form, control).Text);
            return text;
        }

        /// <summary>Brings the tab holding the control to the front, as the user does.</summary>
        static void ShowTabOf(Control control)
        {
            // Walks up the parent chain to the nearest TabPage and selects it in the TabControl
            // above it; for a control under no TabPage the walk reaches null and the loop throws
            // NullReferenceException.
            var page = control.Parent;
            while (!(page is TabPage)) page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
        }

        static void Close(frmpDocAdministrator form)
        {
            Ui.Run(() => form.Close());
        }

        [Fact]
        public void LoadShowsTheSettingsOfTheFileCreatedWithItsDefaults()
        {
            // Reset deletes ConfigurationData.xml, so a file found after Start was written by the
            // form's Load, and the two boxes are compared with what it wrote.
            Settings.Reset();
            var form = Start();

            Assert.True(File.Exists(Settings.ConfigFile));
            Assert.Equal(Settings.Get("SigningSessionTimeOutInMinutes"), Text(form, "txtSigningSessionTimeOut"));
            Assert.Equal(Settings.Get("InputFolderPath"), Text(form, "txtInputFolder"));
            Close(form);
        }

        [Fact]
        public void ApplyAndOkSaveChangedValuesThatShowAgainAfterARestart()
        {
            Settings.Reset();
            // Reset points USERPROFILE at a temp folder, so this path lies under it; deleting it
            // first makes the save ask whether to create the folder, and the answer function says
            // Yes.
            string storage = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "Documents", "pDoc Signer Duo");
            if (Directory.Exists(storage)) Directory.Delete(storage, true);
            var form = Start();
            var folders = new[] { "StorageFolderPath", "ImageFolderPath" };
            var savedFolders = folders.Select(Settings.Get).ToArray();
            // Both folder settings already end in one backslash, so the two saves below can be
            // checked for adding no second one.
            Assert.All(savedFolders, f => Assert.EndsWith(@"\", f));
            var texts = Ui.Run(() =>
            {
                // 3 is below the 5 to 720 range asserted in the refusal test, so only the second
                // Apply, with 45, can save.
                Ui.Control<TextBox>(form, "txtSigningSessionTimeOut").Text = "3";
                Ui.Click(form, "btnApply");
                Ui.Control<TextBox>(form, "txtSigningSessionTimeOut").Text = "45";
                Ui.Click(form, "btnApply");
            }, t => t.Contains("Do you want to create it") ? "Yes" : "OK");

            Assert.Contains(texts, t => t.StartsWith("Information updated successfully"));
            Assert.Equal(savedFolders, folders.Select(Settings.Get));   // kept as they are, one trailing backslash
            Assert.Equal("45", Settings.Get("SigningSessionTimeOutInMinutes"));
            Assert.Equal("0000ff", Settings.Get("InkColor"));   // written as hex digits, not a colour name
            Assert.True(Directory.Exists(Path.Combine(storage, "Signed")));

            // OK saves like Apply and then closes the form, which the IsDisposed check confirms.
            Ui.Run(() => { Ui.Control<TextBox>(form, "txtSigningSessionTimeOut").Text = "60"; Ui.Click(form, "btnOK"); });
            Assert.Equal("60", Settings.Get("SigningSessionTimeOutInMinutes"));
            Assert.Equal(savedFolders, folders.Select(Settings.Get));
            Assert.True(form.IsDisposed);

            // A fresh form reads the file again, so seeing 60 shows that the value was saved and
            // not just kept by the old form.
            var restarted = Start();
            Assert.Equal("60", Text(restarted, "txtSigningSessionTimeOut"));
            Close(restarted);
        }

        [Fact]
        public void SaveRefusesValuesOutOfRangeOrMissingAndSavesNothing()
        {
            Settings.Reset();
            var form = Start();
            // The file text is captured once, so the final comparison covers all refused cases
            // together.
            string before = File.ReadAllText(Settings.ConfigFile);
            var cases = new (string control, string value, string message)[]
            {
                ("txtSigningSessionTimeOut", "4", "Signing session timeout period should be between 5 and 720."),
                ("txtSigningSessionTimeOut", "721", "Signing session timeout period should be between 5 and 720."),
                ("txtSigningSessionTimeOut", "", "Signing session timeout period is either not specified or not in a correct format."),
                ("txtFieldLength", "51", "Length of text added to document name should be between 1 and 50."),
                ("txtScrollWidth", "16", "Scroll bar width should be between 17 and 85."),
                ("txtScrollWidth", "86", "Scroll bar width should be between 17 and 85."),
                ("txtInputFolder", "", "Input folder path is not specified. Please provide input folder path and try again."),
            };
            foreach (var c in cases)
            {
                var texts = Ui.Run(() =>
                {
                    // The scroll-width radio is on only for the scroll-width cases, and the other
                    // two options are set the same way every time, so only the box under test
                    // changes from case to case.
                    Ui.Control<RadioButton>(form, "rdoScrollWidth").Checked = c.control == "txtScrollWidth";
                    Ui.Control<CheckBox>(form, "chkAddOperatorText").Checked = true;
                    Ui.Control<RadioButton>(form, "rdoRequired").Checked = true;
                    var box = Ui.Control<TextBox>(form, c.control);
                    // The old text is restored after the click, so a refused value never carries
                    // into the next case.
                    string old = box.Text;
                    box.Text = c.value;
                    Ui.Click(form, "btnApply");
                    box.Text = old;
                });
                Assert.Contains(c.message, texts);
                Assert.DoesNotContain(texts, t => t.StartsWith("Information updated successfully"));
            }
            // The text is byte-for-byte unchanged, so no refused Apply wrote anything.
            Assert.Equal(before, File.ReadAllText(Settings.ConfigFile));
            Close(form);
        }

        [Fact]
        public void IdleDisplayTakesAnImageFolderAndCopiesAVideoIntoTheVideoFolder()
        {
            Settings.Reset();
            // Reset empties the Video folder; old.mp4 is written afterwards so that a replacement
            // can be told apart from an added file.
            string video = Path.Combine(Settings.Folder, "Idle Display", "Video");
            File.WriteAllText(Path.Combine(video, "old.mp4"), "old");
            string dir = Path.Combine(Path.GetTempPath(), "pDocAdminVideos");
            Directory.CreateDirectory(dir);
            string clip = Path.Combine(dir, "clip.mp4"), locked = Path.Combine(dir, "locked.mp4"), huge = Path.Combine(dir, "huge.mp4");
            File.WriteAllText(clip, "video");
            // A ReadOnly attribute left by an earlier run would make the write below fail, so it
            // is cleared first.
            if (File.Exists(locked)) File.SetAttributes(locked, FileAttributes.Normal);
            File.WriteAllText(locked, "video");
            File.SetAttributes(locked, FileAttributes.ReadOnly);
            // SetLength gives the file 524288001 bytes without writing content; the form is
            // expected to refuse it.
            using (var f = File.Create(huge)) f.SetLength(524288001);
            var form = Start();

            Ui.Run(() => Ui.Click(form, "btnBrowseImages"), t => dir);
            Assert.Equal(dir, Text(form, "txtImageFolderPath"));

            // The read-only file and the oversized file are each offered once, and both are
            // refused.
            var refused = Ui.Run(() => { Ui.Click(form, "btnBrowseVideo"); }, t => t == "Select a Video file" ? locked : "OK");
            refused.AddRange(Ui.Run(() => { Ui.Click(form, "btnBrowseVideo"); }, t => t == "Select a Video file" ? huge : "OK"));
            // Only old.mp4 is left, and the two refused attempts gave two texts each: the
            // chooser's and one answered OK.
            Assert.Equal(new[] { "old.mp4" }, Directory.GetFiles(video).Select(Path.GetFileName));
            Assert.Equal(4, refused.Count);

            // Accepting clip.mp4 removes old.mp4, and the matching content shows that the file was
            // copied and not only recorded.
            Ui.Run(() => Ui.Click(form, "btnBrowseVideo"), t => clip);
            Assert.Equal(new[] { "clip.mp4" }, Directory.GetFiles(video).Select(Path.GetFileName));
            Assert.Equal("video", File.ReadAllText(Path.Combine(video, "clip.mp4")));
            Close(form);
            // Only the huge file is removed; the other files are rewritten at the start of the
            // next run.
            File.Delete(huge);
        }

        [Fact]
        public void AddFieldsAddsListsAndDeletesIdentifierEntries()
        {
            Settings.Reset();
            string identifiers = Path.Combine(Settings.Folder, "pDocUniqueIdentifiers.xml");
            var form = Start();
            Func<string[]> listed = () => { string[] rows = null; Ui.Run(() => rows = Ui.Control<ListView>(form, "lstFielddefPairs").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()); return rows; };

            string definitions = Path.Combine(Settings.Folder, "Field Definition Files");   // the default folder
            // Each pair types an identifier, picks its file through the chooser and adds it; the
            // XML keeps only the file name, not the full path.
            foreach (var (id, file) in new[] { ("Consent-Form", "consent.xml"), ("Intake", "intake.xml") })
            {
                File.WriteAllText(Path.Combine(definitions, file), "<FieldDefinition />");
                Ui.Run(() =>
                {
                    Ui.Control<TextBox>(form, "txtuniqueIdentifier").Text = id;
                    Ui.Click(form, "btnBrowseFieldDefFile");
                    Ui.Click(form, "btnAdd");
                }, t => t == "Select a file" ? Path.Combine(definitions, file) : "OK");
            }
            var entries = XDocument.Load(identifiers).Descendants("PDFDocument")
                .Select(d => d.Element("PDFUniqueIdentifier").Value + "=" + d.Element("FieldDefinitionFile").Value);
            Assert.Equal(new[] { "Consent-Form=consent.xml", "Intake=intake.xml" }, entries);
            Assert.Equal(new[] { "Consent-Form", "Intake" }, listed());

            // An identifier is typed but no file is browsed for it, so Add is refused with exactly
            // one message.
            var noFile = Ui.Run(() => { Ui.Control<TextBox>(form, "txtuniqueIdentifier").Text = "Other"; Ui.Click(form, "btnAdd"); });
            Assert.Equal(new[] { "Field Definition File path cannot be empty. Please select it." }, noFile);

            Ui.Run(() =>
            {
                var list = Ui.Control<ListView>(form, "lstFielddefPairs");
                // The list's tab is brought forward, as a user would do before picking a row.
                ShowTabOf(list);
                list.Items[0].Selected = true;
                // The delete item of the context menu goes straight to the handler, and the
                // confirmation is answered Yes.
                Ui.Call(form, "contextMnuStrip_clicked", form, new ToolStripItemClickedEventArgs(Ui.Control<ToolStripItem>(form, "_deleteMnu")));
            }, t => "Yes");
            Assert.Equal(new[] { "Intake" }, XDocument.Load(identifiers).Descendants("PDFUniqueIdentifier").Select(e => e.Value));
            Assert.Equal(new[] { "Intake" }, listed());
            Close(form);
        }

        [Fact]
        public void ACustomScrollBarWidthIsWrittenToTheRegistry()
        {
            Settings.Reset();
            // Creates the WindowMetrics key if it is missing, so that OpenSubKey below cannot
            // return null on a fresh profile.
            Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop\WindowMetrics").Close();
            var form = Start();
            // The answer function accepts the create-folder prompt, dismisses the success message
            // with OK and answers Yes to any other question.
            var texts = Ui.Run(() =>
            {
                Ui.Control<RadioButton>(form, "rdoScrollWidth").Checked = true;
                Ui.Control<TextBox>(form, "txtScrollWidth").Text = "20";
                Ui.Click(form, "btnApply");
            }, t => t.Contains("Do you want to create it") ? "Yes" : t.StartsWith("Information") ? "OK" : "Yes");

            using (var key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop\WindowMetrics"))
                Assert.Equal("-300", key.GetValue("ScrollWidth"));
            Assert.Equal("20", Settings.Get("ScrollBarWidth"));
            Close(form);
        }

        [Fact]
        public void AboutShowsTheInstalledCopyrightAndVersionAndNothingWithoutThem()
        {
            Settings.Reset();
            // A 64-bit process (IntPtr.Size 8) uses the Wow6432Node path under Software; a 32-bit
            // one uses the plain path.
            string product = (IntPtr.Size == 8 ? @"Software\Wow6432Node\" : @"Software\") + "pDoc Signer Duo";
            Registry.LocalMachine.DeleteSubKeyTree(product, false);
            // With no product key, the form loads and closes without showing any text.
            var bare = Ui.Run(() => { var f = new frmpDocAdministrator(); f.Show(); f.Close(); });
            Assert.Empty(bare);

            using (var key = Registry.LocalMachine.CreateSubKey(product))
            {
                key.SetValue("Copyright", "Copyright (c) 2026");
                key.SetValue("Version", "3.1");
            }
            var form = Start();
            Assert.Equal("Copyright (c) 2026", Text(form, "lblCopyRight"));
            // The version label gets a "Version:" prefix with no space.
            Assert.Equal("Version:3.1", Text(form, "lblVersion"));
            Assert.Equal("pDoc Signer Duo", Text(form, "lblProductName"));
            Close(form);
            Registry.LocalMachine.DeleteSubKeyTree(product, false);
        }

        [Fact]
        public void ThePenDisplayIsSwitchedOnAtStart()
        {
            Settings.Reset();
            // The pen display is switched off before the form starts, so finding it on afterwards
            // shows that the form switched it on.
            new GemViewDisplay().Enable = false;
            var form = Start();
            // Half a second lets the form's start-up work run before the state is read.
            Ui.Run(() => Ui.Pump(500));
            Assert.True(new GemViewDisplay().Enable);
            Close(form);
        }
    }
}
