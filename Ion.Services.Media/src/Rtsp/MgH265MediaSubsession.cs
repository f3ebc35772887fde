/*
 * Announces an H.265 video track in SDP and inherits its streaming behavior from
 * MgH264MediaSubsession. The media line gets a multicast port and connection line only when
 * multicast is allowed and configured for the client's address family; otherwise it gets port 0.
 * Control, range, frame rate and rtpmap lines follow. An fmtp line carrying the VPS, SPS and PPS
 * is added when the video source has SPS text.
 */
using System;
using System.Text;
using System.Net.Sockets;
using Ion.Services.Media.Video;
using Ion.Framework.Core;

namespace Ion.Services.Media.Rtsp
{
    public class MgH265MediaSubsession : MgH264MediaSubsession
    {
        public MgH265MediaSubsession(MediaSession parentSession, IVideoSource videoSource, RequestStreamDelegate requestStream)
            : base(parentSession, videoSource, requestStream)
        {

        }

        #region MediaSubsession overrides
        
        public override void GenerateSdpLines(StringBuilder sdp, Framework.ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            DateTime nowTime = System.DateTime.Now;
            string mediaType = Constants.Sdp.MediaType.Video;
            uint payloadType = 96 + this.TrackNumber - 1;
            string sprop = VideoSource.Base.SdpSpropField;
            string pprop = VideoSource.Base.SdpPpropField;
            string vprop = VideoSource.Base.SdpVpropField;

            // Despite its name, this flag is true when the multicast section must be skipped: for
            // the AMS2 provider, or when the system property disabling multicast streaming is
            // true.
            bool multicast = (provider == Framework.ListenerModuleProvider.AMS2);
            if (!multicast)
            {
                multicast = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }

            // A multicast address must be set for the client's address family. The port must also
            // differ from -1 and be below 65535 before multicast lines are written.
            bool multicastParamAvailable = ((addrFamily == AddressFamily.InterNetworkV6 && !MulticastIPv6Address.Equals(string.Empty)) || (addrFamily == AddressFamily.InterNetwork && !MulticastIPAddress.Equals(string.Empty)));
            if (!multicast && multicastParamAvailable && MulticastPort != -1 && MulticastPort < 65535)
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, payloadType);
                if (addrFamily == AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, this.MulticastIPv6Address);
                }
                else
                {
                    // The IPv4 connection line carries the TTL after a slash; the IPv6 form has
                    // none.
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, this.MulticastIPAddress, this.MulticastTTL);
                }
            }
            else
            {
                // Port 0 is announced whenever multicast is not offered.
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, payloadType);
            }

            sdp.AppendFormat("a=control:{0}\r\n", this.TrackId);
            sdp.Append("a=range:npt=0-\r\n");
            sdp.AppendFormat("a=framerate:{0:0.0}\r\n", VideoSource.FrameRate);

            GenerateRtpMapLine(sdp, payloadType);

            // The fmtp line depends only on the SPS text being non-empty. The VPS and PPS are
            // written as given, even when empty.
            if (sprop != string.Empty)
            {
                sdp.AppendFormat("a=fmtp:{0} packetization-mode=1;sprop-vps={1};sprop-sps={2};sprop-pps={3}\r\n", payloadType, vprop, sprop, pprop);
            }
        }

        #endregion

        #region Private Helpers
        void GenerateRtpMapLine(StringBuilder sdp, uint rtpPayloadType)
        {
            int numChannels = 1;

            string rtpPayloadMime = Constants.Sdp.PayloadType.H265;

            int rtpTimestampFrequency = 90000;
            // Only dynamic payload types, 96 and above, get an rtpmap line. The track number sets
            // the type as 96 plus track number minus one.
            if (rtpPayloadType >= 96)
            {
                sdp.AppendFormat("a=rtpmap:{0} {1}/{2}", rtpPayloadType, rtpPayloadMime, rtpTimestampFrequency);

                if (numChannels != 1)
                    sdp.AppendFormat("/{0}\r\n", numChannels);
                else
                    sdp.AppendFormat("\r\n");
            }
        }
        #endregion
    }
}
