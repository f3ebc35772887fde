namespace Ion.Framework
{
	/// <summary>
	/// Vpn types.
	/// </summary>
	public enum VpnTypes
	{
		/// <summary>
		/// None vpn profile.
		/// </summary>
		None,
		/// <summary>
		/// Layer 2 Tunneling Protocol with Internet Protocol security (IPsec) pre-shared key.
		/// </summary>
		L2TP_IPSEC_PSK,
		/// <summary>
		/// Open virtual private network.
		/// </summary>
		OPEN_VPN,
	}
}
