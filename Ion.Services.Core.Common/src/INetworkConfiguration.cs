namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Despite the file name, the type is INetworkConfiguration. IPv4Address may be absent when no
    /// IPv4 information exists.
    /// </summary>
    public interface INetworkConfiguration
    {
        /// <summary>
        /// Gets a value indicating whether the configuration has been applied to the interface.
        /// </summary>
        bool IsNetworkConfigurationApplied { get; }

        /// <summary>
        /// Test if our read back configuation is a DHCP client.
        /// </summary>
        bool DHCPv4Enabled { get; }

        /// <summary>
        /// Gets IPv4 information if it exists.
        /// </summary>
        string IPv4Address { get; }
    }
}
