namespace Ion.Framework
{
	/// <summary>
	/// Sync content type.
	/// </summary>
	public enum SyncContentType
	{
		/// <summary>
		/// Same members and order as SynchronizationContentType, so the two match number for
		/// number.
		/// </summary>
		All,
		File,
		Directory,
		Repository,
		Users,
		GlobalConfiguration,
	}
}
