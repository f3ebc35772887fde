namespace Ion.Framework
{
	/// <summary>
	/// Ptz camera type.
	/// </summary>
	public enum PtzCameraType
	{
		/// <summary>
		/// Camera is 0 and IR is 1.
		/// </summary>
		Camera,
		IR
	}
}
