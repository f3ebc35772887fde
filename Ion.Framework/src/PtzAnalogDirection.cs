namespace Ion.Framework
{
	/// <summary>
	/// Ptz analog direction.
	/// </summary>
	public enum PtzAnalogDirection
	{
		/// <summary>
		/// High is 0 and Low is 1.
		/// </summary>
		High,
		Low
	}
}
