/*
 * Keeps per-user settings and certificate details in the registry and installs a PFX certificate.
 * The constructor picks one subkey path by process bitness and opens it writable under CurrentUser
 * and read-only under LocalMachine, and the later methods share these handles. GetRegistryValues
 * returns stored settings or defaults and, on first run, writes the defaults through
 * SetRegistryValues, which creates the per-user key. EncryptData and DecryptData share one 3DES
 * setup keyed by GetEncryptionKey.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO.Ports;
using pDocDuoAutomaticOriginator;
namespace sytaNor
{
    public class UpdateRegistry
    {
        /// <summary>
        /// Win32 call that fills a caller-supplied buffer with the current hardware profile and
        /// returns false on failure; GetEncryptionKey is its only caller here.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool GetCurrentHwProfile(IntPtr fProfile);
        private string rProductPath;
        private string _caption = string.Empty;
        private RegistryKey rkey;
        private RegistryKey rAboutkey;
        private RegistryKey rModeKey;
        public UpdateRegistry()
        {
            // IntPtr.Size is 8 only in a 64-bit process; there the Wow6432Node path is used for
            // both hives. The caption is the same in both branches and titles InstallPFX's error
            // boxes.
            if (IntPtr.Size == 8)
            {
                rProductPath = "Software\\Wow6432Node\\pDoc Signer Duo";
                _caption = "pDoc Signer Duo TD";
            }
            else
            {
                rProductPath = "Software\\pDoc Signer Duo";
                _caption = "pDoc Signer Duo TD";
            }
            // OpenSubKey returns null when the key does not exist, so each method below checks the
            // handle it uses before touching it.
            rModeKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rProductPath, false);
            rkey = Registry.CurrentUser.OpenSubKey(rProductPath, true);
            rAboutkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(rProductPath, false);
        }
        // The keys are not closed here: under Mono closing one key object closes every open object
        // of the same path, so a collected instance would break the one in use. Each key releases
        // its own handle when it is collected.

        public void SetRegistryValues(Dictionary<string, object> ApplyValues)
        {
            // Creates the per-user key on first write and keeps the handle, so later
            // GetRegistryValues calls take their registry branch.
            if (rkey == null)
            {
                rkey = Registry.CurrentUser.CreateSubKey(rProductPath);
            }
            // All seven entries must be present or the indexer throws KeyNotFoundException.
            // SetValue picks the registry kind from the boxed type: an int such as the default 1
            // is stored as a DWORD, strings as REG_SZ, and a null entry throws.
            rkey.SetValue("Signature-Position", ApplyValues["Signature Position"]);
            rkey.SetValue("MaximumEnlargementFactor", ApplyValues["Maximum EnlargementFactor"]);
            rkey.SetValue("MaximumEnlargementFactorValue", ApplyValues["Maximum EnlargementFactorValue"]);
            rkey.SetValue("CertPfxPath", ApplyValues["Cert Path"]);
            rkey.SetValue("CertPassword", ApplyValues["Cert Password"]);
            rkey.SetValue("Manufacturer", ApplyValues["Manufacturer Name"]);
            rkey.SetValue("Model", ApplyValues["Model Name"]);
        }
        public Dictionary<string, object> GetRegistryValues()
        {
            GetAboutRegistryValues();
            Dictionary<string, object> regValues = new Dictionary<string, object>();
            if (rkey != null)
            {
                // The string casts throw InvalidCastException if a value was stored with a
                // non-string kind; a missing value yields the given default.
                regValues.Add("Signature Position", (string)rkey.GetValue("Signature-Position", "Behind"));
                regValues.Add("Manufacturer Name", (string)rkey.GetValue("Manufacturer", string.Empty));
                regValues.Add("Model Name", (string)rkey.GetValue("Model", string.Empty));
                regValues.Add("Maximum EnlargementFactor", rkey.GetValue("MaximumEnlargementFactor", 1));
                // An absent or empty stored value becomes "25".
                if ((string)rkey.GetValue("MaximumEnlargementFactorValue", string.Empty) != string.Empty)
                {
                    regValues.Add("Maximum EnlargementFactorValue", (string)rkey.GetValue("MaximumEnlargementFactorValue", string.Empty));
                }
                else
                {
                    regValues.Add("Maximum EnlargementFactorValue", "25");
                }
                // Certificate path and password are not read back: each call rebuilds them from
                // the startup folder and a new encryption.
                regValues.Add("Cert Path", (Application.StartupPath + "\\pDocSigner.pfx"));
                regValues.Add("Cert Password", EncryptData("CERT_PASSWORD_PLACEHOLDER", true));
            }
            else
            {
                // With no per-user key the defaults are returned and also persisted, so the next
                // call reads them back from the registry.
                regValues.Add("Signature Position", "Behind");
                regValues.Add("Manufacturer Name", string.Empty);
                regValues.Add("Model Name", string.Empty);
                regValues.Add("Maximum EnlargementFactor", 1);
                regValues.Add("Maximum EnlargementFactorValue", "25");
                regValues.Add("Cert Path", (Application.StartupPath + "\\pDocSigner.pfx"));
                regValues.Add("Cert Password", EncryptData("CERT_PASSWORD_PLACEHOLDER", true));
                SetRegistryValues(regValues);
            }
            return regValues;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with 3DES in ECB mode and PKCS7 padding and returns Base64.
        /// With useHashing the key is the 16-byte MD5 of the key string; without it the string's
        /// UTF-8 bytes must be 16 or 24 bytes long or the Key setter throws. Padding adds 1 to 8
        /// bytes: a 10-byte input becomes 16 bytes, which encode to 24 Base64 characters.
        /// </summary>
        public string EncryptData(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypt);
            string strKey = GetEncryptionKey();
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(strKey));
                hashmd5.Clear();
            }
            else
                keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(strKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Mirror of EncryptData: it needs the same useHashing flag and key string, or it throws
        /// CryptographicException on bad padding or returns different bytes.
        /// </summary>
        public string DecryptData(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            byte[] cipherByteArray = Convert.FromBase64String(cipherString);
            string strKey = GetEncryptionKey();
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(strKey));
                hashmd5.Clear();
            }
            else
                keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(strKey);


            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(cipherByteArray, 0, cipherByteArray.Length);
            tdes.Clear();
            return System.Text.UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Installs the PFX into the current user's personal store if it is not already there
        /// </summary>
        /// <param name="strCertPath">The certificate path</param>
        /// <param name="strCertPassword">The originial certificate password</param>
        /// <returns>
        /// False if an error occurred, otherwise true</returns>
        public Boolean InstallPFX(string strCertPath, string strCertPassword)
        {
            try
            {
                X509Certificate2 cert = null;
                // Trim on a null password throws inside the try, which ends in a message box and
                // false; a whitespace-only password loads the file without one.
                if (strCertPassword.Trim() == string.Empty)
                {
                    cert = new X509Certificate2(strCertPath);
                }
                else
                {
                    cert = new X509Certificate2(strCertPath, strCertPassword);
                }
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                // Matching by thumbprint keeps repeated calls from adding the same certificate
                // twice.
                X509Certificate2Collection clct = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false);
                if (clct.Count == 0)
                {
                    Boolean isPFXDownloaded = false;
                    isPFXDownloaded = File.Exists(strCertPath);
                    if (isPFXDownloaded)
                    {
                        store.Add(cert);
                    }
                }
                store.Close();
            }
            catch (Exception ex)
            {
                // Only a message that equals this text exactly, trailing CRLF included, gets the
                // shorter wording; both paths return false.
                if (ex.Message.Equals("The specified network password is not correct.\r\n"))
                {
                    MessageBox.Show("The specified password is incorrect.", _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ex.Message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// A value missing under an existing key is stored as null. The fallback dictionary has no
        /// Version entry, so indexing "Version" on it throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, object> GetAboutRegistryValues()
        {
            Dictionary<string, object> regValues = new Dictionary<string, object>();
            if (rAboutkey != null)
            {
                regValues.Add("ProductName", (string)rAboutkey.GetValue("Product Name"));
                regValues.Add("CopyRight", (string)rAboutkey.GetValue("Copyright"));
                regValues.Add("UserName", (string)rAboutkey.GetValue("User Name"));
                regValues.Add("CompanyName", (string)rAboutkey.GetValue("Company"));
                regValues.Add("Version", (string)rAboutkey.GetValue("Version"));
                regValues.Add("SetupPath", (string)rAboutkey.GetValue("Setup Path"));
            }
            else
            {
                regValues.Add("ProductName", "pDoc Signer v2.2");
                regValues.Add("CopyRight", "Copyright 2012, Contoso Labs Ltd.");
                regValues.Add("UserName", string.Empty);
                regValues.Add("CompanyName", string.Empty);
                regValues.Add("SetupPath", Application.StartupPath);
            }
            return regValues;
        }

        /// <summary>
        /// Copies certificate path and password from the machine-wide key into the per-user key,
        /// using the same defaults as GetRegistryValues when the machine key or its CertPfxPath is
        /// absent or empty. Unlike SetRegistryValues it does not create the per-user key: if rkey
        /// is null nothing is written.
        /// </summary>
        public void CopyCertDetails()
        {
            Dictionary<string, object> regValues = new Dictionary<string, object>();
            if (rAboutkey != null)
            {
                string strcertPath = null;
                strcertPath = (string)rAboutkey.GetValue("CertPfxPath", "");
                if (!strcertPath.Equals(""))
                {
                    regValues.Add("Cert Path", (string)rAboutkey.GetValue("CertPfxPath"));
                    regValues.Add("Cert Password", (string)rAboutkey.GetValue("CertPassword"));
                }
                else
                {
                    regValues.Add("Cert Path", (Application.StartupPath + "\\pDocSigner.pfx"));
                    regValues.Add("Cert Password", EncryptData("CERT_PASSWORD_PLACEHOLDER", true));
                }
            }
            else
            {
                regValues.Add("Cert Path", (Application.StartupPath + "\\pDocSigner.pfx"));
                regValues.Add("Cert Password", EncryptData("CERT_PASSWORD_PLACEHOLDER", true));
            }

            // Update registry
            if (rkey != null)
            {
                rkey.SetValue("CertPfxPath", regValues["Cert Path"]);
                rkey.SetValue("CertPassword", regValues["Cert Password"]);
            }
        }

        /// <summary>
        /// Uses the profile's szHwProfileGuid text as key material, so encrypted values depend on
        /// the machine's current hardware profile. When the call fails the returned string is
        /// empty.
        /// </summary>
        private string GetEncryptionKey()
        {
            IntPtr pfi = Marshal.AllocHGlobal(123);
            HWProfile profile = new HWProfile();

            Marshal.StructureToPtr(profile, pfi, false);
            string strProfileGUID = string.Empty;

            if (GetCurrentHwProfile(pfi))
            {
                Marshal.PtrToStructure(pfi, profile);
                strProfileGUID = profile.szHwProfileGuid.ToString();
            }
            Marshal.FreeHGlobal(pfi);
            return strProfileGUID;
        }
    }
}
