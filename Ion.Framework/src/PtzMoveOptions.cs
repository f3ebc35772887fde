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
		Instantaneous = 0x40,
		// Members other parts name.
		PanLeft = 0x80,
		PanRight = 0x100,
		ContinuousFocus = 0x200,
		TiltDown = 0x400,
		DualCompoundMove = 0x800,
		EnableDeviceUserDefinedStep = 0x1000,
		FOCUS_SPEED = 0x2000,
		InitiatePanTiltZoomFocusIris = 0x4000,
		InstantPanTiltZoomFocusIris = 0x8000,
		PanTiltZoomStep = 0x10000,
		QueryPanTiltZoomFocusIris = 0x20000,
		RelativeFocus = 0x40000,
		SetDownLimit = 0x80000,
		SetPanStep = 0x100000,
		SetTiltStep = 0x200000,
		SetUpLimit = 0x400000,
		TiltDownPanLeft = 0x800000,
		TiltDownPanRight = 0x1000000,
		TiltUp = 0x2000000,
		TiltUpPanLeft = 0x4000000,
		TiltUpPanRight = 0x8000000,
		ZOOM_SPEED = 0x10000000,
		// Other spellings of the members above, used by other parts (same values).
		Relative = RelativePanTilt,
		Absolute = AbsolutePanTilt,
		Continuous = ContinuousPanTilt,
		None = Unknown,
		ContinuousMove = ContinuousPanTilt,
		Direction = ContinuousPanTilt,
		DownArrow = TiltDown,
		FOCUS = ContinuousFocus,
		INSTANTANEOUS = Instantaneous,
		Move = ContinuousPanTilt,
		MoveFixedSpeed = ContinuousPanTilt,
		MoveVariableSpeed = ContinuousPanTilt,
		NONE = Unknown,
		QuickStop = Instantaneous,
		TurnTo = AbsolutePanTilt,
		UpArrow = TiltUp,
		ZOOM = ContinuousZoom,
	}
}
