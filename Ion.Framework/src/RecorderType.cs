namespace Ion.Framework
{
	/// <summary>
	/// Recorder type.
	/// </summary>
	public enum RecorderType
	{
		/// <summary>
		/// Undefined is 0. All is 1 and is its own value, not a mask of the others.
		/// </summary>
		Undefined,
		All,
		Media,
		Metadata,
		Snapshot,
		// Members other parts name.
		RealTimeSecondary = 5,
		FileBased = 6,
		RealTimePrimary = 7,
	}
}
