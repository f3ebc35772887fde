/*
 * Describes an H.264 video track in SDP and decides whether another stream may start on it. The
 * constructor takes the stream id from the video source, and the multicast properties read
 * straight through to that source. GenerateSdpLines chooses the multicast or port-0 m= line with
 * the same provider and property rules as the audio track. It then adds control, range and
 * frame-rate attributes, calls GenerateRtpMapLine for the 90 kHz rtpmap line, and appends the SPS
 * and PPS. OnStreamStarted and OnStreamStopped keep the LED streamer count, and CanStartStream
 * limits streams on WARP boards with 1080p inputs.
 */
using System;
using System.Text;
using System.Net.Sockets;
using Ion.Services.Media.Video;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// H.264 video track. The stream id comes from the video source's stream manager.
    /// </summary>
    public class MgH264MediaSubsession : MediaSubsession
    {
        /// <summary>
        /// There is no null check, so a null videoSource throws when its stream id is read.
        /// </summary>
        public MgH264MediaSubsession(MediaSession parentSession, IVideoSource videoSource, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            m_VideoSource = videoSource;
            m_streamId = videoSource.StreamManagerStreamId;
        }

        #region MediaSubsession overrides
        public override string MulticastIPAddress 
        {
            get { return VideoSource.MulticastIPAddress; }
        }

        public override string MulticastIPv6Address
        {
            get { return VideoSource.MulticastIPv6Address; }
        }

        public override int MulticastPort
        {
            get { return VideoSource.MulticastPort; }
        }

        public override int MulticastTTL 
        {
            get { return VideoSource.MulticastTTL; }
        }

        public override int SendBufferSize
        {
            get
            {
                // CAT family boards use SEND_BUFFER_SIZE_VIDEO4K. Other families keep the base
                // size.
                if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARD_Virtual) == BoardInfoBoardFamily.BOARDFAMILY_CAT)
                    return SEND_BUFFER_SIZE_VIDEO4K;
                else
                    return base.SendBufferSize;
            }
        }

        protected override void OnStreamStarted()
        {
            LedManager.GetInstance().AddStreamer();
        }

        protected override void OnStreamStopped()
        {
            LedManager.GetInstance().RemoveStreamer();
        }

        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            string mediaType = Constants.Sdp.MediaType.Video;
            // Each track gets its own dynamic type, e.g. track 1 gives 96 and track 3 gives 98.
            uint payloadType = 96 + this.TrackNumber - 1;
            string sprop = VideoSource.Base.SdpSpropField;
            string pprop = VideoSource.Base.SdpPpropField;

            // True means multicast is suppressed, as in the audio track.
            bool multicast = (provider == Framework.ListenerModuleProvider.AMS2);
            if (!multicast)
            {
                // Convert.ToBoolean throws if the property value is not "True" or "False".
                multicast = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }

            bool multicastParamAvailable = ((addrFamily == AddressFamily.InterNetworkV6 && !MulticastIPv6Address.Equals(string.Empty)) || (addrFamily == AddressFamily.InterNetwork && !MulticastIPAddress.Equals(string.Empty)));
            // Multicast needs an address for the requested family and a port that is neither -1
            // nor 65535 or above. Otherwise port 0 is announced.
            if (!multicast && multicastParamAvailable && MulticastPort != -1 && MulticastPort < 65535)
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, payloadType);
                if (addrFamily == AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, this.MulticastIPv6Address);
                }
                else
                {
                    // The IPv4 connection line carries the TTL after the address. The IPv6 line
                    // above has none.
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, this.MulticastIPAddress, this.MulticastTTL);
                }
            }
            else
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, payloadType);
            }

            sdp.AppendFormat("a=control:{0}\r\n", this.TrackId);
            sdp.Append("a=range:npt=0-\r\n");
            // The "0.0" format rounds to one decimal, e.g. 25 gives "25.0" and 29.97 gives "30.0".
            sdp.AppendFormat("a=framerate:{0:0.0}\r\n", VideoSource.FrameRate);

            GenerateRtpMapLine(sdp, payloadType);

            // The fmtp line is written only when SPS data exists. The PPS is appended as is, even
            // if empty.
            if (sprop != string.Empty)
            {
                sdp.AppendFormat("a=fmtp:{0} packetization-mode=1;sprop-parameter-sets={1},{2}\r\n", payloadType, sprop, pprop);
            }
        }

        #endregion


        #region Private Helpers
        void GenerateRtpMapLine(StringBuilder sdp, uint rtpPayloadType)
        {
            int numChannels = 1;

            string rtpPayloadMime = Constants.Sdp.PayloadType.H264;

            int rtpTimestampFrequency = 90000;
            // Static payload types get no rtpmap line. Video types are always 96 or higher unless
            // TrackNumber is 0, in which case the uint wraps.
            if (rtpPayloadType >= 96)
            {
                // numChannels is fixed at 1, so the line always ends right after the clock rate,
                // e.g. "a=rtpmap:96 " plus the H264 name and "/90000".
                sdp.AppendFormat("a=rtpmap:{0} {1}/{2}", rtpPayloadType, rtpPayloadMime, rtpTimestampFrequency);

                if (numChannels != 1)
                    sdp.AppendFormat("/{0}\r\n", numChannels);
                else
                    sdp.AppendFormat("\r\n");
            }
        }
        /// <summary>
        /// On WARP boards, a 1080p or 1080p50 input refuses a start once streamCount is above 2.
        /// </summary>
        protected override bool CanStartStream(int streamCount)
        {
            // Any board family other than WARP always allows the start.
            bool canStart = true;

            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARD_Virtual) == BoardInfoBoardFamily.BOARDFAMILY_WARP)
            {
                string digitalInputFormaat = VideoSource.Base.ReferencedVideoInput().DigitalInputFormat;
                // The match is exact and case-sensitive, so formats such as "1080i" or "1080P" are
                // never limited.
                if (digitalInputFormaat == "1080p" || digitalInputFormaat == "1080p50")
                {
                    // Counts of 0, 1 and 2 still allow a start. The first refusal comes at 3.
                    if (streamCount > 2)
                    {
                        canStart = false;
                    }
                }
            }

            return canStart;
        }
        #endregion
    }
}
