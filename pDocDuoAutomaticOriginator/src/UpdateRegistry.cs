/*
 * Reads settings from the Windows registry and decrypts strings with a key taken from the
 * machine's current hardware profile. The constructor chooses the 32-bit or 64-bit registry paths
 * and opens the product keys and the pen-input key once; the finalizer closes them.
 * GetPenInputOption reads the already opened pen-input key. DecryptData and EncryptData derive the
 * same Triple DES key from the hardware profile GUID, so text encrypted on one hardware profile
 * decrypts only where that profile reports the same GUID.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;


using log4net;
using System.Reflection;


namespace pDocDuoAutomaticOriginator
{
    public class UpdateRegistry
    {


        #region Class Level Private Variables
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        string signerRegPath;
        string rProductPath;
        RegistryKey rsignerkey;
        RegistryKey rsignerAboutkey;
        RegistryKey rModeKey;
        RegistryKey rPenInputOptionKey;

        string _rPenInputOptionPath = string.Empty;
        #endregion Class Level Private Variables


        #region Constructor
        /// <summary>
        /// A 64-bit process (pointer size 8) uses the Wow6432Node branch so it finds the keys a
        /// 32-bit installer wrote. Any key that does not exist stays null, and the later readers
        /// check for null before use.
        /// </summary>
        public UpdateRegistry()
        {
            if (IntPtr.Size == 8)
            {
                rProductPath = @"Software\Wow6432Node\pDoc Signer Duo";
                signerRegPath = @"Software\Wow6432Node\pDoc Signer Duo";
            }
            else
            {
                rProductPath = @"Software\pDoc Signer Duo";
                signerRegPath = @"Software\pDoc Signer Duo";
            }

            rModeKey = Registry.LocalMachine.OpenSubKey(rProductPath, false);
            // Only the current-user key is opened writable; both machine keys are opened
            // read-only.
            rsignerkey = Registry.CurrentUser.OpenSubKey(signerRegPath, true);
            rsignerAboutkey = Registry.LocalMachine.OpenSubKey(signerRegPath, false);

            GetGemViewRegPath();

        }

        /// <summary>
        /// Closes only the keys that were actually opened, because a missing subkey leaves its
        /// field null.
        /// </summary>
        ~UpdateRegistry()
        {
            if (rsignerkey != null)
            {
                rsignerkey.Close();
            }
            if (rsignerAboutkey != null)
            {
                rsignerAboutkey.Close();
            }
            if (rModeKey != null)
            {
                rModeKey.Close();
            }
            if (rPenInputOptionKey != null)
            {
                rPenInputOptionKey.Close();
            }
        }


        #endregion

        #region DLL Imports for getting currend harware profile

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetCurrentHwProfile(IntPtr fProfile);

        #endregion

        #region Data Encryption/Decryption Using Hardware Profile ID as a key

        /// <summary>
        /// Expects Base64 text produced with the same useHashing flag and on the same hardware
        /// profile as EncryptData. Malformed Base64 throws a FormatException, and a wrong key
        /// usually surfaces as a CryptographicException from the PKCS7 padding check.
        /// </summary>
        public string DecryptData(String cipherString, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key2 = GetEncryptionKey();

            // With hashing, MD5 turns the GUID text into a 16-byte key, which Triple DES uses as a
            // two-key key. Without hashing, the raw UTF-8 bytes are used and must already be a
            // valid Triple DES key length.
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key2));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key2);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Returns false only when EnablePenInput holds 0. A missing key, a missing value or a
        /// value that is not an int all end in true, the last two through the catch block.
        /// </summary>
        public bool GetPenInputOption()
        {
            try
            {
                if (rPenInputOptionKey != null)
                {
                    int iResult = (int)rPenInputOptionKey.GetValue("EnablePenInput");
                    if (iResult == 0)
                        return false;
                    else
                        return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetPenInputOption :: EXCEPTION = " + ex.Message);
                }
                return true;
            }
        }

        /// <summary>
        /// Fills an unmanaged buffer with an HWProfile structure, asks the system for the current
        /// hardware profile and copies the result back. When the call fails, the returned string
        /// stays empty. The buffer is freed on both paths.
        /// </summary>
        private string GetEncryptionKey()
        {
            IntPtr htgFP = Marshal.AllocHGlobal(123);
            HWProfile hwProfileData = new HWProfile();
            Marshal.StructureToPtr(hwProfileData, htgFP, false);

            string sHWProfileGuid = String.Empty;
            if (GetCurrentHwProfile(htgFP))
            {
                Marshal.PtrToStructure(htgFP, hwProfileData);
                sHWProfileGuid = hwProfileData.szHwProfileGuid.ToString();
            }

            Marshal.FreeHGlobal(htgFP);
            return sHWProfileGuid;
        }

        /// <summary>
        /// Mirror of DecryptData: the UTF-8 bytes are encrypted in ECB mode with PKCS7 padding and
        /// returned as Base64.
        /// </summary>
        private string EncryptData(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            string key2 = GetEncryptionKey();

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key2));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key2);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Sets rPenInputOptionKey only when the OS major version is 6; on any other version the
        /// key stays null and GetPenInputOption returns true.
        /// </summary>
        private void GetGemViewRegPath()
        {
            try
            {
                int osMajor = System.Environment.OSVersion.Version.Major;
                int osMinor = System.Environment.OSVersion.Version.Minor;
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetGemViewRegPath :: OS major version = " + osMajor.ToString());
                }

                if (log.IsDebugEnabled)
                {
                    log.Debug("GetGemViewRegPath :: OS minor version = " + osMinor.ToString());
                }

                if (osMajor == 6)
                {
                    // Minor versions above 1 read the per-user virtualized copy of the machine key
                    // under ClassesRoot. For example, major 6 and minor 2 in a 64-bit process give
                    // the VirtualStore path with Wow6432Node. Minor 0 or 1 reads the real
                    // LocalMachine key.
                    if (osMinor > 1)
                    {
                        if (IntPtr.Size == 8)
                        {
                            _rPenInputOptionPath = @"VirtualStore\MACHINE\SOFTWARE\Wow6432Node\Topaz Systems, Inc.\GemView";
                        }
                        else
                        {
                            _rPenInputOptionPath = @"VirtualStore\MACHINE\SOFTWARE\Topaz Systems, Inc.\GemView";
                        }
                        rPenInputOptionKey = Registry.ClassesRoot.OpenSubKey(_rPenInputOptionPath, false);
                    }
                    else
                    {
                        if (IntPtr.Size == 8)
                        {
                            _rPenInputOptionPath = @"SOFTWARE\Wow6432Node\Topaz Systems, Inc.\GemView";
                        }
                        else
                        {
                            _rPenInputOptionPath = @"SOFTWARE\Topaz Systems, Inc.\GemView";
                        }
                        rPenInputOptionKey = Registry.LocalMachine.OpenSubKey(_rPenInputOptionPath, false);
                    }
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetGemViewRegPath :: EXCEPTION = " + ex.Message);
                }
            }
        }

        #endregion  


    }
}
