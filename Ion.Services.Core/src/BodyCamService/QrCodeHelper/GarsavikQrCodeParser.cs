/*
 * Turns the raw bytes of a scanned QR code into an officer login and five named custom fields.
 * ParseQrCode runs three stages in order, each feeding the next: AES-256-CBC decryption with the
 * key and IV held in Common.Common.Secrets, gzip and tar extraction of the entry named
 * config0.xml, and XML parsing into a GarsavikQrCodeConfiguration. Any exception along the way is
 * logged and becomes a false result, and both intermediate memory streams are closed afterwards.
 * GenerateEmptySucessfullConfig hands out a blank configuration carrying the same code type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Ion.Clearance.Common;
using Ion.Common.Common;
using Ion.Framework.Logging;
using Ion.Services.Core.BodyCamService.QrCodeHelper.Interfaces;
using tar_cs;

namespace Ion.Services.Core.BodyCamService.QrCodeHelper
{
    /// <summary>
    /// Implement all the feature to detect if a QrCode have an GARSAVIK special format 
    /// </summary>
    internal class GarsavikQrCodeConfiguration : IQrCodeConfiguration
    {
        public QrCodeType QrCodeType { get; set; }
        public int OfficerIdNum { get; set; }
        public GarsavikLogin GarsavikOfficerLogin { get; set; }
        public List<GarsavikField> CustomField { get; set; }

        /// <summary>
        /// Starts with officer number 0, an empty login and an empty field list, so ToString and
        /// callers never meet null members before parsing fills them.
        /// </summary>
        public GarsavikQrCodeConfiguration()
        {
            OfficerIdNum = 0;
            GarsavikOfficerLogin = new GarsavikLogin();
            CustomField = new List<GarsavikField>();
        }

        /// <summary>
        /// Fields are printed as CustomField_0 to CustomField_4 in slot order, not in the order
        /// they appeared in the XML.
        /// </summary>
        public override string ToString()
        {
            var retval = new StringBuilder();
            retval.AppendLine("GarsavikQrCodeConfiguration:");
            retval.AppendLine();
            retval.AppendLine($"Officier Id Num: {OfficerIdNum}");
            retval.AppendLine($"Officier Login: {GarsavikOfficerLogin}");
            for (var i = 0; i < CustomField.Count; i++)
            {
                retval.AppendLine($"CustomField_{i}: {CustomField[i]}");
            }

            return retval.ToString();
        }
    }

    /// <summary>
    /// Interface identifying a GARSAVIK Qr code, also need to parse it correctly
    /// </summary>
    public class GarsavikQrCodeParser : IQrCodeParser
    {
        private readonly ILogger m_Logger;

        public GarsavikQrCodeParser(ILogger logger)
        {
            m_Logger = logger;
        }

        public bool ParseQrCode(byte[] data, out IQrCodeConfiguration config)
        {
            // Set up front because an out parameter must be assigned on every path; when any stage
            // fails, the caller still receives this empty configuration.
            config = new GarsavikQrCodeConfiguration();

            bool retval;
            Stream encryptedmemStream = null;
            Stream uncompressmemStream = null;
            try
            {
                // DecryptQrCode either returns true or throws, so a missing key or IV ends up in
                // the catch below rather than in a false result.
                retval = DecryptQrCode(data, out encryptedmemStream);

                if (retval)
                {
                    // Gives false here when the archive holds no config0.xml entry, and the XML
                    // stage is then skipped.
                    retval = UncompressTarGz(encryptedmemStream, out uncompressmemStream);
                }

                if (retval)
                {
                    retval = ParseXml(uncompressmemStream, out var tempValue);
                    // ParseXml returns true or throws, so the placeholder is only replaced after
                    // the XML loaded.
                    config = tempValue;
                }
            }
            catch (Exception ex)
            {
                retval = false;
                m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, $"{ex}");
            }

            // Close the streams
            encryptedmemStream?.Close();
            uncompressmemStream?.Close();

            return retval;
        }

        public IQrCodeConfiguration GenerateEmptySucessfullConfig()
        {
            return new GarsavikQrCodeConfiguration()
            {
                QrCodeType = QrCodeType.GarsavikConfig
                //Don't fill anything by default
            };
        }

        private static Stream ByteArrayToStream(byte[] byteArray)
        {
            return new MemoryStream(byteArray);
        }

        /// <summary>
        /// Decrypts the whole input into a new memory stream that the caller owns, left positioned
        /// at its end, so readers seek back to 0 first. With padding set to None no bytes are
        /// stripped, so the output is as long as the input, and input that is not a whole number of
        /// 16-byte blocks makes the decryptor throw.
        /// </summary>
        private static Stream DecryptAES256CBC(Stream encryptedStream, byte[] key, byte[] iv)
        {
            // Create memory stream that we'll return back
            var returnStream = new MemoryStream();

            // Create a crypto provider
            using (var cryptoProvider = Aes.Create())
            {
                cryptoProvider.KeySize = 256;
                cryptoProvider.BlockSize = 128;
                cryptoProvider.Mode = CipherMode.CBC;
                cryptoProvider.Padding = PaddingMode.None;
                cryptoProvider.Key = key;
                cryptoProvider.IV = iv;

                using (var transform = cryptoProvider.CreateDecryptor())
                {
                    // Decrypt the file into the the stream
                    using (var cryptoStream = new CryptoStream(encryptedStream, transform, CryptoStreamMode.Read))
                    {
                        cryptoStream.CopyTo(returnStream);
                        return returnStream;
                    }
                }
            }
        }

        /// <summary>
        /// Rewinds the source before and after copying so the same stream can be read again;
        /// ParseXml relies on this because it reads the stream twice.
        /// </summary>
        private static string StreamToString(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                stream.Seek(0, SeekOrigin.Begin);
                ms.Seek(0, SeekOrigin.Begin);

                using (var sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The XPath names used below start with "//", so the first matching element anywhere in
        /// the document is taken; null is returned when there is no match.
        /// </summary>
        private string ExtractInnerStringFromNodeName(XmlDocument doc, string nodeName)
        {
            XmlNode node = doc.SelectSingleNode(nodeName);
            if (node != null)
            {
                return node.InnerText;
            }

            m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Warning, "Couldn't not extract string from " + nodeName);
            return null;
        }

        /// <summary>
        /// Throws when either the key or the IV is empty, which ParseQrCode turns into a false
        /// result.
        /// </summary>
        private static bool DecryptQrCode(byte[] data, out Stream stream)
        {
            using (var inputStream = ByteArrayToStream(data))
            {
                if (Common.Common.Secrets.GarsavikQrCodeKey.Length == 0 || Common.Common.Secrets.GarsavikQrCodeIv.Length == 0)
                {
                    throw new InvalidOperationException("No encryption key was set for the Garsavik Qr Code, We can't decode an Garsavik Qr code");
                }
                stream = DecryptAES256CBC(inputStream, Common.Common.Secrets.GarsavikQrCodeKey, Common.Common.Secrets.GarsavikQrCodeIv);
            }
            return true;
        }

        /// <summary>
        /// Rewinds the decrypted data, then walks the tar entries until one is named exactly
        /// config0.xml; only that entry is copied into outStream, and the entries after it are not
        /// read.
        /// </summary>
        private bool UncompressTarGz(Stream inStream, out Stream outStream)
        {
            outStream = new MemoryStream();
            inStream.Seek(0, SeekOrigin.Begin);
            using (Stream uncompressedStream = new GZipStream(inStream, CompressionMode.Decompress))
            {
                var tar = new TarReader(uncompressedStream);

                while (tar.MoveNext(true))
                {
                    if (tar.FileInfo.FileName == "config0.xml")
                    {
                        tar.Read(outStream);
                        return true;
                    }
                }
            }
            m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, "No config0.xml was found inside the QR Code");
            return false;
        }

        private bool ParseXml(Stream inStream, out GarsavikQrCodeConfiguration config)
        {
            config = new GarsavikQrCodeConfiguration();

            // With no resolver set, LoadXml does not fetch external DTDs or entities.
            var doc = new XmlDocument { XmlResolver = null };
            inStream.Seek(0, SeekOrigin.Begin);
            // The text is read once for the log and once for loading; both see the full content
            // because StreamToString rewinds the stream each time.
            m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, StreamToString(inStream) ?? "");
            doc.LoadXml(StreamToString(inStream));

            // A missing name or O-ID node gives a null part, and the login is stamped with the
            // current UTC time of the parse.
            config.GarsavikOfficerLogin = new GarsavikLogin(
                ExtractInnerStringFromNodeName(doc, "//First"),
                ExtractInnerStringFromNodeName(doc, "//Middle"),
                ExtractInnerStringFromNodeName(doc, "//Last"),
                ExtractInnerStringFromNodeName(doc, "//O-ID"),
                DateTime.UtcNow
            );
            // fill with empty custom field
            for (var i = 0; i < 5 /*we know the size is 5*/; i++)
            {
                // Five blank placeholders let the switch below assign by index; any field absent
                // from the XML stays blank.
                config.CustomField.Add(new GarsavikField());
            }

            // Place the custom fields onto our values
            var customFields = doc.SelectNodes("//Field");
            if (customFields != null)
            {
                foreach (XmlNode customField in customFields)
                {
                    // Ids "1" to "5" map to slots 0 to 4, e.g. <Field id="3">Night</Field> becomes
                    // slot 2 named Shift with value Night; other ids or a missing attribute are
                    // ignored, and for a repeated id the later element wins.
                    var id = customField.Attributes?["id"]?.Value;
                    var value = customField.InnerText;
                    switch (id)
                    {
                        case "1":
                            config.CustomField[0] = new GarsavikField("Agency", value);
                            break;
                        case "2":
                            config.CustomField[1] = new GarsavikField("Unit", value);
                            break;
                        case "3":
                            config.CustomField[2] = new GarsavikField("Shift", value);
                            break;
                        case "4":
                            config.CustomField[3] = new GarsavikField("Area", value);
                            break;
                        case "5":
                            config.CustomField[4] = new GarsavikField("Vehicle ID", value);
                            break;
                    }
                }
            }

            // Always the same config for garsavik
            config.QrCodeType = QrCodeType.GarsavikConfig;

            // Writes the parsed result through the ToString override above.
            m_Logger.Log(TraceModule.BodyCameraSrv, TraceLevel.Info, $"{config}");

            return true;
        }
    }
}
