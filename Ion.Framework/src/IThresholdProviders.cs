using System.Collections.Generic;

namespace Ion.Framework
{
	/// <summary>
	/// Threshold providers.
	/// </summary>
	public interface IThresholdProviders
	{
		/// <summary>
		/// Gets the threshold providers.
		/// </summary>
		/// <returns>The threshold providers.</returns>
		IEnumerator<ThresholdAttribute> GetThresholdProviders();
	}
}
