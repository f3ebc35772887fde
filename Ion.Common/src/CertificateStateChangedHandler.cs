/*
 * Parameterless callback type for ICertManager's certificate-state-changed event; it carries no
 * data.
 */
namespace Ion.Common {
    public delegate void CertificateStateChangedHandler();
}
