using System;
using System.Linq;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Simplified mapping from win32 API IP_ADAPTER_FLAG structure 
    /// </summary>
    /// <seealso cref="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphlp/iip_adapter_addresses_lh.asp"/>
    /// <seealso cref="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphlp/iip_adapter_flag.asp"/>
    [Flags]
    public enum AdapterFlags
    {
        /// <summary>
        /// The DNS is enabled.
        /// </summary>
        DnsEnabled = 0x00000001,

        /// <summary>
        /// Register the DNS suffix.
        /// </summary>
        RegisterAdapterSuffix = 0x00000002,

        /// <summary>
        /// DHCP is enabled.
        /// </summary>
        DhcpEnabled = 0x00000004,

        /// <summary>
        /// The adapter is to receive packets only.
        /// </summary>
        ReceiveOnly = 0x00000008,

        /// <summary>
        /// The adapter does not allow multicast transmits.
        /// </summary>
        NoMulticast = 0x0000010,

        /// <summary>
        /// The OtherStateful field (within struct IP_ADAPTER_ADDRESSES) indicates the state of the other stateful configurations, that is, the configuration that is retrieved through Dynamic Host Configuration Protocol (DHCP) such as DNS, NTP, SIP, etc., on IPv6 adapter.
        /// </summary>
        Ipv6OtherStatefulConfig = 0x00000020
    };

}
