/*
 * Wraps one cloud video streaming session, live or playback, around a subscribe stream, so the
 * object's lifetime matches the session's. Each concrete instance starts its session synchronously
 * in its constructor and stops it in Dispose. The live subclass derives a media type from the
 * profile id and a stream manager id from the video source id before starting. The playback
 * subclass is given its stream id, and it can look up a playback source from the service registry
 * when it stops.
 */
using System;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.BranoZo.Client.Protocol
{
    public abstract class BranoZoVideoStreamingInstance : IDisposable
    {
        protected readonly string m_CloudVideoSourceId;
        protected readonly string m_VideoSourceId;
        /// <summary>
        /// Holds the profile id for live instances and the session id for playback instances,
        /// exposed as ProfileId and SessionId respectively.
        /// </summary>
        protected readonly string m_SourceId;
        protected readonly ISubscribeStream m_SubscribeStream;

        protected BranoZoVideoStreamingInstance(string cloudVideoSourceId, string videoSourceId, string sourceId,ISubscribeStream subscribeStream)
        {
            m_SourceId = sourceId;
            m_CloudVideoSourceId = cloudVideoSourceId;
            m_VideoSourceId = videoSourceId;
            m_SubscribeStream = subscribeStream;
        }

        public string CloudVideoSourceId
        {
            get { return m_CloudVideoSourceId; }
        }

        public string VideoSourceId
        {
            get { return m_VideoSourceId; }
        }

        public abstract void Dispose();
    }

    public class BranoZoVideoLiveStreamingInstance : BranoZoVideoStreamingInstance
    {
        private readonly LiveRtcSessionManager m_LiveSessionManager;
        private readonly MediaBufferMediaType m_MediaType = MediaBufferMediaType.Raw;

        public BranoZoVideoLiveStreamingInstance(string cloudVideoSourceId, string videoSourceId, string profileId, ISubscribeStream subscribeStream, LiveRtcSessionManager liveSessionManager) : base(cloudVideoSourceId, videoSourceId, profileId, subscribeStream)
        {
            m_LiveSessionManager = liveSessionManager;

            // The "264" test runs first, so a profile id containing both "264" and "265" gets
            // h264v; for example "main_h265" gives h265v and "profile1" falls through to Raw.
            if (profileId.Contains("264"))
            {
                m_MediaType = MediaBufferMediaType.h264v;
            }
            else if (profileId.Contains("265"))
            {
                m_MediaType = MediaBufferMediaType.h265v;
            }
            else
            {
                m_MediaType = MediaBufferMediaType.Raw;
            }
            // The constructor blocks until the session start finishes. Failures are written to the
            // console and rethrown, so no instance exists for a session that never started.
            StartLiveRtcSession();
        }

        public string ProfileId
        {
            get
            {
                return m_SourceId;
            }
        }

        public void StartLiveRtcSession()
        {
            try
            {
                // The device id comes from the text "videoinput_1:" plus the video source id, and
                // the stream manager id is then taken for index 0 of that device.
                uint deviceId = StreamIdGenerator.GetExternalDeviceId("videoinput_1:" + m_VideoSourceId);

                uint streamManagerVideoId = StreamIdGenerator.GetExternalVideoInputStreamId(deviceId, 0);

                // Blocking with GetAwaiter().GetResult() rethrows the task's own exception rather
                // than an AggregateException, so the catch below logs the original failure.
                m_LiveSessionManager.Start(m_VideoSourceId, m_SourceId, m_SubscribeStream, m_SubscribeStream.StreamId, streamManagerVideoId, (int)m_MediaType).GetAwaiter().GetResult();

            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Exception : {0}", ex));
                throw;
            }
        }

        public override void Dispose()
        {
            // Stop is keyed by the same video source and profile id pair that was passed to Start.
            m_LiveSessionManager?.Stop(m_VideoSourceId, m_SourceId);
        }
    }

    public class BranoZoVideoPlaybackStreamingInstance : BranoZoVideoStreamingInstance
    {
        private readonly PlaybackRtcSessionManager m_PlaybackSessionManager;
        private readonly uint m_VideoStreamManagerStreamId;
        private IVideoPlaybackSource m_VideoPlaybackSource;

        /// <summary>
        /// As with the live instance, construction blocks on starting the session, and an exception
        /// from Start propagates out of the constructor.
        /// </summary>
        public BranoZoVideoPlaybackStreamingInstance(string cloudVideoSourceId, string videoSourceId,
            PlaybackSession playbackSession, PlaybackRtcSessionManager playbackSessionManager,
            uint videoStreamManagerStreamId)
            : base(cloudVideoSourceId, videoSourceId, playbackSession?.SessionId, playbackSession.SubscribeStream)
        {
            m_PlaybackSessionManager = playbackSessionManager;
            m_VideoStreamManagerStreamId = videoStreamManagerStreamId;
            StartPlaybackRtcSession();
        }

        public string SessionId
        {
            get
            {
                return m_SourceId;
            }
        }

        public uint VideoStreamId
        {
            get { return m_VideoStreamManagerStreamId; }
        }

        public IVideoPlaybackSource VideoPlaybackSource
        {
            get
            {
                if (m_VideoPlaybackSource == null)
                {
                    // Only a non-null result is cached; if the service or source is missing, later
                    // reads repeat the lookup. Convert.ToInt32 requires the video source id to be
                    // a numeric string.
                    m_VideoPlaybackSource = (ServiceManager.GetInstance().GetService("VideoPlaybackService") as IVideoPlaybackService)?.GetVideoPlaybackSource(Convert.ToInt32(m_VideoSourceId),  m_VideoStreamManagerStreamId);
                }
                return m_VideoPlaybackSource;
            }
        }

        public void StartPlaybackRtcSession()
        {
            try
            {
                // Start playback session
                m_PlaybackSessionManager.Start(m_SubscribeStream, m_SubscribeStream.StreamId, m_SourceId, m_VideoStreamManagerStreamId).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Exception : {0}", e));
                throw;
            }
        }

        public override void Dispose()
        {
            // The playback source is marked stopped only if one is found; Stop is reached either way.
            var playbackSource = VideoPlaybackSource;
            if (playbackSource != null)
            {
                playbackSource.StreamingState = StreamingState.Stopped;
            }
            // Playback sessions are stopped by session id alone, the same id passed to Start.
            m_PlaybackSessionManager?.Stop(m_SourceId);
        }
    }
}
