/*
 * Keeps the application's settings in an XML file under the common application data folder and
 * turns them into a flat dictionary of setting names to text values. GetConfigurationData is the
 * entry point: if the file is missing, it first writes a full set of defaults through
 * CreateConfigurationFile, then reads the file back through ParseConfigurationData. Parsing
 * flattens the grouped elements into one key space, so leaf element names must be unique across
 * groups. When a file lacks IncludeAuditXMLFiles or StoreSignedDocument, parsing appends them with
 * the value "1" and saves the file. Failures are logged at debug level and turned into false, an
 * empty or partial dictionary, or null, instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using log4net;

namespace pDocDuoConfigurationData
{
    public class ConfigurationData
    {
        /// <summary>
        /// Logger named after the declaring type. Every message in this class is guarded by
        /// IsDebugEnabled, so with debug logging off, failures leave no trace.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The %USERPROFILE% token is written to the file as literal text; nothing in this class
        /// expands it.
        /// </summary>
        private string _storagePath = "%USERPROFILE%\\Documents\\pDoc Signer Duo\\";
        /// <summary>
        /// The folder defaults below are built by string concatenation with Windows backslashes,
        /// and most end in a trailing separator.
        /// </summary>
        private string _selectionFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Standard Forms\\";
        private string _inputFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Monitor\\";
        private string _defaultDocPathforOriginator = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Standard Forms\\pDoc Signer Duo Sample Document.pdf";
        /// <summary>
        /// Single file location shared by the existence check, the default writer, the parser and
        /// the migration saves.
        /// </summary>
        private string _configurationFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\ConfigurationData.xml";
        private string _imageFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Idle Display\\Images\\";
        private string _videoFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Idle Display\\Video\\";

        #region Create ConfigurationParameters XML file
        /// <summary>
        /// Create ConfigurationParameters XML file
        /// </summary>
        public bool CreateConfigurationFile()
        {
            // Becomes true only after the document has been both re-parsed and saved.
            bool blnResult = false;
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ConfigurationData :: Creating Default ConfigurationData xml file");
                }
                // The XML is first written as text into the StringBuilder, then loaded here and
                // saved, so a malformed result fails at LoadXml rather than producing a bad file.
                XmlDocument _configurationData = new XmlDocument();
                StringBuilder sb = new StringBuilder();
                // The writer must be disposed before sb.ToString() is read. Disposing flushes
                // buffered output, so reading earlier could yield truncated XML.
                using (XmlWriter writer = XmlWriter.Create(sb))
                {
                    writer.WriteStartDocument();
                    // The parser never checks this root name; it only walks the root's children.
                    writer.WriteStartElement("pDocDuoInformation", string.Empty);

                    #region Document Options
                    // Boolean-like options are stored as the strings "1" and "0". Consumers
                    // receive them as text.
                    writer.WriteStartElement("DocumentOptions");
                    CreateNode("StorageFolderPath",  _storagePath, writer);
                    CreateNode("IncludeAuditXMLFiles", "1", writer);
                    CreateNode("StoreSignedDocument", "1", writer);
                    CreateNode("InputFolderPath", _inputFolderPath, writer);
                    CreateNode("SelectionFolderPath", _selectionFolderPath, writer);
                    CreateNode("OriginatorDefaultDocPath", _defaultDocPathforOriginator, writer);
                    CreateNode("DisplayDocFullPath", "0", writer);
                    CreateNode("MonitoringOption", "1", writer);
                    CreateNode("PollingTime", "3", writer); 
                    writer.WriteEndElement();
                    #endregion

                    #region File Naming
                    writer.WriteStartElement("FileNaming");
                    CreateNode("FileNamingOption", "1", writer);
                    CreateNode("FirstNameLabel","File name", writer);
                    // An empty value produces an empty element, which the parser returns as an
                    // empty string.
                    CreateNode("LastNameLabel", "", writer);
                    CreateNode("RoomNumberLabel", "", writer);
                    CreateNode("StandardDocName", "", writer);
                    CreateNode("StandardDocNameOption", "1", writer);
                    CreateNode("AddOperatorNameOption", "1", writer);
                    CreateNode("ShowTextOnFileName", "1", writer);
                    CreateNode("PositionInFileName", "0", writer);
                    CreateNode("TextFldMaxLength", "10", writer);
                    CreateNode("AppendDateAndTime", "1", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Operator 
                    writer.WriteStartElement("Operator");
                    CreateNode("DisplayPushPDF", "0", writer);
                    CreateNode("DisplayReceivedPDF", "0", writer);
                    CreateNode("DocumentPrintOption", "2", writer);
                    CreateNode("DisplayPrintDialog", "0", writer);
                    CreateNode("PrinterStatus", "0", writer);
                    CreateNode("OperatorConfirmation", "1", writer);
                    CreateNode("CancelledDocument", "0", writer);
                    CreateNode("NumCopiesToPrint", "1", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Add fields
                    writer.WriteStartElement("AddFields");
                    CreateNode("AddSignaturefields", "0", writer);
                    // Unlike the other folder defaults, this path has no trailing backslash.
                    CreateNode("FieldDefinitionFolderPath", System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Field Definition Files", writer);
                    CreateNode("ShowSignatureStamp", "0", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Signer
                    writer.WriteStartElement("Signer");
                    CreateNode("IdleDisplayType", "2", writer);
                    CreateNode("DisplayVideoBar", "1", writer);
                    CreateNode("TimeSpan", "5000", writer);
                    CreateNode("OnScreenKeyboard", "1", writer);
                    CreateNode("SigningSessionTimeOutInMinutes", "10", writer);
                    // Same value as _imageFolderPath, but built inline rather than taken from the
                    // field.
                    CreateNode("ImageFolderPath", System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\pDoc Signer Duo\\Idle Display\\Images\\", writer);
                    CreateNode("ShowConfirmationMsg", "1", writer);
                    CreateNode("AutomaticallyConfirmSigner", "0", writer);
                    CreateNode("CheckSignatureSpots", "0", writer);
                    CreateNode("OperatePenIndependently", "0", writer);
                    CreateNode("GVTDMonitorNumber", "0", writer);
                    CreateNode("SignatureFieldPresentation", "1", writer);
                    CreateNode("SignPosition", "Automatic", writer);
                    CreateNode("FontSize", "8", writer);
                    // Stored as bare hex without '#', while TCFColor and LineColor below include
                    // '#'.
                    CreateNode("InkColor", "0000ff", writer);
                    CreateNode("InkThickness", "2", writer);
                    
                    #region Multi Escape
                    // EnableMEF and the three groups after it are nested inside Signer. The parser
                    // descends into exactly these four names, so their children (for example
                    // MEFPercent = "25") become top-level keys.
                    writer.WriteStartElement("EnableMEF");
                    CreateNode("MEFPercent", "25", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region TextComments
                    writer.WriteStartElement("TextComments");
                    CreateNode("TCFSize", "26", writer);
                    CreateNode("TCFStyle", "Regular", writer);
                    CreateNode("TCFEffect", "0", writer);
                    CreateNode("TCFColor", "#000000", writer);
                    CreateNode("TCFName", "Times New Roman", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Pencil Markup 
                    writer.WriteStartElement("PencilMarkups");
                    CreateNode("LineColor", "#0000ff", writer);
                    CreateNode("LineWidth", "1", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region ScrollBar
                    writer.WriteStartElement("ScrollBar");
                    CreateNode("DisplayScrollBarOption", "2", writer);
                    CreateNode("ScrollBarWidth", "34", writer);
                    writer.WriteEndElement();
                    #endregion

                    // Closes Signer. The four nested groups must be written before this line to
                    // stay where the parser looks for them.
                    writer.WriteEndElement();
                    #endregion

                    #region MultipleLanguageSupport
                    writer.WriteStartElement("MultipleLanguageSupport");
                    CreateNode("CheckForOtherLanguage", "0", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Idle Display
                    writer.WriteStartElement("IdleDisplayPresentation");
                    CreateNode("DisablePenInput", "0", writer);
                    CreateNode("DisableGemViewWhenExiting", "0", writer);
                    CreateNode("DisplayTopazLogo", "1", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region String Table Name
                    writer.WriteStartElement("StringTableName");
                    CreateNode("Name", "pDocSignerDuoTD_Strings", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region GemViewReset
                    writer.WriteStartElement("GemViewReset");
                    CreateNode("GVTimeInterval", "5", writer);
                    writer.WriteEndElement();
                    #endregion

                    #region Documents
                    writer.WriteStartElement("Documents");
                    // The parser skips the Documents group entirely, so this default document path
                    // never appears in the returned dictionary.
                    CreateNode("Document", _defaultDocPathforOriginator, writer);
                    writer.WriteEndElement();
                    #endregion

                    // Closes the root. Disposing the writer at the end of the using block
                    // completes the document.
                    writer.WriteEndElement();
                }
                _configurationData.LoadXml(sb.ToString());
                // Overwrites any existing file at the path. A missing target folder or denied
                // access throws, which the catch turns into false.
                _configurationData.Save(_configurationFilePath);
                blnResult = true;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ConfigurationData :: CreateConfigurationFile:EXCEPTION:" + exp.Message);
                }
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Writes one &lt;ElementName&gt;value&lt;/ElementName&gt; leaf. WriteString escapes
        /// characters such as &amp; and &lt;, so path values stay valid XML.
        /// </summary>
        private void CreateNode(String ElementName, String elementvalue, XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            writer.WriteString(elementvalue);
            writer.WriteEndElement();
        }
        #endregion

        #region Helper

        /// <summary>
        /// Flattens the file into name/value pairs. Each direct child of the root except Documents
        /// is a group, and each child of a group becomes a key. The four known sub-groups under
        /// Signer are unpacked one level deeper. Afterwards it back-fills two DocumentOptions flags
        /// into older files.
        /// </summary>
        private Dictionary<string, object> ParseConfigurationData()
        {
            // Dictionary.Add throws on a repeated key. If two groups share a leaf name, the catch
            // below returns only the entries added so far, and the back-fill steps are skipped.
            Dictionary<string, object> configurationData = new Dictionary<string, object>();
            try
            {
                #region ConfigurationParameters root_element
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, any external DTD or entity referenced by the file is not
                // fetched during Load.
                xmldoc.XmlResolver = null;
                // A missing or malformed file throws here, and the method returns an empty
                // dictionary.
                xmldoc.Load(_configurationFilePath);

                XmlElement root_element = xmldoc.DocumentElement;
                if (log.IsDebugEnabled)
                {
                    log.Debug("ParseConfigurationData :: Configuration data xml file path : =" + _configurationFilePath);
                }
                if (log.IsDebugEnabled)
                {
                    log.Debug("ParseConfigurationData :: Reading Configuration data from xml file");
                }
                if (root_element != null)
                {
                    foreach (XmlNode child_node in root_element.ChildNodes)
                    {
                        // Documents may hold many entries with the same element name, which would
                        // collide as keys, so the group is left out of the result.
                        if (child_node.Name != "Documents")
                        {
                            foreach (XmlNode child in child_node.ChildNodes)
                            {
                                // Only these four names are descended into. Any other nested
                                // element would be stored as one key holding the concatenated text
                                // of all its descendants.
                                if (child.Name == "EnableMEF")
                                {
                                    foreach (XmlNode childnode in child.ChildNodes)
                                    {
                                        configurationData.Add(childnode.Name.ToString(), Convert.ToString(childnode.InnerText));
                                    }
                                }
                                else if (child.Name == "TextComments")
                                {
                                    foreach (XmlNode childnode in child.ChildNodes)
                                    {
                                        configurationData.Add(childnode.Name.ToString(), Convert.ToString(childnode.InnerText));
                                    }
                                }
                                else if (child.Name == "PencilMarkups")
                                {
                                    foreach (XmlNode childnode in child.ChildNodes)
                                    {
                                        configurationData.Add(childnode.Name.ToString(), Convert.ToString(childnode.InnerText));
                                    }
                                }
                                else if (child.Name == "ScrollBar")
                                {
                                    foreach (XmlNode childnode in child.ChildNodes)
                                    {
                                        configurationData.Add(childnode.Name.ToString(), Convert.ToString(childnode.InnerText));
                                    }
                                }
                                else
                                {
                                    // Every value is stored as a string, even though the
                                    // dictionary's value type is object.
                                    configurationData.Add(child.Name.ToString(), Convert.ToString(child.InnerText));
                                }
                            }
                        }
                    }
                }
                #endregion

                #region IncludeAuditXMLFiles

                // Back-fills a file written without this flag. Example: DocumentOptions lacks
                // IncludeAuditXMLFiles, so the key is absent; the element is appended with "1",
                // the file is saved, and the key is added with "1". On the next read the element
                // is found and this branch is skipped.
                if (!configurationData.ContainsKey("IncludeAuditXMLFiles"))
                {
                    XmlElement el = (XmlElement)root_element.SelectSingleNode("DocumentOptions");
                    if (el != null)
                    {
                        XmlElement ExistNode = (XmlElement)el.SelectSingleNode("IncludeAuditXMLFiles");
                        if (ExistNode == null)
                        {
                            XmlElement IncludeAuditXMLFilesNode = xmldoc.CreateElement("IncludeAuditXMLFiles");
                            IncludeAuditXMLFilesNode.InnerText = "1";
                            el.AppendChild(IncludeAuditXMLFilesNode);
                            // Each missing flag triggers its own save, so one parse can rewrite
                            // the file up to twice. A failed save lands in the catch with the
                            // dictionary partly complete.
                            xmldoc.Save(_configurationFilePath);
                            configurationData.Add("IncludeAuditXMLFiles", "1");
                        }
                    }
                }

                #endregion IncludeAuditXMLFiles

                #region StoreSignedDocument

                // Same back-fill pattern as above, applied to StoreSignedDocument.
                if (!configurationData.ContainsKey("StoreSignedDocument"))
                {
                    XmlElement el = (XmlElement)root_element.SelectSingleNode("DocumentOptions");
                    if (el != null)
                    {
                        XmlElement ExistNode = (XmlElement)el.SelectSingleNode("StoreSignedDocument");
                        if (ExistNode == null)
                        {
                            XmlElement StoreSignedDocumentNode = xmldoc.CreateElement("StoreSignedDocument");
                            StoreSignedDocumentNode.InnerText = "1";
                            el.AppendChild(StoreSignedDocumentNode);
                            xmldoc.Save(_configurationFilePath);
                            configurationData.Add("StoreSignedDocument", "1");
                        }
                    }
                }

                #endregion StoreSignedDocument
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ConfigurationData :: ParseConfigurationData:EXCEPTION:" + exp.Message);
                }
            }
            // May be empty or partial if loading or parsing threw part way through.
            return configurationData;
        }
        #endregion

        #region Get Configration Data
        /// <summary>
        /// Get Configration Data
        /// </summary>
        public Dictionary<string, object> GetConfigurationData()
        {
            Dictionary<string, object> configurationData = new Dictionary<string, object>();
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetConfigurationData :: Configuration data xml file path : =" + _configurationFilePath);
                }
                if (File.Exists(_configurationFilePath))
                {
                    // An existing file is read as-is; its values are never compared against or
                    // merged with the defaults.
                    configurationData = ParseConfigurationData();
                }
                else
                {
                    // Runs only when the file is absent, so an existing configuration is never
                    // overwritten here.
                    bool status = CreateConfigurationFile();
                    if (status)
                    {
                        // The freshly written defaults are read back through the same parser, so
                        // callers get identical keys and string values whether or not the file
                        // existed before.
                        configurationData = ParseConfigurationData();
                    }
                }
                return configurationData;
            }
            catch (Exception exp)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetConfigurationData :: EXCEPTION :" + exp.Message);
                }
                return null;
            }
        }
        #endregion
    }
}
