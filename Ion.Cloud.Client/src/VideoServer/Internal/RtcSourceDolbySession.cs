using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    /// <summary>
    /// Viewing side: builds a "view" command. Unlike publish, it sends no codec.
    /// </summary>
    internal abstract class RtcSourceDolbySession<TRtcSession> : RtcBaseDolbySession<TRtcSession> 
        where TRtcSession : IStreamSession, IRtcSession
    {
        /**
         * @brief Construct a new Video Server Live Rtc Source object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession RTC session instance
         * @param streamName Name of the stream to subscribe to.
         * @param subscribeStream Subscribe stream.
         */
        internal RtcSourceDolbySession(
            SessionManager<RtcBaseDolbySession<TRtcSession>> SessionManager,
            TRtcSession rtcSession,
            ISubscribeStream subscribeStream,
            string streamName) : base(SessionManager, rtcSession, streamName, subscribeStream)
        {
        }

        /// <summary>
        /// Creates a new offer on each call. The streamEvents list matches the publish side, so
        /// both sides subscribe to the same events.
        /// </summary>
        protected override object PrepareStreamCommand()
        {
            var offer = RtcSession.CreateOffer();
            return new
            {
                type = "cmd",
                id = 1,
                name = "view",
                data = new
                {
                    rtcOffer = offer,
                    streamName = m_StreamName,
                    streamEvents = new[] { "active", "inactive", "stopped", "vad", "layers", "migrate", "viewercount"}
                }
            };
        }
    }
}
