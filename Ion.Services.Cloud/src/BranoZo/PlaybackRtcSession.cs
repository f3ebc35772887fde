/*
 * Runs one WebRTC session that either streams recorded video from a playback source obtained
 * through the playback service, or, when built with a nonzero internal stream id, receives an H264
 * stream. A caller opens the session, exchanges SDP through CreateOffer and SetAnswer, then calls
 * Start. Open reserves the source, applies the initial start time and speed, and picks the codec.
 * Play, Pause, Seek and Stop record a requested status, and UpdatePlaybackSource applies it to the
 * source only after the RTC client has signalled ready and Start has run. Speed and start time are
 * pending values that UpdatePlaybackParameters pushes to the source, pausing it first if it is
 * playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Cloud.Client.VideoServer;
using Ion.Cloud.Client.VideoServer.Interfaces;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.VideoArchive;
using Ion.Services.Media;
using Ion.Services.Media.WebRtc;

namespace Ion.Services.Cloud.BranoZo
{
    internal class PlaybackRtcSession : IPlaybackRtcSession
    {
        /// <summary>
        /// Used both for the status the caller asks for and for the status last reached by the
        /// source; UpdatePlaybackSource compares the two to decide whether to call the source.
        /// </summary>
        enum PlaybackStatus
        {
            PLAY,
            STOP,
            PAUSE
        };

        /// <summary>
        /// Playback mode: the ready callback is registered before the callback thread starts, and
        /// OnRtcClientReady may apply a pending status if Start has already run.
        /// </summary>
        public PlaybackRtcSession(string sessionId, string videoSourceId, IVideoPlaybackInput playbackInput,
            DateTime startTimeUtc)
        {
            var serviceManager = ServiceManager.GetInstance();
            m_VideoPlaybackService = (IVideoPlaybackService)serviceManager.GetService("VideoPlaybackService");
            m_RtcClientSession = new WebRtcClient(false);
            m_PlaybackInput = playbackInput;
            SessionId = sessionId;
            VideoSourceId = videoSourceId;
            m_StartTimeUtc = startTimeUtc;

            m_RtcClientSession.RegisterOnReadyCallback(OnRtcClientReady);
            m_RtcClientSession.StartCallbackThread();
        }

        /// <summary>
        /// A nonzero internalStreamId selects receive mode in Open, Start and Stop. This
        /// constructor sets no playback service, input or source and registers no ready callback,
        /// so m_RtcClientReady stays false and UpdatePlaybackSource never reaches the source.
        /// </summary>
        public PlaybackRtcSession(string sessionId, uint internalStreamId)
        {
            SessionId = sessionId;
            m_InternalStreamId = internalStreamId;
            m_RtcClientSession = new WebRtcClient(true);
        }

        public string SessionId { get; }

        public string VideoSourceId { get; }

        /// <summary>
        /// ReleasePlaybackSource checks for null, so Close also works in receive mode and when
        /// called twice.
        /// </summary>
        public void Close()
        {
            ReleasePlaybackSource();
            m_RtcClientSession.Close();
        }

        public string CreateOffer()
        {
            return m_RtcClientSession.CreateOffer();
        }

        public void Dispose()
        {
            m_RtcClientSession.Dispose();
        }

        /// <summary>
        /// Needs m_PlaybackSource to be set. Returns the name of the source's VideoStreamType, read
        /// through dynamic, or an empty string when the query fails or yields null; Open compares
        /// the result case-insensitively with h264 and h265.
        /// </summary>
        public string GetVideoCodec()
        {
            if (m_PlaybackSource.QueryVideoInfo(out AsfStreamInfo videoInfo))
            {
                if (videoInfo != null)
                {
                    return ((dynamic)videoInfo).VideoStreamType.ToString();
                }
            }

            return string.Empty;
        }

        public void Open(IEnumerable<string> iceServers)
        {
            if (m_InternalStreamId == 0)
            {
                // This is done here on initialization so that we can easily fail the request
                // if there are no resources available.
                InitializePlaybackSource();

                // This must match the value returned via describe, this is used in createOffer
                var mediaType = (MediaBufferMediaType)(-1);
                // The value -1 marks "no supported codec". Any other name, including the empty
                // string from a failed query, leaves it unchanged, and Open then throws
                // NoPlaybackVideoException.
                var codec = GetVideoCodec();
                if (codec.Equals("h264", StringComparison.InvariantCultureIgnoreCase))
                {
                    mediaType = MediaBufferMediaType.H264;
                }
                else if (codec.Equals("h265", StringComparison.InvariantCultureIgnoreCase))
                {
                    mediaType = MediaBufferMediaType.H265;
                }

                if (mediaType != (MediaBufferMediaType)(-1))
                {
                    // The RTC client is opened only after the codec is known, and AddStream binds
                    // the source's stream manager id to the outgoing track with that media type.
                    m_RtcClientSession.Open(iceServers);
                    m_RtcClientSession.AddStream(m_PlaybackSource.VideoStreamManagerStreamId, mediaType);
                }
                else
                {
                    throw new NoPlaybackVideoException();
                }
            }
            else
            {
                m_RtcClientSession.Open(iceServers);
                // Receive mode always assumes H264.
                m_RtcClientSession.ReceiveStream(m_InternalStreamId, MediaBufferMediaType.H264);
            }
        }

        /// <summary>
        /// If the RTC client is not ready or not started, UpdatePlaybackSource returns true without
        /// acting, so the pause is only recorded and is applied later.
        /// </summary>
        public void Pause()
        {
            m_RequestedStatus = PlaybackStatus.PAUSE;

            var result = UpdatePlaybackSource();
            if (result == false)
                throw new VideoServerFailedException();
        }

        /// <summary>
        /// A speed of 0.0 keeps the current speed. A value outside 0 to 2 throws, and values under
        /// 0.1 are raised to 0.1, so 0.05 becomes 0.1. Example: the source is playing at 1.0 and
        /// Play(2.0) is called. UpdatePlaybackParameters pauses the source and sends 2.0, and then
        /// the requested PLAY differs from the recorded PAUSE, so the source is played again.
        /// </summary>
        public void Play(double speed = 0.0)
        {
            if (speed != 0.0)
            {
                if (speed < 0.0 || speed > 2.0)
                {
                    throw new InvalidSpeedException();
                }

                m_Speed = Math.Max(0.1, speed);

                UpdatePlaybackParameters();
            }

            m_RequestedStatus = PlaybackStatus.PLAY;

            var result = UpdatePlaybackSource();
            if (result == false)
                throw new VideoServerFailedException();
        }

        public void RequestIframe()
        {
        }

        /// <summary>
        /// DateTime.MinValue in m_StartTimeUtc means "no pending seek", so a seek to MinValue is
        /// moved one tick later and still counts as pending. Both updates run before either result
        /// is checked, so the requested status is reapplied even when no frame is found.
        /// </summary>
        public void Seek(DateTime seekTimeUtc)
        {
            m_StartTimeUtc = seekTimeUtc == DateTime.MinValue ? DateTime.MinValue.AddTicks(1) : seekTimeUtc;

            var firstFrameTimestamp = UpdatePlaybackParameters();
            var result = UpdatePlaybackSource();

            if (firstFrameTimestamp == null)
            {
                throw new NoPlaybackVideoException();
            }

            if (result == false)
            {
                throw new VideoServerFailedException();
            }
        }

        public void SetAnswer(string sdp)
        {
            m_RtcClientSession.SetAnswer(sdp);
        }

        /// <summary>
        /// m_RequestedStatus defaults to PLAY, the first enum member, while m_SourceStatus starts
        /// at STOP. Playback therefore begins here if the ready callback has already arrived;
        /// otherwise it begins in OnRtcClientReady.
        /// </summary>
        public void Start()
        {
            m_RtcClientSession.Start();
            m_RtcSessionStarted = true;

            if (m_InternalStreamId == 0)
            {
                var result = UpdatePlaybackSource();
                if (result == false)
                    throw new VideoServerFailedException();
            }
        }

        /// <summary>
        /// The result of stopping the source is ignored, and the source is stopped before the RTC
        /// client. Clearing m_RtcSessionStarted makes later Play and Pause calls only record their
        /// request.
        /// </summary>
        public void Stop()
        {
            if (m_InternalStreamId == 0)
            {
                m_RequestedStatus = PlaybackStatus.STOP;
                UpdatePlaybackSource();
            }

            m_RtcClientSession.Stop();
            m_RtcSessionStarted = false;
        }

        /// <summary>
        /// A null source from the service raises TooManyStreamsException. m_SourceSpeed starts as
        /// NaN, which equals nothing, so this first UpdatePlaybackParameters call always sends
        /// parameters, including the start time given to the constructor.
        /// </summary>
        private void InitializePlaybackSource()
        {
            var videoPlaybackSource = m_VideoPlaybackService.RequestVideoPlaybackSource(m_PlaybackInput);
            if (videoPlaybackSource == null)
            {
                throw new TooManyStreamsException();
            }

            // This must be set immediately after getting the source
            m_PlaybackSource = videoPlaybackSource;

            m_PlaybackSource.EnableSeamless();
            var firstFrameTimestamp = UpdatePlaybackParameters();

            if (firstFrameTimestamp == null)
            {
                throw new NoPlaybackVideoException();
            }
        }

        /// <summary>
        /// Runs on the RTC client's callback thread. The result of UpdatePlaybackSource is ignored
        /// here.
        /// </summary>
        private void OnRtcClientReady()
        {
            m_RtcClientReady = true;
            UpdatePlaybackSource();
        }

        private void ReleasePlaybackSource()
        {
            if (m_PlaybackSource != null)
            {
                m_PlaybackSource.Close();
                m_VideoPlaybackService.ReleasePlaybackSource(m_PlaybackSource);
                m_PlaybackSource = null;
            }
        }

        /// <summary>
        /// Does nothing and returns null unless the speed changed or a seek is pending. The seek
        /// time is the pending start time measured from DateTime.MinValue, which is zero when only
        /// the speed changed. The pending time is cleared and the speed recorded before the call,
        /// so a failed call is not retried by the next update. Returns the first frame timestamp on
        /// success.
        /// </summary>
        private DateTime? UpdatePlaybackParameters()
        {
            if (m_Speed != m_SourceSpeed || m_StartTimeUtc != DateTime.MinValue)
            {
                if (m_SourceStatus == PlaybackStatus.PLAY)
                {
                    // Recording PAUSE makes the next UpdatePlaybackSource resume the source if
                    // PLAY is still requested.
                    m_PlaybackSource.Pause();
                    m_SourceStatus = PlaybackStatus.PAUSE;
                }

                var firstFrameTimestamp = DateTime.MinValue;
                var seekTime = m_StartTimeUtc - DateTime.MinValue;
                m_StartTimeUtc = DateTime.MinValue;

                m_SourceSpeed = m_Speed;

                var success = m_PlaybackSource.SetPlaybackParameters(seekTime, TimeSpan.Zero, m_Speed, m_Speed,
                    false, false, 0.0, ref firstFrameTimestamp);

                if (success)
                {
                    return firstFrameTimestamp;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the session is not yet ready and started, or when the status is
        /// unchanged. The status is recorded only on success, so a failed transition is tried again
        /// on the next update.
        /// </summary>
        private bool UpdatePlaybackSource()
        {
            var success = true;

            if (m_RtcClientReady && m_RtcSessionStarted)
            {
                if (m_SourceStatus != m_RequestedStatus)
                {
                    switch (m_RequestedStatus)
                    {
                        case PlaybackStatus.PLAY:
                            success = m_PlaybackSource.Play();
                            if (success)
                            {
                                // The stream is activated only after a successful Play.
                                m_PlaybackSource.ActivateStream();
                            }
                            break;
                        case PlaybackStatus.PAUSE:
                            success = m_PlaybackSource.Pause();
                            break;
                        case PlaybackStatus.STOP:
                            success = m_PlaybackSource.Stop();
                            break;
                    }

                    if (success)
                    {
                        m_SourceStatus = m_RequestedStatus;
                    }
                }
            }

            return success;
        }

        private readonly IVideoPlaybackInput m_PlaybackInput;
        private readonly WebRtcClient m_RtcClientSession;
        private readonly IVideoPlaybackService m_VideoPlaybackService;
        private IVideoPlaybackSource m_PlaybackSource;
        private bool m_RtcClientReady;
        private bool m_RtcSessionStarted;

        // Playback requested state update logic -------------------------------
        private PlaybackStatus m_RequestedStatus;

        private readonly uint m_InternalStreamId;
        /// <summary>
        /// NaN ensures that the first comparison with m_Speed reports a change.
        /// </summary>
        private double m_SourceSpeed = double.NaN;
        private PlaybackStatus m_SourceStatus = PlaybackStatus.STOP;
        private double m_Speed = 1.0;
        /// <summary>
        /// MinValue means "no pending seek"; any other value is sent as a seek offset from MinValue
        /// and then cleared.
        /// </summary>
        private DateTime m_StartTimeUtc = DateTime.MinValue;
    }
}
