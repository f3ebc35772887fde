/*
 * Turns a raw QR payload into a configuration object in three stages: AES-256-CBC decryption with
 * a key and IV from the shared secrets, gzip plus tar extraction of the entry named config0.xml,
 * then XML parsing of the officer's name, ID and numbered custom fields. ParseQrCode runs the
 * stages in order, each only if the previous one returned true. It hands the same configuration
 * object to every stage, so the first stage that fails records its own ErrorCode. The intermediate
 * results are MemoryStreams that ParseQrCode closes once the pipeline ends, whatever the outcome.
 */
using Ion.Framework.Logging;
using Ion.Services.Core.Common.AssetGenerator;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using Ion.Clearance.Common;

namespace Ion.Services.Core.PerceptServices.QrCodeHelper
{
    /// <summary>
    /// Its only field is the logger, so one instance can parse successive payloads without carrying
    /// anything between calls.
    /// </summary>
    public class GarsavikQrCodeParser : IQrCodeParser
    {
        private readonly ILogger m_Logger;

        public GarsavikQrCodeParser(ILogger logger)
        {
            m_Logger = logger;
        }

        /// <summary>
        /// config is always filled, even on failure, so callers can read its ErrorCode; the return
        /// value is true only when all three stages succeeded. Example: a payload that decrypts but
        /// whose archive holds no config0.xml returns false with ErrorCode MissingConfigXml.
        /// </summary>
        public bool ParseQrCode(byte[] data, out IQrCodeConfiguration config)
        {
            var statusSuccess = false;
            var garsavikConfig = new GarsavikQrCodeConfiguration();
            // Assigned before any work so the out parameter is set even if a stage throws.
            config = garsavikConfig;
            Stream decryptedResult = null;
            Stream uncompressedResult = null;

            try
            {
                statusSuccess = DecryptQrCode(data, garsavikConfig, out decryptedResult);
                
                if (statusSuccess)
                    statusSuccess = UncompressTarGz(decryptedResult, garsavikConfig, out uncompressedResult);

                if (statusSuccess)
                    statusSuccess = ParseXml(uncompressedResult, garsavikConfig); //config0.xml is easy now!
            }
            catch (Exception e)
            {
                statusSuccess = false;
                m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Verbose, $"{e}");
                // A stage may set a specific code before throwing; only a still-unset code is
                // replaced by Unknown.
                if (garsavikConfig.ErrorCode == GarsavikQrCodeErrors.None)
                    garsavikConfig.ErrorCode = GarsavikQrCodeErrors.Unknown;
            }

            // A stage that returns false without setting a code still leaves a non-None ErrorCode
            // for the caller.
            if (!statusSuccess && garsavikConfig.ErrorCode == GarsavikQrCodeErrors.None)
                garsavikConfig.ErrorCode = GarsavikQrCodeErrors.Unknown;
            

            // Closing after the try block releases both intermediate streams whether the pipeline
            // finished, failed or threw.
            if (decryptedResult != null)
                decryptedResult.Close();

            if (uncompressedResult != null)
                uncompressedResult.Close();

            return statusSuccess;
        }

        /// <summary>
        /// Builds a configuration that has only its type set and no parsed content; QrCodeHelper
        /// sends it in a scan event marked valid.
        /// </summary>
        public IQrCodeConfiguration GenerateEmptySucessfullConfig()
        {
            return new GarsavikQrCodeConfiguration
            {
                QrCodeType = QrCodeType.GarsavikConfig
            };
        }

        private static Stream ByteArrayToStream(byte[] byteArray)
        {
            return new MemoryStream(byteArray);
        }

