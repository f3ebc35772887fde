using System;

namespace Ion.Framework
{
	/// <summary>
	/// Imaging mirror mode.
	/// </summary>
	[Flags]
	public enum ImagingMirrorMode
	{
		/// <summary>
		/// None the specified value.
		/// </summary>
		None = 0,

		/// <summary>
		/// Vertical the specified value.
		/// </summary>
		Vertical = 0x01,

		/// <summary>
		/// Horizontal the specified value.
		/// </summary>
		Horizontal = 0x02,
		/// <summary>
		/// Both is Vertical OR Horizontal, 0x03, so HasFlag(Vertical) and HasFlag(Horizontal) are
		/// both true for it.
		/// </summary>
		Both = Vertical | Horizontal
	}
}
