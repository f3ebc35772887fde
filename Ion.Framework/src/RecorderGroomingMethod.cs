namespace Ion.Framework
{
	/// <summary>
	/// Recorder grooming method.
	/// </summary>
	public enum RecorderGroomingMethod
	{
		/// <summary>
		/// Manual is 0, Chronological 1 and RetentionTime 2.
		/// </summary>
		Manual,
		Chronological,
		RetentionTime
	}
}