        /// <summary>
        /// Reads the whole ciphertext through a CryptoStream into a new MemoryStream and returns it
        /// positioned at its end, so readers must seek to the start first. With padding set to
        /// None, input whose length is not a multiple of the 16-byte block makes the decryptor
        /// throw.
        /// </summary>
        private static Stream DecryptAES256CBC(Stream encryptedStream, byte[] key, byte[] iv)
        {
            var outStream = new MemoryStream();

            //Now decrypt the remaining using AES 256 CBC
            using (var aes = Aes.Create())
            {
                aes.KeySize = 256; //AES-256
                aes.BlockSize = 128; //128bits block size specified in the standard at 128 bits.
                aes.Mode = CipherMode.CBC; //The python code specifies an encryption in CBC mode
                aes.Padding = PaddingMode.None; //No padding is used in the algorithm used by Python

                aes.Key = key;
                aes.IV = iv;

                using (var sr = aes.CreateDecryptor())
                {
                    using (var cs = new CryptoStream(encryptedStream, sr, CryptoStreamMode.Read))
                    {
                        cs.CopyTo(outStream);
                        return outStream;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the stream from its start into a temporary buffer, decodes it with StreamReader's
        /// default UTF-8 handling, and rewinds the source afterwards so it can be read again;
        /// ParseXml calls this twice on the same stream.
        /// </summary>
        private static string StreamToString(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            using (var result = new MemoryStream())
            {
                stream.CopyTo(result);
                stream.Seek(0, SeekOrigin.Begin);
                result.Seek(0, SeekOrigin.Begin);
                using (var sr = new StreamReader(result))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Returns the inner text of the first node matching the XPath expression, or null after a
        /// warning when nothing matches; the login built in ParseXml receives that null for a
        /// missing name part.
        /// </summary>
        private string ExtractInnerStringFromNodeName(XmlDocument doc, string nodeName)
        {
            XmlNode node = doc.SelectSingleNode(nodeName);

            if (node != null) 
                return node.InnerText;

            m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Warning, "Couldn't not extract string from " + nodeName);
            return null;
        }

        /// <summary>
        /// Fails with EncryptionKeyMissing when the key or IV is empty and with DecryptFailed when
        /// decryption throws. On success, stream holds the plaintext and the input wrapper has been
        /// disposed.
        /// </summary>
        private static bool DecryptQrCode(byte[] data, GarsavikQrCodeConfiguration config, out Stream stream)
        {
            stream = null;
            //Extract Encrypted Data
            using (var encryptedStream = ByteArrayToStream(data))
            {
                if (Ion.Common.Common.Secrets.GarsavikQrCodeKey.Length == 0 ||
                    Ion.Common.Common.Secrets.GarsavikQrCodeIv.Length == 0)
                {
                    config.ErrorCode = GarsavikQrCodeErrors.EncryptionKeyMissing;
                    return false;
                }

                //Decrypt the QRCode
                try
                {
                    stream = DecryptAES256CBC(encryptedStream, Ion.Common.Common.Secrets.GarsavikQrCodeKey, Ion.Common.Common.Secrets.GarsavikQrCodeIv);
                }
                catch
                {
                    config.ErrorCode = GarsavikQrCodeErrors.DecryptFailed;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decompresses the gzip layer and walks the tar entries until one whose name equals
        /// config0.xml exactly, copying only that entry into outStream. Any exception while reading
        /// gives ArchiveCorrupted, and running out of entries gives MissingConfigXml. outStream is
        /// created before any check, so the caller always has a stream to close.
        /// </summary>
        private bool UncompressTarGz(Stream inStream, GarsavikQrCodeConfiguration config, out Stream outStream)
        {
            outStream = new MemoryStream();
            //Return to the beginning
            inStream.Seek(0, SeekOrigin.Begin);
               
            try
            {

                //uncompress
                //decompression library uses next read to init header, so we must set to beginning
                using (var gZipInflateStream = new GZipStream(inStream, CompressionMode.Decompress))
                {
                    var reader = new tar_cs.TarReader(gZipInflateStream);

                    while (reader.MoveNext(true))
                    {
                        // Ordinal, case-sensitive comparison, so an entry named Config0.xml is
                        // skipped.
                        if (reader.FileInfo.FileName != "config0.xml") 
                            continue;
                        reader.Read(outStream);
                        return true;
                    }
                }

            }
            catch
            {
                config.ErrorCode = GarsavikQrCodeErrors.ArchiveCorrupted;
                return false;
            }

            config.ErrorCode = GarsavikQrCodeErrors.MissingConfigXml;
            m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Verbose, "No config0.xml was found inside the QR Code");
            return false;
        }

        /// <summary>
        /// The type is set before loading, so even an XML failure reports this parser's type
        /// together with its error code. A non-blank O-ID element is required. The login combines
        /// First, Middle and Last with that ID and the current UTC time, and five custom-field
        /// slots are filled from Field elements by their id attribute.
        /// </summary>
        private bool ParseXml(Stream inStream, GarsavikQrCodeConfiguration config)
        {
            // A null resolver keeps the loader from fetching external resources, such as DTDs or
            // entities, that the payload refers to.
            var doc = new XmlDocument { XmlResolver = null };
            config.QrCodeType = QrCodeType.GarsavikConfig;

            //Safe loading xml
            try
            {
                inStream.Seek(0, SeekOrigin.Begin);
                // Logs the whole decoded XML at verbose level before parsing it.
                m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Verbose, StreamToString(inStream) ?? "");
                doc.LoadXml(StreamToString(inStream));
            }
            catch
            {
                config.ErrorCode = GarsavikQrCodeErrors.BadXml;
                return false;
            }

            // The leading // matches an element with this name at any depth; only the first match
            // is used.
            var officerId = ExtractInnerStringFromNodeName(doc, "//O-ID");

            if (string.IsNullOrWhiteSpace(officerId))
            {
                config.ErrorCode = GarsavikQrCodeErrors.OfficerMissing;
                return false;
            }

            config.GarsavikOfficerLogin = new GarsavikLogin(
                ExtractInnerStringFromNodeName(doc, "//First"),
                ExtractInnerStringFromNodeName(doc, "//Middle"),
                ExtractInnerStringFromNodeName(doc, "//Last"),
                officerId,
                DateTime.UtcNow
            );

            // Five placeholder fields are added so indices 0 to 4 exist for the switch. A slot
            // whose id never appears keeps its placeholder.
            for (var i = 0; i < 5; i++)
                config.CustomField.Add(new GarsavikField());

            var fields = doc.SelectNodes("//Field");

            if (fields != null)
            {
                foreach (XmlNode node in fields)
                {
                    // The null-conditionals cover a node without attributes or without an id;
                    // nodeId is then null and matches no case.
                    var nodeId = node.Attributes?["id"]?.Value;
                    var innerText = node.InnerText;

                    // Ids other than 1 to 5 are ignored, and a repeated id overwrites the earlier
                    // one. Example: two Field elements with id 3 leave the second one's text under
                    // Shift.
                    switch (nodeId)
                    {
                        case "1":
                            config.CustomField[0] = new GarsavikField("Agency", innerText);
                            break;
                        case "2":
                            config.CustomField[1] = new GarsavikField("Unit", innerText);
                            break;
                        case "3":
                            config.CustomField[2] = new GarsavikField("Shift", innerText);
                            break;
                        case "4":
                            config.CustomField[3] = new GarsavikField("Area", innerText);
                            break;
                        case "5":
                            config.CustomField[4] = new GarsavikField("Vehicle ID", innerText);
                            break;
                    }
                }
            }

            // Logs the finished configuration at verbose level.
            m_Logger.Log(TraceModule.FEATURE_VIDEO_ANALYTICS, TraceLevel.Verbose, $"{config}");


            return true;
        }
    }
}
