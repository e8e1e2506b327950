using System;
using System.Windows.Forms;
using log4net.Config;

namespace pDocDuoAdministrator
{
    static class Program
    {
        /// <summary>
        /// Configures log4net from the program's .config and runs the administrator form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmpDocAdministrator());
        }
    }
}
