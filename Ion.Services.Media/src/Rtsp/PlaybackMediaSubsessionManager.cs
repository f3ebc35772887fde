/*
 * Coordinates one shared video playback source among several playback RTSP subsessions. The source
 * is requested from the playback service in the constructor, and again on later opens after a
 * release. Subsessions register themselves and report their changes through UpdatePlaybackSource.
 * That method folds all of their statuses and open/activated flags into one decision: play, pause,
 * stop or suspend, close and release, or activate. State is guarded by m_LockObject, and m_Status
 * mirrors what was last commanded to the source.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Rtsp
{
    public class PlaybackMediaSubsessionManager
    {
        public PlaybackMediaSubsessionManager(IVideoPlaybackInput videoPlaybackInput)
        {
            m_VideoPlaybackInput = videoPlaybackInput;

            // service is null when unit tests instantiate the MediaFactory class.
            m_PlaybackSvc = (IVideoPlaybackService)ServiceManager.GetInstance().GetService(MediaServiceIdentifiers.VideoPlaybackService);

            // The source is requested up front, so subsessions built next can read it through
            // PlaybackSource.
            OpenStream();
        }

        /// <summary>
        /// The finalizer releases a source that is still held; one already released by
        /// UpdatePlaybackSource is null here and skipped.
        /// </summary>
        ~PlaybackMediaSubsessionManager()
        {
            // note: PlaybackSource null if a stream was started.
            if (m_PlaybackSvc != null && m_PlaybackSource != null)
            {
                m_PlaybackSvc.ReleasePlaybackSource(m_PlaybackSource);
                m_PlaybackSource = null;
            }

            m_VideoPlaybackInput = null;
            m_PlaybackSvc = null;
        }

        public void AddSubsession(PlaybackMediaSubsessionBase subsession)
        {
            m_playbackMediaSubsessions.Add(subsession);
        }

        #region Playback Source Functions
        public IVideoPlaybackSource PlaybackSource
        {
            get { return m_PlaybackSource; }
        }

        /// <summary>
        /// The source is requested lazily under the lock, so concurrent opens share one request.
        /// When the service is missing, null is returned and m_Open stays unchanged.
        /// </summary>
        internal IVideoPlaybackSource OpenStream()
        {
            lock (m_LockObject)
            {
                if (m_PlaybackSource == null)
                {
                    if (m_PlaybackSvc != null)
                    {
                        m_PlaybackSource = m_PlaybackSvc.RequestVideoPlaybackSource(m_VideoPlaybackInput);
                        m_Open = true;
                    }
                }
            }

            return m_PlaybackSource;
        }

        /// <summary>
        /// Worked cases for the folded flags: A in PLAY and B in STOP gives playMedia false and
        /// pauseMedia false, so activateStream is true and a non-playing source gets Play(). A in
        /// PAUSE and B in STOP gives pauseMedia true, so a playing source gets Pause(). All in STOP
        /// gives playMedia true. With no subsessions, both flags stay true and notAllClosed stays
        /// false.
        /// </summary>
        internal void UpdatePlaybackSource()
        {
            lock (m_LockObject)
            {
                if (m_PlaybackSource != null)
                {
                    // check for media stream substream events
                    bool activateStream;
                    bool playMedia = true;
                    bool pauseMedia = true;
                    bool activated = true;

                    bool notAllClosed = false;

                    foreach (PlaybackMediaSubsessionBase subsession in m_playbackMediaSubsessions)
                    {
                        playMedia = playMedia && (subsession.Status == PlaybackStatus.STOP);
                        pauseMedia = pauseMedia && (subsession.Status != PlaybackStatus.PLAY);
                        // A closed subsession never blocks activation; each open one must be
                        // activated.
                        activated = activated && ((subsession.IsOpen && subsession.IsActivated) || !subsession.IsOpen);
                        notAllClosed = notAllClosed || subsession.IsOpen;
                    }
                    activateStream = !(pauseMedia || playMedia);
                    // At least one subsession must be open, otherwise an empty or all-closed set
                    // would count as activated.
                    activated = activated && notAllClosed;

                    if (m_Status == PlaybackStatus.PLAY)
                    {
                        // All-stopped also makes pauseMedia true, so stop is tested first and
                        // takes precedence over pause.
                        if (playMedia)
                        {
                            // all stopped
                            if (m_PlaybackSource.IsSuspendResumeSupported)
                            {
                                m_PlaybackSource.StreamingState = StreamingState.Suspended;
                            }
                            else
                            {
                                m_PlaybackSource.Stop();
                            }

                            m_Status = PlaybackStatus.STOP;
                        }
                        else if (pauseMedia)
                        {
                            // if one paused, then pause
                            m_PlaybackSource.Pause();
                            m_Status = PlaybackStatus.PAUSE;
                        }
                    }
                    else if (m_Status != PlaybackStatus.PLAY)
                    {
                        if (activateStream)
                        {
                            m_PlaybackSource.Play();
                            m_Status = PlaybackStatus.PLAY;
                        }
                    }

                    // Runs once per open cycle when the last subsession closes. When no service is
                    // available the source is not released and stays referenced.
                    if (m_Open && !notAllClosed)
                    {
                        if (m_PlaybackSource.IsSuspendResumeSupported)
                        {
                            m_PlaybackSource.StreamingState = StreamingState.Suspended;
                        }
                        else
                        {
                            m_PlaybackSource.Close();
                        }

                        if (m_PlaybackSvc != null)
                        {
                            m_PlaybackSvc.ReleasePlaybackSource(m_PlaybackSource);
                            m_PlaybackSource = null;
                        }

                        // The flags are reset so the next OpenStream requests afresh. Here
                        // activated is false because notAllClosed is false, so the activation step
                        // below is not reached with the released source.
                        m_Activated = false;
                        m_Open = false;
                    }

                    // The result of ActivateStream is stored, so activation happens once per open
                    // cycle, and a false result is retried on the next update.
                    if (!m_Activated & activated)
                    {
                        m_Activated = m_PlaybackSource.ActivateStream();
                    }
                }
            }
        }

        /// <summary>
        /// Parameters reach the source only while stopped or paused; an applied start time is
        /// remembered. While playing, nothing is applied, true is returned and startTime is
        /// overwritten with that remembered value.
        /// </summary>
        internal Boolean SetPlaybackParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime)
        {
            bool ret = true;

            lock (m_LockObject)
            {
                if (m_Status == PlaybackStatus.STOP || m_Status == PlaybackStatus.PAUSE)
                {
                    if (m_PlaybackSvc != null && m_PlaybackSource != null)
                    {
                        // m_PlaybackSource may be null after release; parameters are then not applied.
                        ret = m_PlaybackSource.SetPlaybackParameters(rangeStart, rangeEnd, scale, speed, rateControl, keyframesOnly, keyframesInterval, ref startTime);
                        m_LastSetStartTime = startTime;
                    }
                }
                else
                {
                    if (m_Status == PlaybackStatus.PLAY)
                    {
                        startTime = m_LastSetStartTime;
                    }
                }
            }

            return ret;
        }

        #endregion

        #region Private Members
        private IVideoPlaybackService m_PlaybackSvc;
        private IVideoPlaybackSource m_PlaybackSource;
        private IVideoPlaybackInput m_VideoPlaybackInput;

        private bool m_Open;
        private bool m_Activated;

        private readonly List<PlaybackMediaSubsessionBase> m_playbackMediaSubsessions = new List<PlaybackMediaSubsessionBase>();

        /// <summary>
        /// This stays DateTime.MinValue until parameters are first applied, so a PLAY-time call
        /// before that reports MinValue.
        /// </summary>
        private DateTime m_LastSetStartTime = new DateTime();
        private readonly object m_LockObject = new object();
        private PlaybackStatus m_Status = PlaybackStatus.STOP;
        #endregion


    }
}
