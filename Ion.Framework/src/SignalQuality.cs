namespace Ion.Framework
{
	/// <summary>
	/// Signal quality.
	/// </summary>
	public enum SignalQuality
	{
		/// <summary>
		/// 0% signal strength blank.
		/// </summary>
		None,
		/// <summary>
		/// Signal strength is 25% with one bar.
		/// </summary>
		Poor,
		/// <summary>
		/// Signal strength is 50% with two bars.
		/// </summary>
		Moderate,
		/// <summary>
		/// Signal strength is 75% with three bars.
		/// </summary>
		Good,
		/// <summary>
		/// Signal strength is 100% with all bars.
		/// </summary>
		Great
	}
}
