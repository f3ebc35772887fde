namespace Ion.Framework
{
	/// <summary>
	/// Storage type.
	/// </summary>
	public enum StorageType
	{
		/// <summary>
		/// SD is 0, SSD 1 and HDD 2.
		/// </summary>
		SD, SSD, HDD,
		// Members other parts name.
		Archive = 3,
		LocalStorage = 4,
		VideoArchive = 5,
	}
}
