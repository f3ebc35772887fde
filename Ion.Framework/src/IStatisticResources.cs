namespace Ion.Framework
{
	/// <summary>
	/// Statistic resources.
	/// </summary>
	public interface IStatisticResources
	{
		/// <summary>
		/// Gets the sample.
		/// </summary>
		/// <returns>The sample.</returns>
		object GetSample();
		/// <summary>
		/// Gets the latest sample.
		/// </summary>
		/// <returns>The latest sample.</returns>
		object GetLatestSample();
		/// <summary>
		/// Gets the formatted sample list.
		/// </summary>
		/// <returns>The formatted sample list.</returns>
		string GetFormattedSampleList();
		/// <summary>
		/// Resets the sampling.
		/// </summary>
		void ResetSampling();
		/// <summary>
		/// Gets the advanced info.
		/// </summary>
		/// <returns>The advanced info.</returns>
		object GetAdvancedInfo();
		/// <summary>
		/// Refresh Monotonic variables if any
		/// </summary>
		void Refresh();
	}
}
