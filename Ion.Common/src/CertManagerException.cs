using System;

namespace Ion.Common
{
    /// <summary>
    /// Raised by the certificate manager when a certificate or the store is refused; Reason tells
    /// the caller which rule failed.
    /// </summary>
    [Serializable]
    public class CertManagerException : Exception
    {
        public CertManagerException(string message, CertManagerExceptionReason reason)
            : base(message)
        {
            Reason = reason;
        }

        public CertManagerException(string message, CertManagerExceptionReason reason, Exception innerException)
            : base(message, innerException)
        {
            Reason = reason;
        }

        public CertManagerExceptionReason Reason { get; }
    }
}
