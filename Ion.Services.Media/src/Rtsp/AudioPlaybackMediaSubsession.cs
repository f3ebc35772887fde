/*
 * Describes a recorded audio track for RTSP playback. The codec, sampling rate, channel count and
 * codec config are read from the playback source's ASF audio info, and from them it writes the
 * track's SDP media lines and turns playback times into RTP timestamps at the track's sampling
 * rate. Opening and starting the stream are left to the base class; this class only adds the audio
 * stream id and a larger send buffer on one board family.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Framework.Logging;
using Ion.Framework.AsfFileParser;


namespace Ion.Services.Media.Rtsp
{
    public class AudioPlaybackMediaSubsession : PlaybackMediaSubsessionBase
    {
        private AsfAudioSpecificData m_AudioInfo = null;

        public AudioPlaybackMediaSubsession(PlaybackMediaSubsessionManager subsessionManager,
                                            MediaSession parentSession,
                                            RequestStreamDelegate requestStream) :
            base(subsessionManager, parentSession, requestStream)
        {
            // know the model audio encoder in Miniconf 8000 is too slow and cause a backlog devices
            // we increase the buffer to avoid this problem
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Gateway) == BoardInfoBoardFamily.Miniconf8000)
            {
                // On this board family the send buffer takes the audio size in place of the value
                // set by the base class.
                m_SendBufferSise = SEND_BUFFER_SIZE_AUDIO;
            }
        }
        protected override void InternalOpenStream()
        {
            base.InternalOpenStream();
            // When there is no playback source, m_streamId keeps whatever value it already had.
            if (m_PlaybackSource != null)
            {
                m_streamId = m_PlaybackSource.AudioStreamManagerStreamId;
            }
        }
        public override bool StartStream(uint srcId, IPEndPoint clientEP, Destination destInfo, ref ushort rNextSeqNo)
        {
            return base.StartStream(srcId, clientEP, destInfo, ref rNextSeqNo);
        }
        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            string mediaType = Constants.Sdp.MediaType.Audio;
            // Dynamic payload types follow the track number: track 1 gets 96 and track 2 gets 97.
            // G711 replaces this further down.
            UInt32 rtpPayloadType = 96 + TrackNumber - 1;

            string configuration = string.Empty;

            AsfStreamInfo streamInfo;

            if (m_PlaybackSource != null )
            {
                m_PlaybackSource.QueryVideoInfo(out streamInfo);

                // The result is cached in m_AudioInfo. If there is no playback source, audio info
                // from an earlier query is still used.
                m_PlaybackSource.QueryAudioInfo(out m_AudioInfo);

            }

            // With no audio info at all, nothing is appended, so the SDP gets no audio section.
            if (m_AudioInfo == null)
            {
                return;
            }

            // Each codec-specific byte becomes two uppercase hex digits, so bytes 0x14, 0x08 give
            // "1408". This string is only used by the AAC fmtp line.
            configuration = string.Concat(Array.ConvertAll(m_AudioInfo.CodecSpecificData, b => b.ToString("X2")));

            int numChannels = m_AudioInfo.Channels;
            int rtpTimestampFrequency = (int)m_AudioInfo.SamplesPerSecond;

            // G711 always uses static payload type 8 for A-law or 0 for mu-law, one channel and an
            // 8000 Hz clock, whatever the file reports.
            if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.G711_ULaw || m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.G711_ALaw)
            {
                numChannels = 1;
                rtpTimestampFrequency = 8000;
                rtpPayloadType = (UInt32)(m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.G711_ALaw ? 8 : 0);
            }

            // Multicast is not offered for the PlayBack provider. For other providers it is not
            // offered when the system property disables multicast streaming.
            bool streamingDisabled = (provider == ListenerModuleProvider.PlayBack);
            if (!streamingDisabled)
            {
                streamingDisabled = Convert.ToBoolean(Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }

            bool isMulticast = ((addrFamily == AddressFamily.InterNetworkV6) && !MulticastIPv6Address.Equals(string.Empty)) ||
                               ((addrFamily == AddressFamily.InterNetwork) && !MulticastIPAddress.Equals(string.Empty));

            // Multicast is advertised only when the address for the requested family is set and
            // the port is neither -1 nor 65535 or above. Otherwise the m= line carries port 0.
            if (!streamingDisabled && isMulticast && (MulticastPort != -1) && (MulticastPort < 65535))
            {
                // multicast mode
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, rtpPayloadType);

                if (addrFamily == AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, MulticastIPv6Address);
                }
                else
                {
                    // The remote endpoint (for multicast streams)
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, MulticastIPAddress, MulticastTTL);
                }
            }
            else
            {
                // unicast mode
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, rtpPayloadType);
            }

            sdp.AppendFormat("a=control:{0}\r\n", TrackId);
            sdp.Append("a=range:npt=0-\r\n");

            GenerateRtpMapLine(sdp, rtpPayloadType, rtpTimestampFrequency, numChannels);

            // Only the AAC track gets an fmtp line. The config field is left out when the file
            // supplies no codec-specific bytes.
            if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.Mp4aLatm)
            {
                // Generate AAC profile-level-id & config

                if (!string.IsNullOrEmpty(configuration))
                {
                    sdp.AppendFormat("a=fmtp:{0} streamtype=5; profile-level-id=15; mode=AAC-hbr; config={1}; SizeLength=13;IndexLength=3; IndexDeltaLength=3; Profile=1;\r\n", rtpPayloadType, configuration);
                }
                else
                {
                    sdp.AppendFormat("a=fmtp:{0} streamtype=5; profile-level-id=15; mode=AAC-hbr; SizeLength=13;IndexLength=3; IndexDeltaLength=3; Profile=1;\r\n", rtpPayloadType);
                }
            }
        }
        void GenerateRtpMapLine(StringBuilder sdp, UInt32 rtpPayloadType, int rtpTimestampFrequency, int numChannels)
        {
            string codecName = string.Empty;

            // Any codec not listed here leaves the name empty, so the rtpmap line carries no
            // encoding name.
            if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.Mp4aLatm)
            {
                codecName = Constants.Sdp.PayloadType.Mpeg4_Generic; // real player support this type
            }
            else if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.G711_ULaw)
            {
                codecName = Constants.Sdp.PayloadType.PCMU;
            }
            else if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.G711_ALaw)
            {
                codecName = Constants.Sdp.PayloadType.PCMA;
            }
            else if (m_AudioInfo.Codec == AsfAudioSpecificData.CodecId.L16)
            {
                codecName = Constants.Sdp.PayloadType.L16; // (refer to https://www.rfc-editor.org/rfc/rfc3551 and https://datatracker.ietf.org/doc/html/rfc3190)
            }
            sdp.AppendFormat("a=rtpmap:{0} {1}/{2}/{3}\r\n", rtpPayloadType, codecName, rtpTimestampFrequency, numChannels);
        }

        /// <summary>
        /// Converts a playback position into an RTP timestamp at the track's sampling rate. The
        /// audio info is queried again on each call.
        /// </summary>
        public override uint ProcessPlaybackTimestamp(System.TimeSpan ts)
        {
            if (m_PlaybackSource != null)
            {
                m_PlaybackSource.QueryAudioInfo(out m_AudioInfo);
            }

            if (m_AudioInfo != null)
            {
                // playback is 1000, this value is generate with garce of DeviceHelpers.Timestamp and rtptimestamp
                // ffplay notice pts discontinuties for SKB/AAC and G711/ULAW, 
                // we only ask SKB/AAC because behavior is not the same

                return (uint)((((ts.Ticks * 9 / 1000) & 0xFFFFFFFF) * m_AudioInfo.SamplesPerSecond + 45000) / 90000 & 0xFFFFFFFF);
            }
            else
            {
                // Without audio info the timestamp is 0.
                return 0;
            }
        }
    }
}
