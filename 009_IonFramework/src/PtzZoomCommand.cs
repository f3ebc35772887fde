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
		outstop = 8
	}
}
