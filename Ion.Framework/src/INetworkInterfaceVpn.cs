namespace Ion.Framework
{
	/// <summary>
	/// Network interface vpn.
	/// </summary>
	public interface INetworkInterfaceVpn
	{
		/// <summary>
		/// Determines whether INetworkInterfaceVpn is vpn.
		/// </summary>
		/// <returns><c>true</c> if this instance is vpn; otherwise, <c>false</c>.</returns>
		bool IsVpn();

		/// <summary>
		/// Gets the type of the vpn profile.
		/// </summary>
		/// <value>The type of the vpn profile.</value>
		VpnTypes VpnProfileType { get; }
		/// <summary>
		/// Gets the vpn server.
		/// </summary>
		/// <value>The vpn server.</value>
		string VpnServer { get; }
		/// <summary>
		/// Gets the L2TP secret.
		/// </summary>
		/// <value>The L2TP secret.</value>
		string L2TPSecret { get; }
		/// <summary>
		/// Gets the ipsec identifier.
		/// </summary>
		/// <value>The ipsec identifier.</value>
		string IpsecIdentifier { get; }
		/// <summary>
		/// Gets the ipsec secret.
		/// </summary>
		/// <value>The ipsec secret.</value>
		string IpsecSecret { get; }
		/// <summary>
		/// Gets the username of the vpn.
		/// </summary>
		/// <value>The username of the vpn.</value>
		string VpnUsername { get; }
		/// <summary>
		/// Gets the password of the vpn.
		/// </summary>
		/// <value>The password of the vpn.</value>
		string VpnPassword { get; }


		/// <summary>
		/// Gets the ovpn vpn profile.
		/// </summary>
		/// <value>The ovpn vpn profile.</value>
		string OvpnVpnProfile { get; }
		/// <summary>
		/// Gets the ovpn vpn remote.
		/// </summary>
		/// <value>The ovpn vpn remote.</value>
		string OvpnVpnRemote { get; }
		/// <summary>
		/// Gets the username of the open vpn.
		/// </summary>
		/// <value>The username of the open vpn.</value>
		string OpenVpnUsername { get; }

		/// <summary>
		/// Gets the open vpn password.
		/// </summary>
		/// <value>The open vpn password.</value>
		string OpenVpnPassword { get; }
	}
}
