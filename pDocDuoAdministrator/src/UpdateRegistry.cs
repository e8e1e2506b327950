/*
 * Writes the current user's scroll bar width to the ScrollWidth value under Control
 * Panel\Desktop\WindowMetrics. The constructor opens that key for writing, along with a read-only
 * product key under HKEY_LOCAL_MACHINE, and the finalizer closes both keys.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace pDocDuoAdministrator
{
    class UpdateRegistry
    {
        string RegPath;
        RegistryKey rkey = null;
        RegistryKey rModeKey = null;
        string rProductPath = string.Empty;
        public UpdateRegistry()
        {
            // IntPtr.Size is 8 in a 64-bit process, and such a process reaches the 32-bit registry
            // view through the Wow6432Node path.
            if (IntPtr.Size == 8)
                rProductPath = "Software\\Wow6432Node\\pDoc Signer Duo";
            else
                rProductPath = "Software\\pDoc Signer Duo";

            rModeKey = Registry.LocalMachine.OpenSubKey(rProductPath, false);
            RegPath = "Control Panel\\Desktop\\WindowMetrics";
            rkey = Registry.CurrentUser.OpenSubKey(RegPath, true);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~UpdateRegistry()
        {
            if (rkey != null)
                rkey.Close();

            if(rModeKey!=null)
                rModeKey.Close();
        }

        /// <summary>
        /// Used to Update the scroll bar width in Windows Registry.
        /// </summary>
        /// <param name="ScrollWidth"></param>
        public void SetScrollWidth(string ScrollWidth)
        {
            // A key that failed to open stays null, so the write is skipped without any error.
            if (rkey != null)
            {
                rkey.SetValue("ScrollWidth", ScrollWidth);
            }
        }
  
    }
}
