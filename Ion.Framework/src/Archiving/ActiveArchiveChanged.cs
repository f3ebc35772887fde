namespace Ion.Framework.Archiving
{
	/// <summary>
	/// Active archive changed.
	/// </summary>
	public delegate void ActiveArchiveChanged(RecorderType recorderType);
}
