/*
 * Produces one video track of an RTSP playback session. It picks a larger send buffer on one board
 * family and takes its stream id from the playback source once opened. It also writes the track's
 * SDP media section and converts playback times to a 90 kHz RTP clock. GenerateSdpLines refreshes
 * m_VideoInfo before GenerateRtpMapLine reads it, so the rtpmap codec name and the fmtp parameter
 * sets come from the same query.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.VideoArchive;

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Class VideoPlaybackMediaSubsession
    /// </summary>
    public class VideoPlaybackMediaSubsession : PlaybackMediaSubsessionBase
    {
        /// <summary>
        /// Filled by QueryVideoInfo in GenerateSdpLines; stays null until a playback source has
        /// been queried.
        /// </summary>
        private AsfStreamInfo m_VideoInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subsessionManager"></param>
        /// <param name="parentSession"></param>
        /// <param name="requestStream"></param>
        public VideoPlaybackMediaSubsession(PlaybackMediaSubsessionManager subsessionManager, MediaSession parentSession, RequestStreamDelegate requestStream) : base(subsessionManager, parentSession, requestStream)
        {
            // On Virtual4KChild boards the send buffer uses the 4K video size; elsewhere the base
            // default stays.
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.AllBoards) == BoardInfoBoardFamily.Virtual4KChild)
            {
                m_SendBufferSise = SEND_BUFFER_SIZE_VIDEO4K;
            }
        }

        /// <summary>
        /// Open playback source stream
        /// </summary>
        protected override void InternalOpenStream()
        {
            base.InternalOpenStream();
            // After the base call, a non-null source supplies the stream id; otherwise m_streamId
            // is left unchanged.
            if (m_PlaybackSource != null)
            {
                m_streamId = m_PlaybackSource.VideoStreamManagerStreamId;
            }
        }
        /// <summary>
        /// Create SDP packet.
        /// For video make sure we check to see if we have an SPS/PPS data and send it as part of the packet as needed by some players (Cerberus etc.)
        /// </summary>
        /// <param name="sdp"></param>
        /// <param name="provider"></param>
        /// <param name="addrFamily"></param>
        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            // Without a source, m_VideoInfo keeps its previous value, possibly null, and null
            // leads to the generic fmtp line.
            if(m_PlaybackSource != null)
            {
                m_PlaybackSource.QueryVideoInfo(out m_VideoInfo);
            }
            var mediaTypeToken = Constants.Sdp.MediaType.Video;
            // Track numbers map one-to-one onto dynamic payload types: track 1 gets the first
            // dynamic type, track 2 the next.
            uint rtpPayloadType = FIRST_RTP_DYNAMIC_PAYLOAD_TYPE + TrackNumber - 1;
            // The Files provider always forces unicast; otherwise the system property decides.
            var overrideMulticastingType = provider == ListenerModuleProvider.Files;
            if (!overrideMulticastingType)
            {
                //Custom setting - if set to true, we send unicast regardless of the originating provider
                overrideMulticastingType = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }
            // Multicast needs an address for the request's own family. An IPv6 request with only
            // an IPv4 multicast address set stays unicast.
            var isMulticast = (addrFamily == AddressFamily.InterNetworkV6 && !MulticastIPv6Address.Equals(string.Empty)) ||
                              (addrFamily == AddressFamily.InterNetwork && !MulticastIPAddress.Equals(string.Empty));

            // A port of -1 means unset; any other port must be below 65535. Otherwise the m= line
            // carries port 0.
            if (!overrideMulticastingType && isMulticast && MulticastPort != -1 && MulticastPort < 65535)
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaTypeToken, MulticastPort, rtpPayloadType);

                if (addrFamily == AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, MulticastIPv6Address);
                }
                else
                {
                    // Only the IPv4 connection line carries a /TTL suffix; the IPv6 form has none.
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, MulticastIPAddress, MulticastTTL);
                }
            }
            else
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaTypeToken, 0, rtpPayloadType);
            }

            // control, range, and rtpmap
            sdp.AppendFormat("a=control:{0}\r\n", TrackId);
            sdp.Append("a=range:npt=0-\r\n");

            // rtpmap line
            GenerateRtpMapLine(sdp, rtpPayloadType);

            // Only Sps is null-checked. Pps, and Vps for H.265, must then be non-null as well,
            // because Convert.ToBase64String throws ArgumentNullException on null.
            if (m_VideoInfo != null && m_VideoInfo.Sps != null)
            {
                if (m_VideoInfo.VideoStreamType == AsfVideoSpecificData.CodecType.H264)
                {
                    // H.264 packs SPS and PPS into one comma-separated sprop-parameter-sets value.
                    // H.265 below uses separate semicolon-separated sprop-vps, sprop-sps and
                    // sprop-pps fields.
                    sdp.AppendFormat("a=fmtp:{0} packetization-mode=1;sprop-parameter-sets={1},{2}\r\n", rtpPayloadType,
                        Convert.ToBase64String(m_VideoInfo.Sps), Convert.ToBase64String(m_VideoInfo.Pps));
                }
                else if (m_VideoInfo.VideoStreamType == AsfVideoSpecificData.CodecType.H265)
                {
                    sdp.AppendFormat("a=fmtp:{0} packetization-mode=1;sprop-vps={1};sprop-sps={2};sprop-pps={3}\r\n", rtpPayloadType,
                        Convert.ToBase64String(m_VideoInfo.Vps), Convert.ToBase64String(m_VideoInfo.Sps), 
                        Convert.ToBase64String(m_VideoInfo.Pps));
                }
                else
                {
                    sdp.AppendFormat("a=fmtp:{0} packetization-mode=1\r\n", rtpPayloadType);
                }
            }
            else
            {
                sdp.AppendFormat("a=fmtp:{0} packetization-mode=1\r\n", rtpPayloadType);
            }
        }

        /// <summary>
        /// Append to SDP "rtpmap:" line
        /// </summary>
        /// <param name="sdp">sdp</param>
        /// <param name="rtpPayloadType">rtp payload type</param>
        private void GenerateRtpMapLine(StringBuilder sdp, uint rtpPayloadType)
        {
            // channelsCount is constant 1, so the /channels branch never runs and the line ends at
            // the 90000 clock rate, e.g. "a=rtpmap:<type> <H264 name>/90000".
            const int channelsCount = 1;
            var payloadFormatName = Constants.Sdp.PayloadType.H264;
            const int samplingRate = 90000;
            if (m_VideoInfo != null && m_VideoInfo.VideoStreamType == AsfVideoSpecificData.CodecType.H265)
            {
                payloadFormatName = Constants.Sdp.PayloadType.H265;
            }

            // The rtpmap line is written only for dynamic payload types; static types are
            // described without it.
            if (rtpPayloadType >= FIRST_RTP_DYNAMIC_PAYLOAD_TYPE)
            {
                sdp.AppendFormat("a=rtpmap:{0} {1}/{2}", rtpPayloadType, payloadFormatName, samplingRate);

                if (channelsCount != 1)
                {
                    sdp.AppendFormat("/{0}\r\n", channelsCount);
                }
                else
                {
                    sdp.AppendFormat("\r\n");
                }
            }
        }

        /// <summary>
        /// Process the playback timestamp
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public override uint ProcessPlaybackTimestamp(TimeSpan ts)
        {
            // TimeSpan ticks are 100 ns, so multiplying by 9/1000 gives 90 kHz units: 1 s =
            // 10,000,000 ticks → 90,000. Multiplying before dividing keeps precision. The mask
            // keeps the low 32 bits, so the value wraps about every 47,722 s (about 13.3 hours),
            // and a negative span wraps to a large uint.
            return (uint)((ts.Ticks * 9 / 1000) & 0xffffffff);
        }
    }
}
