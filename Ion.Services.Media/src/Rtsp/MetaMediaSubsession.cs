/*
 * Streams metadata to RTSP clients as RTP with payload type 107, over UDP or interleaved on the
 * RTSP TCP connection. Setting up a sink does three things: it adds a destination to the shared
 * subsession state, registers a streaming source with the metadata service under a key built from
 * that destination, and subscribes to the source's data event. StartStream and StopStream start
 * and stop that source. CloseStream also unsubscribes it, unregisters it and drops it from the
 * map. Each data event is matched to its destination, encoded as UTF-8, split into RTP packets
 * that fit the session MTU and sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Ion.Framework.Core;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.Services.Media.Rtsp
{
    public class MetaMediaSubsession : MediaSubsession
    {
        private string m_VideoInput;
        private MetadataProvider m_Provider = MetadataProvider.All;
        /// <summary>
        /// Maps the key built by GenerateKey(Destination) to its source. The same string is passed
        /// as the source id at registration, and the data handler looks each event up by it.
        /// </summary>
        Dictionary<string, IMetadataStreamingSource> m_StreamSources = new Dictionary<string, IMetadataStreamingSource>();
        private object m_LockObject = new object();
        /// <summary>
        /// The last TCP RTP channel set up.
        /// </summary>
        private byte m_RtpChannel = 0;
        public MetaMediaSubsession(MediaSession parentSession, MetadataProvider provider, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            m_Provider = provider;
            m_MetadataService = ServiceManager.GetInstance().GetService("MetadataService") as IMetadataService;
        }

        public MetaMediaSubsession(MediaSession parentSession, MetadataProvider provider, string videoInput, RequestStreamDelegate requestStream)
            : base(parentSession, requestStream)
        {
            this.m_Provider = provider;
            this.m_MetadataService = ServiceManager.GetInstance().GetService("MetadataService") as IMetadataService;
            this.m_VideoInput = videoInput;
        }

        #region MediaSubsession overrides
        public override string MulticastIPAddress
        {
            get { return m_MetadataService.MulticastIPAddress; }
        }

        public override string MulticastIPv6Address
        {
            get { return m_MetadataService.MulticastIPv6Address; }
        }

        public override int MulticastPort
        {
            get { return m_MetadataService.MulticastPort; }
        }
        public override int MulticastTTL
        {
            get { return m_MetadataService.MulticastTTL; }
        }

        public override int SendBufferSize
        {
            get
            {
                // Boards of the BOARDFAMILY_CAT family use the SEND_BUFFER_SIZE_META constant;
                // every other board keeps the base value.
                if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARD_Virtual) == BoardInfoBoardFamily.BOARDFAMILY_CAT)
                    return SEND_BUFFER_SIZE_META;
                else
                    return base.SendBufferSize;
            }
        }

        public override Destination InitializeRtpSink(Socket rtpSocket, Socket rtcpSocket, uint rtpPayloadType, IPAddress serverIpAddr, IPAddress destIpAddr, IPEndPoint destRtpEP, bool isMulticast)
        {
            Destination destInfo = null;

            // Add throws if this endpoint is already registered, so a second setup for the same
            // address and port stops here.
            destInfo = m_State.AddDestination(destRtpEP, IntPtr.Zero, rtpSocket, rtcpSocket, isMulticast, false);
            if (destInfo != null)
            {
                // UDP destinations have no client session id, so the key is address:port. That
                // matches the key MediaSubsessionState builds for the same endpoint.
                string streamSourceId = GenerateKey(destInfo);
                // Registering with the endpoint lets the data handler later find this destination
                // by the source's Endpoint.
                IMetadataStreamingSource streamSource = m_MetadataService.RegisterStreamSource(streamSourceId, this.m_Provider, this.m_VideoInput, destRtpEP);
                streamSource.OnMetadataData += new MetadataData(StreamSource_OnMetadataData);
                lock (m_LockObject)
                {
                    m_StreamSources[streamSourceId] = streamSource;
                }
            }

            return destInfo;
        }

        public override Destination InitializeTcpRtpSink(byte rtpChannel, byte rtcpChannel, string clientSessionId, Socket tcpSocket, uint rtpPayloadType, Stream tcpOutputStream = null)
        {
            Destination destInfo = null;

            // The socket kept on the destination is the RTSP TCP socket. Its protocol type later
            // selects interleaved framing in the data handler.
            destInfo = m_State.AddDestination(IntPtr.Zero, clientSessionId, rtpChannel, rtcpChannel, tcpSocket);
            if (destInfo != null)
            {
                //Check if we use Stream for sending RTP/RTCP Tcp Messages
                if (tcpOutputStream != null)
                {
                    // With a tunnel stream present, the flag tells the interleaved forwarding code
                    // to write to that stream.
                    destInfo.TunnelOutputStream = tcpOutputStream;
                    destInfo.UseStreamForTcpSend = true;
                }
            }

            if (destInfo != null)
            {
                // Here the key is session id, colon and the decimal RTP channel, e.g. "S1:0". This
                // differs from MediaSubsessionState's hex form, but it is only used inside this
                // class.
                string streamSourceId = GenerateKey(destInfo);
                // Registering with session and channel instead of an endpoint makes the handler
                // find the destination by session id and RTP channel.
                IMetadataStreamingSource streamSource = m_MetadataService.RegisterStreamSource(streamSourceId, this.m_Provider, this.m_VideoInput, clientSessionId, rtpChannel);
                streamSource.OnMetadataData += new MetadataData(StreamSource_OnMetadataData);
                lock (m_LockObject)
                {
                    m_StreamSources[streamSourceId] = streamSource;
                }
                // Overwritten by each new TCP client.
                m_RtpChannel = rtpChannel;
            }

            return destInfo;
        }

        /// <summary>
        /// Handles each metadata chunk raised by a registered source. The UTF-8 bytes are split
        /// into payloads of at most MTU minus 12 bytes, each behind a 12-byte RTP header, and only
        /// the last packet is marked. With an MTU of 1500, 3000 bytes give payloads of 1488, 1488
        /// and 24 bytes, and the 24-byte packet carries the marker. Any exception is swallowed, so
        /// a failed send just drops the chunk.
        /// </summary>
        void StreamSource_OnMetadataData(string id, long timestamp_ms, string data)
        {
            try
            {
                uint seqNum = 0;
                lock (m_LockObject)
                {
                    IMetadataStreamingSource source = null;
                    // An id no longer in the map, such as one removed by CloseStream, is ignored.
                    if (m_State != null && m_StreamSources.TryGetValue(id, out source))
                    {
                        Destination destinationInfo = null;
                        if (source.Endpoint != null)
                        {
                            destinationInfo = m_State.FindDestination(source.Endpoint);
                        }
                        else
                        {
                            destinationInfo = m_State.FindDestination(source.SessionId, source.RtpChannel);
                        }

                        if (destinationInfo != null)
                        {
                            uint mtu = m_ParentSession.Mtu;

                            List<byte[]> packets = new List<byte[]>();
                            byte[] dataAsBytes = Encoding.UTF8.GetBytes(data);
                            int byteLen = dataAsBytes.Length;
                            int currIdx = 0;
                            // Converts milliseconds to the 90 kHz clock announced in the SDP. The
                            // uint cast happens before the multiply, so the product wraps modulo
                            // 2^32; 1000 ms gives 90000.
                            uint timestamp = (uint)(timestamp_ms) * 90;
                            int marker = 0;
                            while (byteLen > 0)
                            {
                                // Twelve bytes are kept for the fixed RTP header, since no CSRC or
                                // extension is written.
                                int portionLen = Math.Min((int)mtu - 12, byteLen);
                                // This is true only when the portion takes the rest of the data,
                                // so only the final packet of a chunk gets the marker bit.
                                if ((byteLen - portionLen) <= 0)
                                    marker = 1;

                                byte[] packet = new byte[12 + portionLen];
                                int version = 2, paddingBit = 0, extBit = 0, cc = 0;
                                int payloadType = 107;

                                RTPPacketUtil.WriteHeader(packet, version, paddingBit, extBit, cc, marker, payloadType);
                                // Sequence number and SSRC are written as zero. The real sequence
                                // number is filled in below, once every packet of the chunk is
                                // built.
                                uint seqNo = 0;
                                RTPPacketUtil.WriteSequenceNumber(packet, seqNo);
                                RTPPacketUtil.WriteTS(packet, timestamp);
                                uint ssrc = 0;
                                RTPPacketUtil.WriteSSRC(packet, ssrc);

                                Array.Copy(dataAsBytes, currIdx, packet, 12, portionLen);
                                currIdx += portionLen;

                                byteLen -= portionLen;

                                packets.Add(packet);
                            }

                            foreach (byte[] packet in packets)
                            {
                                // Sequence numbers are taken from the source one per packet, while
                                // the lock is held, so the fragments of a chunk get consecutive
                                // numbers.
                                seqNum = source.GetNextSeqNumber;
                                RTPPacketUtil.WriteSequenceNumber(packet, seqNum);
                                if (destinationInfo.RtpSocket.ProtocolType == ProtocolType.Tcp)
                                {
                                    // Interleaved framing: byte 36 is '$', then the RTP channel
                                    // id, then the packet length as 16-bit big-endian. A 1500-byte
                                    // packet gives 0x05 and 0xDC.
                                    byte[] tcpDataPayload = new byte[4 + packet.Length];
                                    tcpDataPayload[0] = 36;
                                    tcpDataPayload[1] = destinationInfo.RtpChannelId;
                                    tcpDataPayload[2] = (byte)((packet.Length & 0xFF00) >> 8);
                                    tcpDataPayload[3] = (byte)(packet.Length & 0xFF);
                                    Buffer.BlockCopy(packet, 0, tcpDataPayload, 4, packet.Length);

                                    ForwardTcpInterleavedPacket(destinationInfo, tcpDataPayload, tcpDataPayload.Length);
                                }
                                else
                                {
                                    // Send without an endpoint goes to the socket's connected
                                    // remote address.
                                    destinationInfo.RtpSocket.Send(packet);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only starts the source registered under this destination's key. It returns false when
        /// there is no such source.
        /// </summary>
        public override bool StartStream(uint srcId, IPEndPoint clientEP, Destination destInfo, ref ushort rNextSeqNo)
        {
            bool result = false;

            // start streaming
            IMetadataStreamingSource source = null;
            string streamSourceId = GenerateKey(destInfo);
            if (m_StreamSources.TryGetValue(streamSourceId, out source))
            {
                source.Start();
                result = true;
            }

            return result;
        }

        public override void ActivateStream(Destination destInfo)
        {
            base.ActivateStream(destInfo);
        }

        /// <summary>
        /// Stops the source but leaves it registered and subscribed, so StartStream can start it
        /// again. Base cleanup runs even when no source is found.
        /// </summary>
        public override void StopStream(uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            if (m_StreamSources.Count > 0)
            {
                IMetadataStreamingSource source = null;
                string streamSourceId = GenerateKey(destInfo);
                if (m_StreamSources.TryGetValue(streamSourceId, out source))
                {
                    source.Stop();
                }
            }
            base.StopStream(srcId, clientEP, destInfo);
        }

        /// <summary>
        /// Full teardown: stop, unsubscribe, unregister with the metadata service, then remove from
        /// the map under the lock. base.CloseStream runs afterwards in every case.
        /// </summary>
        public override void CloseStream(Destination destInfo)
        {
            if (m_StreamSources.Count > 0)
            {
                IMetadataStreamingSource source = null;
                string streamSourceId = GenerateKey(destInfo);
                if (m_StreamSources.TryGetValue(streamSourceId, out source))
                {
                    // stop streaming
                    source.Stop();
                    source.OnMetadataData -= StreamSource_OnMetadataData;
                    m_MetadataService.UnregisterStreamSource(source.Id);
                    
                    lock (m_LockObject)
                    {
                        m_StreamSources.Remove(streamSourceId);
                    }
                    source = null;
                }
            }

            base.CloseStream(destInfo);
        }

        /// <summary>
        /// Emits a single application media section: port 0, payload type 107, recvonly, the
        /// track's control id, an rtpmap line and an app version attribute.
        /// </summary>
        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            DateTime nowTime = System.DateTime.Now;
            string mediaType = Constants.Sdp.MediaType.Video;
            uint payloadType = 96 + this.TrackNumber - 1;

            mediaType = Constants.Sdp.MediaType.Application;

            payloadType = 107;

            sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, payloadType);
            sdp.Append("a=recvonly\r\n");
            sdp.AppendFormat("a=control:{0}\r\n", this.TrackId);
            GenerateRtpMapLine(sdp, payloadType);
            sdp.Append("a=appversion:1.0\r\n");
        }

        void GenerateRtpMapLine(StringBuilder sdp, uint rtpPayloadType)
        {
            int numChannels = 1;

            string rtpPayloadMime = Constants.Sdp.PayloadType.OnvifMeta;

            int rtpTimestampFrequency = 90000;
            // Only dynamic payload types, 96 and above, get an rtpmap line. The 107 used here
            // always qualifies.
            if (rtpPayloadType >= 96)
            {
                sdp.AppendFormat("a=rtpmap:{0} {1}/{2}", rtpPayloadType, rtpPayloadMime, rtpTimestampFrequency);

                // With one channel, the line ends right after the clock rate.
                if (numChannels != 1)
                    sdp.AppendFormat("/{0}\r\n", numChannels);
                else
                    sdp.AppendFormat("\r\n");
            }
        }

        #endregion

        #region Private Helpers
        /// <summary>
        /// Prefers session id plus the decimal RTP channel, e.g. "S1:0", and falls back to
        /// address:port. A null destination, or one with neither, gives an empty string.
        /// </summary>
        string GenerateKey(Destination dest)
        {
            if (dest != null && !string.IsNullOrEmpty(dest.ClientSessionId))
            {
                return dest.ClientSessionId + ":" + dest.RtpChannelId.ToString();
            }
            else if (dest !=null && dest.DestEP != null)
            {
                return dest.DestEP.Address.ToString() + ":" + dest.DestEP.Port.ToString();
            }

            return string.Empty;
        }

        #endregion

    }
}
