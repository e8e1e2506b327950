using System;
using System.Windows.Forms;
using log4net.Config;

namespace pDocDuoManualOriginator
{
    static class Program
    {
        /// <summary>
        /// Configures log4net from the program's .config and runs the originator form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmpDocManualOriginator());
        }
    }
}
