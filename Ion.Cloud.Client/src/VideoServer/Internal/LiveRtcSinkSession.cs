using System.Threading.Tasks;
using System.Threading;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    internal class LiveRtcSinkSession : RtcSinkDolbySession<ILiveRtcSession>
    {
        /**
         * @brief Construct a new Live RTC Sink Session object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession Session instance
         * @param streamName Name of the stream
         * @param publishStream Stream to publish
         */
        internal LiveRtcSinkSession(
            LiveRtcSessionManager sessionManager,
            ILiveRtcSession rtcSession,
            IPublishStream publishStream,
            string streamName
            ) : base(sessionManager, rtcSession, publishStream, streamName)
        {
        }

        /// <summary>
        /// The base start must finish before RtcSession.Start, so the stream is confirmed before
        /// media begins.
        /// </summary>
        public override async Task Start(CancellationToken cancellationToken)
        {
            // Base class will handle the authentication
            // we want to wait for the stream to be confirmed before we start the session.
            await base.Start(cancellationToken);
            // This is reached only if the base start did not throw or get cancelled.
            RtcSession.Start();

        }
    }
}
