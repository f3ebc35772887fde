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
		closestop = 8
	}
}
