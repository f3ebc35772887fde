/*
 * Holds a recorded-timeline request: the video source, a UTC window and whether per-range details
 * are wanted, plus a text form of these fields.
 */
using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class GetRecordedTimelineV1CommandPayload : ICommandPayload
    {
        public string VideoSourceId { get; set; } = string.Empty;
        public DateTime StartTimeUtc { get; set; } = DateTime.MinValue;
        /// <summary>
        /// With MinValue and MaxValue as defaults, an unset window spans the whole DateTime range.
        /// </summary>
        public DateTime EndTimeUtc { get; set; } = DateTime.MaxValue;
        public bool IncludeDetails { get; set; } = false;

        public override string ToString()
        {
            return $"Payload: ( VideoSourceId: {VideoSourceId}, " +
                   $"StartTimeUtc: {StartTimeUtc}, EndTimeUtc: {EndTimeUtc}, IncludeDetails: {IncludeDetails} )";
        }
    }
}
