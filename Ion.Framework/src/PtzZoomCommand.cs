using System;

namespace Ion.Framework
{
	/// <summary>
	/// Ptz zoom command.
	/// </summary>
	[Flags]
	public enum PtzZoomCommand
	{
		/// <summary>
		/// None the specified value.
		/// </summary>
		none = 0,
		/// <summary>
		/// In the specified value.
		/// </summary>
		instart = 1,
		/// <summary>
		/// Stop the specified value.
		/// </summary>
		instop = 2,
		/// <summary>
		/// Outs the specified value.
		/// </summary>
		outstart = 4,
		/// <summary>
		/// Outs the specified value.
		/// </summary>
		outstop = 8,
		// Members other parts name.
		DOWN_STEP = 0x10,
		UP_STEP = 0x20,
		ZOOM_IN_DECREMENT = 0x40,
		ZOOM_OUT_DECREMENT = 0x80,
		PtzRelativeZoom = 0x100,
		PtzFocalLengthAbsolute = 0x200,
		ZOOM_IN_INCREMENT = 0x400,
		ZOOM_OUT_INCREMENT = 0x800,
		ZoomFar = 0x1000,
		ZoomNear = 0x2000,
		BoostIn = 0x4000,
		BoostOut = 0x8000,
		BoostSlowDown = 0x10000,
		BoostStop = 0x20000,
		ZoomAbsolutePosition = 0x40000,
		ZoomDirect = 0x80000,
		ZoomHome = 0x100000,
		ZoomNearLimitOff = 0x200000,
		ZoomNearLimitOn = 0x400000,
		ZoomRelativePosition = 0x800000,
		ZOOM_IN = 0x1000000,
		ZOOM_OUT = 0x2000000,
		// Other spellings of the members above, used by other parts (same values).
		STOP = instop,
		ZOOM_TELE = instart,
		ZOOM_WIDE = outstart,
		None = none,
		ZOOM_STOP = instop,
		ZoomIn = instart,
		Stop = instop,
		ZoomOut = outstart,
		ZoomStop = instop,
		In = instart,
		MoveTele = instart,
		MoveWide = outstart,
		Out = outstart,
		PtzZoomStop = instop,
		PtzZoomTele = instart,
		PtzZoomWide = outstart,
		StopZoomIn = instop,
		StopZoomOut = outstop,
		TELE = instart,
		WIDE = outstart,
		ZoomRangeMoveTowardMaximum = instart,
		ZoomRangeMoveTowardMinimum = outstart,
		ZoomTowardMaximum = instart,
		ZoomTowardMinimum = outstart,
		END = instop,
		IN = instart,
		InStart = instart,
		InStop = instop,
		NO_COMMAND = none,
		OUT = outstart,
		OutStart = outstart,
		OutStop = outstop,
		RELEASE = instop,
		TeleZoom = instart,
		WideZoom = outstart,
		ZOOM_WIDE_STOP = outstop,
		ZoomInContinuous = instart,
		ZoomInStop = instop,
		ZoomOutContinuous = outstart,
		ZoomOutStop = outstop,
	}
}
