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
		/// Start and stop for each direction are separate bits; none is 0.
		/// </summary>
		nearstart = 1,
		nearstop = 2,
		farstart = 4,
		farstop = 8
	}
}
