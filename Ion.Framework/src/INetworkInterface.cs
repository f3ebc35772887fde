using System.Net.NetworkInformation;
using System.Collections.Generic;

namespace Ion.Framework
{
	/// <summary>
	/// Network interface.
	/// </summary>
	public interface INetworkInterface :
		INetworkInterfaceVpn
	{
		/// <summary>
		/// Gets the name of the interface.
		/// </summary>
		/// <value>The name of the interface.</value>
		string InterfaceName { get; }

		/// <summary>
		/// Gets the type of the interface.
		/// </summary>
		/// <value>The type of the interface.</value>
		NetworkInterfaceType InterfaceType { get; }

		/// <summary>
		/// Gets the name of the device.
		/// </summary>
		/// <value>The name of the device.</value>
		string DeviceName { get; }

		/// <summary>
		/// Gets a value indicating whether this INetworkInterface has DHCP v4 enabled.
		/// </summary>
		/// <value><c>true</c> if DHC pv4 enabled; otherwise, <c>false</c>.</value>
		bool DHCPv4Enabled { get; }

		/// <summary>
		/// Gets the IP v4 address.
		/// </summary>
		/// <value>The IP v4 address.</value>
		string IPv4Address { get; }

		/// <summary>
		/// Gets the IP v4 subnet mask.
		/// </summary>
		/// <value>The IP v4 subnet mask.</value>
		string IPv4SubnetMask { get; }

		/// <summary>
		/// Gets the MAC address.
		/// </summary>
		/// <value>The MAC address.</value>
		string MacAddress { get; }

		/// <summary>
		/// Determines whether INetworkInterface is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		bool Enabled { get; }

		/// <summary>
		/// Determines whether INetworkInterface is connected.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		bool IsConnected { get; }

		/// <summary>
		/// Determines whether INetworkInterface is connected the internet.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		bool IsConnectedToInternet { get; }

		/// <summary>
		/// Gets the received non UCast packets.
		/// </summary>
		ulong RxNUCastPackets { get; }

		/// <summary>
		/// Gets the transmit non UCast packets.
		/// </summary>
		ulong TxNUCastPackets { get; }

		/// <summary>
		/// Gets the received UCast packets.
		/// </summary>
		ulong RxUCastPackets { get; }

		/// <summary>
		/// Gets the sent UCast packets.
		/// </summary>
		ulong TxUCastPackets { get; }

		/// <summary>
		/// Gets the received octets.
		/// </summary>
		/// <value>The received octets.</value>
		ulong RxOctets { get; }

		/// <summary>
		/// Gets the sent octets.
		/// </summary>
		/// <value>The sent octets.</value>
		ulong TxOctets { get; }

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>The to string.</returns>
		string ToString();

		/// <summary>
		/// Gets the available ssi ds ext.
		/// </summary>
		/// <returns>The available ssi ds ext.</returns>
		List<AccessPointInfo> GetAvailableSSIDsExt();

		/// <summary>
		/// Gets the signal quality.
		/// </summary>
		/// <returns>The signal quality.</returns>
		SignalQuality GetSignalQuality();

		/// <summary>
		/// Updates the available SS I ds.
		/// </summary>
		/// <returns><c>true</c>, if available SS I ds was updated, <c>false</c> otherwise.</returns>
		/// <param name="timeout">Timeout.</param>
		bool UpdateAvailableSSIDs(int timeout);
	}
}
