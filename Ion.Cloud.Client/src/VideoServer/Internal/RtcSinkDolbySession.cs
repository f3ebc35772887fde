using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    /// <summary>
    /// Publishing side: builds a "publish" command that carries the local offer and video codec.
    /// </summary>
    internal abstract class RtcSinkDolbySession<TRtcSession> : RtcBaseDolbySession<TRtcSession> 
        where TRtcSession : IStreamSession, IRtcSession
    {
        /**
         * @brief Construct a new Video Server Live RTC Sink object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession RTC session instance
         * @param streamName Name of the stream
         * @param publishStream Stream to publish
         */
        internal RtcSinkDolbySession(
            SessionManager<RtcBaseDolbySession<TRtcSession>> SessionManager,
            TRtcSession rtcSession,
            IPublishStream publishStream,
            string streamName) : base(SessionManager, rtcSession, streamName, publishStream)
        {
        }

        /// <summary>
        /// Creates a new offer on each call, so every prepared command carries a fresh offer. The
        /// id is always 1, so a reply cannot be matched to a particular request by id.
        /// </summary>
        protected override object PrepareStreamCommand()
        {
            var offer = RtcSession.CreateOffer();
            var codecName = RtcSession.GetVideoCodec();
            return new
            {
                type = "cmd",
                id = 1,
                name = "publish",
                data = new
                {
                    rtcOffer = offer,
                    streamName = m_StreamName,
                    videoCodec = codecName,
                    multistream = false,
                    streamEvents = new[] { "active", "inactive", "stopped", "vad", "layers", "migrate", "viewercount" }
                }
            };
        }
    }
}
