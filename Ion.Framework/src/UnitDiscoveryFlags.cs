using System;

namespace Ion.Framework
{
	/// <summary>
	/// Unit discovery flags.
	/// </summary>
	[Flags]
	public enum UnitDiscoveryFlags
	{
		/// <summary>
		/// None is 0, and ForceOnvifProfileG is the only bit.
		/// </summary>
		None = 0,
		ForceOnvifProfileG = 1,
		// Members other parts name.
		ForceResetOnDiscover = 0x2,
		SendRequest = 0x4,
		// Other spellings of the members above, used by other parts (same values).
		ForceProfileGDiscoveryConfiguration = ForceOnvifProfileG,
	}
}
