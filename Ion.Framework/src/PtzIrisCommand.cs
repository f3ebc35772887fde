using System;

namespace Ion.Framework
{
	/// <summary>
	/// Ptz iris command.
	/// </summary>
	[Flags]
	public enum PtzIrisCommand
	{
		/// <summary>
		/// None the specified value.
		/// </summary>
		none = 0,
		/// <summary>
		/// Openstart the specified value.
		/// </summary>
		openstart = 1,
		/// <summary>
		/// Openstop the specified value.
		/// </summary>
		openstop = 2,
		/// <summary>
		/// Closestart the specified value.
		/// </summary>
		closestart = 4,
		/// <summary>
		/// Closestop the specified value.
		/// </summary>
		closestop = 8,
		// Members other parts name.
		DOWN_STEP = 0x10,
		IRIS_CLOSE_INCREMENT = 0x20,
		IRIS_OPEN_INCREMENT = 0x40,
		UP_STEP = 0x80,
		BoostClose = 0x100,
		BoostOpen = 0x200,
		BoostAutoIris = 0x400,
		BoostStop = 0x800,
		IRIS_CLOSE_FIXED = 0x1000,
		IRIS_OPEN_FIXED = 0x2000,
		IrisAbsolutePosition = 0x4000,
		IrisDirect = 0x8000,
		IrisRelativePosition = 0x10000,
		IRIS_IN = 0x20000,
		IRIS_OUT = 0x40000,
		// Other spellings of the members above, used by other parts (same values).
		STOP = openstop,
		Close = closestart,
		IRIS_STOP = openstop,
		Open = openstart,
		None = none,
		CLOSE = closestart,
		IRIS_CLOSE = closestart,
		IRIS_OPEN = openstart,
		IrisClose = closestart,
		IrisOpen = openstart,
		OPEN = openstart,
		CloseStart = closestart,
		CloseStop = closestop,
		IRIS_DOWN = closestart,
		IRIS_UP = openstart,
		IrisCloseStop = closestop,
		IrisOpenStop = openstop,
		IrisStop = openstop,
		NO_COMMAND = none,
		Off = none,
		OpenStart = openstart,
		OpenStop = openstop,
		Stop = openstop,
		eIrisCommandClose = closestart,
		eIrisCommandOpen = openstart,
	}
}
