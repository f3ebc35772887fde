/*
 * Adapts a gateway's cloud playback to IVideoPlaybackSource by forwarding playback commands to a
 * CloudPlaybackStreamManager. The caller sets CurrentInput and then calls Initialize with the
 * device, which builds the stream manager. ActivateStream then points the manager at the cloud
 * source taken from the input name and starts the stream. Play, Pause, Stop, Close and
 * SetPlaybackParameters all call into that manager, so Initialize must have succeeded before any
 * of them runs. Dispose releases the manager, while the finalizer only marks the object disposed.
 */
using System;
using System.Linq;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.VideoArchive;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.BranoZo.Protocol
{
    internal class GatewayVideoPlaybackSource : IVideoPlaybackSource
    {
        private bool m_Disposed;
        private readonly uint m_VideoStreamId;
        private readonly uint m_AudioStreamId;
        private IVideoPlaybackInput m_CurrentInput;
        private GatewayDevice m_Device;
        /// <summary>
        /// Created by Initialize and released by Dispose. It is null before Initialize, after a
        /// failed Initialize, and after Dispose.
        /// </summary>
        private CloudPlaybackStreamManager m_StreamManager;

        public GatewayVideoPlaybackSource(uint videoStreamId, uint audioStreamId, string password)
        {
            m_VideoStreamId = videoStreamId;
            m_AudioStreamId = audioStreamId;

            Password = password;
        }

        /// <summary>
        /// Runs only if Dispose was not called. It only sets the disposed flag and does not touch
        /// the stream manager.
        /// </summary>
        ~GatewayVideoPlaybackSource()
        {
            Dispose(false);
        }

        /// <summary>
        /// Reads CurrentInput.Input, so CurrentInput must be set before this call. A null input or
        /// any other exception is written to the console and leaves m_StreamManager unset. A null
        /// device is not stored, so the manager is built with whatever device was held before.
        /// </summary>
        public void Initialize(GatewayDevice gatewayDevice)
        {
            try
            {
                if ((null != gatewayDevice))
                {
                    m_Device = gatewayDevice;
            }


                var cloudSourceId = CurrentInput.Input.Split(':').Last();
                // The manager is keyed by the video stream id given to the constructor. The cloud
                // source id is assigned to it later, in ActivateStream.
                m_StreamManager = new CloudPlaybackStreamManager(m_Device, VideoStreamManagerStreamId);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// The stream manager is disposed here, before Dispose(true), so the finalizer path, which
        /// skips this block, never reaches it.
        /// </summary>
        public void Dispose()
        {
                
                if (m_StreamManager != null)
                {
                    m_StreamManager.Dispose();
                    m_StreamManager = null;
                }
            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        public string FullName
        {
            get
            {
                // For RTSP this could simply be the name extracted from the URI
                if (m_CurrentInput != null)
                {
                    return string.Format("{0}.{1}", m_CurrentInput.Input, VideoSourceTypeLegacy.Any).ToLower(); ;
                }

                return string.Empty;
            }
        }

        public string Password { get; private set; }

        public string Uri
        {
            get
            {
                if (m_CurrentInput != null)
                {
                    return m_CurrentInput.Uri;
                }

                return string.Empty;
            }
        }

        public uint VideoStreamManagerStreamId
        {
            get
            {
                return m_VideoStreamId;
            }
        }

        public uint AudioStreamManagerStreamId
        {
            get
            {
                return m_AudioStreamId;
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

        /// <summary>
        /// The gateway's cloud playback has no suspend and resume: the state is only kept.
        /// </summary>
        public StreamingState StreamingState { get; set; }

        public bool IsSuspendResumeSupported
        {
            get { return false; }
        }

        public TimeSpan SuspendedDuration
        {
            get { return TimeSpan.Zero; }
        }

        /// <summary>
        /// Returns true but sets the out value to null, so a true result does not mean any stream
        /// info is present.
        /// </summary>
        public bool QueryVideoInfo(out AsfStreamInfo videoInfo)
        {
            videoInfo = null;
            return true;
        }

        public bool QueryAudioInfo(out AsfAudioSpecificData audioInfo)
        {
            audioInfo = null;
            return true;
        }

        /// <summary>
        /// Only rangeStart, speed and startTime reach the manager; range end, scale, rate control
        /// and the keyframe options are ignored. The result is true whatever the manager does, and
        /// the manager may rewrite startTime through the ref.
        /// </summary>
        public bool SetPlaybackParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime)
        {
                m_StreamManager.SetPlaybackParameters(rangeStart, speed, ref startTime);

                return true;
        }

        public bool Play()
        {
            return m_StreamManager.PlaybackPlay();
            }

        public bool Pause()
        {
            return m_StreamManager.PlaybackPause();
        }

        public bool Stop()
        {
            // Stop is the same as Pause here, so the stream stays open until Close.
            return Pause();
        }

        public bool Close()
        {
            // Close the destination playback stream, if open
            m_StreamManager.StopStream();

            return true;
        }

        /// <summary>
        /// Takes the text after the last colon of the input name, e.g. "gw:cam:42" gives "42"; a
        /// name with no colon is used whole. The id must be set on the manager before StartStream
        /// is called.
        /// </summary>
        public bool ActivateStream()
        {
            var cloudSourceId = CurrentInput.Input.Split(':').Last();
            m_StreamManager.CloudVideoSourceId = cloudSourceId;
            return m_StreamManager.StartStream();
        }

        public void UpdatePassword(string password)
        {
            Password = password;
        }

        public void EnableSeamless()
        {
            // Intentionally left blank
        }
    }
}
