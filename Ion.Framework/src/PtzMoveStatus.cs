namespace Ion.Framework
{
	/// <summary>
	/// Ptz move status.
	/// </summary>
	public enum PtzMoveStatus
	{
		/// <summary>
		/// unknown is 0, so a default value reads as unknown.
		/// </summary>
		unknown,
		idle,
		moving,
		// Members other parts name.
		position = 3,
	}
}
