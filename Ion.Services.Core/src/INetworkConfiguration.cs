/*
 * Read-only view of applied network settings, IPv4 DHCP state and address.
 */
namespace Ion.Services.Core;

public interface INetworkConfiguration
{
    bool IsNetworkConfigurationApplied { get; }

    bool DHCPv4Enabled { get; }
    string IPv4Address { get; }
}
