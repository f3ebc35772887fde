/*
 * Creates the device's RSA key pairs and writes them to disk in two forms, both starting from
 * GetSubjectName and CreateKey. GenerateWebServerCertificate fills an X509CertificateBuilder,
 * signs it with its own key, and packs certificate and key into a password-sealed PKCS#12 through
 * CreatePkcs12. GenerateCertificateSigningRequest assembles the PKCS#10 structure by hand from the
 * ASN.1 helpers, signs it, writes it as PEM, and stores the key in its own PKCS#12 beside it.
 * Every helper is static, and the class keeps no state between calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Security;
using Mono.Security.Cryptography;
using Mono.Security.X509;
using Mono.Security.X509.Extensions;

namespace Ion.Common
{
    /// <summary>
    /// Makes the device's own key pairs: a self-signed web server certificate and certificate
    /// signing requests (PKCS#10). The runtime is Mono, whose CertificateRequest is not
    /// implemented, so the certificates are built with Mono.Security.
    /// </summary>
    internal sealed class CertificateGenerator
    {
        /// <summary>
        /// 2048 bits is also the smallest key CertificateValidationPolicy accepts, so a smaller
        /// size would make the generated certificates unusable.
        /// </summary>
        private const int RSA_KEY_SIZE = 2048;
        private const int WEB_SERVER_VALIDITY_YEARS = 10;
        private const string SHA256_WITH_RSA_OID = "1.2.840.113549.1.1.11";
        private const string RSA_OID = "1.2.840.113549.1.1.1";
        private const string SERVER_AUTHENTICATION_OID = "1.3.6.1.5.5.7.3.1";
        /// <summary>
        /// Attribute that CreatePkcs12 puts on both bags so a reader can pair the certificate with
        /// its key.
        /// </summary>
        private const string LOCAL_KEY_ID_OID = "1.2.840.113549.1.9.21";

        /// <summary>
        /// True when the Mono.Security assembly the generator builds on can be loaded.
        /// </summary>
        public bool IsAvailable() =>
            Type.GetType("Mono.Security.X509.X509CertificateBuilder, Mono.Security", false) != null;

        /// <summary>
        /// Writes a new self-signed web server certificate with its private key as PKCS#12 into
        /// the directory and returns the file's path.
        /// </summary>
        public string GenerateWebServerCertificate(string directory, string serialNumber, string password, CertificateSubject subject)
        {
            // The same name serves as issuer and subject, which together with signing by its own
            // key below makes the certificate self-signed.
            string subjectName = GetSubjectName(subject, serialNumber);
            using (RSA key = CreateKey())
            {
                // Version 3 is needed for the extensions to be written; NotBefore lies one day
                // back, so a clock up to a day behind already sees the certificate as valid.
                var builder = new X509CertificateBuilder(3)
                {
                    SerialNumber = CreateSerialNumber(),
                    IssuerName = subjectName,
                    SubjectName = subjectName,
                    NotBefore = DateTime.UtcNow.AddDays(-1),
                    NotAfter = DateTime.UtcNow.AddYears(WEB_SERVER_VALIDITY_YEARS),
                    SubjectPublicKey = key,
                    Hash = "SHA256"
                };
                // These extensions meet the rules CertificateValidationPolicy.EnsureOperational
                // applies to the web server role: a key usage holding digitalSignature or
                // keyEncipherment, and the server authentication purpose.
                builder.Extensions.Add(new BasicConstraintsExtension { CertificateAuthority = false });
                builder.Extensions.Add(new KeyUsageExtension { KeyUsage = KeyUsages.digitalSignature | KeyUsages.keyEncipherment });
                var enhancedKeyUsage = new ExtendedKeyUsageExtension();
                enhancedKeyUsage.KeyPurpose.Add(SERVER_AUTHENTICATION_OID);
                builder.Extensions.Add(enhancedKeyUsage);

                byte[] certificate = builder.Sign(key);

                Directory.CreateDirectory(directory);
                // For a serial " x/y " the name starts with "x_y_" followed by the UTC time to the
                // second; two calls in the same second with the same serial overwrite each other.
                string path = Path.Combine(directory, $"{SafeFileName(serialNumber)}_{DateTime.UtcNow:yyyyMMddHHmmss}.p12");
                // The file holds both the certificate and the private key, sealed with the
                // caller's password.
                File.WriteAllBytes(path, CreatePkcs12(certificate, key, password));
                return path;
            }
        }

        /// <summary>
        /// Writes a PKCS#10 request (PEM) for a new key pair into the store directory, replacing
        /// an earlier request, and returns its path. The private key is kept beside it as PKCS#12
        /// sealed with the given password, for the signed certificate to be joined to it.
        /// </summary>
        public string GenerateCertificateSigningRequest(string storePath, string serialNumber, CertificateSubject subject, string password)
        {
            // A missing store path is refused before anything on disk is touched.
            if (string.IsNullOrEmpty(storePath))
                throw new CertManagerException("Certificate manager is not configured.", CertManagerExceptionReason.InvalidCertStore);

            Directory.CreateDirectory(storePath);
            // Only top-level .csr files are removed; .key files stay, and one with the same name
            // is overwritten further down.
            foreach (string previous in Directory.GetFiles(storePath, "*.csr", SearchOption.TopDirectoryOnly))
                File.Delete(previous);

            string name = SafeFileName(serialNumber);
            using (RSA key = CreateKey())
            {
                // The members are version 0, subject, public key info, and an empty
                // context-specific [0] attribute set, in the order PKCS#10 fixes.
                var requestInfo = new ASN1(0x30);
                requestInfo.Add(ASN1Convert.FromInt32(0));
                requestInfo.Add(X501.FromString(GetSubjectName(subject, serialNumber)));
                requestInfo.Add(GetSubjectPublicKeyInfo(key));
                requestInfo.Add(new ASN1(0xA0));

                byte[] signature;
                using (var sha256 = SHA256.Create())
                {
                    var formatter = new RSAPKCS1SignatureFormatter(key);
                    formatter.SetHashAlgorithm("SHA256");
                    // The signature covers the DER bytes of requestInfo, so nothing may be added
                    // to it after this point.
                    signature = formatter.CreateSignature(sha256.ComputeHash(requestInfo.GetBytes()));
                }
                var request = new ASN1(0x30);
                request.Add(requestInfo);
                request.Add(GetAlgorithmIdentifier(SHA256_WITH_RSA_OID));
                request.Add(GetBitString(signature));

                // Only the key is stored, with no certificate bag; the signed certificate is
                // joined to it later.
                var privateKey = new PKCS12 { Password = password };
                privateKey.AddPkcs8ShroudedKeyBag(key);
                File.WriteAllBytes(Path.Combine(storePath, name + ".key"), privateKey.GetBytes());

                string path = Path.Combine(storePath, name + ".csr");
                File.WriteAllText(path, ToPem("CERTIFICATE REQUEST", request.GetBytes()));
                return path;
            }
        }

        private static string GetSubjectName(CertificateSubject subject, string serialNumber)
        {
            // A null subject, or one that yields an empty name, falls back to a name built from
            // the serial number alone.
            string name = subject?.ToX500Name();
            if (!string.IsNullOrEmpty(name)) return name;
            return new CertificateSubject(null, null, null, null, null, serialNumber).ToX500Name();
        }

        /// <summary>
        /// Mono.Security writes the private key's numbers at their full length, so a number that
        /// starts with a zero byte is often not DER and the runtime's PKCS#12 reader drops the
        /// key: such a key is made again.
        /// </summary>
        private static RSA CreateKey()
        {
            while (true)
            {
                var key = new RSAManaged(RSA_KEY_SIZE);
                RSAParameters numbers = key.ExportParameters(true);
                if (numbers.D[0] != 0 && numbers.DP[0] != 0 && numbers.DQ[0] != 0 && numbers.InverseQ[0] != 0)
                    return key;
                // A rejected key is disposed before the next attempt, so only the returned key
                // stays alive.
                key.Dispose();
            }
        }

        private static byte[] CreatePkcs12(byte[] certificate, RSA key, string password)
        {
            byte[] localKeyId;
            // The local key id is the SHA-1 hash of the certificate's DER bytes, and the same
            // attribute table goes to both bags.
            using (var sha1 = SHA1.Create())
                localKeyId = sha1.ComputeHash(certificate);
            var attributes = new Hashtable { { LOCAL_KEY_ID_OID, new ArrayList { localKeyId } } };

            var pkcs12 = new PKCS12 { Password = password };
            pkcs12.AddCertificate(new X509Certificate(certificate), attributes);
            pkcs12.AddPkcs8ShroudedKeyBag(key, attributes);
            return pkcs12.GetBytes();
        }

        private static byte[] CreateSerialNumber()
        {
            byte[] serial = new byte[16];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(serial);
            // Positive and without a leading zero byte.
            serial[0] = (byte)((serial[0] & 0x7F) | 0x40);
            // For example, a first byte of 0xC3 becomes (0xC3 & 0x7F) | 0x40 = 0x43, and 0x05
            // becomes 0x45.
            return serial;
        }

        private static ASN1 GetSubjectPublicKeyInfo(RSA key)
        {
            // Only the public part is exported; the modulus and exponent form the RSAPublicKey
            // sequence, which is wrapped in a bit string after the algorithm identifier.
            RSAParameters parameters = key.ExportParameters(false);
            var rsaPublicKey = new ASN1(0x30);
            rsaPublicKey.Add(ASN1Convert.FromUnsignedBigInteger(parameters.Modulus));
            rsaPublicKey.Add(ASN1Convert.FromUnsignedBigInteger(parameters.Exponent));

            var publicKeyInfo = new ASN1(0x30);
            publicKeyInfo.Add(GetAlgorithmIdentifier(RSA_OID));
            publicKeyInfo.Add(GetBitString(rsaPublicKey.GetBytes()));
            return publicKeyInfo;
        }

        private static ASN1 GetAlgorithmIdentifier(string oid)
        {
            var algorithm = new ASN1(0x30);
            algorithm.Add(ASN1Convert.FromOid(oid));
            // Tag 0x05 is an ASN.1 NULL, written as the algorithm parameters.
            algorithm.Add(new ASN1(0x05));
            return algorithm;
        }

        private static ASN1 GetBitString(byte[] data)
        {
            // The extra leading zero byte is the count of unused bits, which is always zero for
            // whole bytes; a 256-byte signature becomes a 257-byte value.
            byte[] value = new byte[data.Length + 1];
            Buffer.BlockCopy(data, 0, value, 1, data.Length);
            return new ASN1(0x03, value);
        }

        private static string ToPem(string label, byte[] data)
        {
            var pem = new StringBuilder();
            pem.Append("-----BEGIN ").Append(label).Append("-----\r\n");
            string base64 = Convert.ToBase64String(data);
            // Lines hold 64 characters each, so 1300 base64 characters give 20 full lines and a
            // last line of 20.
            for (int i = 0; i < base64.Length; i += 64)
                pem.Append(base64, i, Math.Min(64, base64.Length - i)).Append("\r\n");
            pem.Append("-----END ").Append(label).Append("-----\r\n");
            return pem.ToString();
        }

        private static string SafeFileName(string name)
        {
            // A null or blank name becomes "device", and each character invalid in file names is
            // replaced by an underscore.
            string value = string.IsNullOrWhiteSpace(name) ? "device" : name.Trim();
            foreach (char invalid in Path.GetInvalidFileNameChars())
                value = value.Replace(invalid, '_');
            return value;
        }
    }
}
