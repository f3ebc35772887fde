namespace Ion.Framework
{
	/// <summary>
	/// Overlay type.
	/// </summary>
	public enum OverlayType
	{
		/// <summary>
		/// Overlay stored in RAM.
		/// </summary>
		Ram,

		/// <summary>
		/// Overlay stored on disk.
		/// </summary>
		Disk
	}
}
