namespace Ion.Framework
{
	/// <summary>
	/// Ptz move.
	/// </summary>
	public enum PtzMove
	{
		/// <summary>
		/// home is 0 and scan is 9.
		/// </summary>
		home,
		up,
		down,
		left,
		right,
		upleft,
		upright,
		downleft,
		downright,
		scan
	}
}
