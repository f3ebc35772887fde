using System;

namespace Ion.Framework
{
	/// <summary>
	/// Generic interface to represent TimeGraphData types
	/// </summary>
	public interface ITimeGraphData
	{
		/// <summary>
		/// Datetime
		/// </summary>
		DateTime Timestamp
		{
			// Read-only, so consumers can read a point's time but cannot move it.
			get;
		}

		/// <summary>
		/// Value
		/// </summary>
		double Value
		{
			get;
		}
	}
}
