using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The signer's side of the pipes: records each command written to pDocNPIPE2 (answering
    /// APPNAME with AppName, unless it is null) and sends statuses on pDocNPIPE1. A process named
    /// sytaNor (a copy of sleep) stands for the running signer the originators look up, start and
    /// end by name.
    /// </summary>
    sealed class FakeSigner : IDisposable
    {
        public readonly BlockingCollection<string> Received = new BlockingCollection<string>();
        public volatile string AppName = "HSAPP";
        readonly Process process;
        readonly Thread listener;
        volatile bool stopped;

        public FakeSigner()
        {
            // The originators end every process named sytaNor when they close; a real signer
            // running here would be ended and would also answer on the pipes.
            if (Process.GetProcessesByName("sytaNor").Length > 0)
                throw new InvalidOperationException("A process named sytaNor is running; close it before these tests.");
            EndLeftoverListeners();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pDocFakeSigner")).FullName;
            string named = Path.Combine(folder, "sytaNor");
            if (!File.Exists(named)) File.Copy("/bin/sleep", named);
            process = Process.Start(named, "600");
            listener = new Thread(Listen) { IsBackground = true };
            listener.Start();
        }

        void Listen()
        {
            while (!stopped)
            {
                using (var server = new NamedPipeServerStream("pDocNPIPE2", PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                {
                    var wait = server.BeginWaitForConnection(null, null);
                    while (!stopped && !wait.AsyncWaitHandle.WaitOne(100)) { }
                    if (stopped) return;
                    server.EndWaitForConnection(wait);
                    var message = new MemoryStream();
                    server.CopyTo(message);
                    string text = Encoding.UTF8.GetString(message.ToArray());
                    Received.Add(text);
                    if (text == "APPNAME" && AppName != null) Task.Run(() => Send(AppName));
                }
            }
        }

        public string Next(int seconds = 20)
        {
            string message;
            Assert.True(Received.TryTake(out message, seconds * 1000), "the signer received nothing");
            return message;
        }

        public void Send(string status)
        {
            using (var client = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out))
            {
                client.Connect(10000);
                byte[] bytes = Encoding.UTF8.GetBytes(status);
                client.Write(bytes, 0, bytes.Length);
                client.Flush();
            }
        }

        public bool Running { get { return !process.HasExited; } }

        /// <summary>
        /// A closed originator's listeners on pDocNPIPE1 outlive its form in this process and would
        /// take the next test's replies; each is ended with an empty reply.
        /// </summary>
        static void EndLeftoverListeners()
        {
            for (int i = 0; i < 20; i++)
            {
                using (var client = new NamedPipeClientStream(".", "pDocNPIPE1", PipeDirection.Out))
                {
                    try { client.Connect(100); }
                    catch (TimeoutException) { break; }
                }
            }
        }

        public void Dispose()
        {
            stopped = true;
            listener.Join(2000);
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            EndLeftoverListeners();
        }
    }
}
