using System;
using System.Threading.Tasks;
using System.Threading;
using Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming;
using Ion.Cloud.Client.VideoServer.Interfaces;

namespace Ion.Cloud.Client.VideoServer.Internal
{
    /// <summary>
    /// Playback sink that starts playback from position zero when the stream becomes active and
    /// pauses it when inactive.
    /// </summary>
    internal class PlaybackRtcSinkSession : RtcSinkDolbySession<IPlaybackRtcSession>
    {
        public string VideoSourceId { get; }

        /**
         * @brief Construct a new Playback RTC Sink Session object
         * @param sessionManager Session manager for live connections.
         * @param rtcSession Session instance
         * @param streamName Name of the stream
         * @param publishStream Stream to publish
         */
        internal PlaybackRtcSinkSession(
            PlaybackRtcSessionManager sessionManager,
            string videoSourceId,
            IPlaybackRtcSession rtcSession,
            IPublishStream publishStream,
            string streamName
            ) : base(sessionManager, rtcSession, publishStream, streamName)
        {
            VideoSourceId = videoSourceId;
        }


        /// <summary>
        /// RtcSession.Start runs only after the base start succeeds; a throw or cancellation there
        /// leaves the RTC session unstarted.
        /// </summary>
        public override async Task Start(CancellationToken cancellationToken)
        {
            // Base class will handle the authentication
            // we want to wait for the rtc offer/response before we start the session.
            await base.Start(cancellationToken);
            RtcSession.Start();

        }

        /// <summary>
        /// Playback restarts at zero on every activation rather than resuming.
        /// </summary>
        protected override void OnActive()
        {
            RtcSession.Play(0);
        }

        protected override void OnInactive()
        {
            // Pause keeps the session open so a later active event can play again.
            RtcSession.Pause();
        }
    }
}
