/*
 * Models one recorded time range from getRecordedTimeline: UTC start and end, a wearer id, and
 * optional details naming the source with one video and one audio track. Encodings are plain
 * strings drawn from the constant classes, so a track can also carry text outside them.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class GetRecordedTimelineV1TimeRangeAudioTrack
    {
        public string ProfileId { get; set; } = string.Empty;
        /// <summary>
        /// Holds Unknown, the empty string, until a caller sets an encoding.
        /// </summary>
        public string Encoding { get; set; } = AudioTrackEncodings.Unknown;
        public int Bitrate { get; set; }
    }

    public class AudioTrackEncodings
    {
        public const string Unknown = "";
        public const string Aac = "AAC";
        public const string Pcm = "PCM";
        public const string G711 = "G711";
    }

    public sealed class GetRecordedTimelineV1TimeRangeVideoTrack
    {
        public string ProfileId { get; set; } = string.Empty;
        public string Encoding { get; set; } = VideoTrackEncodings.Unknown;
        public string Resolution { get; set; } = string.Empty;
        public int Bitrate { get; set; }
        public int Framerate { get; set; }
    }
    public sealed class VideoTrackEncodings
    {
        public const string Unknown = "";
        public const string H264 = "H264";
        public const string H265 = "H265";
    }
    public sealed class GetRecordedTimelineV1TimeRangeDetails
    {
        public string SourceId { get; set; } = string.Empty;
        /// <summary>
        /// VideoTrack and AudioTrack stay null unless filled in, so readers must check before use.
        /// </summary>
        public GetRecordedTimelineV1TimeRangeVideoTrack VideoTrack { get; set; }
        public GetRecordedTimelineV1TimeRangeAudioTrack AudioTrack { get; set; }
    }

    public sealed class GetRecordedTimelineV1TimeRange
    {
        public DateTime StartTimeUtc { get; set; } = DateTime.MinValue;
        /// <summary>
        /// EndTimeUtc also defaults to MinValue, so an unfilled range has zero length.
        /// </summary>
        public DateTime EndTimeUtc { get; set; } = DateTime.MinValue;
        public string WearerId { get; set; }
        public GetRecordedTimelineV1TimeRangeDetails Details { get; set; }
    }
}
