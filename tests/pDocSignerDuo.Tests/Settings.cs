/*
 * Resets the shared settings folder to a fresh machine's state and reads or changes single
 * elements of its configuration file. Reset rebuilds the folders, copies the shipped files over
 * and deletes what earlier tests left; Get and Set then find an element by name at any depth.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// The shared settings folder as run.sh lays it out (CommonApplicationData\pDoc Signer Duo),
    /// reset for a test to a fresh machine's state, and read or changed element by element.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The repository root is taken as the parent of the test binaries' folder.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "pDoc Signer Duo");
        public static string ConfigFile { get { return Path.Combine(Folder, "ConfigurationData.xml"); } }

        public static void Reset()
        {
            foreach (var sub in new[] { "Idle Display/Images", "Idle Display/Video", "Standard Forms", "Monitor", "Field Definition Files" })
                Directory.CreateDirectory(Path.Combine(Folder, sub));
            string shipped = Path.Combine(Repo, "Resources", "Settings");
            foreach (var file in Directory.Exists(shipped) ? Directory.GetFiles(shipped, "*", SearchOption.AllDirectories) : new string[0])
            {
                // Substring drops the shipped root and its separator, so a shipped a/b.xml lands
                // at Folder/a/b.xml.
                string target = Path.Combine(Folder, file.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            foreach (var video in Directory.GetFiles(Path.Combine(Folder, "Idle Display", "Video"))) File.Delete(video);
            // File.Delete does nothing when the file is absent, so a first run works too; the
            // programs must create these files again.
            File.Delete(ConfigFile);
            File.Delete(Path.Combine(Folder, "pDocUniqueIdentifiers.xml"));
            // USERPROFILE is redirected to a temp folder, so folders made under the user's
            // Documents stay out of the real profile.
            Environment.SetEnvironmentVariable("USERPROFILE", Path.Combine(Path.GetTempPath(), "pDocUserProfile"));
        }

        public static string Get(string element)
        {
            // The first element with that name at any depth is used; First throws when there is
            // none.
            return XDocument.Load(ConfigFile).Descendants(element).First().Value;
        }

        public static void Set(string element, string value)
        {
            var doc = XDocument.Load(ConfigFile);
            doc.Descendants(element).First().Value = value;
            doc.Save(ConfigFile);
        }
    }
}
