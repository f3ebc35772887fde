/*
 * Entry point for video serving that lists the video sources and creates and deletes live and
 * playback RTC sessions. It also answers recorded-timeline command payloads with a timeline
 * response.
 */
using System;
using System.Collections.Generic;

using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;

namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    public interface IVideoServer
    {
        IEnumerable<VideoSourceV1> VideoSources { get; }

        ILiveRtcSession CreateLiveRtcSession(string videoSourceId, string videoProfileId);

        /// <summary>
        /// This overload also takes an internal stream id and an integer media type in addition to
        /// the source and profile ids.
        /// </summary>
        ILiveRtcSession CreateLiveRtcSession(string videoSourceId, string videoProfileId, uint internalStreamId, int mediaType);

        IPlaybackRtcSession CreatePlaybackRtcSession(string sessionId, string videoSourceId, DateTime startTimeUtc);

        /// <summary>
        /// This overload selects the playback stream by its internal id instead of by a source id
        /// and a UTC start time.
        /// </summary>
        IPlaybackRtcSession CreatePlaybackRtcSession(string sessionId, uint internalStreamId);

        /// <summary>
        /// Counterpart to the CreateLiveRtcSession overloads; it takes the session instance they
        /// return.
        /// </summary>
        void DeleteLiveRtcSession(ILiveRtcSession session);

        void DeletePlaybackRtcSession(IPlaybackRtcSession session);

        GetRecordedTimelineV1Response GetRecordedTimelineResponse(GetRecordedTimelineV1CommandPayload payload);
    }
}
