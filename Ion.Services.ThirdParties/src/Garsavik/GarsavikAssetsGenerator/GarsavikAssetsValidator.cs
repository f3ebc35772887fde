using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Logging;
using Mp4Protection.Core.Models;
using Mp4Protection.Validation;
using Mp4Protection.Validation.Models;
using Mp4Protection.Validation.XmlSidecar;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    /// <summary>
    /// Checks the signatures of GARSAVIK assets found on disk: the signed MP4 of a segment, its
    /// META sidecar and the GENERAL sidecar of the span. Any failure, missing file or unreadable
    /// content counts as not valid and is logged.
    /// </summary>
    internal static class GarsavikAssetsValidator
    {
        /// <summary>
        /// The report of a validly signed MP4, or null when the file is unsigned, altered or
        /// unreadable.
        /// </summary>
        public static ValidationReport ValidateMp4(string mp4Path)
        {
            try
            {
                using (var stream = new FileStream(mp4Path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    ValidationReport report = Mp4Validator.Validate(stream);
                    return report != null && report.IsSignatureValid ? report : null;
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikAssetsValidator::ValidateMp4: {mp4Path} could not be validated: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Checks a META sidecar against the signed MP4 named <paramref name="videoFileName"/>.
        /// Returns the sidecar's signed hash and its hash key when the signature holds, else null.
        /// </summary>
        public static SignedFileHash ValidateMetaSidecar(string metaPath, string videoFileName, ValidationReport mp4Report, out string metaHashKey)
        {
            metaHashKey = null;
            if (mp4Report == null)
            {
                return null;
            }

            try
            {
                using (var stream = new FileStream(metaPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var videoHash = new SignedFileHash(videoFileName, mp4Report.SignedHashValue);
                    XmlSidecarValidationResult result = XmlSidecarValidator.ValidateMeta(stream, mp4Report.CertificateDer, new[] { videoHash });
                    if (!result.IsValid)
                    {
                        return null;
                    }

                    metaHashKey = result.HashKey;
                    return new SignedFileHash(Path.GetFileName(metaPath), result.HashKey);
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikAssetsValidator::ValidateMetaSidecar: {metaPath} could not be validated: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Checks a GENERAL sidecar against the signer's certificate and the signed hashes of the
        /// span's META sidecars.
        /// </summary>
        public static bool ValidateGeneralSidecar(string generalPath, byte[] certificateDer, IReadOnlyCollection<SignedFileHash> metaHashes)
        {
            if (certificateDer == null)
            {
                return false;
            }

            try
            {
                using (var stream = new FileStream(generalPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return XmlSidecarValidator.ValidateGeneral(stream, certificateDer, metaHashes).IsValid;
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikAssetsValidator::ValidateGeneralSidecar: {generalPath} could not be validated: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// DER of the certificate that signed the MP4, or null without a report.
        /// </summary>
        public static byte[] GetCertificateDer(ValidationReport report)
        {
            return report?.CertificateDer;
        }
    }
}
