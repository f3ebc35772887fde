using System;
using System.Net;
using System.Net.Sockets;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// An IPv4 network given as an address and a prefix length ("a.b.c.d/len").
    /// </summary>
    public sealed class IPNetwork
    {
        private IPNetwork(IPAddress address, byte cidr)
        {
            Cidr = cidr;
            Netmask = ToNetmask(cidr);
            byte[] bytes = address.GetAddressBytes();
            byte[] mask = Netmask.GetAddressBytes();
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] &= mask[i];
            }
            Network = new IPAddress(bytes);
        }

        /// <summary>
        /// The prefix length.
        /// </summary>
        public byte Cidr { get; private set; }

        /// <summary>
        /// The network mask of the prefix length.
        /// </summary>
        public IPAddress Netmask { get; private set; }

        /// <summary>
        /// The address of the network (the address with the host bits cleared).
        /// </summary>
        public IPAddress Network { get; private set; }

        /// <summary>
        /// Parses "a.b.c.d/len"; an address without a prefix length is a /32 network.
        /// </summary>
        public static IPNetwork Parse(string network)
        {
            if (network == null)
            {
                throw new ArgumentNullException("network");
            }
            string[] parts = network.Split('/');
            IPAddress address;
            if (parts.Length > 2 || !IPAddress.TryParse(parts[0].Trim(), out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException("Not an IPv4 network: " + network, "network");
            }
            uint prefixLength = 32;
            if (parts.Length == 2 && !uint.TryParse(parts[1].Trim(), out prefixLength))
            {
                throw new ArgumentException("Not a prefix length: " + network, "network");
            }
            return new IPNetwork(address, ToCidr(prefixLength));
        }

        /// <summary>
        /// The prefix length as a CIDR value (0 to 32).
        /// </summary>
        public static byte ToCidr(uint prefixLength)
        {
            if (prefixLength > 32)
            {
                throw new ArgumentOutOfRangeException("prefixLength");
            }
            return (byte)prefixLength;
        }

        /// <summary>
        /// The IPv4 network mask of a CIDR value (24 gives 255.255.255.0).
        /// </summary>
        public static IPAddress ToNetmask(byte cidr)
        {
            uint mask = cidr == 0 ? 0u : uint.MaxValue << (32 - ToCidr(cidr));
            return new IPAddress(new byte[] { (byte)(mask >> 24), (byte)(mask >> 16), (byte)(mask >> 8), (byte)mask });
        }
    }
}
