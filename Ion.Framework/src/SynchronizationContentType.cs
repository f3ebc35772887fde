namespace Ion.Framework
{
	/// <summary>
	/// Synchronization content type.
	/// </summary>
	public enum SynchronizationContentType
	{
		/// <summary>
		/// Same members and order as SyncContentType, so the two match number for number.
		/// </summary>
		All,
		File,
		Directory,
		Repository,
		Users,
		GlobalConfiguration,
	}
}
