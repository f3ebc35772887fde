/*
 * Signs an MP4 file in place with the asset-signing certificate and reports the resulting hash
 * value. Every skip or failure becomes a false return with a log entry instead of an exception.
 */
using System;
using System.IO;
using Ion.Common;
using Ion.Framework.Logging;
using Mp4Protection.Core.Cryptography;
using Mp4Protection.Core.Models;
using Mp4Protection.Signing.Models;
using Mp4Protection.Signing.Services;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    /// <summary>
    /// Signs an MP4 file in place using the device's asset-signing certificate.
    /// Any failure is logged and signing is skipped, leaving the file unsigned.
    /// </summary>
    internal static class GarsavikMp4Signer
    {
        /// <summary>
        /// Signs <paramref name="mp4Path"/> in place. Returns <c>true</c> and the signed hash value
        /// on success; <c>false</c>/<c>null</c> on any skip or failure (logged).
        /// </summary>
        public static bool TrySign(string mp4Path, out string signatureHash)
        {
            // Cleared first so every false return leaves the out value null.
            signatureHash = null;

            if (string.IsNullOrWhiteSpace(mp4Path))
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Debug, "GarsavikMp4Signer::TrySign: MP4 path is empty, skipping signing.");
                return false;
            }

            // Checked up front so a missing file is logged at Debug level and skipped, instead of
            // failing as an exception when the FileStream opens.
            if (!File.Exists(mp4Path))
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Debug, $"GarsavikMp4Signer::TrySign: MP4 file not found, skipping signing for {mp4Path}.");
                return false;
            }

            // The certificate manager is fetched anew on each call; a null manager means signing
            // is unavailable and is logged as a warning.
            var certManager = CertManager.GetUserCertificateManager();
            if (certManager is null)
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikMp4Signer::TrySign: Asset signing certificate manager is unavailable, skipping signing for {mp4Path}.");
                return false;
            }

            try
            {
                using (var cert = certManager.GetAssetSigningCert())
                {
                    if (cert is null)
                    {
                        IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikMp4Signer::TrySign: No asset signing certificate configured, skipping signing for {mp4Path}.");
                        return false;
                    }

                    // Opened read-write with FileShare.None so no other process can read or change
                    // the file while it is signed in place; the stream is closed before the method
                    // returns.
                    using (var fileStream = new FileStream(mp4Path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        var signer = new RsaPrivateKeySignatureProvider(cert);
                        // Blocks on the async signer with GetResult, which rethrows the original
                        // exception to the catch below; that catch covers certificate retrieval,
                        // opening and signing alike.
                        var signingResult = Mp4SigningService.SignInPlaceAsync(fileStream, signer, VerificationProfile.Default, null).GetAwaiter().GetResult();
                        var signedHash = signingResult.ToSignedFileHash(System.IO.Path.GetFileName(mp4Path));

                        // Only the hash value string leaves this method; the rest of the signed
                        // hash is discarded.
                        signatureHash = signedHash.HashValue;

                        IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Information, $"GarsavikMp4Signer::TrySign: Successfully signed MP4 file {mp4Path}.");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Error, $"GarsavikMp4Signer::TrySign: Failed to sign MP4 file {mp4Path}, continuing without signature: {ex}");
                return false;
            }
        }
    }
}
