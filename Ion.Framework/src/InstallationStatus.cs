namespace Ion.Framework
{
	/// <summary>
	/// Installation status.
	/// </summary>
	public enum InstallationStatus
	{
		/// <summary>
		/// unknown is 0, so a default-initialised status reads as unknown.
		/// </summary>
		unknown,
		inprogress,
		done,
		failed,
		alreadyinstalled
	}
}
