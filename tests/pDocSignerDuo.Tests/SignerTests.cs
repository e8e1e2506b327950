/*
 * These tests drive a PDFSigner form on the shared UI thread from Ui, after Configure has rebuilt
 * the settings folder and copied the installer's registry values from values.xml. Show repeats the
 * start-up sequence: it opens the pen display, sets private fields by reflection, shows the form
 * full-screen on the first screen and pumps messages. Send plays the originator: it opens the
 * reply pipe pDocNPIPE1 first, then writes to pDocNPIPE2 and pumps the UI thread while waiting for
 * the form to connect back. Dispose closes the form's listener before the form, so the next test
 * can take the pipe names. Tests in the "Settings folder" collection do not run in parallel,
 * because they share the folder and the registry key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using sytaNor;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The signer (sytaNor) on its idle screen: the form set up as Program sets it up, the idle
    /// screen each IdleDisplayType selects, and the command pipe (pDocNPIPE2 in, pDocNPIPE1 out)
    /// as an originator uses it. No other signer may be running: it would take the pipes.
    /// </summary>
    [Collection("Settings folder")]
    public class SignerTests : IDisposable
    {
        /// <summary>
        /// Set only by Start; it stays null in tests that never start the form, and Dispose skips
        /// those.
        /// </summary>
        PDFSigner form;

        /// <summary>A fresh settings folder with the given Signer settings, and the product's
        /// registry values as the installer writes them.</summary>
        internal static void Configure(params string[] pairs)
        {
            // Each call starts from a reset settings folder, and the assert fails the test if the
            // configuration file cannot be created.
            Settings.Reset();
            Assert.True(new pDocDuoConfigurationData.ConfigurationData().CreateConfigurationFile());
            // Pairs alternate name and value: ("IdleDisplayType", "2", "TimeSpan", "400") sets two
            // settings, and an odd count reads past the end of the array.
            for (int i = 0; i < pairs.Length; i += 2) Settings.Set(pairs[i], pairs[i + 1]);
            string values = Path.Combine(Settings.Repo, "Resources", "Registry", "LocalMachine", "software", "pdoc signer duo", "values.xml");
            // CreateSubKey opens the key or creates it, so this writes under HKEY_LOCAL_MACHINE
            // and needs the rights to do so.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\pDoc Signer Duo"))
            {
                // Each value element becomes a registry string named by its name attribute, with
                // the element's text as its data.
                foreach (var value in XDocument.Load(values).Root.Elements("value"))
                    key.SetValue((string)value.Attribute("name"), value.Value);
            }
        }

        /// <summary>
        /// Reads back what Configure wrote, so label assertions compare against the same registry
        /// values.
        /// </summary>
        static string Installed(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\pDoc Signer Duo"))
                return (string)key.GetValue(name);
        }

        /// <summary>
        /// Keeps the form in the field so Get, StopListening and Dispose act on it.
        /// </summary>
        PDFSigner Start()
        {
            return form = Show();
        }

        /// <summary>
        /// Opens the pen display and shows the form as Program.StartHomeScreen does; settings sets
        /// the other fields Program passes.
        /// </summary>
        internal static PDFSigner Show(Action<PDFSigner> settings = null)
        {
            // Assigned inside the lambda; Ui.Run blocks until the lambda finishes, so it is set by
            // the return.
            PDFSigner shown = null;
            Ui.Run(() =>
            {
                SigUtil.Utilities.CreateAutoContextGemView();
                SigUtil.Utilities.GemView.Open();
                shown = new PDFSigner();
                // These defaults are set before the settings callback, so the callback can
                // overwrite any of them, and all are set before Show raises Load.
                Ui.SetField(typeof(PDFSigner), shown, "_tabletDisplayName", new SigUtil.PenDisplay().ManfacturerName);
                Ui.SetField(typeof(PDFSigner), shown, "_ScreenNum", 0);
                Ui.SetField(typeof(PDFSigner), shown, "_configurationFilePath", Settings.ConfigFile);
                settings?.Invoke(shown);
                shown.FormBorderStyle = FormBorderStyle.None;
                shown.StartPosition = FormStartPosition.Manual;
                // Fills the working area of the first screen, borderless and placed manually.
                shown.Bounds = Screen.AllScreens[0].WorkingArea;
                shown.Show();
                // Gives timers and posted messages from loading 300 ms to run before tests inspect
                // the form.
                Ui.Pump(300);
            });
            return shown;
        }

        /// <summary>
        /// Reads a private field on the UI thread; for a reference type T it gives null when no
        /// field has that name.
        /// </summary>
        T Get<T>(string field)
        {
            T value = default(T);
            Ui.Run(() => value = (T)Ui.Field(form, field));
            return value;
        }

        /// <summary>
        /// Writes one command to pDocNPIPE2 as an originator does and returns the status sent
        /// back on pDocNPIPE1 within the wait, or null; the UI thread runs meanwhile.
        /// </summary>
        static string Send(string command, int waitMilliseconds = 3000)
        {
            // The reply server exists before the command is written, so the form's reply has a
            // pipe to connect to; Asynchronous is needed for BeginWaitForConnection.
            using (var reply = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                IAsyncResult connected = reply.BeginWaitForConnection(null, null);
                using (var client = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out))
                {
                    // Throws TimeoutException after 5 s if nothing is listening on pDocNPIPE2.
                    client.Connect(5000);
                    // Disposing the client after the write closes the pipe, which ends the command
                    // for the reader.
                    byte[] bytes = Encoding.UTF8.GetBytes(command);
                    client.Write(bytes, 0, bytes.Length);
                }
                // While waiting, the UI thread processes messages in 100 ms turns so the form's
                // timers and invokes run; after the wait, 300 ms more are pumped either way.
                var end = DateTime.Now.AddMilliseconds(waitMilliseconds);
                while (!connected.IsCompleted && DateTime.Now < end) Ui.Run(() => Ui.Pump(100));
                Ui.Run(() => Ui.Pump(300));
                // No connection within the wait gives null; Send("0", 1000) relies on this.
                if (!connected.IsCompleted) return null;
                reply.EndWaitForConnection(connected);
                var text = new MemoryStream();
                // CopyTo reads until the form closes its end of the pipe.
                reply.CopyTo(text);
                return Encoding.UTF8.GetString(text.ToArray());
            }
        }

        /// <summary>Closes the form's listener (it would outlive the form in this process).</summary>
        void StopListening()
        {
            // Two passes 300 ms apart: whatever server the field holds at each pass is disposed,
            // so one the form opened after the first disposal is closed too.
            for (int i = 0; i < 2; i++)
            {
                (Ui.Field(form, "_pipeServer") as NamedPipeServerStream)?.Dispose();
                Thread.Sleep(300);
            }
        }

        public void Dispose()
        {
            if (form == null) return;
            StopListening();
            // The listener goes first; the form is closed only if a test has not already closed
            // it.
            Ui.Run(() => { if (!form.IsDisposed) form.Close(); });
        }

        [Fact]
        public void IdleScreenType1ShowsTheLogoProductNameVersionAndCopyright()
        {
            Configure("IdleDisplayType", "1");
            Start();

            Ui.Run(() =>
            {
                Assert.NotNull(Ui.Control<PictureBox>(form, "picBoxLogo").Image);
                Assert.True(Ui.Control<PictureBox>(form, "picBoxLogo").Visible);
                Assert.Equal("pDoc Signer Duo", Ui.Control<Label>(form, "lblAppName").Text);
                // The label must read "Version " followed by the registry value.
                Assert.Equal("Version " + Installed("Version"), Ui.Control<Label>(form, "lblversion").Text);
                Assert.Equal(Installed("Copyright"), Ui.Control<Label>(form, "lblCopryRight").Text);
                Assert.True(Ui.Control<Label>(form, "lblCopryRight").Visible);
                Assert.False(Ui.Control<AxWMPLib.AxWindowsMediaPlayer>(form, "axWindowsMediaPlayer1").Visible);
            });
        }

        [Fact]
        public void IdleScreenType2ShowsTheImagesInTurnEveryTimeSpan()
        {
            // TimeSpan 400 sets a 400 ms slide interval.
            Configure("IdleDisplayType", "2", "TimeSpan", "400");
            Start();
            var picture = Ui.Control<PictureBox>(form, "picBoxLogo");
            var shown = new System.Collections.Generic.List<System.Drawing.Image>();
            var indexes = new System.Collections.Generic.HashSet<int>();

            // Twelve 100 ms pumps cover about 1.2 s, which is three intervals of 400 ms.
            for (int i = 0; i < 12; i++)
            {
                Ui.Run(() =>
                {
                    // Images are compared by reference, so each distinct Image object is counted
                    // once.
                    if (!shown.Contains(picture.Image)) shown.Add(picture.Image);
                    indexes.Add((int)Ui.Field(form, "_selected"));
                    Ui.Pump(100);
                });
            }

            Assert.DoesNotContain(null, shown);
            Assert.True(shown.Count >= 3, shown.Count + " images shown");   // first, second, first again
            // Only indexes 0 and 1 appear, so the show cycles between two images.
            Assert.Equal(new[] { 0, 1 }, indexes.OrderBy(i => i));
            Assert.Equal(400, Get<System.Windows.Forms.Timer>("timerSlideShow").Interval);
        }

        [Fact]
        public void IdleScreenType2WithoutImagesGivesItsMessageAndWithoutAFolderEnds()
        {
            Configure("IdleDisplayType", "2");
            Start();
            // A folder that has the Standard Images\GV10L subfolder but no image files in it.
            string empty = Path.Combine(Path.GetTempPath(), "pDocSignerNoImages");
            Directory.CreateDirectory(Path.Combine(empty, "Standard Images", "GV10L"));
            string missing = Path.Combine(Path.GetTempPath(), "pDocSignerNoFolder", "");
            string status = null;

            // The path is given with a trailing separator.
            Settings.Set("ImageFolderPath", empty + Path.DirectorySeparatorChar);
            // DisplayHomeScreen is called by reflection, and its return value is the status
            // string.
            Ui.Run(() => status = (string)Ui.Call(form, "DisplayHomeScreen"));
            Assert.Equal("Unable to complete the operation. Could not find any image in the specified path.", status);

            // "1": LoadHomeScreen ends the program without a message.
            Settings.Set("ImageFolderPath", missing + Path.DirectorySeparatorChar);
            Ui.Run(() => status = (string)Ui.Call(form, "DisplayHomeScreen"));
            Assert.Equal("1", status);
        }

        [Fact]
        public void IdleScreenType3PlaysTheFirstVideoInALoop()
        {
            Configure("IdleDisplayType", "3");
            // The file holds text, not video; the test checks only the player's URL, loop mode and
            // stretch.
            File.WriteAllText(Path.Combine(Settings.Folder, "Idle Display", "Video", "welcome.mp4"), "video");
            Start();

            Ui.Run(() =>
            {
                var player = Ui.Control<AxWMPLib.AxWindowsMediaPlayer>(form, "axWindowsMediaPlayer1");
                Assert.True(player.Visible);
                Assert.EndsWith("welcome.mp4", player.URL);
                Assert.True(player.settings.getMode("loop"));
                Assert.True(player.stretchToFit);
                Assert.False(Ui.Control<PictureBox>(form, "picBoxLogo").Visible);
            });
        }

        [Fact]
        public void IdleScreenType0EndsTheProgram()
        {
            Configure("IdleDisplayType", "0");
            // The signer runs as a child process through the executable that hosts this test, with
            // MONO_IOMAP set to all for Mono's path handling.
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + Path.Combine(Settings.Repo, "bin", "sytaNor.exe") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (var signer = Process.Start(start))
            {
                // Waits up to 30 s and kills a signer that is still running, so it holds no pipes,
                // before asserting.
                bool ended = signer.WaitForExit(30000);
                if (!ended) signer.Kill();
                Assert.True(ended);
                Assert.Equal(0, signer.ExitCode);   // it ends itself, not by killing every sytaNor
            }
        }

        [Fact]
        public void AppNameOnTheIdleScreenIsAnsweredHSAPP()
        {
            Configure("IdleDisplayType", "1");
            Start();

            Assert.Equal("HSAPP", Send("APPNAME"));
        }

        [Fact]
        public void ZeroKeepsTheIdleScreenAndTheListener()
        {
            Configure("IdleDisplayType", "1");
            Start();

            // "0" gets no reply within 1 s.
            Assert.Null(Send("0", 1000));
            Ui.Run(() =>
            {
                Assert.True(Ui.Control<Panel>(form, "pnlHomeScreen").Visible);
                Assert.False(Ui.Control<ToolStrip>(form, "toolStrip3").Visible);
                Assert.False((bool)Ui.Field(form, "_SigningScreen"));
            });
            // The listener still answers after "0".
            Assert.Equal("HSAPP", Send("APPNAME"));
        }

        [Fact]
        public void EmptyOrInvalidCommandsLeaveTheListenerListening()
        {
            Configure("IdleDisplayType", "1");
            Start();

            // Each ignored command is followed by APPNAME, to show the listener still answers.
            Assert.Null(Send("", 1000));
            Assert.Equal("HSAPP", Send("APPNAME"));
            Assert.Null(Send("a~b", 1000));
            Assert.Equal("HSAPP", Send("APPNAME"));
        }

        [Fact]
        public void APushLongerThanOneReadIsReadWhole()
        {
            Configure("IdleDisplayType", "1");
            Start();
            // The file name alone is over 900 characters, so the command is longer than one read.
            string missing = Path.Combine(Path.GetTempPath(), new string('x', 900) + ".pdf");

            // Understood as a push, the missing file is refused; cut at 800 bytes it was ignored.
            Assert.Equal("ERROR", Send(missing + "~TRUE~GemView 10 Tablet Display~0000000001~0~0~~1", 15000));
            Assert.Equal("HSAPP", Send("APPNAME"));
        }

        [Fact]
        public void ClosingTheSigningScreenDeletesTheTempCopyAndRepliesError()
        {
            Configure("IdleDisplayType", "1");
            Start();
            // The signing screen's state as a push leaves it: the temp copy of the document, named
            // as OpenPDFFile names it.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pDoc Signer Duo")).FullName;
            // TickCount makes the name unlikely to match a leftover file.
            string temp = Path.Combine(folder, "Consent" + Environment.TickCount + ".tmp");
            File.WriteAllText(temp, "%PDF-1.4");
            Ui.Run(() =>
            {
                // Fields are set on the UI thread, as if a push had opened the signing screen.
                Ui.SetField(typeof(PDFSigner), form, "_SigningScreen", true);
                Ui.SetField(typeof(PDFSigner), form, "_pdfFile", temp);
            });
            // The form's listener is closed first, as Dispose does.
            StopListening();

            // The reply server is opened before Close, so the ERROR reply sent while closing can
            // connect.
            using (var reply = new NamedPipeServerStream("pDocNPIPE1", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                IAsyncResult connected = reply.BeginWaitForConnection(null, null);
                Ui.Run(() => form.Close());
                // Fails if the form has not connected within 10 s.
                Assert.True(connected.AsyncWaitHandle.WaitOne(10000));
                reply.EndWaitForConnection(connected);
                var text = new MemoryStream();
                reply.CopyTo(text);
                Assert.Equal("ERROR", Encoding.UTF8.GetString(text.ToArray()));   // the originator learns the session ended
            }
            // Closing removed the temp copy, and the form is disposed.
            Assert.False(File.Exists(temp));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AnEarlierRegistryObjectCollectedLeavesTheNextOneSavingAndReading()
        {
            // With no pairs, this only resets the settings and writes the registry values.
            Configure();
            // The object of an earlier push, no longer referenced, collected while the next one is in use.
            new Action(() => new UpdateRegistry().GetRegistryValues())();
            var registry = new UpdateRegistry();
            // Collects it and runs its finalizer while the second object is still in use.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            var values = registry.GetRegistryValues();
            values["Model Name"] = "Pen display";
            registry.SetRegistryValues(values);
            Assert.Equal("Pen display", registry.GetRegistryValues()["Model Name"]);
        }
    }
}
