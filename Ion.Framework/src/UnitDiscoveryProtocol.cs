using System;

namespace Ion.Framework
{
	/// <summary>
	/// Unit discovery protocol.
	/// </summary>
	[Flags]
	public enum UnitDiscoveryProtocol
	{
		/// <summary>
		/// One bit per protocol, from 1 to 32, so several can be combined.
		/// </summary>
		Unknown = 0,
		ALTETIX = 1 << 0,
		OnVif = 1 << 1,
		MDNS = 1 << 2,
		HTTP = 1 << 3,
		HTTPS = 1 << 4,
		RTSP = 1 << 5,
		// Other spellings of the members above, used by other parts (same values).
		Default = OnVif,
		ONVIF = OnVif,
		IonOnVifFramework = OnVif,
	}
}
