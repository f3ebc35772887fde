using System.Threading.Tasks;
using System.Threading;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    internal class LiveRtcSourceSession : RtcSourceDolbySession<ILiveRtcSession>
    {
        /**
         * @brief Construct a new Live RTC Source Session object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession RTC session instance
         * @param streamName Name of the stream
         * @param subscribeStream Stream to subscribe to
         */
        internal LiveRtcSourceSession(
            LiveRtcSessionManager sessionManager,
            ILiveRtcSession rtcSession,
            ISubscribeStream subscribeStream,
            string streamName
            ) : base(sessionManager, rtcSession, subscribeStream, streamName)
        {
        }

        /// <summary>
        /// The RTC session starts only after the base start completes, which waits for the offer
        /// and response exchange.
        /// </summary>
        public override async Task Start(CancellationToken cancellationToken)
        {
            await base.Start(cancellationToken);
            // Base class will handle the authentication
            // we want to wait for the rtc offer/response before we start the session.

            RtcSession.Start();
        }
    }
}
