// Stand-in for the Mp4Protection signing library (Mp4Protection.Validation*), which no registry
// serves: the checks of a signed MP4 file and of its signed XML sidecars that
// Ion.Services.ThirdParties' GarsavikBwcService runs when it rebuilds its archive, the counterpart
// of Signing.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;
using Mp4Protection.Core;
using Mp4Protection.Core.Cryptography;
using Mp4Protection.Core.Models;
using Mp4Protection.Signing.XmlSidecar.Services;
using Mp4Protection.Validation.Models;

namespace Mp4Protection.Validation.Models
{
    /// <summary>
    /// What the check of a signed MP4 found.
    /// </summary>
    public sealed class ValidationReport
    {
        public ValidationReport(bool isSignatureValid, byte[] contentHash, byte[] signature, byte[] certificateDer)
        {
            IsSignatureValid = isSignatureValid;
            ContentHash = contentHash;
            Signature = signature;
            CertificateDer = certificateDer;
        }

        public bool IsSignatureValid { get; }

        public byte[] ContentHash { get; }

        public byte[] Signature { get; }

        /// <summary>
        /// DER of the certificate that signed the file.
        /// </summary>
        public byte[] CertificateDer { get; }

        /// <summary>
        /// The signed hash value as the signer reported it (Base64 signature).
        /// </summary>
        public string SignedHashValue => Convert.ToBase64String(Signature);
    }
}

namespace Mp4Protection.Validation
{
    public static class Mp4Validator
    {
        /// <summary>
        /// Checks the signature box at the end of the MP4 against the bytes before it. Returns null
        /// when the file carries no signature box.
        /// </summary>
        public static ValidationReport Validate(Stream stream)
        {
            Mp4SignatureBox box = Mp4SignatureBox.Find(stream);
            if (box == null)
            {
                return null;
            }

            byte[] hash = Mp4SignatureBox.HashAsync(stream, box.Offset, box.HashAlgorithm, CancellationToken.None).GetAwaiter().GetResult();
            bool valid = RsaSignatureVerifier.VerifyHash(box.CertificateDer, hash, box.Signature, box.HashAlgorithm);
            return new ValidationReport(valid, hash, box.Signature, box.CertificateDer);
        }
    }
}

namespace Mp4Protection.Validation.XmlSidecar
{
    /// <summary>
    /// What the check of a signed XML sidecar found.
    /// </summary>
    public sealed class XmlSidecarValidationResult
    {
        public XmlSidecarValidationResult(bool isValid, string hashKey)
        {
            IsValid = isValid;
            HashKey = hashKey;
        }

        public bool IsValid { get; }

        /// <summary>
        /// The key read from the sidecar's signature slot.
        /// </summary>
        public string HashKey { get; }
    }

    public static class XmlSidecarValidator
    {
        /// <summary>
        /// Checks a META sidecar against the certificate and the signed media hashes it must cover.
        /// </summary>
        public static XmlSidecarValidationResult ValidateMeta(Stream stream, byte[] certificateDer, IReadOnlyCollection<SignedFileHash> mediaHashes)
        {
            XDocument document = XmlSidecarFormat.Load(stream);
            return Validate(document, XmlSidecarFormat.MetaSlot(document), certificateDer, mediaHashes);
        }

        /// <summary>
        /// Checks a GENERAL sidecar against the certificate and the signed META hashes it must cover.
        /// </summary>
        public static XmlSidecarValidationResult ValidateGeneral(Stream stream, byte[] certificateDer, IReadOnlyCollection<SignedFileHash> metaHashes)
        {
            XDocument document = XmlSidecarFormat.Load(stream);
            return Validate(document, XmlSidecarFormat.GeneralSlot(document), certificateDer, metaHashes);
        }

        private static XmlSidecarValidationResult Validate(XDocument document, XElement slot, byte[] certificateDer, IReadOnlyCollection<SignedFileHash> covered)
        {
            string key = slot.Value;
            if (string.IsNullOrEmpty(key))
            {
                return new XmlSidecarValidationResult(false, null);
            }

            byte[] signature;
            try
            {
                signature = Convert.FromBase64String(key);
            }
            catch (FormatException)
            {
                return new XmlSidecarValidationResult(false, key);
            }

            slot.Value = string.Empty;
            byte[] hash = XmlSidecarFormat.Hash(document, covered);
            bool valid = RsaSignatureVerifier.VerifyHash(certificateDer, hash, signature, HashAlgorithmName.SHA256);
            return new XmlSidecarValidationResult(valid, key);
        }
    }
}
