namespace Ion.Framework
{
	/// <summary>
	/// Recorder status.
	/// </summary>
	public enum RecorderStatus
	{
		/// <summary>
		/// Recorder is disabled.
		/// </summary>
		Disabled = 0,

		/// <summary>
		/// Recorder is intialising.
		/// </summary>
		Initialising = 1,

		/// <summary>
		/// Recorder is trying to rebuild its index.
		/// </summary>
		RebuildingIndex = 3,

		/// <summary>
		/// Recorder does not have a valid storage device.
		/// </summary>
		StorageNotConfigured = 2,

		/// <summary>
		/// Storage device full. Recorder cannot search and groomer is busy.
		/// </summary>
		Full = 6,

		/// <summary>
		/// Storage device is not available. Recorder cannot search and groomer is busy.
		/// </summary>
		StorageNotAvailable = 7,

		/// <summary>
		/// Recorder is doing nothing.
		/// </summary>
		Idle = 4,

		/// <summary>
		/// Recorder is busy doing Recordering.
		/// </summary>
		Recording = 5,

		/// <summary>
		/// Videonode internal state only, not reported back to the manager.
		/// Implies that the recording archive has been changed since the last time
		/// it was checked and an additional check should be executed.
		/// </summary>
		RecordingArchiveChanged = 8,
		// Members other parts name.
		HWEncoderReset = 9,
		ActiveStorageChanged = 10,
		ArchiveChanged = 11,
		ChangingStorageDevice = 12,
	}
}
