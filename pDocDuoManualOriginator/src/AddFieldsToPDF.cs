using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;

namespace pDocAutoFieldsInsert
{
    /// <summary>
    /// Adds the signature fields a field-definition file describes to a PDF before it is pushed.
    /// The file holds one element per field, with its name, its page (from 1) and its rectangle in
    /// PDF points from the page's lower-left corner:
    ///   &lt;FieldDefinition&gt;
    ///     &lt;SignatureField Name="Signature1" Page="1" Left="72" Bottom="72" Right="272" Top="122" /&gt;
    ///   &lt;/FieldDefinition&gt;
    /// </summary>
    public class AddFieldsToPDF
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string MSG_FIELD_DEF_INVALID = "The field definition file could not be read.";
        private const string MSG_FIELDS_NOT_ADDED = "Unable to add the signature fields to the selected PDF document.";

        /// <summary>Shown to the operator when the fields could not be added.</summary>
        public string ErrorMessage = string.Empty;
        /// <summary>Log lines (one per line) telling why the fields could not be added.</summary>
        public string logMessage = string.Empty;
        /// <summary>Log lines (one per line) for fields that were skipped.</summary>
        public string fldAddFailMsg = string.Empty;
        /// <summary>Names of the signature fields added to the PDF.</summary>
        public List<string> _SignatureFieldsList = new List<string>();

        /// <summary>
        /// Adds the fields of fieldDefFile to pdfFile in place, working through a copy in destDir.
        /// A field whose name already exists, whose page is not in the document or whose rectangle
        /// is empty is skipped and noted in fldAddFailMsg. Returns false when nothing could be
        /// written.
        /// </summary>
        public bool AddFieldToPDF(string pdfFile, string fieldDefFile, string destDir, string openPwd)
        {
            XmlNodeList fieldNodes;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fieldDefFile);
                fieldNodes = xmlDoc.GetElementsByTagName("SignatureField");
            }
            catch (Exception exp)
            {
                logMessage = "AddFieldToPDF :: " + fieldDefFile + " :: " + exp.Message;
                ErrorMessage = MSG_FIELD_DEF_INVALID;
                return false;
            }

            string tempFile = destDir + Path.GetFileNameWithoutExtension(pdfFile) + " fields.tmp";
            PdfReader reader = null;
            // The caller has already refused certified and secured documents; a protected one
            // the open password unlocks is changed as the signer changes it, with full permissions.
            bool fullPermissions = PdfReader.AllowOpenWithFullPermissions;
            PdfReader.AllowOpenWithFullPermissions = true;
            try
            {
                if (string.IsNullOrEmpty(openPwd))
                {
                    reader = new PdfReader(pdfFile);
                }
                else
                {
                    reader = new PdfReader(pdfFile, Encoding.UTF8.GetBytes(openPwd));
                }

                StringBuilder skipped = new StringBuilder();
                using (FileStream output = new FileStream(tempFile, FileMode.Create))
                {
                    // Appended as an update, so a protected document keeps its protection.
                    PdfStamper stamper = new PdfStamper(reader, output, '\0', true);
                    foreach (XmlNode fieldNode in fieldNodes)
                    {
                        string name = Attribute(fieldNode, "Name");
                        int page;
                        float left, bottom, right, top;
                        if (string.IsNullOrEmpty(name) || !int.TryParse(Attribute(fieldNode, "Page"), out page) || !Number(fieldNode, "Left", out left)
                            || !Number(fieldNode, "Bottom", out bottom) || !Number(fieldNode, "Right", out right) || !Number(fieldNode, "Top", out top))
                        {
                            skipped.Append("Signature field \"" + name + "\" skipped: incomplete definition.\n");
                            continue;
                        }
                        if (reader.AcroFields.Fields.ContainsKey(name) || _SignatureFieldsList.Contains(name))
                        {
                            skipped.Append("Signature field \"" + name + "\" skipped: a field of that name exists.\n");
                            continue;
                        }
                        if (page < 1 || page > reader.NumberOfPages)
                        {
                            skipped.Append("Signature field \"" + name + "\" skipped: page " + page + " is not in the document.\n");
                            continue;
                        }
                        if (right <= left || top <= bottom)
                        {
                            skipped.Append("Signature field \"" + name + "\" skipped: empty rectangle.\n");
                            continue;
                        }

                        PdfFormField field = PdfFormField.CreateSignature(stamper.Writer);
                        field.FieldName = name;
                        field.SetWidget(new Rectangle(left, bottom, right, top), PdfAnnotation.HighlightInvert);
                        field.Flags = PdfAnnotation.FLAGS_PRINT;
                        stamper.AddAnnotation(field, page);
                        _SignatureFieldsList.Add(name);
                    }
                    stamper.Close();
                }
                reader.Close();
                reader = null;
                fldAddFailMsg = skipped.ToString();

                File.Copy(tempFile, pdfFile, true);
                File.Delete(tempFile);
                if (log.IsDebugEnabled)
                {
                    log.Debug("AddFieldToPDF :: " + _SignatureFieldsList.Count + " signature field(s) added to " + pdfFile);
                }
                return true;
            }
            catch (Exception exp)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
                _SignatureFieldsList = new List<string>();
                logMessage = "AddFieldToPDF :: " + pdfFile + " :: " + exp.Message;
                ErrorMessage = MSG_FIELDS_NOT_ADDED;
                return false;
            }
            finally
            {
                PdfReader.AllowOpenWithFullPermissions = fullPermissions;
            }
        }

        private static string Attribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                return string.Empty;
            }
            return attribute.Value.Trim();
        }

        private static bool Number(XmlNode node, string name, out float value)
        {
            return float.TryParse(Attribute(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
