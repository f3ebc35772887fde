/*
 * Lists focus commands as bit flags. Near and far start and stop use the low four bits, each
 * further command has its own higher bit, and many aliases reuse an existing value.
 */
using System;

namespace Ion.Framework
{
	/// <summary>
	/// Ptz focus command.
	/// </summary>
	[Flags]
	public enum PtzFocusCommand
	{
		/// <summary>
		/// None the specified value.
		/// </summary>
		none = 0,
		/// <summary>
		/// Because nearstop is 2 and farstop is 8, a test such as (cmd &amp; nearstop) also matches
		/// the aliases STOP, END and RELEASE below.
		/// </summary>
		nearstart = 1,
		nearstop = 2,
		farstart = 4,
		farstop = 8,
		// Members other parts name.
		DOWN_STEP = 0x10,
		FOCUS_FAR_DECREMENT = 0x20,
		FOCUS_NEAR_DECREMENT = 0x40,
		UP_STEP = 0x80,
		PtzRelativeFocus = 0x100,
		BoostFar = 0x200,
		BoostNear = 0x400,
		FOCUS_FAR_INCREMENT = 0x800,
		FOCUS_NEAR_INCREMENT = 0x1000,
		PtzFocalLengthAbsolute = 0x2000,
		BoostSlowDown = 0x4000,
		BoostStop = 0x8000,
		FocusAbsolutePosition = 0x10000,
		FocusAuto = 0x20000,
		FocusDecrease = 0x40000,
		FocusDirect = 0x80000,
		FocusFarThenNear = 0x100000,
		FocusIncrease = 0x200000,
		FocusRelativePosition = 0x400000,
		FOCUS_IN = 0x800000,
		FOCUS_OUT = 0x1000000,
		// Other spellings of the members above, used by other parts (same values).
		STOP = nearstop,
		FOCUS_FAR = farstart,
		FOCUS_NEAR = nearstart,
		FOCUS_STOP = nearstop,
		FocusNear = nearstart,
		None = none,
		FAR = farstart,
		FocusFar = farstart,
		FocusStop = nearstop,
		NEAR = nearstart,
		/// <summary>
		/// FocusIn equals nearstart and FocusOut equals farstart, so the in and out names follow
		/// the near and far pairing.
		/// </summary>
		FocusIn = nearstart,
		FocusOut = farstart,
		MoveFar = farstart,
		MoveNear = nearstart,
		PtzFocusFar = farstart,
		PtzFocusNear = nearstart,
		PtzFocusStop = nearstop,
		Stop = nearstop,
		END = nearstop,
		FOCUS_NEAR_STOP = nearstop,
		Far = farstart,
		FarStart = farstart,
		FarStop = farstop,
		FocusFarContinuous = farstart,
		FocusInDir1 = nearstart,
		FocusInDir2 = nearstart,
		FocusInStop = nearstop,
		FocusNearContinuous = nearstart,
		/// <summary>
		/// FocusOutStop equals farstop, while FocusInStop equals nearstop.
		/// </summary>
		FocusOutStop = farstop,
		NO_COMMAND = none,
		Near = nearstart,
		NearStart = nearstart,
		NearStop = nearstop,
		/// <summary>
		/// Off equals none (0), so HasFlag(Off) returns true for every value.
		/// </summary>
		Off = none,
		RELEASE = nearstop,
	}
}
