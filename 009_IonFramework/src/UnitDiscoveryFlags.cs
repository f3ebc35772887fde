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
		ForceOnvifProfileG = 1
	}
}
