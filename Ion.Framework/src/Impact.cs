namespace Ion.Framework
{
	/// <summary>
	/// Impact.
	/// </summary>
	public enum Impact
	{
		/// <summary>
		/// Values are implicit: low is 0, medium 1 and high 2, so reordering changes the numbers.
		/// </summary>
		low,
		medium,
		high
	}
}
