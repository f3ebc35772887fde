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
		AutoIris = 0x800,
		// Members other parts name.
		Brightness = 0x1000,
		DigitalZoom = 0x2000,
		EnableDeviceUserDefinedStep = 0x4000,
		FocusSpeed = 0x8000,
		Gain = 0x10000,
		Home = 0x20000,
		RelativeIris = 0x40000,
		PanTilt = 0x80000,
		Preset = 0x100000,
		RelativeReference = 0x200000,
		SetDownLimit = 0x400000,
		SetPanStep = 0x800000,
		SetTiltStep = 0x1000000,
		SetUpLimit = 0x2000000,
		Sharpness = 0x4000000,
		Stop = 0x8000000,
		Temperature = 0x10000000,
		TurnTo = 0x20000000,
		// Other spellings of the members above, used by other parts (same values).
		IrisAutomatic = AutoIris,
		None = Unknown,
		Continuous = ContinuousFocus,
		Relative = RelativeFocus,
		Absolute = AbsoluteFocus,
		Zoom = ContinuousZoom,
		FOCUS_CONTINUOUS_MOVE = ContinuousFocus,
		Focus = ContinuousFocus,
		FocusMove = ContinuousFocus,
		LensIrisAvailable = ContinuousIris,
		NONE = Unknown,
		Params = Unknown,
		AbsoluteMove = AbsoluteFocus,
		Brigthness = Brightness,
		FOCUS = ContinuousFocus,
		FOCUS_ONE_PUSH_MOVE = OneShotAutoFocus,
		FOCUS_SPEED = FocusSpeed,
		FarArrow = ContinuousFocus,
		FocusAutoMode = AutoFocus,
		FocusAutoMoveVariableSpeed = AutoFocus,
		FocusContinuous = ContinuousFocus,
		FocusInitiatePosition = AbsoluteFocus,
		FocusManualMoveVariableSpeed = ContinuousFocus,
		FocusQueryPosition = AbsoluteFocus,
		IrisAbsolute = AbsoluteIris,
		IrisAutoMode = AutoIris,
		IrisContinuous = ContinuousIris,
		IrisInitiatePosition = AbsoluteIris,
		IrisManualMoveVariableSpeed = ContinuousIris,
		IrisMove = ContinuousIris,
		IrisQueryPosition = AbsoluteIris,
		IrisRelative = RelativeIris,
		Move = ContinuousFocus,
		NearArrow = ContinuousFocus,
		Nothing = Unknown,
		PRECISEFOCUS = AbsoluteFocus,
		PanTiltSpace = PanTilt,
		PanTiltSpeedSpace = PanTilt,
		SharpnessHigh = Sharpness,
		SharpnessLow = Sharpness,
		SharpnessMedium = Sharpness,
		Shutter = AbsoluteShutter,
		TriggerFocus = OneShotAutoFocus,
		ZOOM_CONTINUOUS_MOVE = ContinuousZoom,
		ZoomMove = ContinuousZoom,
		ZoomSpace = ContinuousZoom,
		ZoomSpeed = ContinuousZoom,
		ZoomSpeedSpace = ContinuousZoom,
	}
}
