using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Common
{
    /// <summary>
    /// Rules a certificate must meet before the agent uses it. Failures are raised as
    /// CertManagerException with the reason the web service reports to the client.
    /// </summary>
    internal sealed class CertificateValidationPolicy
    {
        private const string RSA_OID = "1.2.840.113549.1.1.1";
        private const string SERVER_AUTHENTICATION_OID = "1.3.6.1.5.5.7.3.1";
        private const string CLIENT_AUTHENTICATION_OID = "1.3.6.1.5.5.7.3.2";
        private const string CODE_SIGNING_OID = "1.3.6.1.5.5.7.3.3";
        private const int MINIMUM_RSA_KEY_SIZE = 2048;

        /// <summary>
        /// Same rules as EnsureOperational for the web server role, answered as a flag. A null
        /// certificate is not acceptable.
        /// </summary>
        public bool IsAcceptableWebServerCertificate(X509Certificate2 certificate, out string reason)
        {
            reason = null;
            if (certificate == null)
            {
                reason = "No certificate.";
                return false;
            }

            try
            {
                EnsureOperational(certificate, CertificateRole.WebServer);
                return true;
            }
            catch (CertManagerException exception)
            {
                reason = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// A certificate with a private key: RSA of at least 2048 bits, within its validity period,
        /// key pair matching, and, where it names its usages, usable for the role.
        /// </summary>
        public void EnsureOperational(X509Certificate2 certificate, CertificateRole role)
        {
            EnsureKeyPair(certificate);

            switch (role)
            {
                case CertificateRole.WebServer:
                    EnsureUsage(certificate, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, SERVER_AUTHENTICATION_OID,
                        CertManagerExceptionReason.InvalidCertificateUsage);
                    break;
                case CertificateRole.WifiClient:
                    EnsureUsage(certificate, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, CLIENT_AUTHENTICATION_OID,
                        CertManagerExceptionReason.InvalidCertificateUsage);
                    break;
            }
        }

        /// <summary>
        /// The asset signing certificate signs recordings: besides the key rules it must allow
        /// digital signatures.
        /// </summary>
        public void EnsureAssetSigning(X509Certificate2 certificate)
        {
            EnsureKeyPair(certificate);
            EnsureUsage(certificate, X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, CODE_SIGNING_OID,
                CertManagerExceptionReason.InvalidAssetSigningCertificate);
        }

        /// <summary>
        /// Uploaded files must be a certificate (DER or PEM) or a PKCS#12 container.
        /// </summary>
        public void EnsureSupportedContainer(string path)
        {
            X509ContentType type;
            try
            {
                type = X509Certificate2.GetCertContentType(path);
            }
            catch (Exception exception)
            {
                throw new CertManagerException($"Unreadable certificate file: {exception.Message}", CertManagerExceptionReason.Unknown, exception);
            }

            if (type != X509ContentType.Cert && type != X509ContentType.Pkcs12)
                throw new CertManagerException($"Unsupported certificate container ({type}).", CertManagerExceptionReason.Unknown);
        }

        private static void EnsureKeyPair(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new CertManagerException("No certificate.", CertManagerExceptionReason.CertificateNotFound);

            if (certificate.PublicKey.Oid.Value != RSA_OID)
                throw new CertManagerException("Only RSA certificates are supported.", CertManagerExceptionReason.UnsupportedCertificateAlgorithm);

            RSAParameters publicKey;
            using (RSA rsa = certificate.GetRSAPublicKey())
            {
                if (rsa.KeySize < MINIMUM_RSA_KEY_SIZE)
                    throw new CertManagerException($"RSA keys must have at least {MINIMUM_RSA_KEY_SIZE} bits.", CertManagerExceptionReason.UnsupportedCertificateAlgorithm);
                publicKey = rsa.ExportParameters(false);
            }

            DateTime now = DateTime.Now;
            if (now < certificate.NotBefore || now > certificate.NotAfter)
                throw new CertManagerException("Certificate is expired or not valid yet.", CertManagerExceptionReason.ExpiredCertificate);

            if (!certificate.HasPrivateKey)
                throw new CertManagerException("Certificate has no private key.", CertManagerExceptionReason.MissingPrivateKey);

            using (RSA privateKey = certificate.GetRSAPrivateKey())
            {
                if (privateKey == null)
                    throw new CertManagerException("Certificate has no private key.", CertManagerExceptionReason.MissingPrivateKey);

                // The private key must answer for the public key: it signs a sample that the
                // certificate's public key then verifies.
                byte[] sample = Guid.NewGuid().ToByteArray();
                byte[] signature = privateKey.SignData(sample, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (RSA verifier = RSA.Create())
                {
                    verifier.ImportParameters(publicKey);
                    if (!verifier.VerifyData(sample, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                        throw new CertManagerException("Private key does not match the certificate.", CertManagerExceptionReason.KeyPairMismatch);
                }
            }
        }

        /// <summary>
        /// Usages are checked only where the certificate names them: a key usage extension must
        /// hold one of the given flags, an enhanced key usage extension the given purpose.
        /// </summary>
        private static void EnsureUsage(X509Certificate2 certificate, X509KeyUsageFlags keyUsages, string purposeOid, CertManagerExceptionReason reason)
        {
            var keyUsage = certificate.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
            if (keyUsage != null && (keyUsage.KeyUsages & keyUsages) == 0)
                throw new CertManagerException("Certificate key usage does not allow this role.", reason);

            var enhancedKeyUsage = certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault();
            if (enhancedKeyUsage != null && !enhancedKeyUsage.EnhancedKeyUsages.Cast<Oid>().Any(oid => oid.Value == purposeOid))
                throw new CertManagerException("Certificate enhanced key usage does not allow this role.", reason);
        }
    }
}
