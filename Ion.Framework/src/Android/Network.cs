/*
 * Plain data holders for cell status, APN entries, static IP settings and VPN profiles. They have
 * public fields and no behavior, and callers fill and read them directly.
 */
using System;
using System.Net;
using System.Net.Sockets;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Android
{
	public class CellStatus
	{
		public CellType Type;
		public string Operator;
		public SignalQuality SignalQuality;
		public Int32 SignalDbmLevel;
	}

	public class ApnInfo
	{
		public string Name;
		public Int32 Id;
		public string Apn;
		public string Proxy;
		/// <summary>
		/// Nullable, so an APN entry can leave the port unset.
		/// </summary>
		public UInt16? Port;
		public string Username;
		public string Password;
	}

	public class ApnCreateInfo
	{
		public Int32 SimId;
		public string Name;
		public string Apn;
		public string Proxy;
		/// <summary>
		/// Nullable like ApnInfo.Port, so a new APN can be created without a port.
		/// </summary>
		public UInt16? Port;
		public string Username;
		public string Password;
		/// <summary>
		/// The MCC is held as a number, while the MNC below is held as a string.
		/// </summary>
		public UInt16 Mcc;
		public string Mnc;
	}

	public class StaticIpIfo
	{
		public IPAddress IPAddress;
		public IPAddress SubnetMask;
		public IPAddress Gateway;
		public IPAddress PrimaryDNS;
		public IPAddress SecondaryDNS;
		public string Domain;
	}

	public class VpnProfile
	{
		public VpnTypes Type;
		public string Server;
		public string L2TPSecret;
		public string IpsecIdentifier;
		public string IpsecSecret;
		public string Username;
		public string Password;
	}

	public class OpenVpnProfile
	{
		public VpnTypes Type;
		public string OvpnProfile;
		public string Username;
		public string Password;
	}
}
