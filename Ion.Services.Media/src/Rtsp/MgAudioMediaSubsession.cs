/*
 * Builds the SDP media section for one audio track and ties the track's streaming to the LED
 * streamer count. The constructor stores the audio source and derives m_streamId from the board id
 * and input number of the source's referenced audio input. GenerateSdpLines reads the codec,
 * channel type, sampling rate and G.711 law from that input and source. It combines them with the
 * provider and a system property to pick either a multicast m= line with a c= line or a port-0 m=
 * line. It then leaves the rtpmap line to GenerateRtpMapLine, which repeats the same codec and law
 * checks to pick the MIME name.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Common;
using Ion.Services.Core;

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Audio track for AAC, G.711 or L16. The stream id comes from the board and input of the
    /// referenced audio input.
    /// </summary>
    public class MgAudioMediaSubsession : MediaSubsession
    {
        public MgAudioMediaSubsession(MediaSession parentSession, IAudioSource audioSource, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            // The board id is cast to the enum without a range check, so an id with no named
            // member still passes on to the stream id generator. A null audioSource throws here.
            BoardInfoBoard eBoard = (BoardInfoBoard)audioSource.ReferencedAudioInput().BoardId;
            uint inputNumber = (uint)audioSource.ReferencedAudioInput().BoardInput;

            m_AudioSource = audioSource;
            m_streamId = Ion.Framework.Helpers.StreamIdGenerator.GetAudioInputStreamId(eBoard, inputNumber);
        }

        #region MediaSubsession overrides
        public override string MulticastIPAddress
        {
            // These getters need AudioSource to be the concrete AudioSource type. For any other
            // IAudioSource the as-cast gives null and the property read throws.
            get { return (AudioSource as AudioSource).MulticastIPAddress; }
        }

        public override string MulticastIPv6Address
        {
            get { return (AudioSource as AudioSource).MulticastIPv6Address; }
        }

        public override int MulticastPort
        {
            get { return (AudioSource as AudioSource).MulticastPort; }
        }

        public override int MulticastTTL
        {
            get { return (AudioSource as AudioSource).MulticastTTL; }
        }

        public override int SendBufferSize
        {
            get
            {
                // Only CAT family boards get SEND_BUFFER_SIZE_AUDIO. Every other family keeps the
                // base size.
                if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARD_Virtual) == BoardInfoBoardFamily.BOARDFAMILY_CAT)
                    return SEND_BUFFER_SIZE_AUDIO;
                else
                    return base.SendBufferSize;
            }
        }

        /// <summary>
        /// Lines are written in a fixed order: m=, an optional c=, control, range, rtpmap, then
        /// fmtp for AAC only.
        /// </summary>
        public override void GenerateSdpLines(StringBuilder sdp, Ion.Framework.ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            string mediaType = Constants.Sdp.MediaType.Audio;
            // Dynamic type per track, e.g. track 2 gives 97. G.711 switches to the static type 0
            // or 8.
            uint payloadType = 96 + this.TrackNumber - 1;

            string fmtp = string.Empty;
            string cfgSdpField = ((AudioSource)AudioSource).CfgSdpField;

            // Any channel type other than MONO is announced as two channels.
            int numChannels = ((AudioSource)AudioSource).ChannelType == AudioChannelType.MONO ? 1 : 2;
            IAudioInput referencedAudioInput = AudioSource.ReferencedAudioInput();
            // The input's sampling rate becomes the RTP clock, e.g. a 48000 Hz input gives
            // "/48000" in the rtpmap line, unless the G.711 branch below replaces it.
            int rtpTimestampFrequency = referencedAudioInput.Sampling;

            // G.711 is always advertised as mono at 8000 Hz. A law other than ulaw or alaw keeps
            // the dynamic type with an empty MIME name.
            if (referencedAudioInput.Codec == AudioCodecType.G711)
            {
                numChannels = 1;
                rtpTimestampFrequency = 8000;

                // ToLower makes the match case-insensitive, so "ULaw" also selects type 0.
                if (((AudioSource)AudioSource).G711Law.ToLower() == "ulaw")
                {
                    payloadType = 0;
                }
                else if (((AudioSource)AudioSource).G711Law.ToLower() == "alaw")
                {
                    payloadType = 8;
                }
            }

            // Here "multicast" is true when multicast must NOT be announced: for the AMS2
            // provider, or when the disable-multicast property is set.
            bool multicast = (provider == Framework.ListenerModuleProvider.AMS2);
            if (!multicast)
            {
                // Convert.ToBoolean throws if the property value is not "True" or "False".
                multicast = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }

            // Only InterNetwork and InterNetworkV6 can make this true. Any other family always
            // falls through to the port-0 line.
            bool multicastParamAvailable = ((addrFamily == AddressFamily.InterNetworkV6 && !MulticastIPv6Address.Equals(string.Empty)) || (addrFamily == AddressFamily.InterNetwork && !MulticastIPAddress.Equals(string.Empty)));

            // Multicast needs an address for the requested family and a port that is neither -1
            // nor 65535 or above.
            if (!multicast && multicastParamAvailable && MulticastPort != -1 && MulticastPort < 65535)
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, payloadType);
                if (addrFamily == AddressFamily.InterNetworkV6)
                {
                    sdp.AppendFormat("c=IN {0} {1}\r\n", Constants.Sdp.Network.IpV6, this.MulticastIPv6Address);
                }
                else
                {
                    // IPv4 carries the TTL after the address. The IPv6 line has none.
                    sdp.AppendFormat("c=IN {0} {1}/{2}\r\n", Constants.Sdp.Network.IpV4, this.MulticastIPAddress, this.MulticastTTL);
                }
            }
            else
            {
                // Port 0 puts no fixed port in the m= line. No c= line is written for this track.
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, payloadType);
            }

            sdp.AppendFormat("a=control:{0}\r\n", this.TrackId);
            sdp.Append("a=range:npt=0-\r\n");

            // Unlike the video helpers, this writes an rtpmap line for every payload type,
            // including the static 0 and 8.
            GenerateRtpMapLine(sdp, payloadType, rtpTimestampFrequency, numChannels);

            // G.711 and PCM tracks get no fmtp line.
            if (referencedAudioInput.Codec == AudioCodecType.AAC)
            {
                // The config is left out when the encoder supplied none.
                if (cfgSdpField != string.Empty)
                {
                    sdp.AppendFormat("a=fmtp:{0} streamtype=5; profile-level-id=15; mode=AAC-hbr; config={1}; SizeLength=13;IndexLength=3; IndexDeltaLength=3; Profile=1;\r\n", payloadType, cfgSdpField);
                }
                else
                {
                    sdp.AppendFormat("a=fmtp:{0} streamtype=5; profile-level-id=15; mode=AAC-hbr; SizeLength=13;IndexLength=3; IndexDeltaLength=3; Profile=1;\r\n", payloadType);
                }
            }
        }

        /// <summary>
        /// Each stream start adds one streamer and each stop removes one, so the count only stays
        /// balanced while these two hooks are called in pairs.
        /// </summary>
        protected override void OnStreamStarted()
        {
            LedManager.GetInstance().AddStreamer();
        }

        protected override void OnStreamStopped()
        {
            LedManager.GetInstance().RemoveStreamer();
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// A codec other than AAC, G.711 or PCM, or a G.711 law that is neither ulaw nor alaw,
        /// leaves the MIME name empty. For example, track 2 with a 16000 Hz mono input then gives
        /// "a=rtpmap:97 /16000/1".
        /// </summary>
        private void GenerateRtpMapLine(StringBuilder sdp, uint rtpPayloadType, int rtpTimestampFrequency, int numChannels)
        {
            string rtpPayloadMime = string.Empty;

            IAudioInput referencedAudioInput = AudioSource.ReferencedAudioInput();
            if (referencedAudioInput.Codec == AudioCodecType.AAC)
            {
                rtpPayloadMime = Constants.Sdp.PayloadType.Mpeg4_Generic;
            }
            else if (referencedAudioInput.Codec == AudioCodecType.G711)
            {
                if (((AudioSource)AudioSource).G711Law.ToLower() == "ulaw")
                {
                    rtpPayloadMime = Constants.Sdp.PayloadType.PCMU;
                }
                else if (((AudioSource)AudioSource).G711Law.ToLower() == "alaw")
                {
                    rtpPayloadMime = Constants.Sdp.PayloadType.PCMA;
                }
            }
            else if (referencedAudioInput.Codec == AudioCodecType.PCM)
            {
                rtpPayloadMime = Constants.Sdp.PayloadType.L16;
            }

            // The channel count is always appended, even for mono, e.g. AAC on track 1 at 48000 Hz
            // stereo gives "a=rtpmap:96 " plus the Mpeg4_Generic name and "/48000/2".
            sdp.AppendFormat("a=rtpmap:{0} {1}/{2}/{3}\r\n", rtpPayloadType, rtpPayloadMime, rtpTimestampFrequency, numChannels);
        }

        #endregion
    }
}
