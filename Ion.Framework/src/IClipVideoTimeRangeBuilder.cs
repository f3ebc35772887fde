using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;

namespace Ion.Framework;

/// <summary>
/// Results go into the list the caller passes in; nothing is returned.
/// </summary>
public interface IClipVideoTimeRangeBuilder
{
    /// <summary>
    /// Builds the clip video time range from the archive(s).
    /// </summary>
    /// <param name="clipVideoTimeRanges">The list of built clip video time ranges</param>
    /// <param name="inputStartPoint">The EPOCH time to start searching</param>
    /// <param name="inputEndPoint">The EPOCH time to stop searching</param>
    void BuildClipVideoTimeRange(IList<VideoClipRangeBuilder.ClipRange> clipVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null);

    /// <summary>
    /// Returns the time range the archive covers for one source.
    /// </summary>
    VideoClipRangeBuilder.TimeRange GetArchiveTimeRange(string desiredSource);

}
