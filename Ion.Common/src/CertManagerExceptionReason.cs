/*
 * Lists the reasons a certificate-manager failure can carry. Members take implicit values from 0
 * (Unknown is 9), so inserting one shifts every later value, while InvalidCertificateRole compares
 * equal to InvalidRole.
 */
namespace Ion.Common {
    public enum CertManagerExceptionReason {
        UnsupportedCertificateAlgorithm,
        InvalidAssetSigningCertificate,
        MissingPrivateKey,
        ExpiredCertificate,
        KeyPairMismatch,
        InvalidCertificateUsage,
        CertificateNotFound,
        InvalidCertStore,
        InvalidRole,
        Unknown,
        /// <summary>
        /// Spelling the web service uses for InvalidRole.
        /// </summary>
        InvalidCertificateRole = InvalidRole
    }
}
