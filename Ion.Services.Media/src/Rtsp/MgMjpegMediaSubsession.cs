/*
 * Describes one live MJPEG video source as an RTSP media subsession. The constructor derives a
 * stream id from the source's referenced video input and encoder number. The SDP overrides pass
 * the source's multicast settings through, and GenerateSdpLines uses them to write either a
 * multicast or a unicast media description. OnStreamStarted and OnStreamStopped keep the shared
 * LED streamer counter in step with streaming.
 */
using System;
using System.Text;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Media.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;

namespace Ion.Services.Media.Rtsp
{
    public class MgMjpegMediaSubsession : MediaSubsession
    {
        /// <summary>
        /// The stream id combines the board id and board input of the video input that the source
        /// references, the source's encoder number and the MJpeg compression kind, so each encoder
        /// of each input gets its own MJPEG id.
        /// </summary>
        public MgMjpegMediaSubsession(MediaSession parentSession, IVideoSource videoSource, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            m_VideoSource = videoSource;

            // create stream id.
            m_streamId = StreamIdGenerator.GetVideoInputStreamId((BoardInfoBoard)videoSource.Base.ReferencedVideoInput().BoardId,
                (uint)videoSource.Base.ReferencedVideoInput().BoardInput,
                (uint)videoSource.EncoderNo,
                StreamIdGeneratorVideoCompression.MJpeg);
        }

        #region SDP Members

        /// <summary>
        /// The four multicast properties only forward the video source's values; GenerateSdpLines
        /// reads them through these overrides.
        /// </summary>
        public override string MulticastIPAddress
        {
            get
            {
                return VideoSource.MulticastIPAddress;
            }
        }

        public override string MulticastIPv6Address
        {
            get
            {
                return VideoSource.MulticastIPv6Address;
            }
        }

        public override int MulticastPort
        {
            get
            {
                return VideoSource.MulticastPort;
            }
        }

        public override int MulticastTTL
        {
            get
            {
                return VideoSource.MulticastTTL;
            }
        }

        public override int SendBufferSize
        {
            // The family looked up is the family of the fixed id KnownBoardId.Vq4200BoardID, not
            // of this source's board; when that family is Vq4KSeries the larger
            // SEND_BUFFER_SIZE_VIDEO4K is returned, otherwise the base size.
            get
            {
                // When encoding a D1 progressive 30FPS stream, a UDP buffer of 300KB is not enough
                if (BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)KnownBoardId.Vq4200BoardID) == BoardInfoBoardFamily.Vq4KSeries)
                {
                    return SEND_BUFFER_SIZE_VIDEO4K;
                }

                return base.SendBufferSize;
            }
        }

        #endregion

        #region Protected and Private Methods

        /// <summary>
        /// AddStreamer here and RemoveStreamer in OnStreamStopped must stay paired, or the LED
        /// streamer count drifts.
        /// </summary>
        protected override void OnStreamStarted()
        {
            // Increment the streamer counter
            LedManager.GetInstance().AddStreamer();
        }


        protected override void OnStreamStopped()
        {
            // Decrement the streamer counter
            LedManager.GetInstance().RemoveStreamer();
        }

        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, System.Net.Sockets.AddressFamily addrFamily)
        {
            // Media line:
            string mediaType = Constants.Sdp.MediaType.Video;
            // 26 is the static RTP/AVP payload type assigned to JPEG, so no a=rtpmap line is
            // written.
            const uint payloadFormat = 26; // Video JPEG Motion Jpeg

            // Despite its name, a true value here suppresses the multicast description: it is true
            // for the Udp provider, or when the DisableMulticastStreaming setting converts to
            // true.
            bool multicast = provider == ListenerModuleProvider.Udp; // Force unicast for Udp
            if (!multicast)
            {
                multicast = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription(Constants.Configuration.DisableMulticastStreaming).Value);
            }

            // Make sure we have a multicast address for the selected family
            bool hasMulticastAddr = (addrFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && !MulticastIPv6Address.Equals(string.Empty))
                || (addrFamily == System.Net.Sockets.AddressFamily.InterNetwork && !MulticastIPAddress.Equals(string.Empty));

            // A multicast m= line is written only with an address for the requested family and a
            // port that is neither -1 nor 65535 or above; port 65535, for example, falls through
            // to the port-0 line.
            if (!multicast && hasMulticastAddr && MulticastPort != -1 && MulticastPort < 65535)
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, payloadFormat);

                if (addrFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, MulticastIPv6Address);
                }
                else
                {
                    // The IPv4 connection line carries the TTL as an address/TTL suffix; the IPv6
                    // line above has no TTL.
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, MulticastIPAddress, MulticastTTL);
                }
            }
            else
            {
                // Port 0 advertises no fixed port, so the transport is left to each client's
                // SETUP.
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, payloadFormat);
            }

            // The control attribute is the track id that clients use to address this subsession in
            // SETUP and PLAY.
            sdp.AppendFormat("a=control:{0}\r\n", TrackId);
            sdp.Append("a=range:npt=0-\r\n");
            // The frame rate is written with one decimal, so a rate of 25 becomes "25.0".
            sdp.AppendFormat("a=framerate:{0:0.0}\r\n", VideoSource.FrameRate);
        }

        #endregion
    }
}
