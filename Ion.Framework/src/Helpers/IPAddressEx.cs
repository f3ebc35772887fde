/*
 * Extends IPAddress with IPv4 classification properties, ordering and increment operators, its own
 * parsing, and MAC address and prefix-length helpers. Its static constructor parses each IPv4
 * range bound once into static fields. Only after that does it assign the hiding Any, Broadcast,
 * Loopback and None fields.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Provides an Internet Protocol (IP) IPAddress.
    /// </summary>
    public partial class IPAddressEx : IPAddress
    {
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddress(string networkInterfaceId) => default;

        public static string Eth0MacAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetNetworkPrefixLength(string subnetmask) => default;

        public bool IsIPv4Wildcard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4Reserved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4Loopback
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4GlobalBroadcast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4Unicast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4Multicast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4SourceSpecificMulticast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsIPv4Linklocal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsMulticastIPv4BaseAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsMulticastIPv4AllSystems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsMulticastIPv4AllRouters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        public bool IsMulticastIPv4IGMP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default;
        }

        /// <summary>
        /// Overridden together with GetHashCode below: two addresses that compare equal here must
        /// hash alike, or dictionary and set lookups will miss.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Object comparand) => default;

        /// <summary>
        /// Declared new, so it hides IPAddress.Parse only for calls made through IPAddressEx; a
        /// call written as IPAddress.Parse still yields a base IPAddress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static new IPAddressEx Parse(String sAddr) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddressEx TryParse(String addr) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPAddressEx operator ++(IPAddressEx ipAddr) => default;

        /// <summary>
        /// C# requires &gt; and &lt; to be declared as a pair, and &gt;= and &lt;= likewise, so a
        /// change to one must keep its partner consistent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator > (IPAddressEx ipAddr1, IPAddressEx ipAddr2) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >= (IPAddressEx ipAddr1, IPAddressEx ipAddr2) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator < (IPAddressEx ipAddr1, IPAddressEx ipAddr2) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <= (IPAddressEx ipAddr1, IPAddressEx ipAddr2) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() => default;
        #endregion

        #region Private Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] SwapBytes(byte[] b) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ConvertToBytes(UInt32 uAddr) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static UInt32 ConvertToUInt(byte[] bAddr) => default;

        #endregion

        /// <summary>
        /// These hide the IPAddress fields of the same names, so IPAddressEx.Any and IPAddress.Any
        /// are different objects of different types.
        /// </summary>
        public static new readonly IPAddressEx Any;
        public static new readonly IPAddressEx Broadcast;
        public static new readonly IPAddressEx Loopback;
        public static new readonly IPAddressEx None;

        #region Private Static Members
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IPAddressEx()
        {
            // Parse is given "0" rather than a dotted quad; this same value later feeds Any.
            s_Wildcard = Parse("0");
            s_Reserved1Start = Parse("224.0.0.0");
            s_Reserved1End = Parse("224.0.0.255");
            s_UnicastStart = Parse("1.0.0.0");
            s_LoopbackStart = Parse("127.0.0.0");
            s_LoopbackEnd = Parse("127.255.255.255");
            s_LinkLocalStart = Parse("169.254.0.0");
            s_LinkLocalEnd = Parse("169.254.255.255");
            s_UnicastEnd = Parse("223.255.255.255");
            s_MulticastStart = Parse("224.0.0.0");
            s_MulticastAllSystems = Parse("224.0.0.1");
            s_MulticastAllRouters = Parse("224.0.0.2");
            s_MulticastIGMP = Parse("224.0.0.22");
            s_MulticastEnd = Parse("239.255.255.255");
            s_SourceSpecificMulticastStart = Parse("232.0.0.0");
            s_SourceSpecificMulticastEnd = Parse("232.255.255.255");
            s_Reserved2Start = Parse("240.0.0.0");
            s_Reserved2End = Parse("255.255.255.255");
            s_Broadcast = Parse("255.255.255.255");

            // These assignments set the hiding static fields to IPAddressEx instances,
            // and they run only after every bound above has been set.
            Any = s_Wildcard;
            Broadcast = s_Broadcast;
            Loopback = Parse("127.0.0.1");
            None = s_Broadcast;
        }
        #endregion
    }
}
