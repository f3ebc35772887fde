/*
 * Ties one media streaming session for a video source to a subscribe stream. The base class holds
 * the source id and the stream. The live subclass works out a media type from its profile id and
 * starts a session through LiveRtcSessionManager. The playback subclass takes a session id from a
 * GatewaySubscribeStream and starts a session through PlaybackRtcSessionManager. Both subclasses
 * start their session synchronously in the constructor. Dispose stops the session using the same
 * keys that were passed at start.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.VideoServer;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media;
using System;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;

namespace Ion.BranoZo.Protocol
{
    /// <summary>
    /// Subclasses decide how a session starts and how Dispose stops it.
    /// </summary>
    public abstract class GatewayVideoStreamingInstance : IDisposable
    {
        #region Private Members
        protected readonly string m_VideoSourceId;
        protected readonly ISubscribeStream m_SubscribeStream;
        #endregion

        #region IDisposable
        public abstract void Dispose();
        #endregion

        #region IStreaming
        public GatewayVideoStreamingInstance(string videoSourceId, ISubscribeStream subscribeStream)
        {
            m_VideoSourceId = videoSourceId;
            m_SubscribeStream = subscribeStream;
        }
        #endregion
    }

    public class GatewayVideoLiveStreamingInstance : GatewayVideoStreamingInstance
    {
        #region Private Members
        private readonly string m_ProfileId;
        private readonly LiveRtcSessionManager m_LiveSessionManager;
        /// <summary>
        /// The initializer value is always overwritten by the constructor.
        /// </summary>
        private readonly MediaBufferMediaType m_MediaType = MediaBufferMediaType.Unknown;
        #endregion

        #region Constructors
        public GatewayVideoLiveStreamingInstance(string videoSourceId, string profileId, ISubscribeStream subscribeStream, LiveRtcSessionManager liveSessionManager) : base (videoSourceId, subscribeStream)
        {
            m_ProfileId = profileId;
            m_LiveSessionManager = liveSessionManager;

            // "264" is checked first. "h264_1" maps to H264, "h265_1" maps to H265, and an id
            // containing both maps to H264. A null profile id throws here.
            if (m_ProfileId.Contains("264"))
            {
                m_MediaType = MediaBufferMediaType.H264;
            }
            else if (m_ProfileId.Contains("265"))
            {
                m_MediaType = MediaBufferMediaType.H265;
            }
            else
            {
                m_MediaType = MediaBufferMediaType.Unknown;
            }

            // The session starts in the constructor, so a new instance is already streaming; a
            // failed start throws to the caller.
            StartLiveRtcSession();
        }
        #endregion

        #region Methods
        public void StartLiveRtcSession()
        {
            try
            {
                // The video stream id is derived from a device id formed as "videoinput_1:" plus
                // the source id, at index 0.
                var videoStreamManagerStreamId = StreamIdGenerator.GetExternalVideoInputStreamId(StreamIdGenerator.GetExternalDeviceId("videoinput_1:" + m_VideoSourceId), 0);
                // Blocks until the session manager's start finishes; a failure is written to the
                // console and rethrown.
                m_LiveSessionManager.Start(m_VideoSourceId, m_ProfileId, m_SubscribeStream, m_SubscribeStream.StreamId, videoStreamManagerStreamId, (int)m_MediaType).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Exception : {0}", ex));
                throw;
            }
        }
        #endregion

        #region IDisposable
        public override void Dispose()
        {
            // Stops the session using the same source and profile pair passed to Start. If the
            // manager is null, nothing happens.
            m_LiveSessionManager?.Stop(m_VideoSourceId, m_ProfileId);
        }
        #endregion
    }

    public class GatewayVideoPlaybackStreamingInstance : GatewayVideoStreamingInstance
    {
        #region Private Members
        private readonly string m_SessionId;
        private readonly PlaybackRtcSessionManager m_PlaybackSessionManager;
        private readonly uint m_VideoStreamManagerStreamId;
        #endregion

        #region Constructors
        public GatewayVideoPlaybackStreamingInstance(string videoSourceId, ISubscribeStream subscribeStream, PlaybackRtcSessionManager playbackSessionManager, uint videoStreamManagerStreamId) : base(videoSourceId, subscribeStream)
        {
            // Null when the stream is not a GatewaySubscribeStream. The same value is later used
            // to stop the session.
            m_SessionId = (subscribeStream as GatewaySubscribeStream)?.GetSessionId();
            m_PlaybackSessionManager = playbackSessionManager;
            m_VideoStreamManagerStreamId = videoStreamManagerStreamId;

            StartPlaybackRtcSession();
        }
        #endregion

        #region Methods
        public void StartPlaybackRtcSession()
        {
            try
            {
                // Blocks until start finishes; a failure is written to the console and rethrown.
                m_PlaybackSessionManager.Start(m_SubscribeStream, m_SubscribeStream.StreamId, m_SessionId, m_VideoStreamManagerStreamId).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Exception : {0}", ex));
                throw;
            }
        }
        #endregion

        #region IDisposable
        public override void Dispose()
        {
            // The session is stopped by the session id captured in the constructor.
            m_PlaybackSessionManager?.Stop(m_SessionId);
        }
        #endregion

    }
}
