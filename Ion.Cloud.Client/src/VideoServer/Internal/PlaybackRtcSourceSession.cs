using System;
using System.Threading.Tasks;
using System.Threading;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    internal class PlaybackRtcSourceSession : RtcSourceDolbySession<IPlaybackRtcSession>
    {
        /**
         * @brief Construct a new Playback RTC Source Session object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession Session instance
         * @param streamName Name of the stream
         * @param subscribeStream Stream to subscribe to
         */
        internal PlaybackRtcSourceSession(
            PlaybackRtcSessionManager sessionManager,
            IPlaybackRtcSession rtcSession,
            ISubscribeStream subscribeStream,
            string streamName
            ) : base(sessionManager, rtcSession, subscribeStream, streamName)
        {
        }

 
        /// <summary>
        /// The base start must complete before RtcSession.Start; if it throws or is cancelled, the
        /// RTC session is never started.
        /// </summary>
        public override async Task Start(CancellationToken cancellationToken)
        {
            // Base class will handle the authentication
            // we want to wait for the rtc offer/response before we start the session.
            await base.Start(cancellationToken);
            RtcSession.Start();

        }
    }
}
