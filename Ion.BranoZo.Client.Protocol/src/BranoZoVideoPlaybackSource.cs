using System;

using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;

using Ion.Services.Media;
using Ion.Services.Media.Common;

using Ion.Common.Protocol;
using Ion.BranoZo.Client;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// The unit playback output
    /// </summary>
    internal class BranoZoVideoPlaybackSource : IVideoPlaybackSource
    {
        private bool m_Disposed;

        private readonly uint m_VideoStreamId;
        private readonly uint m_AudioStreamId;

        private IVideoPlaybackInput m_CurrentInput;
        private StreamingState m_StreamingState;
        
        // The device controling this object.
        private BranoZoDevice m_Device;

        // The class managaing the cloud playback stream
        private CloudPlaybackStreamManager m_StreamManager;

        /// <summary>
        /// Keeps -1 only until the constructor assigns the board id parsed from the input name.
        /// </summary>
        private int m_Id = -1;

        /// <summary>
        /// DateTime.MinValue marks "not suspended", and SuspendedDuration checks for it.
        /// </summary>
        private DateTime m_LastSuspendedTime = DateTime.MinValue;

        private ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Constructs a video source for a playback
        /// output
        /// </summary>
        /// <param name="playbackInput"></param>
        /// <param name="videoStreamId"></param>
        /// <param name="audioStreamId"></param>
        /// <param name="password"></param>
        public BranoZoVideoPlaybackSource(IVideoPlaybackInput playbackInput, uint videoStreamId, uint audioStreamId, string password)
        {
            m_CurrentInput = playbackInput;
            m_VideoStreamId = videoStreamId;
            m_AudioStreamId = audioStreamId;
            Password = password;
            // The constructor requires a non-null playbackInput, because its Input is read here.
            m_Id = ServiceManager.GetBoardIdFromComponentName(m_CurrentInput.Input);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BranoZoVideoPlaybackSource()
        {
            Dispose(false);
        }


        /// <summary>
        /// Initializes this cloud playback source
        /// </summary>
        public void Initialize(BranoZoDevice branoZoDevice)
        {
            if (branoZoDevice != null)
            { 
                m_Device = branoZoDevice;
            }
            // The stream manager is created even when the device is null. In that case it gets
            // whatever device was set by an earlier call, or null.
            m_StreamManager = new CloudPlaybackStreamManager(m_Device, m_VideoStreamId);
        }

        /// <summary>
        /// Disposes the current instance
        /// </summary>
        public void Dispose()
        {
            if (m_StreamManager != null)
            {
                // The manager is released here and not in Dispose(bool), so the finalizer path
                // never touches it.
                m_StreamManager.Dispose();
                m_StreamManager = null;
            }

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes members
        /// 
        /// </summary>
        /// <param name="disposing">true if class is disposing</param>
        public void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
            }
        }

        /// <summary>
        /// Returns a string that represents this item
        /// </summary>
        /// <returns>full name</returns>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Full name of the output.
        /// </summary>
        public string FullName
        {
            get
            {
                if (m_CurrentInput != null)
                {
                    return string.Format("{0}.{1}", m_CurrentInput.Input, VideoSourceTypeLegacy.VSTL_Cloud).ToLower();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Password used in the Uri
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Uri used to setup the stream
        /// </summary>
        public string Uri
        {
            get
            {
                if (m_CurrentInput != null)
                {
                    return m_CurrentInput.Uri;
                }

                return String.Empty;   
            }
        }

        /// <summary>
        /// Id of the video playback stream manager stream.
        /// </summary>
        public uint VideoStreamManagerStreamId
        {
            get
            {
                return m_VideoStreamId;
            }
        }

        /// <summary>
        /// Id of the audio playback stream manager stream.
        /// </summary>
        public uint AudioStreamManagerStreamId
        {
            get
            {
                return m_AudioStreamId;
            }
        }

        /// <summary>
        /// Current board id.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id;
            }
        }

        public IVideoPlaybackInput CurrentInput
        {
            get
            {
                return m_CurrentInput;
            }
            set
            {
                m_CurrentInput = value;
            }
        }

        public StreamingState StreamingState
        {
            get
            {
                return m_StreamingState;
            }

            set
            {
                m_Logger.Log(TraceModule.TRC_MODULE_GSC, TraceLevel.TRC_INFORMATION, string.Format("PlaybackSource::STREAMINGSTATE ({0}): changing from {1} to {2}", m_VideoStreamId, m_StreamingState, value));

                // Entering any state other than suspended clears the suspend timestamp, so
                // SuspendedDuration drops back to zero.
                m_StreamingState = value;
                if (value == StreamingState.Suspended)
                {
                    m_LastSuspendedTime = DateTime.UtcNow;
                }
                else
                {
                    m_LastSuspendedTime = DateTime.MinValue;
                }
            }
        }

        public bool IsSuspendResumeSupported
        {
            get
            {
                return true;
            }
        }

        public TimeSpan SuspendedDuration
        {
            get
            {
                if (StreamingState == StreamingState.Suspended && m_LastSuspendedTime != DateTime.MinValue)
                {
                    // The duration is measured in UTC, so local clock changes do not affect it.
                    return (DateTime.UtcNow - m_LastSuspendedTime);
                }
                else
                {
                    return TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// Default implementation does nothing: video info is already set
        /// </summary>
        public bool QueryVideoInfo(out AsfStreamInfo videoInfo)
        {
            bool retCode = true;
            videoInfo = null;

            return retCode;
        }

        /// <summary>
        /// Default implementation does nothing
        /// </summary>
        public bool QueryAudioInfo(out AsfAudioSpecificData audioInfo)
        {
            bool retCode = true;
            audioInfo = null;

            return retCode;
        }

        public bool SetPlaybackParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime)
        {
            bool retVal;

            // Only the range start and the speed are forwarded to the stream manager; the
            // remaining parameters are accepted but ignored. Initialize must have run first, or
            // m_StreamManager is null.
            m_StreamManager.SetPlaybackParameters(rangeStart, speed, ref startTime);

            // At this point we need to fully decode the CurrentInput.Input
            // and determine the Cloud video stream this represents.
            m_StreamManager.CloudVideoSourceId = ServiceManager.GetCloudBoardIdFromComponentName(this.CurrentInput.Input).ToString();

            retVal = true;

            return retVal;
        }

        public bool Play()
        {
            // The state is set before the manager call, so it reads streaming even if PlaybackPlay
            // returns false.
            StreamingState = StreamingState.Started;
            return m_StreamManager.PlaybackPlay();
        }

        public bool Pause()
        {
            return m_StreamManager.PlaybackPause();
        }

        public bool Stop()
        {
            // Stop only suspends: the cloud stream is paused rather than closed, which keeps
            // resume possible. Only Close ends the stream.
            StreamingState = StreamingState.Suspended;
            return Pause();
        }

        public bool Close()
        {
            // We need to CLOSE the cloud stream.
            m_StreamManager.StopStream();
            // The state changes only after StopStream returns, so an exception from StopStream
            // leaves the previous state in place.
            StreamingState = StreamingState.Stopped;
            return true;
        }

        public bool ActivateStream()
        {
            // At this point we need to fully decode the param CurrentInput.Input
            // and determine the Cloud video stream this represents.
            var tempCloudVideoSourceId = ServiceManager.GetCloudBoardIdFromComponentName(CurrentInput.Input).ToString();

            // We are being asked to START a stream
            m_StreamManager.CloudVideoSourceId = tempCloudVideoSourceId;

            // The state is set to streaming before StartStream is called, and the start result
            // does not change it back.
            StreamingState = StreamingState.Started;

            return m_StreamManager.StartStream();
        }

        public void UpdatePassword(string password)
        {
            Password = password;
        }

        public void EnableSeamless()
        {
        }
    }
}
