using Ion.Framework.VideoArchive;
using System.Collections.Generic;

namespace Ion.Framework
{
	/// <summary>
	/// Video archive index search.
	/// </summary>
	public interface IVideoArchiveIndexSearch: IArchiveIndexSearch
	{
		/// <summary>
		/// Queries newest video time range for input.
		/// </summary>
		/// <returns>The newest video time range for input.</returns>
		/// <param name="unitWildcard">Unit wildcard.</param>
		/// <param name="inputWildcard">Input wildcard.</param>
		/// <param name="includeFilePath">If set to <c>true</c> include file path.</param>
		List<VideoTimeRange> QueryNewestVideoTimeRangeForInput(string unitWildcard, string inputWildcard, bool includeFilePath);

		/// <summary>
		/// Queries the video for inputs.
		/// </summary>
		/// <returns>The video for inputs.</returns>
		List<string> QueryVideoForInputs();
	}
}
