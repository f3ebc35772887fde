using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using Ion.Framework.Core;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// IPAddress with IPv4 range checks, comparison operators and MAC address lookup.
	/// </summary>
	public class IPAddressEx : IPAddress
	{
		/// <summary>
		/// Each range is compared as a 32-bit number in network order, so an address is inside when
		/// it lies between both bounds, inclusive.
		/// </summary>
		private static IPAddressEx s_UnicastStart = Parse("1.0.0.0");
		private static IPAddressEx s_UnicastEnd = Parse("223.255.255.255");
		private static IPAddressEx s_MulticastStart	= Parse("224.0.0.0");
		private static IPAddressEx s_MulticastEnd = Parse("239.255.255.255");
		private static IPAddressEx s_MulticastBaseAddress = Parse("224.0.0.0");
		private static IPAddressEx s_MulticastAllSystems = Parse("224.0.0.1");
		private static IPAddressEx s_MulticastAllRouters = Parse("224.0.0.2");
		private static IPAddressEx s_MulticastIGMP = Parse("224.0.0.22");
		private static IPAddressEx s_LinkLocalStart	= Parse("169.254.0.0");
		private static IPAddressEx s_LinkLocalEnd = Parse("169.254.255.255");
		private static IPAddressEx s_LoopbackStart = Parse("127.0.0.1");
		private static IPAddressEx s_LoopbackEnd = Parse("127.255.255.255");
		private static IPAddressEx s_Wildcard = Parse("0.0.0.0");
		private static IPAddressEx s_Broadcast = Parse("255.255.255.255");
		private static IPAddressEx s_Reserved1Start = Parse("224.0.0.0");
		private static IPAddressEx s_Reserved1End = Parse("224.0.0.255");
		private static IPAddressEx s_Reserved2Start = Parse("240.0.0.0");
		private static IPAddressEx s_Reserved2End = Parse("255.255.255.255");
		private static IPAddressEx s_SourceSpecificMulticastStart = Parse("232.0.0.0");
		private static IPAddressEx s_SourceSpecificMulticastEnd = Parse("232.255.255.255");

		/// <summary>
		/// The well-known addresses as IPAddressEx instances; they hide the IPAddress ones so the
		/// range checks are available on them too.
		/// </summary>
		public static new readonly IPAddressEx Any = s_Wildcard;
		public static new readonly IPAddressEx Broadcast = s_Broadcast;
		public static new readonly IPAddressEx Loopback = s_LoopbackStart;
		public static new readonly IPAddressEx None = s_Broadcast;

		/// <summary>
		/// Construct a new IPAddressEx from the provided address byte array.
		/// </summary>
		/// <param name="address"></param>
		public IPAddressEx(byte[] address) : 
			base(address)
		{}

		/// <summary>
		/// Construct a new IPAddressEx holding the same address as the provided one.
		/// </summary>
		public IPAddressEx(IPAddress address) :
			base(address.GetAddressBytes())
		{}

		/// <summary>
		/// Returns the MAC address of the computer corresponding the network interface id provided.
		/// </summary>
		/// <remarks>
		/// If no id is provided, the eth0 address is returned.  If no interface matches the id,
		/// the first network interface is used.  In emulator mode the configured emulator MAC
		/// address is returned.
		/// </remarks>
		/// <returns></returns>
		public static string GetMacAddress(string networkInterfaceId)
		{
			// Holds the adapter address as hex digits, later split into six dash-separated pairs.
			string strAddress = string.Empty;
			int i;

			// An empty id goes to the eth0 lookup, which checks emulator mode itself.
			if (networkInterfaceId == null || networkInterfaceId.Length == 0)
			{
				return IPAddressEx.Eth0MacAddress;
			}

			if (ConfigurationSettings.GetInstance().IsEmulator)
			{
				return ConfigurationSettings.GetInstance().EmulatorMacAddress;
			}

			NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
			NetworkInterface correctNIC = null;
			for (i = 0; i < nics.Length; i++)
			{
				if (nics[i].Id == networkInterfaceId)
				{
					correctNIC = nics[i];
					break;
				}
			}

			// When no adapter id matches, the first adapter the system lists is used.
			if (correctNIC == null) { correctNIC = nics[0]; }
			strAddress = correctNIC.GetPhysicalAddress().ToString();

			// The format expects 12 hex digits (6 bytes), for example "001122AABBCC" becomes
			// "00-11-22-AA-BB-CC".
			if (strAddress != null && strAddress.Length > 0)
			{
				strAddress = string.Format("{0}-{1}-{2}-{3}-{4}-{5}", new object[]{
													  strAddress.Substring(0, 2),
													  strAddress.Substring(2, 2),
													  strAddress.Substring(4, 2),
													  strAddress.Substring(6, 2),
													  strAddress.Substring(8, 2),
													  strAddress.Substring(10, 2)});
			}
			return strAddress;
		}

		/// <summary>
		/// Retrieves and returns the MAC address for this network interface.
		/// </summary>
		/// <returns></returns>
		public static string Eth0MacAddress
		{
			get
			{
				string strAddress = string.Empty;
				int i;

				if (ConfigurationSettings.GetInstance().IsEmulator)
				{
					return ConfigurationSettings.GetInstance().EmulatorMacAddress;
				}

				NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
				NetworkInterface correctNIC = null;
				for (i = 0; i < nics.Length; i++)
				{
					// Matches any adapter whose name contains "eth0", and the first match in
					// system order wins.
					if (nics[i].Name.Contains("eth0"))
					{
						correctNIC = nics[i];
						break;
					}
				}

				// When no adapter name contains "eth0", the first adapter the system lists is
				// used.
				if (correctNIC == null) { correctNIC = nics[0]; }
				strAddress = correctNIC.GetPhysicalAddress().ToString();

				if (strAddress != null && strAddress.Length > 0)
				{
					strAddress = string.Format("{0}-{1}-{2}-{3}-{4}-{5}", new object[]{
														  strAddress.Substring(0, 2),
														  strAddress.Substring(2, 2),
														  strAddress.Substring(4, 2),
														  strAddress.Substring(6, 2),
														  strAddress.Substring(8, 2),
														  strAddress.Substring(10, 2)});
				}
				return strAddress;
			}
		}


		/// <summary>
		/// Is this an IPv4 wildcard address?
		/// </summary>
		public bool IsIPv4Wildcard
		{ 
			get
			{
				if (this.Equals(s_Wildcard))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Returns the prefix length (number of leading one bits) of the provided IPv4 subnet mask.
		/// </summary>
		public static int GetNetworkPrefixLength(string subnetmask)
		{
			uint mask = ConvertToUInt(IPAddress.Parse(subnetmask).GetAddressBytes());
			int length = 0;
			while ((mask & 0x80000000) != 0)
			{
				length++;
				mask <<= 1;
			}
			return length;
		}

		/// <summary>
		/// Is this a reserved address (local network control block 224.0.0.x or 240.0.0.0 and above)?
		/// </summary>
		public bool IsIPv4Reserved
		{
			get
			{
				return (this >= s_Reserved1Start && this <= s_Reserved1End) ||
					(this >= s_Reserved2Start && this <= s_Reserved2End);
			}
		}

		/// <summary>
		/// Is this a source specific multicast address (232.0.0.0/8)?
		/// </summary>
		public bool IsIPv4SourceSpecificMulticast
		{
			get
			{
				return this >= s_SourceSpecificMulticastStart && this <= s_SourceSpecificMulticastEnd;
			}
		}

		/// <summary>
		/// Is this a loopback addres
		/// </summary>
		public bool IsIPv4Loopback
		{ 
			get
			{
				// The range comparison uses the overloaded operators, which order addresses
				// numerically.
				if (this >= s_LoopbackStart && this <= s_LoopbackEnd)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is this a broadcast address?
		/// </summary>
		public bool IsIPv4GlobalBroadcast
		{ 
			get
			{
				if (this.Equals(s_Broadcast))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is this a unicast address?
		/// </summary>
		public bool IsIPv4Unicast 
		{
			get
			{
				if (this >= s_UnicastStart && this <= s_UnicastEnd) 
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is this a multicast IP?
		/// </summary>
		public bool IsIPv4Multicast 
		{
			get
			{
				if (this >= s_MulticastStart && this <= s_MulticastEnd) 
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is this a link local address?
		/// </summary>
		public bool IsIPv4Linklocal 
		{
			get
			{
				if (this >= s_LinkLocalStart && this <= s_LinkLocalEnd) 
					return true;
				return false;
			}
		}

		/// <summary>
		/// Is this a multicast base address (224.0.0.0)?
		/// </summary>
		public bool IsMulticastIPv4BaseAddress
		{
			get
			{
				return this.Equals(s_MulticastBaseAddress);
			}
		}

		/// <summary>
		/// Is this an All-Host address (224.0.0.1)?
		/// </summary>
		public bool IsMulticastIPv4AllSystems 
		{
			get
			{
				return this.Equals(s_MulticastAllSystems);
			}
		}

		/// <summary>
		/// Is this an All-Router address (224.0.0.2)?
		/// </summary>
		public bool IsMulticastIPv4AllRouters 
		{
			get
			{
				return this.Equals(s_MulticastAllRouters);
			}
		}

		/// <summary>
		/// Is this an IGMPv3 address (224.0.0.22)?
		/// </summary>
		public bool IsMulticastIPv4IGMP 
		{
			get
			{
				return this.Equals(s_MulticastIGMP);
			}
		}

		/// <summary>
		/// Tests to see if provided IP address is equal to current address.
		/// </summary>
		/// <param name="comparand"></param>
		/// <returns></returns>
		public override bool Equals(object comparand)
		{
			IPAddress ipAddr = comparand as IPAddress;
			if (ipAddr == null)
				return false;

			// Reversing the network-order bytes lets BitConverter on a little-endian host read the
			// address as its numeric value.
			byte[] addrbytes  = SwapBytes(this.GetAddressBytes());
			byte[] cmpbytes = SwapBytes(ipAddr.GetAddressBytes());

			uint uAddr = BitConverter.ToUInt32(addrbytes, 0);
			uint uCmpAddr = BitConverter.ToUInt32(cmpbytes, 0);

			return (uAddr == uCmpAddr);
		}

		/// <summary>
		/// Parses the provided address string (IPv4 or IPV6), to yield an IPAddress.
		/// </summary>
		/// <param name="sAddr"></param>
		/// <returns></returns>
		static new public IPAddressEx Parse(string sAddr)
		{
			IPAddress tipaddr = IPAddress.Parse(sAddr);
			return new IPAddressEx(tipaddr.GetAddressBytes());			
		}

		/// <summary>
		/// Parses the provided address string (IPv4 or IPV6), to yield an IPAddress.
		/// </summary>
		/// <param name="sAddr"></param>
		/// <returns></returns>
		static new public IPAddressEx TryParse(string addr)
		{
			IPAddress tipaddr;
			if(IPAddress.TryParse(addr,out tipaddr) == false)
			{
				return null;
			}
			return new IPAddressEx(tipaddr.GetAddressBytes());			
		}

		/// <summary>
		/// Increments the provided IP by one.  Overflow past 255.255.255.255 will result in 0.0.0.0
		/// </summary>
		/// <param name="ipAddr1"></param>
		/// <param name="ipAddr2"></param>
		/// <returns></returns>
		public static IPAddressEx operator ++(IPAddressEx ipAddr) 
		{
			byte[] b = ipAddr.GetAddressBytes();
			uint ul = ConvertToUInt(b);

			++ul;

			b = ConvertToBytes(ul);
			return new IPAddressEx(b);
		}

		/// <summary>
		/// Determines if the first IP address is greater then the second IP address.
		/// </summary>
		/// <param name="ipAddr1"></param>
		/// <param name="ipAddr2"></param>
		/// <returns></returns>
		public static bool operator >(IPAddressEx ipAddr1, IPAddressEx ipAddr2) 
		{
			byte[] b1  = SwapBytes(ipAddr1.GetAddressBytes());
			byte[] b2 = SwapBytes(ipAddr2.GetAddressBytes());

			uint ul1 = BitConverter.ToUInt32(b1, 0);
			uint ul2 = BitConverter.ToUInt32(b2, 0);

			return (ul1 > ul2);
		}

		/// <summary>
		/// Determines if the first IP address is greater then or equal to the second IP address.
		/// </summary>
		/// <param name="ipAddr1"></param>
		/// <param name="ipAddr2"></param>
		/// <returns></returns>
		public static bool operator >=(IPAddressEx ipAddr1, IPAddressEx ipAddr2) 
		{
			byte[] b1  = SwapBytes(ipAddr1.GetAddressBytes());
			byte[] b2 = SwapBytes(ipAddr2.GetAddressBytes());

			uint ul1 = BitConverter.ToUInt32(b1, 0);
			uint ul2 = BitConverter.ToUInt32(b2, 0);

			return (ul1 >= ul2);
		}

		/// <summary>
		/// Determines if the first IP address is lessthan the second IP address.
		/// </summary>
		/// <param name="ipAddr1"></param>
		/// <param name="ipAddr2"></param>
		/// <returns></returns>
		public static bool operator <(IPAddressEx ipAddr1, IPAddressEx ipAddr2) 
		{
			byte[] b1  = SwapBytes(ipAddr1.GetAddressBytes());
			byte[] b2 = SwapBytes(ipAddr2.GetAddressBytes());

			uint ul1 = BitConverter.ToUInt32(b1, 0);
			uint ul2 = BitConverter.ToUInt32(b2, 0);

			return (ul1 < ul2);
		}

		/// <summary>
		/// Determines if the first IP address is lessthan or equal to the second IP address.
		/// </summary>
		/// <param name="ipAddr1"></param>
		/// <param name="ipAddr2"></param>
		/// <returns></returns>
		public static bool operator <=(IPAddressEx ipAddr1, IPAddressEx ipAddr2) 
		{
			byte[] b1  = SwapBytes(ipAddr1.GetAddressBytes());
			byte[] b2 = SwapBytes(ipAddr2.GetAddressBytes());

			uint ul1 = BitConverter.ToUInt32(b1, 0);
			uint ul2 = BitConverter.ToUInt32(b2, 0);

			return (ul1 <= ul2);
		}

		/// <summary>
		/// Returns a 32 bit hash code for this IP address.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode(){
			// Uses the base hash while Equals is overridden, so equal addresses should also
			// produce equal base hashes when used as keys.
			return base.GetHashCode ();
		}

		/// <summary>
		/// Swaps the bytes over
		/// </summary>
		/// <param name="b"></param>
		/// <returns></returns>
		static byte[] SwapBytes(byte[] b) 
		{
			byte[] retVal = new byte[b.Length];

			for (int i = 0; i < retVal.Length; i++) 
			{
				retVal[i] = b[retVal.Length - 1 - i];
			}

			return retVal;			
		}

		/// <summary>
		/// Produces network (big-endian) order: 0x0A000001 gives {10,0,0,1}.
		/// </summary>
		static byte[] ConvertToBytes(uint uAddr) 
		{
			return new byte[] 
			{
				(byte)((uAddr & 0xff000000) >> 24),
				(byte)((uAddr & 0x00ff0000) >> 16),
				(byte)((uAddr & 0x0000ff00) >> 8),
				(byte)(uAddr & 0x000000ff)
			};
		}

		/// <summary>
		/// Reads the first four bytes as a big-endian number, the inverse of ConvertToBytes.
		/// </summary>
		static uint ConvertToUInt(byte[] bAddr) 
		{
			return (uint)(((uint)(bAddr[0]) << 24) |
				((uint)(bAddr[1]) << 16) |
				((uint)(bAddr[2]) << 8) |
				((uint)bAddr[3]));
		}
	}
}
