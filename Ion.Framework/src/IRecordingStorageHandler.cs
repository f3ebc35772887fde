namespace Ion.Framework
{
	/// <summary>
	/// Recording storage handler.
	/// </summary>
	public interface IRecordingStorageHandler
	{
		/// <summary>
		/// Registers the recording storage.
		/// </summary>
		/// <param name="recordingStorage">Recording storage.</param>
		void RegisterRecordingStorage(IRecordingStorage recordingStorage);

		/// <summary>
		/// Unregisters the recording storage.
		/// </summary>
		/// <param name="recordingStorage">Recording storage.</param>
		void UnregisterRecordingStorage(IRecordingStorage recordingStorage);
	}
}
