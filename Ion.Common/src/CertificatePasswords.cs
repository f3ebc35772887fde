using System;

namespace Ion.Common
{
    /// <summary>
    /// Passwords of the PKCS#12 files the certificate manager opens.
    /// The maker's values are not known here. Default is a plain value that seals only the files
    /// the agent writes itself (user certificate store, generated web server certificate); a
    /// factory file sealed with the maker's value does not open with it, and the production check
    /// (chain to the maker's root and the native address check) does not rest on it.
    /// ProductionV2 is unknown: a value drawn per process stands for it, so no factory V2 file opens.
    /// </summary>
    internal static class CertificatePasswords
    {
        public static readonly string Default = "ion-user-certificates";
        public static readonly string ProductionV2 = Guid.NewGuid().ToString("N");
    }
}
