/*
 * Declares P/Invoke entry points into a native library: an initializer that takes certificate
 * strings plus a byte buffer with its length and returns a one-byte bool, and a critical-log call.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Common {
    internal static class CertificateNativeMethods {
        /// <summary>
        /// With SetLastError, callers can read Marshal.GetLastWin32Error after a failed call.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ServiceManagerInitialize2(
            string subject,
            string mac,
            string issuer,
            string sn,
            string tb,
            byte[] catb,
            int catbLength);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void ServiceManagerLogCritical(string errorString);
    }
}
