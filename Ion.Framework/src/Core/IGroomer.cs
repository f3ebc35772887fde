namespace Ion.Framework.Core
{
	/// <summary>
	/// Groomer.
	/// </summary>
	public interface IGroomer
	{
		/// <summary>
		/// Gets the grooming period.
		/// </summary>
		/// <value>The grooming period.</value>
		int GroomingPeriod { get; }

		/// <summary>
		/// Activates the logs.
		/// </summary>
		/// <param name="activate">If set to <c>true</c> activate.</param>
		void ActivateLogs(bool activate);

		/// <summary>
		/// Gets the grooming method.
		/// </summary>
		/// <returns>The grooming method.</returns>
		/// <param name="recorderType">Recorder type.</param>
		RecorderGroomingMethod GetGroomingMethod(RecorderType recorderType);

		/// <summary>
		/// Sets the grooming method.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		/// <param name="groomingType">Grooming type.</param>
		void SetGroomingMethod(RecorderType recorderType, RecorderGroomingMethod groomingType);

		/// <summary>
		/// Configures the retention.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		/// <param name="fullInputName">Full input name.</param>
		/// <param name="minRetentionTime">Minimum retention time.</param>
		/// <param name="maxRetentionTime">Max retention time.</param>
		/// <param name="retentionTimeHandler">Retention time handler.</param>
		/// <param name="strict">If set to <c>true</c> strict.</param>
		void ConfigureRetention(RecorderType recorderType, string fullInputName, uint minRetentionTime, uint maxRetentionTime, ComputeRetentionTimeHandler retentionTimeHandler, bool strict);

		/// <summary>
		/// Suspend the specified recorderType.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		void Suspend(RecorderType recorderType);

		/// <summary>
		/// Resume the specified recorderType.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		void Resume(RecorderType recorderType);

		/// <summary>
		/// Determines whether this instance can activate grooming the specified recorderType.
		/// This controller is occupied if for example users are browsing this controller video-archive.
		/// </summary>
		/// <returns><c>true</c> if this instance can activate grooming the specified recorderType; otherwise, <c>false</c>.</returns>
		/// <param name="recorderType">Recorder type.</param>
		bool ActivateGrooming(RecorderType recorderType);

		/// <summary>
		/// Registers the storage full update.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		/// <param name="storageFullDelegate">Storage full delegate.</param>
		void RegisterStorageFullUpdate (RecorderType recorderType, OnStorageFull storageFullDelegate);

		/// <summary>
		/// Unregisters the storage full update.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		void UnRegisterStorageFullUpdate(RecorderType recorderType);

		/// <summary>
		/// Deactivates the grooming the specified recorderType.
		/// </summary>
		/// <param name="recorderType">Recorder type.</param>
		void DeactivateGrooming(RecorderType recorderType);
	}
}
