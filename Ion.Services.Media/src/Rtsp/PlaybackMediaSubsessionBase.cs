/*
 * Makes a playback RTSP subsession that shares one playback source with sibling subsessions
 * through a PlaybackMediaSubsessionManager. Each state change sets local flags or a status: open,
 * activate, play, pause, stop, close and dispose. It then calls UpdatePlaybackSource, so the
 * manager can recompute what the shared source should do from every registered subsession. The
 * manager owns the source, and this class keeps only a reference. That reference is re-fetched
 * through InternalOpenStream on every open or stream request and dropped on close or dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Rtsp
{
    public class PlaybackMediaSubsessionBase : MediaSubsession
    {
        /// <summary>
        /// Registers with the manager at once, so this subsession counts in the manager's aggregate
        /// state from its construction on.
        /// </summary>
        public PlaybackMediaSubsessionBase(PlaybackMediaSubsessionManager subsessionManager, MediaSession parentSession, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            m_SubsessionManager = subsessionManager;
            m_PlaybackSource = m_SubsessionManager.PlaybackSource;
            m_SubsessionManager.AddSubsession(this);
        }

        /// <summary>
        /// The flags are cleared before UpdatePlaybackSource so the manager already counts this
        /// subsession as closed. It stays in the manager's list afterwards, counted as closed.
        /// </summary>
        public override void Dispose()
        {
            m_Open = false;
            m_Activated = false;

            m_SubsessionManager?.UpdatePlaybackSource();

            m_PlaybackSource = null;
            m_SubsessionManager = null;
            base.Dispose();
        }

        #region Private and Internal Properties

        internal PlaybackStatus Status
        {
            get { return m_Status; }
            private set { m_Status = value; }
        }

        internal bool IsOpen
        {
            get { return m_Open; }
            private set { m_Open = value; }
        }

        internal bool IsActivated
        {
            get { return m_Activated; }
            private set { m_Activated = value; }
        }
        #endregion

        #region Overloaded Member Functions

        public override bool IsPlayback()
        {
            return true;
        }

        /// <summary>
        /// InternalOpenStream may yield a null source, for example when the playback service is
        /// unavailable. In that case base.OpenStream is skipped, the method returns false and
        /// oDestInfo stays null.
        /// </summary>
        public override bool OpenStream(IPAddress clientIpAddr, IPAddress destIpAddr, ushort destRtpPort, ushort destRtcpPort,
                                        byte destinationTtl, bool isMulticast, IPAddress serverIpAddr, ref ushort rServerRtpPort,
                                        ref ushort rServerRtcpPort, out Destination oDestInfo)
        {
            bool ret = false;
            oDestInfo = null;

            InternalOpenStream();

            if (m_PlaybackSource != null)
            {
                ret = base.OpenStream(clientIpAddr, destIpAddr, destRtpPort, destRtcpPort, destinationTtl, isMulticast, serverIpAddr, ref rServerRtpPort, ref rServerRtcpPort, out oDestInfo);
            }

            return ret;
        }

        public override bool OpenTcpStream(byte rtpChannel, byte rtcpChannel, string clientSessionId, Socket tcpSocket, RtspMode rtspMode, Stream tcpOutputStream, out Destination oDestInfo)
        {
            bool ret = false;
            oDestInfo = null;

            InternalOpenStream();

            if (m_PlaybackSource != null)
            {
                ret = base.OpenTcpStream(rtpChannel, rtcpChannel, clientSessionId, tcpSocket, rtspMode, tcpOutputStream, out oDestInfo);
            }

            return ret;
        }

        /// <summary>
        /// Status becomes PLAY only after base.StartStream succeeds, and only then is the manager
        /// asked to reconsider Play. An exception is logged, and the method returns false.
        /// </summary>
        public override bool StartStream(uint srcId, IPEndPoint clientEP, Destination destInfo, ref ushort rNextSeqNo)
        {
            bool ret = false;
            try
            {
                ret = base.StartStream(srcId, clientEP, destInfo, ref rNextSeqNo); // base function should always succeed
                if (ret)
                {
                    Status = PlaybackStatus.PLAY;
                    m_SubsessionManager?.UpdatePlaybackSource();
                }
            }
            catch
            {
                IonLogger.GetInstance().Log(TraceModule.Media, TraceLevel.Error, "Cannot start stream: {0} - Destination: {1}", srcId, destInfo.DestEP.ToString());
            }

            return ret;
        }

        public override bool SetStreamParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime)
        {
            // Parameters go straight to the manager, which applies them to the shared source only
            // while it is stopped or paused.
            return m_SubsessionManager.SetPlaybackParameters(rangeStart, rangeEnd, scale, speed, rateControl, keyframesOnly, keyframesInterval, ref startTime);
        }

        /// <summary>
        /// Pause uses the base StopStream, so this subsession stops sending, while the manager
        /// decides whether the shared source itself is paused. That happens only once no subsession
        /// is still in PLAY.
        /// </summary>
        public override void PauseStream(uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            Status = PlaybackStatus.PAUSE;
            m_SubsessionManager?.UpdatePlaybackSource();

            // base function should always succeed
            base.StopStream(srcId, clientEP, destInfo);
        }

        public override void StopStream(uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            Status = PlaybackStatus.STOP;
            m_SubsessionManager?.UpdatePlaybackSource();
            // base function should always succeed
            base.StopStream(srcId, clientEP, destInfo);
        }

        public override bool RequestMediaStream()
        {
            // Opening first makes sure the manager has a playback source before the base requests
            // the media stream.
            InternalOpenStream();

            return base.RequestMediaStream();
        }

        /// <summary>
        /// The base closes first; then the cleared flags let the manager release the shared source
        /// when no subsession is open, and the local reference is dropped so a later open requests
        /// it again.
        /// </summary>
        public override void CloseStream(Destination destInfo)
        {
            base.CloseStream(destInfo);

            IsOpen = false;
            IsActivated = false;

            m_SubsessionManager?.UpdatePlaybackSource();

            // cleanup
            m_PlaybackSource = null;
        }

        public override void ActivateStream(Destination destInfo)
        {
            base.ActivateStream(destInfo);

            // The manager activates the shared source only once every open subsession has reached
            // this point.
            IsActivated = true;
            m_SubsessionManager?.UpdatePlaybackSource();
        }

        #endregion

        #region Protected and Private Member Functions

        /// <summary>
        /// IsOpen is set before the request so the manager already counts this subsession as open.
        /// The manager returns its existing source or requests a new one.
        /// </summary>
        protected virtual void InternalOpenStream()
        {
            IsOpen = true;

            m_PlaybackSource = m_SubsessionManager?.OpenStream();
        }
        #endregion
        #region Private and Internal Variables

        private bool m_Open;
        private bool m_Activated;

        private PlaybackMediaSubsessionManager m_SubsessionManager;

        /// <summary>
        /// A default of 524288 bytes (512 KiB) is returned by SendBufferSize; derived classes can
        /// change it through this protected field.
        /// </summary>
        protected int m_SendBufferSise = 524288;

        private PlaybackStatus m_Status = PlaybackStatus.STOP;

        public override int SendBufferSize
        {
            get { return m_SendBufferSise; }
        }
        #endregion



    }
}
