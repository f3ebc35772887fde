using System;

namespace Ion.Framework
{
	/// <summary>
	/// Time event.
	/// </summary>
	public interface ITimeEvent
	{
		/// <summary>
		/// Gets the start.
		/// </summary>
		DateTime Start { get; }

		/// <summary>
		/// Gets the end.
		/// </summary>
		DateTime End { get; }

		/// <summary>
		/// Gets the video end.
		/// </summary>
		DateTime VideoEnd { get; }
	}
}
