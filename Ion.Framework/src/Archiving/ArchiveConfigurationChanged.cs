namespace Ion.Framework.Archiving
{
	/// <summary>
	/// Archive configuration changed.
	/// </summary>
	public delegate void ArchiveConfigurationChanged(RecorderType recorderType);
}
