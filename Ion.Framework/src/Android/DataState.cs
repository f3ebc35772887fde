namespace Ion.Framework.Android
{
	/// <summary>
	/// Data state.
	/// </summary>
	public enum DataState
	{
		/// <summary>
		/// Unknown is -1, so Disconnected is 0, the default.
		/// </summary>
		Unknown = -1,
		Disconnected = 0,
		Connecting,
		Connected,
		Suspended,
	}
}
