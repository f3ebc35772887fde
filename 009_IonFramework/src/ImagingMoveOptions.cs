using System;

namespace Ion.Framework
{
	/// <summary>
	/// Imaging move options.
	/// </summary>
	[Flags]
	public enum ImagingMoveOptions
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Continuouses the zoom the specified value.
		/// </summary>
		ContinuousZoom = 0x01,

		/// <summary>
		/// Absolutes the zoom the specified value.
		/// </summary>
		AbsoluteZoom = 0x02,

		/// <summary>
		/// Relatives the zoom the specified value.
		/// </summary>
		RelativeZoom = 0x04,

		/// <summary>
		/// Continuouses the focus the specified value.
		/// </summary>
		ContinuousFocus = 0x08,

		/// <summary>
		/// Absolutes the focus the specified value.
		/// </summary>
		AbsoluteFocus = 0x10,

		/// <summary>
		/// Relatives the focus the specified value.
		/// </summary>
		RelativeFocus = 0x20,

		/// <summary>
		/// Onces the shot auto focus the specified value.
		/// </summary>
		OneShotAutoFocus = 0x40,

		/// <summary>
		/// Iris the specified value.
		/// </summary>
		ContinuousIris = 0x80,

		/// <summary>
		/// Absolutes the iris the specified value.
		/// </summary>
		AbsoluteIris = 0x100,

		/// <summary>
		/// Absolutes the shutter the specified value.
		/// </summary>
		AbsoluteShutter = 0x200,

		/// <summary>
		/// Automatics the focus the specified value.
		/// </summary>
		AutoFocus = 0x400,

		/// <summary>
		/// Automatic the iris the specified value.
		/// </summary>
		AutoIris = 0x800
	}
}
