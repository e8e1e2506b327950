/*
 * Checks the configuration reader: it writes a default file when none exists, flattens nested
 * elements into one key-value map, and adds and saves keys that an older file lacks.
 */
using System.IO;
using System.Xml.Linq;
using pDocDuoConfigurationData;
using Xunit;

namespace pDocSignerDuo.Tests
{
    [Collection("Settings folder")]
    public class ConfigurationDataTests
    {
        [Fact]
        public void CreatesTheDefaultFileAndReadsItIntoAFlatMap()
        {
            // Reset deletes the file, so reading has to create it first.
            Settings.Reset();
            var values = new ConfigurationData().GetConfigurationData();

            Assert.True(File.Exists(Settings.ConfigFile));
            Assert.Equal("2", values["IdleDisplayType"]);
            Assert.Equal("0000ff", values["InkColor"]);
            Assert.Equal("25", values["MEFPercent"]);          // one level deeper, under EnableMEF
            Assert.Equal("#0000ff", values["LineColor"]);      // under PencilMarkups
            Assert.False(values.ContainsKey("Document"));      // Documents is left out
        }

        [Fact]
        public void AddsTheKeysAnOlderFileLacksAndSavesThem()
        {
            Settings.Reset();
            // A current file is written, and then two DocumentOptions keys are removed to mimic an
            // older file.
            new ConfigurationData().CreateConfigurationFile();
            var doc = XDocument.Load(Settings.ConfigFile);
            doc.Root.Element("DocumentOptions").Element("IncludeAuditXMLFiles").Remove();
            doc.Root.Element("DocumentOptions").Element("StoreSignedDocument").Remove();
            doc.Save(Settings.ConfigFile);

            var values = new ConfigurationData().GetConfigurationData();

            Assert.Equal("1", values["IncludeAuditXMLFiles"]);
            Assert.Equal("1", values["StoreSignedDocument"]);
            // Settings.Get reads the file itself, so the added key was saved and not only
            // returned.
            Assert.Equal("1", Settings.Get("IncludeAuditXMLFiles"));
        }
    }
}
