using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using pDocDuoConfigurationData;
using SigUtil;

namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// Watches the input folder (MonitoringOption 1: when a file arrives, 2: every PollingTime
    /// seconds) and runs one signing session per PDF found there, one at a time: the PDF is
    /// pushed to the signer, then frmpDocAutoOriginator hosts the session.
    /// </summary>
    public static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        const string SIGNER_APP_NAME = "sytaNor";

        [STAThread]
        static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Monitor(new ConfigurationData().GetConfigurationData());
        }

        /// <summary>
        /// Runs the sessions for the PDFs in the input folder, now and whenever it changes (or
        /// every PollingTime seconds); never returns.
        /// </summary>
        public static void Monitor(Dictionary<string, object> settings)
        {
            // GetFullPath gives the folder as the file system spells it (the settings join with '\'),
            // which the watcher needs.
            string inputFolder = Path.GetFullPath(Environment.ExpandEnvironmentVariables(Setting(settings, "InputFolderPath")));
            Directory.CreateDirectory(inputFolder);
            int pollingMs = Setting(settings, "MonitoringOption") == "2" ? Math.Max(1, ToInt(Setting(settings, "PollingTime"))) * 1000 : Timeout.Infinite;
            AutoResetEvent folderChanged = new AutoResetEvent(true);
            FileSystemWatcher watcher = null;
            if (pollingMs == Timeout.Infinite)
            {
                watcher = new FileSystemWatcher(inputFolder, "*.pdf");
                watcher.Created += (s, e) => folderChanged.Set();
                watcher.Renamed += (s, e) => folderChanged.Set();
                watcher.Changed += (s, e) => folderChanged.Set();
                watcher.EnableRaisingEvents = true;
            }
            if (log.IsDebugEnabled) log.Debug("Main :: Monitoring " + inputFolder + (watcher != null ? " for new files" : " every " + pollingMs + " ms"));
            // A PDF is handled once while it stays in the folder: one its session left there is not
            // taken again; one whose push failed is tried again at the next change or poll.
            HashSet<string> handled = new HashSet<string>();
            while (true)
            {
                folderChanged.WaitOne(pollingMs);
                GC.KeepAlive(watcher);
                string pdfPath;
                while ((pdfPath = NextDocument(inputFolder, handled)) != null)
                {
                    if (!PushDocument(pdfPath, settings))
                    {
                        break;
                    }
                    handled.Add(pdfPath);
                    frmpDocAutoOriginator form = CreateOriginator(pdfPath, settings);
                    form.ShowDialog();
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// The oldest PDF in the folder not yet handled, once its size holds for a quarter second
        /// (no longer being written); null when there is none.
        /// </summary>
        public static string NextDocument(string inputFolder, HashSet<string> handled)
        {
            handled.RemoveWhere(path => !File.Exists(path));
            foreach (FileInfo file in new DirectoryInfo(inputFolder).GetFiles("*.pdf").OrderBy(f => f.CreationTimeUtc))
            {
                if (handled.Contains(file.FullName))
                {
                    continue;
                }
                long size = -1;
                for (int attempt = 0; attempt < 20; attempt++)
                {
                    file.Refresh();
                    if (file.Length > 0 && file.Length == size)
                    {
                        return file.FullName;
                    }
                    size = file.Length;
                    Thread.Sleep(250);
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the signer beside this program if it is not running, then sends it the PDF over
        /// pDocNPIPE2 as the manual originator does.
        /// </summary>
        public static bool PushDocument(string pdfPath, Dictionary<string, object> settings)
        {
            bool started = StartSigner();
            PenDisplay penDisplay = new PenDisplay();
            string pipeString = pdfPath + "~" + true.ToString() + "~" + penDisplay.ManfacturerName + "~" + penDisplay.UniqueID + "~" + ScreenNumber(settings, penDisplay) + "~" + Setting(settings, "OnScreenKeyboard") + "~~1";
            try
            {
                using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", "pDocNPIPE2", PipeDirection.Out))
                {
                    // A signer just started needs longer to open its pipe.
                    pipeClient.Connect((started ? 30 : 10) * 1000);
                    byte[] buffer = Encoding.UTF8.GetBytes(pipeString);
                    pipeClient.Write(buffer, 0, buffer.Length);
                    pipeClient.Flush();
                }
                if (log.IsDebugEnabled) log.Debug("PushDocument :: " + pipeString);
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) log.Debug("PushDocument :: EXCEPTION = " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts sytaNor.exe from this program's folder when no process of that name runs. Under
        /// Mono it runs through a copy of the runtime named sytaNor (as run.sh does), so that the
        /// programs find it by name. Returns true when it was started.
        /// </summary>
        static bool StartSigner()
        {
            if (Process.GetProcessesByName(SIGNER_APP_NAME).Length > 0)
            {
                return false;
            }
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string signerPath = Path.Combine(folder, SIGNER_APP_NAME + ".exe");
            if (Type.GetType("Mono.Runtime") == null)
            {
                Process.Start(signerPath);
                return true;
            }
            string runtimeCopy = Path.Combine(folder, "run", SIGNER_APP_NAME);
            if (!File.Exists(runtimeCopy))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(runtimeCopy));
                File.Copy(Process.GetCurrentProcess().MainModule.FileName, runtimeCopy);
            }
            Process.Start(runtimeCopy, "\"" + signerPath + "\"");
            return true;
        }

        static int ScreenNumber(Dictionary<string, object> settings, PenDisplay penDisplay)
        {
            // With the pen operated independently the screen comes from the settings, else from
            // the pen display (as in the manual originator).
            return Setting(settings, "OperatePenIndependently") == "1" ? ToInt(Setting(settings, "GVTDMonitorNumber")) : penDisplay.GetTDMonitorNumber();
        }

        /// <summary>
        /// A session form for the PDF with its fields set from the settings, as the manual
        /// originator reads them.
        /// </summary>
        public static frmpDocAutoOriginator CreateOriginator(string pdfPath, Dictionary<string, object> settings)
        {
            frmpDocAutoOriginator form = new frmpDocAutoOriginator();
            form._sentPDFPath = pdfPath;
            form._storageFolderPath = Setting(settings, "StorageFolderPath");
            form._storeSignDoc = Setting(settings, "StoreSignedDocument") == "1";
            form._auditXMLFiles = Setting(settings, "IncludeAuditXMLFiles") == "1";
            form._fileNamingOption = Setting(settings, "FileNamingOption") == "1" ? "1" : "2";
            form._firstNameLabel = Setting(settings, "FirstNameLabel");
            form._lastNameLabel = Setting(settings, "LastNameLabel");
            form._roomNumberLabel = Setting(settings, "RoomNumberLabel");
            form._stdDocumentName = Setting(settings, "StandardDocName");
            form._standardDocNameOption = Setting(settings, "StandardDocNameOption");
            form._addOperatorNameOption = Setting(settings, "AddOperatorNameOption");
            form._showTextOnFileName = Setting(settings, "ShowTextOnFileName");
            form._fileNamePosition = Setting(settings, "PositionInFileName");
            form._maxLength = ToInt(Setting(settings, "TextFldMaxLength"));
            form._appendDateTime = Setting(settings, "AppendDateAndTime") == "1";
            form._appendDateSerialNo = Setting(settings, "AppendDateAndTime") == "2";
            form._displayPushPDF = Setting(settings, "DisplayPushPDF");
            form._displayReceivedPDF = Setting(settings, "DisplayReceivedPDF");
            form._printOption = Setting(settings, "DocumentPrintOption");
            form._displayPrintDialog = Setting(settings, "DisplayPrintDialog") == "1";
            form._checkPrinterStatus = Setting(settings, "PrinterStatus") == "1";
            form._numCopiesToPrint = Setting(settings, "NumCopiesToPrint");
            form._showOperatorConfirmDialog = Setting(settings, "OperatorConfirmation") == "1";
            form._cancelledDoc = Setting(settings, "CancelledDocument") == "1";
            form._IdleScreenType = Setting(settings, "IdleDisplayType");
            form._disablePenInput = Setting(settings, "DisablePenInput") == "1";
            form._disGemviewWhenExiting = Setting(settings, "DisableGemViewWhenExiting") == "1";
            form._gvSelectedMonitorNumber = ToInt(Setting(settings, "GVTDMonitorNumber"));
            form._ScreenNumber = ScreenNumber(settings, new PenDisplay());
            return form;
        }

        static string Setting(Dictionary<string, object> settings, string name)
        {
            object value;
            return settings != null && settings.TryGetValue(name, out value) ? Convert.ToString(value) : string.Empty;
        }

        static int ToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }
    }
}
