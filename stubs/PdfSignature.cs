// Stand-in for the signature SDK's PDF embedding and verification (Topaz.MultiPlatformSDK.Embed):
// the signature image goes into an existing signature field and the PDF is signed with a PFX
// (detached PKCS#7) through iTextSharp.LGPLv2.Core and BouncyCastle.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Topaz.MultiPlatformSDK.Embed.PDFDocuments;
using Topaz.MultiPlatformSDK.Embed.PDFSignatureDictionaries;
using Topaz.MultiPlatformSDK.Embed.Support;

namespace Topaz.MultiPlatformSDK.Embed.PDFDocuments
{
    /// <summary>A PDF held in memory with its open password.</summary>
    public class PDFDocument
    {
        private byte[] _data;
        private readonly string _password;

        public PDFDocument(byte[] pdfData) : this(pdfData, null)
        {
        }

        public PDFDocument(byte[] pdfData, string password)
        {
            _data = pdfData;
            _password = password;
        }

        internal PdfReader OpenReader()
        {
            if (_data == null) throw new InvalidOperationException("The PDF document is closed.");
            return _password == null ? new PdfReader(_data) : new PdfReader(_data, Encoding.UTF8.GetBytes(_password));
        }

        public void Close()
        {
            _data = null;
        }
    }
}

namespace Topaz.MultiPlatformSDK.Embed.PDFSignatureDictionaries
{
    /// <summary>A named dictionary of text items stored in the signature dictionary.</summary>
    public class PDFSignDictionary
    {
        internal readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();

        public string Name { get; set; }

        public void AddItem(string key, string value)
        {
            Items.Add(new KeyValuePair<string, string>(key, value));
        }
    }
}

namespace Topaz.MultiPlatformSDK.Embed.Support
{
    public interface ISignatureInfo
    {
        DateTime SignDateTime { get; }
    }
}

namespace Topaz.MultiPlatformSDK.Embed.PDFSigner
{
    public enum StoreTypes
    {
        StoreTypePFX
    }

    /// <summary>How the signature field is drawn.</summary>
    public class SignatureAppearance
    {
        public enum SignatureImageOptions
        {
            ImageOnly,
            ImageWithBackground,
            SideBySide,
            Automatic,
            SignatureImageBelow
        }

        public bool ShowSignerName { get; set; }

        public SignatureImageOptions SignatureImageOption { get; set; } = SignatureImageOptions.Automatic;

        public System.Drawing.Image SignatureImage { get; set; }

        /// <summary>Adds the date, reason and contact lines to the text beside the image.</summary>
        public bool EnablepDocAppearance { get; set; }
    }

    /// <summary>What the signature dictionary and the appearance text say.</summary>
    public class SignatureDetails
    {
        public string SignDateTimeFormatted { get; set; }

        /// <summary>Empty: the common name of the signing certificate.</summary>
        public string SignerName { get; set; }

        public string ContactInfo { get; set; }

        public string Reason { get; set; }
    }

    /// <summary>Where the signing key comes from.</summary>
    public class SignatureStore
    {
        public StoreTypes StoreType { get; set; }

        public byte[] PFXData { get; set; }

        public string Password { get; set; }
    }

    /// <summary>Signs an existing blank signature field of a PDFDocument.</summary>
    public class PDFSign
    {
        // Room kept in /Contents for the PKCS#7 blob (bytes; written as hex, twice as long).
        private const int ContentsSize = 8192;

        private readonly PDFDocument _document;
        private readonly List<PDFSignDictionary> _customDictionaries = new List<PDFSignDictionary>();

        public PDFSign(PDFDocument document)
        {
            _document = document;
            Appearance = new SignatureAppearance();
            Signature = new SignatureDetails();
            Store = new SignatureStore();
            ErrorMessage = string.Empty;
        }

        public SignatureAppearance Appearance { get; private set; }

        public SignatureDetails Signature { get; private set; }

        public SignatureStore Store { get; private set; }

        /// <summary>Text drawn faintly across the field; 0 or less fits it to the field.</summary>
        public int FontSize { get; set; }

        public string WaterMarkText { get; set; }

        public string ErrorMessage { get; private set; }

        public void AddCustomDictionary(PDFSignDictionary dictionary)
        {
            _customDictionaries.Add(dictionary);
        }

