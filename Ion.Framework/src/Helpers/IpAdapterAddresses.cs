/*
 * Mirrors the leading fields of the native IP_ADAPTER_ADDRESSES record so that one node of the
 * adapter list returned by GetAdaptersAddresses can be marshaled into it; the next pointer leads
 * to the following node. Sequential layout means the field order must match the native one
 * exactly, so moving, adding or dropping a field shifts every field after it.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// The leading fields of IP_ADAPTER_ADDRESSES as GetAdaptersAddresses (iphlpapi) lays them
    /// out: one node of the native adapter list, linked through next.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct IpAdapterAddresses
    {
        internal uint length;
        internal uint index;
        internal IntPtr next;
        /// <summary>
        /// The adapter name is a narrow (ANSI) string, while the DNS suffix, description and
        /// friendly name below are wide strings.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        internal string AdapterName;
        internal IntPtr firstUnicastAddress;
        internal IntPtr firstAnycastAddress;
        internal IntPtr firstMulticastAddress;
        internal IntPtr firstDnsServerAddress;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string dnsSuffix;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string description;
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string friendlyName;
        /// <summary>
        /// Fixed-size physical address buffer; only the first addressLength bytes hold the address.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeConstants.MAX_ADAPTER_ADDRESS_LENGTH)]
        internal byte[] address;
        internal uint addressLength;
        internal AdapterFlags flags;
        internal uint mtu;
        internal NetworkInterfaceType type;
        internal OperationalStatus operStatus;
    }
}
