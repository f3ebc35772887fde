using System;

namespace Ion.Framework
{
	/// <summary>
	/// Imaging setting mode.
	/// </summary>
	[Flags]
	public enum ImagingSettingMode
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// On the specified value.
		/// </summary>
		On = 0x01,
		/// <summary>
		/// Off the specified value.
		/// </summary>
		Off = 0x02,
		/// <summary>
		/// Auto the specified value.
		/// </summary>
		Auto = 0x04,
		/// <summary>
		/// Manual the specified value.
		/// </summary>
		Manual = 0x08
	}
}
