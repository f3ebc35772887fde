/*
 * Wraps the timeline result payload in BaseCommandResponse; the payload holds the matching time
 * ranges, a more-results flag and an optional archive summary.
 */
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class GetRecordedTimelineV1Response : BaseCommandResponse<GetRecordedTimelineV1ResponsePayload>
    {
    }

    public sealed class GetRecordedTimelineV1ResponsePayload : ICommandResponsePayload
    {
        public bool HasMoreResults { get; set; }
        /// <summary>
        /// Starts as an empty list, so ToString can read Count unless a caller assigns null.
        /// </summary>
        public List<GetRecordedTimelineV1TimeRange> TimeRanges { get; set; } = new List<GetRecordedTimelineV1TimeRange>();
        public GetRecordedTimelineV1ArchiveSummary ArchiveSummary { get; set; }
        public override string ToString()
        {
            return $"Response Payload: ( HasMoreResults: {HasMoreResults}, ArchiveSummary : {ArchiveSummary}, TimeRanges: ({TimeRanges.Count} records) )";
        }
    }
}
