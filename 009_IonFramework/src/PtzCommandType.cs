namespace Ion.Framework
{
	/// <summary>
	/// Ptz command type.
	/// </summary>
	public enum PtzCommandType
	{
		/// <summary>
		/// Numbers come from position: None is 0, Move 3, DEPRECATED_COMMAND 27 and
		/// SetPayloadParameterValue 41. Removing or inserting a member shifts every later value.
		/// </summary>
		None,
		SetHomePosition,
		MoveToHomePosition,
		Move,
		Zoom,
		Iris,
		Focus,
		SendRawCommand,
		PresetRange,
		GotoPreset,
		GotoPresetInstantaneous,
		SetPreset,
		ClearPreset,
		SendKeyPadCommand,
		SetCameraType,
		ZoomQueryResponse,
		QueryPosition,
		QueryVersion,
		TriggerFocus,
		AutoFocusOff,
		AutoIrisOff,
		GotoPosition,
		GotoPositionInstantaneous,
		AutoFocusOn,
		AutoIrisOn,
		SetNorth,
		ClearNorth,
		DEPRECATED_COMMAND,
		CustomCommand,
		CustomQuery,
		SetAuxiliary,
		ClearAuxiliary,
		QuerySensorPosition,
		GetPayloadPresetLabel,
		SetPayloadPresetLabel,
		CallPayloadPreset,
		GetStatus,
		Analog,
		GetPayloadParameterLabel,
		SetPayloadParameterLabel,
		GetPayloadParameterValue,
		SetPayloadParameterValue
	}
}
