namespace Ion.Framework
{
	/// <summary>
	/// Unit discovery state.
	/// </summary>
	public enum UnitDiscoveryState
	{
		/// <summary>
		/// Offline is 0 and Unknown is 3, so a default value reads as Offline, not Unknown.
		/// </summary>
		Offline,
		Unresponsive,
		Online,
		Unknown,
		// Other spellings of the members above, used by other parts (same values).
		NEW = Online,
	}
}
