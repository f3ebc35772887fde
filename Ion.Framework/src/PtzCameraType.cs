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
		IR,
		// Other spellings of the members above, used by other parts (same values).
		Visible = Camera,
		Infrared = IR,
	}
}
