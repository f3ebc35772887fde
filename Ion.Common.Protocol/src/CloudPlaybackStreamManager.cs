/*
 * Plays recorded video on top of the shared stream manager. Callers set a start position and
 * speed. PlaybackPlay then opens a session through the base StartStream when none exists, seeks
 * only if the position changed, and plays at the clamped speed. The session id returned by the
 * device is the handle for seek, play, pause and stop. It is cleared on stop, so the next play
 * opens a new session. In still-image fallback, play skips the device and pause tears the fallback
 * down.
 */
using Ion.Framework;
using System;

namespace Ion.Common.Protocol
{
    public class CloudPlaybackStreamManager : CloudStreamManager
    {
        private string m_SessionId;
        private DateTime m_StartDateTime;
        /// <summary>
        /// Speeds are clamped into 0.1–2.0 before reaching the device.
        /// </summary>
        private static readonly double s_MinPlaybackSpeed = 0.1;
        private static readonly double s_MaxPlaybackSpeed = 2.0;
        /// <summary>
        /// Set only when a new start position differs from the previous non-zero one. It is cleared
        /// after one seek attempt.
        /// </summary>
        private bool m_NeedToSeek;
        private double m_Speed = 1.0;
        /// <summary>
        /// Stays default until the first non-zero range start, so that first setting never triggers
        /// a seek.
        /// </summary>
        private DateTime m_PreviousStartDateTime;

        public CloudPlaybackStreamManager(ICloudDevice device, uint streamId) : base(device, streamId, null)
        {
        }

        public void SetPlaybackParameters(TimeSpan rangeStart, double speed, ref DateTime startTime)
        {
            if (rangeStart != TimeSpan.Zero)
            {
                // The offset counts from DateTime.MinValue. For example, a rangeStart of one day
                // gives 0001-01-02 00:00 UTC. A zero rangeStart leaves both the caller's startTime
                // and the stored position untouched.
                startTime = DateTime.SpecifyKind(DateTime.MinValue + rangeStart, DateTimeKind.Utc);
                m_StartDateTime = startTime;
                // Setting A and then A again gives no seek. Setting A and then B seeks to B on the
                // next play.
                m_NeedToSeek = (m_PreviousStartDateTime != default) && (m_PreviousStartDateTime != m_StartDateTime);
                m_PreviousStartDateTime = m_StartDateTime;
            }

            if (!double.IsNaN(speed))
            {
                // 5.0 becomes 2.0, 0.01 or any negative value becomes 0.1, and NaN keeps the
                // previous speed.
                m_Speed = Math.Max(Math.Min(speed, s_MaxPlaybackSpeed), s_MinPlaybackSpeed);
            }
            m_Logger.Log(Framework.Logging.TraceModule.eLOG_VIDEOPROVISION, Framework.Logging.TraceLevel.DEBUG, $"{nameof(CloudPlaybackStreamManager)}::{nameof(SetPlaybackParameters).ToUpper()}: rangeStart={rangeStart}, startTime={startTime}, speed ={speed}, needToSeek={m_NeedToSeek}");
        }

        protected override bool StartDeviceStream()
        {
            m_Logger.Log(Framework.Logging.TraceModule.eLOG_VIDEOPROVISION, Framework.Logging.TraceLevel.DEBUG, $"{nameof(CloudPlaybackStreamManager)}::{nameof(StartDeviceStream).ToUpper()}: startDateTime={m_StartDateTime}, needToSeek ={m_NeedToSeek}");

            // Start new playback session
            m_SessionId = m_Device.StartPlaybackSession(CloudVideoSourceId, m_StartDateTime, m_StreamId);

            // No session was opened, so there is nothing to stop.
            if (string.IsNullOrEmpty(m_SessionId))
            {
                return false;
            }
            // Opening a session also issues play right away. At this point the base mode is still
            // None, so PlaybackPlay seeks and plays instead of treating this as still-image mode.
            if (!PlaybackPlay())
            {
                // Closing the failed session clears m_SessionId, so a later play opens a fresh
                // one.
                StopDeviceStream();
                return false;
            }
            return true;
        }

        protected override void StopDeviceStream()
        {
            if (!string.IsNullOrEmpty(m_SessionId))
            {
                m_Device.StopStreamingSession(CloudVideoSourceId, m_SessionId);
                m_SessionId = null;
            }
        }

        public bool PlaybackPlay()
        {
            bool result = true;
            m_Logger.Log(Framework.Logging.TraceModule.eLOG_VIDEOPROVISION, Framework.Logging.TraceLevel.DEBUG, $"{nameof(CloudPlaybackStreamManager)}::{nameof(PlaybackPlay).ToUpper()}: startDateTime={m_StartDateTime}, needToSeek={m_NeedToSeek}");

            // Start device stream if not already active
            if (string.IsNullOrEmpty(m_SessionId))
            {
                // This goes through the base mode decision, which can land in still-image fallback
                // instead of a device session.
                result = StartStream();
            }

            // Not required to do anything if still image mode
            if (result && !IsStillImageStreaming)
            {
                if (m_NeedToSeek)
                {
                    result = m_Device.PlaybackSeek(m_SessionId, m_StartDateTime);
                    m_Logger.Log(Framework.Logging.TraceModule.eLOG_VIDEOPROVISION, Framework.Logging.TraceLevel.DEBUG, $"{nameof(CloudPlaybackStreamManager)}::{nameof(PlaybackPlay).ToUpper()}: seek to startDateTime={m_StartDateTime} - Success: {result}");
                    // Cleared even when the seek fails; in that case play is skipped and the
                    // failure is returned.
                    m_NeedToSeek = false;
                }

                if (result)
                {
                    result = m_Device.PlaybackPlay(m_SessionId, m_Speed);
                }
            }
            return result;
        }

        public bool PlaybackPause()
        {
            if (IsStillImageStreaming)
            {
                // Pausing a still image means tearing down the fallback stream. The next play
                // re-runs the mode decision.
                StopStream();
                return true;
            }
            else
            {
                // Returns false when no session is open.
                return !string.IsNullOrEmpty(m_SessionId) && m_Device.PlaybackPause(m_SessionId);
            }

        }

        protected override bool StartStillImageStream(uint frameIndex)
        {
            // The still image is anchored at the current playback position.
            return m_StillImgStream.Start(m_StartDateTime, frameIndex);
        }

        protected override bool IsStreamAvailableForDevice()
        {
            // Recorded playback reports itself as always available, so fallback here comes only
            // from the duration cap or the licence check.
            return true;
        }
    }
}