        /// <summary>
        /// Returns the PDF with fieldName signed (an incremental update, so earlier signatures
        /// stay valid), or null with ErrorMessage set.
        /// </summary>
        public byte[] Sign(string fieldName)
        {
            ErrorMessage = string.Empty;
            try
            {
                Pkcs12Store store = new Pkcs12StoreBuilder().Build();
                using (MemoryStream pfx = new MemoryStream(Store.PFXData))
                {
                    store.Load(pfx, (Store.Password ?? string.Empty).ToCharArray());
                }
                string alias = store.Aliases.FirstOrDefault(a => store.IsKeyEntry(a));
                if (alias == null)
                {
                    ErrorMessage = "The PFX data holds no private key.";
                    return null;
                }
                AsymmetricKeyParameter key = store.GetKey(alias).Key;
                Org.BouncyCastle.X509.X509Certificate[] chain = store.GetCertificateChain(alias).Select(c => c.Certificate).ToArray();

                PdfReader reader = _document.OpenReader();
                try
                {
                    if (!reader.AcroFields.GetBlankSignatureNames().Contains(fieldName))
                    {
                        ErrorMessage = "The field " + fieldName + " is not a blank signature field.";
                        return null;
                    }
                    using (MemoryStream output = new MemoryStream())
                    {
                        PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
                        PdfSignatureAppearance sap = stamper.SignatureAppearance;
                        sap.SetVisibleSignature(fieldName);
                        sap.SignDate = DateTime.Now;
                        sap.Acro6Layers = true;

                        string signerName = string.IsNullOrEmpty(Signature.SignerName) ? PdfPkcs7.GetSubjectFields(chain[0]).GetField("CN") : Signature.SignerName;
                        DrawAppearance(sap.GetLayer(2), sap.Rect.Width, sap.Rect.Height, signerName);

                        PdfSignature dic = new PdfSignature(PdfName.AdobePpklite, PdfName.AdbePkcs7Detached);
                        dic.Date = new PdfDate(sap.SignDate);
                        dic.Name = signerName;
                        if (!string.IsNullOrEmpty(Signature.Reason)) dic.Reason = Signature.Reason;
                        if (!string.IsNullOrEmpty(Signature.ContactInfo)) dic.Contact = Signature.ContactInfo;
                        foreach (PDFSignDictionary custom in _customDictionaries)
                        {
                            PdfDictionary items = new PdfDictionary();
                            foreach (KeyValuePair<string, string> item in custom.Items)
                            {
                                items.Put(new PdfName(item.Key), new PdfString(item.Value ?? string.Empty, PdfObject.TEXT_UNICODE));
                            }
                            dic.Put(new PdfName(custom.Name), items);
                        }
                        sap.CryptoDictionary = dic;

                        System.util.NullValueDictionary<PdfName, int> exclusion = new System.util.NullValueDictionary<PdfName, int>();
                        exclusion[PdfName.Contents] = ContentsSize * 2 + 2;
                        sap.PreClose(exclusion);

                        // Detached PKCS#7 over the byte ranges outside /Contents.
                        IDigest digest = DigestUtilities.GetDigest("SHA256");
                        byte[] buffer = new byte[8192];
                        int n;
                        Stream range = sap.RangeStream;
                        while ((n = range.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            digest.BlockUpdate(buffer, 0, n);
                        }
                        byte[] hash = new byte[digest.GetDigestSize()];
                        digest.DoFinal(hash, 0);

                        PdfPkcs7 pkcs7 = new PdfPkcs7(key, chain, null, "SHA256", false);
                        byte[] attributes = PdfPkcs7.GetAuthenticatedAttributeBytes(hash, sap.SignDate, null);
                        pkcs7.Update(attributes, 0, attributes.Length);
                        byte[] encoded = pkcs7.GetEncodedPkcs7(hash, sap.SignDate);
                        if (encoded.Length > ContentsSize)
                        {
                            ErrorMessage = "The signature is larger than the space kept for it.";
                            return null;
                        }
                        byte[] padded = new byte[ContentsSize];
                        Array.Copy(encoded, padded, encoded.Length);
                        PdfDictionary update = new PdfDictionary();
                        update.Put(PdfName.Contents, new PdfString(padded).SetHexWriting(true));
                        sap.Close(update);
                        return output.ToArray();
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.GetType().FullName + ": " + ex.Message;
                return null;
            }
        }

        /// <summary>Draws watermark, text and image into the field's appearance (origin bottom left).</summary>
        private void DrawAppearance(PdfTemplate layer, float width, float height, string signerName)
        {
            BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false);

            List<string> lines = new List<string>();
            if (Appearance.ShowSignerName && !string.IsNullOrEmpty(signerName)) lines.Add(signerName);
            if (Appearance.EnablepDocAppearance)
            {
                if (!string.IsNullOrEmpty(Signature.SignDateTimeFormatted)) lines.Add("Date: " + Signature.SignDateTimeFormatted);
                if (!string.IsNullOrEmpty(Signature.Reason)) lines.Add("Reason: " + Signature.Reason);
                if (!string.IsNullOrEmpty(Signature.ContactInfo)) lines.Add("Contact: " + Signature.ContactInfo);
            }

            // Image box and text box as x, y, width, height.
            float[] imageBox = { 0, 0, width, height };
            float[] textBox = null;
            SignatureAppearance.SignatureImageOptions option = Appearance.SignatureImageOption;
            if (option == SignatureAppearance.SignatureImageOptions.Automatic)
            {
                option = width > height * 3 ? SignatureAppearance.SignatureImageOptions.SideBySide : SignatureAppearance.SignatureImageOptions.ImageWithBackground;
            }
            if (Appearance.SignatureImage == null && option != SignatureAppearance.SignatureImageOptions.ImageOnly)
            {
                textBox = new float[] { 0, 0, width, height };
            }
            else if (option == SignatureAppearance.SignatureImageOptions.ImageWithBackground)
            {
                textBox = new float[] { 0, 0, width, height };
            }
            else if (option == SignatureAppearance.SignatureImageOptions.SideBySide)
            {
                if (width > height)
                {
                    imageBox = new float[] { 0, 0, width / 2, height };
                    textBox = new float[] { width / 2, 0, width / 2, height };
                }
                else
                {
                    imageBox = new float[] { 0, height / 2, width, height / 2 };
                    textBox = new float[] { 0, 0, width, height / 2 };
                }
            }
            else if (option == SignatureAppearance.SignatureImageOptions.SignatureImageBelow)
            {
                imageBox = new float[] { 0, 0, width, height * 0.7f };
                textBox = new float[] { 0, height * 0.7f, width, height * 0.3f };
            }

            if (!string.IsNullOrEmpty(WaterMarkText))
            {
                float size = FontSize > 0 ? FontSize : FitFontSize(font, new List<string> { WaterMarkText }, width, height);
                layer.BeginText();
                layer.SetFontAndSize(font, size);
                layer.SetRgbColorFill(200, 200, 200);
                layer.ShowTextAligned(Element.ALIGN_CENTER, WaterMarkText, width / 2, (height - size) / 2 + size * 0.2f, 0);
                layer.EndText();
            }

            // With a background the text goes first, so the (transparent) ink lies over it.
            if (textBox != null && lines.Count > 0)
            {
                float size = FitFontSize(font, lines, textBox[2], textBox[3]);
                float lineHeight = size * 1.2f;
                float y = textBox[1] + (textBox[3] + lineHeight * lines.Count) / 2 - size;
                layer.BeginText();
                layer.SetFontAndSize(font, size);
                layer.SetRgbColorFill(0, 0, 0);
                foreach (string line in lines)
                {
                    layer.ShowTextAligned(Element.ALIGN_LEFT, line, textBox[0] + 2, y, 0);
                    y -= lineHeight;
                }
                layer.EndText();
            }

            if (Appearance.SignatureImage != null)
            {
                byte[] png;
                using (MemoryStream ms = new MemoryStream())
                {
                    Appearance.SignatureImage.Save(ms, ImageFormat.Png);
                    png = ms.ToArray();
                }
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(png);
                // Fitted into its box, keeping its proportions, centred.
                float scale = Math.Min(imageBox[2] / image.Width, imageBox[3] / image.Height);
                float w = image.Width * scale, h = image.Height * scale;
                layer.AddImage(image, w, 0, 0, h, imageBox[0] + (imageBox[2] - w) / 2, imageBox[1] + (imageBox[3] - h) / 2);
            }
        }

        private static float FitFontSize(BaseFont font, List<string> lines, float width, float height)
        {
            float size = Math.Min(12f, (height - 2) / (lines.Count * 1.2f));
            foreach (string line in lines)
            {
                float lineWidth = font.GetWidthPoint(line, 1);
                if (lineWidth > 0) size = Math.Min(size, (width - 4) / lineWidth);
            }
            return Math.Max(size, 1f);
        }
    }
}

namespace Topaz.MultiPlatformSDK.Embed.PDFVerfier
{
    /// <summary>Reads back a signature of a PDFDocument.</summary>
    public class PDFVerify
    {
        private readonly PDFDocument _document;

        public PDFVerify(PDFDocument document)
        {
            _document = document;
        }

        public X509Certificate2 GetCertificateDetails(string fieldName)
        {
            return new X509Certificate2(GetSignature(fieldName).SigningCertificate.GetEncoded());
        }

        public ISignatureInfo GetSignatureInfo(string fieldName)
        {
            return new SignatureInfo(GetSignature(fieldName).SignDate);
        }

        private PdfPkcs7 GetSignature(string fieldName)
        {
            PdfReader reader = _document.OpenReader();
            try
            {
                PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(fieldName);
                if (pkcs7 == null) throw new ArgumentException("The field " + fieldName + " holds no signature.");
                return pkcs7;
            }
            finally
            {
                reader.Close();
            }
        }

        private class SignatureInfo : ISignatureInfo
        {
            public SignatureInfo(DateTime signDateTime)
            {
                SignDateTime = signDateTime;
            }

            public DateTime SignDateTime { get; private set; }
        }
    }
}
