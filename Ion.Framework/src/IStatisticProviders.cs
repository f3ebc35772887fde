using System.Collections.Generic;

namespace Ion.Framework
{
	/// <summary>
	/// Statistic providers.
	/// </summary>
	public interface IStatisticProviders
	{
		/// <summary>
		/// Gets the statistic providers.
		/// </summary>
		/// <returns>The statistic providers.</returns>
		IEnumerator<StatisticAttribute> GetStatisticProviders();
	}
}
