using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// The local index is the search the clip and event range builders and
    /// GetArchiveIndexSearchInstance take it for.
    /// </summary>
    public partial class VideoArchiveIndex : IVideoArchiveIndexSearch
    {
        /// <summary>
        /// The newest clip of each input matching the wildcards.
        /// </summary>
        public List<VideoTimeRange> QueryNewestVideoTimeRangeForInput(string unitWildcard, string inputWildcard, bool includeFilePath)
        {
            return QueryAvailableVideo(unitWildcard, inputWildcard, DateTime.MinValue, DateTime.MaxValue, includeFilePath)
                .GroupBy(clip => clip.Input)
                .Select(clips => clips.OrderBy(clip => clip.Start).Last())
                .ToList();
        }

        /// <summary>
        /// The inputs that have clips in the index.
        /// </summary>
        public List<string> QueryVideoForInputs()
        {
            return QueryAvailableVideo("*", "*", DateTime.MinValue, DateTime.MaxValue, false).Select(clip => clip.Input).Distinct().ToList();
        }
    }
}
