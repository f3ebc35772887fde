using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;

namespace Ion.Framework;

/// <summary>
/// Fills the caller's dictionary, keyed by string, with lists of event time ranges; nothing is
/// returned.
/// </summary>
public interface IEventVideoTimeRangeBuilder
{
    /// <summary>
    /// Builds the event video time range from the archive(s).
    /// </summary>
    /// <param name="eventVideoTimeRanges">The list of built clip video time ranges</param>
    /// <param name="inputStartPoint">The EPOCH time to start searching</param>
    /// <param name="inputEndPoint">The EPOCH time to stop searching</param>
    void BuildEventVideoTimeRange(IDictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null);
}
