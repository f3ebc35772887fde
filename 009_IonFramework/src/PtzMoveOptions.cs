using System;

namespace Ion.Framework
{
	/// <summary>
	/// Ptz move options.
	/// </summary>
	[Flags]
	public enum PtzMoveOptions
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Continuouses the pan tilt the specified value.
		/// </summary>
		ContinuousPanTilt = 0x01,
		/// <summary>
		/// Absolutes the pan tilt the specified value.
		/// </summary>
		AbsolutePanTilt = 0x02,
		/// <summary>
		/// Relatives the pan tilt the specified value.
		/// </summary>
		RelativePanTilt = 0x04,
		/// <summary>
		/// Continuouses the zoom the specified value.
		/// </summary>
		ContinuousZoom = 0x08,
		/// <summary>
		/// Absolutes the zoom the specified value.
		/// </summary>
		AbsoluteZoom = 0x10,
		/// <summary>
		/// Relatives the zoom the specified value.
		/// </summary>
		RelativeZoom = 0x20,
		/// <summary>
		/// Instantaneous the specified value.
		/// </summary>
		Instantaneous = 0x40
	}
}
