/*
 * Declares the IP Helper call that fills a caller-allocated SafeLocalFree buffer with adapter
 * address records.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Security;

namespace Ion.Framework.Helpers
{
    [SuppressUnmanagedCodeSecurity]
    internal static
    class UnsafeNetInfoNativeMethods
    {
        const string IPHLPAPI = "iphlpapi.dll";

        /// <summary>
        /// outBufLen passes the buffer size in and the required size out, so a caller can retry
        /// with a larger buffer.
        /// </summary>
        [DllImport( IPHLPAPI )]
        internal static
        extern
        uint
        GetAdaptersAddresses(
            [In]    AddressFamily   family,
            [In]    uint            flags,
            [In]    IntPtr          pReserved,
            [In]    SafeLocalFree   adapterAddresses,
            [In,Out]
            ref     uint            outBufLen
            );

    }
}
