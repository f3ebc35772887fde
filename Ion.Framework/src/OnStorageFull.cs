namespace Ion.Framework
{
	/// <summary>
	/// Raised if the storage isFull. If recommendedStorageBasePath is null/empty
	/// no external storage is available.
	/// </summary>
	public delegate void OnStorageFull(bool storageFull, string recommendedStorageBasePath);
}
