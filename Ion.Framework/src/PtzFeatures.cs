using System;

namespace Ion.Framework
{
	/// <summary>
	/// Ptz features.
	/// </summary>
	[Flags]
	public enum PtzFeatures
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Pans the tilt the specified value.
		/// </summary>
		PanTilt = 0x01,
		/// <summary>
		/// Zoom the specified value.
		/// </summary>
		Zoom = 0x02,
		/// <summary>
		/// Presets the specified value.
		/// </summary>
		Presets = 0x04,
		/// <summary>
		/// Home the specified value.
		/// </summary>
		Home = 0x08,
		/// <summary>
		/// E flip the specified value.
		/// </summary>
		EFlip = 0x10,
		/// <summary>
		/// Reverse the specified value.
		/// </summary>
		Reverse = 0x20,
		/// <summary>
		/// Auxiliary the specified value.
		/// </summary>
		Auxiliary = 0x40,
		/// <summary>
		/// Presets the tours the specified value.
		/// </summary>
		PresetTours = 0x80,
		/// <summary>
		/// Positions the querying the specified value.
		/// </summary>
		PositionQuerying = 0x100,
		/// <summary>
		/// Alarms the acknowledgement the specified value.
		/// </summary>
		AlarmAcknowledgement = 0x200,
		/// <summary>
		/// Reset the specified value.
		/// </summary>
		Reset = 0x400,
		/// <summary>
		/// Shutter the specified value.
		/// </summary>
		Shutter = 0x800,
		// Members other parts name.
		Focus = 0x1000,
		Iris = 0x2000,
		InternalState = 0x4000,
		Setup = 0x8000,
		Status = 0x10000,
		// Other spellings of the members above, used by other parts (same values).
		Pan = PanTilt,
		Tilt = PanTilt,
		None = Unknown,
		Preset = Presets,
		Auxiliaries = Auxiliary,
		CanAuxiliary = Auxiliary,
		CanFocus = Focus,
		CanIris = Iris,
		CanPan = PanTilt,
		CanPreset = Presets,
		CanTilt = PanTilt,
		CanZoom = Zoom,
		EncoderQuery = PositionQuerying,
		FreeRunFocus = Focus,
		FreeRunIris = Iris,
		FreeRunZoom = Zoom,
		NONE = Unknown,
		Position = PositionQuerying,
		PositionQuery = PositionQuerying,
		PositioningControl = PanTilt,
	}
}
