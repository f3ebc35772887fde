namespace Ion.Framework
{
	/// <summary>
	/// Prepare synchronization handler.
	/// </summary>
	public delegate bool PrepareSynchronizationHandler(SynchronizationContentType contentType, string content);
}
