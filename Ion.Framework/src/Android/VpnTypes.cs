/*
 * Lists VPN profile kinds numbered implicitly from 0, so inserting a member renumbers all later
 * ones.
 */
namespace Ion.Framework.Android
{
	/// <summary>
	/// Vpn types.
	/// </summary>
	public enum VpnTypes
	{
		TYPE_PPTP,
		TYPE_L2TP_IPSEC_PSK,
		TYPE_L2TP_IPSEC_RSA,
		TYPE_IPSEC_XAUTH_PSK,
		TYPE_IPSEC_XAUTH_RSA,
		TYPE_IPSEC_HYBRID_RSA,
		TYPE_OPEN_VPN,
	}
}
