// Stand-in for the Mp4Protection signing library (Mp4Protection.Signing*), which no registry
// serves: in-place signing of an MP4 file and of the META and GENERAL XML sidecars, as
// Ion.Services.ThirdParties' GarsavikBwcService calls it.
//
// A sidecar is signed over its UTF-8 bytes (written indented, without byte-order mark) with its
// signature slot empty, followed by one "file name\nhash value\n" line pair for each signed file
// hash it covers. The Base64 signature is then written into the slot: METAHash/Hash-Key of a META
// sidecar, EVENTINFO/Hash-Key of a GENERAL one. A META sidecar also receives the covered hash
// values in its AVHash/FileList/File/Hash-Key elements, in order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Mp4Protection.Core;
using Mp4Protection.Core.Cryptography;
using Mp4Protection.Core.Models;
using Mp4Protection.Signing.Models;
using Mp4Protection.Signing.XmlSidecar.Models;

namespace Mp4Protection.Signing.Models
{
    /// <summary>
    /// Outcome of signing an MP4 file.
    /// </summary>
    public sealed class Mp4SigningResult
    {
        public Mp4SigningResult(byte[] contentHash, byte[] signature)
        {
            ContentHash = contentHash;
            Signature = signature;
        }

        public byte[] ContentHash { get; }

        public byte[] Signature { get; }

        public SignedFileHash ToSignedFileHash(string fileName)
        {
            return new SignedFileHash(fileName, Convert.ToBase64String(Signature));
        }
    }
}

namespace Mp4Protection.Signing.Services
{
    public static class Mp4SigningService
    {
        /// <summary>
        /// Appends the signature box to the MP4 held by <paramref name="stream"/>. A file that is
        /// signed already, or that is not a sequence of MP4 boxes, throws.
        /// </summary>
        public static async Task<Mp4SigningResult> SignInPlaceAsync(Stream stream, ISignatureProvider signer, VerificationProfile profile, CancellationToken? cancellationToken)
        {
            if (Mp4SignatureBox.Find(stream) != null)
            {
                throw new InvalidOperationException("The MP4 file is signed already.");
            }

            HashAlgorithmName algorithm = (profile ?? VerificationProfile.Default).HashAlgorithm;
            long contentLength = stream.Length;
            byte[] hash = await Mp4SignatureBox.HashAsync(stream, contentLength, algorithm, cancellationToken ?? CancellationToken.None).ConfigureAwait(false);
            byte[] signature = signer.SignHash(hash, algorithm);
            byte[] box = new Mp4SignatureBox(algorithm, signature, signer.CertificateDer).ToBytes();
            stream.Position = contentLength;
            await stream.WriteAsync(box, 0, box.Length).ConfigureAwait(false);
            await stream.FlushAsync().ConfigureAwait(false);
            return new Mp4SigningResult(hash, signature);
        }
    }
}

namespace Mp4Protection.Signing.XmlSidecar.Models
{
    /// <summary>
    /// Outcome of signing an XML sidecar: the key written into its signature slot.
    /// </summary>
    public sealed class XmlSidecarSigningResult
    {
        public XmlSidecarSigningResult(byte[] contentHash, string metaHashKey)
        {
            ContentHash = contentHash;
            MetaHashKey = metaHashKey;
        }

        public byte[] ContentHash { get; }

        /// <summary>
        /// The Base64 signature written into the sidecar's Hash-Key slot.
        /// </summary>
        public string MetaHashKey { get; }

        public SignedFileHash ToSignedFileHash(string fileName)
        {
            return new SignedFileHash(fileName, MetaHashKey);
        }
    }
}

namespace Mp4Protection.Signing.XmlSidecar.Services
{
    public static class XmlSidecarSigningService
    {
        /// <summary>
        /// Signs a META sidecar over itself and the signed hashes of the media files it describes.
        /// </summary>
        public static Task<XmlSidecarSigningResult> SignInPlaceMetaAsync(Stream stream, ISignatureProvider signer, IReadOnlyCollection<SignedFileHash> mediaHashes)
        {
            XDocument document = XmlSidecarFormat.Load(stream);
            XElement[] avHashKeys = document.Root.Elements("AVHash").Elements("FileList").Elements("File").Elements("Hash-Key").ToArray();
            int i = 0;
            foreach (SignedFileHash mediaHash in mediaHashes)
            {
                if (i < avHashKeys.Length)
                {
                    avHashKeys[i++].Value = mediaHash.HashValue;
                }
            }

            return Task.FromResult(Sign(stream, document, XmlSidecarFormat.MetaSlot(document), signer, mediaHashes));
        }

        /// <summary>
        /// Signs a GENERAL sidecar over itself and the signed hashes of the META sidecars of the span.
        /// </summary>
        public static Task<XmlSidecarSigningResult> SignInPlaceGeneralAsync(Stream stream, ISignatureProvider signer, IReadOnlyCollection<SignedFileHash> metaHashes)
        {
            XDocument document = XmlSidecarFormat.Load(stream);
            return Task.FromResult(Sign(stream, document, XmlSidecarFormat.GeneralSlot(document), signer, metaHashes));
        }

        private static XmlSidecarSigningResult Sign(Stream stream, XDocument document, XElement slot, ISignatureProvider signer, IReadOnlyCollection<SignedFileHash> covered)
        {
            slot.Value = string.Empty;
            byte[] hash = XmlSidecarFormat.Hash(document, covered);
            string key = Convert.ToBase64String(signer.SignHash(hash, HashAlgorithmName.SHA256));
            slot.Value = key;
            byte[] bytes = XmlSidecarFormat.Serialize(document);
            stream.Position = 0;
            stream.SetLength(0);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            return new XmlSidecarSigningResult(hash, key);
        }
    }

    /// <summary>
    /// Layout shared by the sidecar signer and validator.
    /// </summary>
    internal static class XmlSidecarFormat
    {
        public static XDocument Load(Stream stream)
        {
            stream.Position = 0;
            // The reader leaves the stream open (XmlReaderSettings.CloseInput is false).
            using (var reader = XmlReader.Create(stream))
            {
                return XDocument.Load(reader);
            }
        }

        public static XElement MetaSlot(XDocument document)
        {
            return document.Root.Element("METAHash")?.Element("Hash-Key")
                ?? throw new InvalidDataException("The META sidecar has no METAHash/Hash-Key element.");
        }

        public static XElement GeneralSlot(XDocument document)
        {
            return document.Root.Element("EVENTINFO")?.Element("Hash-Key")
                ?? throw new InvalidDataException("The GENERAL sidecar has no EVENTINFO/Hash-Key element.");
        }

        public static byte[] Serialize(XDocument document)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var memory = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(memory, settings))
                {
                    document.Save(writer);
                }

                return memory.ToArray();
            }
        }

        public static byte[] Hash(XDocument document, IEnumerable<SignedFileHash> covered)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                var content = new MemoryStream();
                byte[] xml = Serialize(document);
                content.Write(xml, 0, xml.Length);
                foreach (SignedFileHash fileHash in covered)
                {
                    byte[] line = Encoding.UTF8.GetBytes(fileHash.FileName + "\n" + fileHash.HashValue + "\n");
                    content.Write(line, 0, line.Length);
                }

                return sha256.ComputeHash(content.ToArray());
            }
        }
    }
}
