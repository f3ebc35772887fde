using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Rtsp
{
    class AudioOutputMediaSubsession : MediaSubsession
    {
        private String m_SocketName;
        private Socket m_TcpRtpServerSocket;
        private Socket m_TcpRtpClientSocket;

        private int m_ProcessThreadId = -1;
        private int m_ProcessHttpThreadId = -1;

        private bool m_ProcessThreadRunning = false;
        private bool m_ProcessHttpThreadRunning = false;

        private IntPtr m_ManagedLock = IntPtr.Zero;

        public AudioOutputMediaSubsession(MediaSession parentSession, IAudioOutput audioOut, RequestStreamDelegate requestStream)
           : base(parentSession, requestStream)
        {

            m_AudioOutput = audioOut;
            m_SocketName = "@" + Guid.NewGuid().ToString();
        }


        static readonly List<int> s_AacFreq = new List<int> { 96000, 88200, 64000, 48000, 44100, 32000, 24000, 22050, 16000, 12000, 11025, 8000, 7350, 0 };
        class PayloadInfo
        {
            public String PayloadName;
            public Int32 PayloadType;
            public Int32 freq;
        }
        List<PayloadInfo> GetPayloads(int freq)
        {
            List<PayloadInfo> payloads = new List<PayloadInfo>();
            foreach (string cod in AudioOutput.Codecs.Split(','))
            {
                if (cod == "G711")
                {
                    payloads.Add(new PayloadInfo { PayloadName = Constants.Sdp.PayloadType.PCMU, PayloadType = 0, freq = 8000 });
                    payloads.Add(new PayloadInfo { PayloadName = Constants.Sdp.PayloadType.PCMA, PayloadType = 8, freq = 8000 });
                }
                else if (cod == "AAC")
                {
                    // seems ok but payload descriptor may not be supported by servers
                    payloads.Add(new PayloadInfo { PayloadName = Constants.Sdp.PayloadType.Mpeg4_Generic, PayloadType = 96, freq = freq });
                }
                else if (cod == "PCM")
                {
                    payloads.Add(new PayloadInfo { PayloadName = Constants.Sdp.PayloadType.L16, PayloadType = 97, freq = freq });
                }
            }
            return payloads;
        }
        String GetAacConfig(int freq)
        {
            // AudioSpecificConfig: AAC LC, one channel, sampling index set below
            ushort config = (2 << 11) | (1 << 3);
            int index = s_AacFreq.IndexOf(freq);
            if (index != -1)
            {
                config = (ushort)((index << 7) | config);
            }
            return string.Format("{0:X4}", config);
        }
        public override void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
            string mediaType = Constants.Sdp.MediaType.Audio;
            int channels = 1; // VLC support only 1 channel G711 (we stop at this implementation)
            int freq = AudioOutput.AudioDecoderList[0].Sampling;
            bool streamingDisabled = (provider == ListenerModuleProvider.PlayBack);
            List<PayloadInfo> payloads = GetPayloads(freq);

            string strPayloads = string.Join(" ", (from p in payloads select p.PayloadType.ToString()));

            if (!streamingDisabled)
            {
                streamingDisabled = Convert.ToBoolean(Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value);
            }
            bool isMulticast = ((addrFamily == AddressFamily.InterNetworkV6) && !MulticastIPv6Address.Equals(String.Empty))
                || ((addrFamily == AddressFamily.InterNetwork) && !MulticastIPAddress.Equals(String.Empty));

            if (!streamingDisabled && isMulticast && (MulticastPort != -1) && (MulticastPort < 65535))
            {
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, MulticastPort, strPayloads);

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
                // the RTP endpoint is a port on the RTSP server
                sdp.AppendFormat("m={0} {1} RTP/AVP {2}\r\n", mediaType, 0, strPayloads);
            }

            sdp.AppendFormat("a=control:{0}\r\n", TrackId);
            sdp.Append("a=range:npt=0-\r\n");

            foreach (PayloadInfo payload in payloads)
            {
                sdp.AppendFormat("a=rtpmap:{0} {1}/{2}/{3}\r\n", payload.PayloadType, payload.PayloadName, payload.freq, channels);

                if (payload.PayloadName == Constants.Sdp.PayloadType.Mpeg4_Generic)
                {
                    sdp.AppendFormat("a=fmtp:{0} streamtype=5; profile-level-id=15; mode=AAC-hbr; config={1}; SizeLength=13;IndexLength=3; IndexDeltaLength=3; Profile=1;\r\n",
                        payload.PayloadType, GetAacConfig(payload.freq));
                }
            }
        }
        private Boolean PortAvaible(IPEndPoint endpoint)
        {
            try
            {
                using (Socket socket = new Socket(endpoint.AddressFamily, SocketType.Dgram, ProtocolType.IP))
                {
                    socket.Bind(endpoint);
                    socket.Blocking = false;
                    socket.Connect(endpoint);
                    socket.Disconnect(true);
                }
            }
            catch (SocketException)
            {
                return false;
            }

            return true;
        }
        private UInt16 GetServerRtpPort(IPAddress serverIpAddr)
        {
            UInt16 port = 0;

            UInt16 originPort = 0;

            // create pipe only if server port is available
            UInt16 minPort = 6970;
            UInt16 maxPort = 65534; // Should be even so that the Rtcp port will be accepted

            port = Convert.ToUInt16(new Random().Next(minPort / 2, maxPort / 2) * 2);

            originPort = (port != minPort) ? (UInt16)(port - 2) : maxPort;

            do
            {
                if (PortAvaible(new IPEndPoint(serverIpAddr, port)) && PortAvaible(new IPEndPoint(serverIpAddr, port + 1)))
                {
                    return port;
                }

                port = (port != maxPort) ? (UInt16)(port + 2) : minPort;

            } while (port != originPort);

            return 0;
        }
        public override bool OpenStream(IPAddress clientIpAddr, IPAddress destIpAddr, ushort destRtpPort, ushort destRtcpPort, byte destinationTtl, bool isMulticast, IPAddress serverIpAddr, ref ushort rServerRtpPort, ref ushort rServerRtcpPort, out Destination oDestInfo)
        {
            ushort port = 0;

            P2PAudioOutputConnection connection = (P2PAudioOutputConnection)AudioOutput.P2PConnection;

            oDestInfo = null;

            // the pipe use this object to provide library

            port = GetServerRtpPort(serverIpAddr);

            // we got a blocking problem for TCP communication , TCP tunused rules support G72X and AAC so we will emulate connection allways open.

            if ((port == 0) || connection.Enabled)
            {
                return false;
            }

            connection.Enabled = true;
            connection.BackChannelControl = true;
            connection.DstAddress = destIpAddr.ToString();
            connection.DstPort = port;

            P2PConnectionManager.GetInstance().UpdateMediaOutputConnection(connection, P2PUpdateReason.UpdateConfig);

            rServerRtpPort = port;
            rServerRtcpPort = (UInt16)(port + 1);
            return true;
        }

        public override bool OpenTcpStream(byte rtpChannel, byte rtcpChannel, string clientSessionId, Socket tcpSocket, RtspMode rtspMode, Stream tcpOutputStream, out Destination oDestInfo)
        {
            IP2PMediaOutputConnection connection = AudioOutput.P2PConnection;
            IThreadManager threadManager = ThreadManager.GetInstance();
            bool bOpenSucceded = true;
            oDestInfo = null;

            if (connection.Enabled)
            {
                return false;
            }

            connection.Enabled = true;
            connection.BackChannelControl = true;
            connection.DstAddress = m_SocketName;
            connection.DstPort = rtpChannel;

            lock (m_State)
            {
                try
                {
                    oDestInfo = m_State.AddDestination(IntPtr.Zero, clientSessionId, rtpChannel, rtcpChannel, tcpSocket);
                    oDestInfo.OnInterleavedMessage += OnInterleavedMessage;

                    m_ManagedLock = LibWrap.ManagedLockCreateManagedLock(clientSessionId, 1, uint.MaxValue);

                    Ion.Framework.Android.AbstractUnixEndPoint ep = new Ion.Framework.Android.AbstractUnixEndPoint(m_SocketName.Substring(1));
                    m_TcpRtpServerSocket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.IP);
                    m_TcpRtpServerSocket.Bind(ep);
                    m_TcpRtpServerSocket.Listen(1);

                    m_ProcessThreadRunning = true;
                    m_ProcessThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, m_SocketName.Substring(1), new ParameterizedThreadStart(ProcessThread), true, null, new Object[] { oDestInfo });


                    // manage back channel with http
                    if (rtspMode == RtspMode.tunnelling)
                    {
                        m_ProcessHttpThreadRunning = true;
                        m_ProcessHttpThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "AudioOutHTTP", new ParameterizedThreadStart(ProcessThreadHttp), true, null, new Object[] { tcpSocket });
                    }
                    P2PConnectionManager.GetInstance().UpdateMediaOutputConnection(connection, P2PUpdateReason.UpdateConfig);
                }
                catch (Exception ex)
                {
                    bOpenSucceded = false;
                    throw new Exception(String.Format("RTP Channel ID: {0}; RTCP Channel ID: {1}; clientSessionId {2}", rtpChannel, rtcpChannel, clientSessionId), ex);
                }
                finally
                {
                    if (!bOpenSucceded)
                    {
                        // close everything
                        connection.Enabled = false;
                        connection.BackChannelControl = false;
                        if (oDestInfo != null)
                        {
                            m_State.RemoveDestination(clientSessionId, rtpChannel);
                            oDestInfo = null;
                        }
                        if (-1 != m_ProcessThreadId)
                        {
                            m_ProcessThreadRunning = false;
                            if (m_TcpRtpClientSocket != null)
                            {
                                m_TcpRtpClientSocket.Close();
                                m_TcpRtpClientSocket = null;
                            }
                            if (m_TcpRtpServerSocket != null)
                            {
                                m_TcpRtpServerSocket.Close();
                                m_TcpRtpServerSocket = null;
                            }
#if DEBUG
                            threadManager.StopThread(m_ProcessThreadId, 5000000);
#else
                            threadManager.StopThread(m_ProcessThreadId, 5000);
#endif
                        }
                        if (-1 != m_ProcessHttpThreadId)
                        {
                            m_ProcessHttpThreadRunning = false;
#if DEBUG
                            threadManager.StopThread(m_ProcessHttpThreadId, 5000000);
#else
                            threadManager.StopThread(m_ProcessHttpThreadId, 5000);
#endif
                        }
                    }
                }

            }
            return bOpenSucceded;
        }
        private void OnInterleavedMessage(byte[] data, int length)
        {
            try
            {
                if (m_TcpRtpClientSocket != null)
                {
                    m_TcpRtpClientSocket.Send(data, length, SocketFlags.None);
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.ModuleRtsp, TraceLevel.Error, "OnInterleavedMessage ex " + e.ToString());
            }
        }
        public override bool StartStream(uint srcId, IPEndPoint clientEP, Destination destInfo, ref ushort rNextSeqNo)
        {
            // no need to start it will be done at connection enabling
            return true;
        }
        public override void StopStream(uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            // no need to stop it will be done at connection disabling
        }

        public override void CloseStream(Destination destInfo)
        {
            IThreadManager threadManager = ThreadManager.GetInstance();
            P2PAudioOutputConnection connection = (P2PAudioOutputConnection)AudioOutput.P2PConnection;
            // Stop pipe
            connection.Enabled = false;
            connection.BackChannelControl = false;

            // close thread

            if (-1 != m_ProcessThreadId)
            {
                m_ProcessThreadRunning = false;
                if (m_TcpRtpClientSocket != null)
                {
                    m_TcpRtpClientSocket.Close();
                    m_TcpRtpClientSocket = null;
                }
                if (m_TcpRtpServerSocket != null)
                {
                    m_TcpRtpServerSocket.Close();
                    m_TcpRtpServerSocket = null;
                }
#if DEBUG
                threadManager.StopThread(m_ProcessThreadId, 5000000);
#else
                            threadManager.StopThread(m_ProcessThreadId, 5000);
#endif
            }
            if (-1 != m_ProcessHttpThreadId)
            {
                m_ProcessHttpThreadRunning = false;
#if DEBUG
                threadManager.StopThread(m_ProcessHttpThreadId, 5000000);
#else
                            threadManager.StopThread(m_ProcessHttpThreadId, 5000);
#endif
            }
            if (destInfo != null)
            {
                m_State.RemoveDestination(destInfo.ClientSessionId, destInfo.RtpChannelId);
            }

            P2PConnectionManager.GetInstance().UpdateMediaOutputConnection(connection, P2PUpdateReason.UpdateConfig);
        }
        private void ProcessThreadHttp(Object obj)
        {
            try
            {
                Socket clientSoc = (Socket)obj;
                byte[] buffer = new byte[4096];
                ILogger logger = IonLogger.GetInstance();

                while (m_ProcessHttpThreadRunning)
                {
                    SocketError errorCode = SocketError.Success;
                    if (clientSoc.Poll(250000, SelectMode.SelectRead))
                    {
                        int cb = 0;
                        if (LibWrap.ManagedLockLock(m_ManagedLock, uint.MaxValue))
                        {
                            try
                            {
                                cb = clientSoc.Receive(buffer, 0, 4096, SocketFlags.None, out errorCode);
                            }
                            catch
                            {
                                // something wrong, ignore !
                            }
                            finally
                            {
                                LibWrap.ManagedLockUnlock(m_ManagedLock);
                            }
                        }
                        if (cb <= 0)
                        {
                            if (cb < 0)
                            {
                                // Failed
                                logger.Log(TraceModule.ModuleRtsp, TraceLevel.Error, String.Format("AudioOutHTTP error {0}", errorCode));
                            }
                            // the socket is closed
                            break;
                        }
                        else
                        {
                            try
                            {
                                if (m_TcpRtpClientSocket != null)
                                {
                                    m_TcpRtpClientSocket.Send(buffer, cb, SocketFlags.None);
                                }
                            }
                            catch (Exception e)
                            {
                                IonLogger.GetInstance().Log(TraceModule.ModuleRtsp, TraceLevel.Error, "AudioOutHTTP ex " + e.ToString());
                                // may be closing failed
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                IonLogger.GetInstance().Log(TraceModule.ModuleRtsp, TraceLevel.Warning, "AudioOutHTTP ProcessThreadHttp ex: " + excep.ToString());
            }
        }
        private void ProcessThread(Object obj)
        {
            try
            {
                Destination dst = (Destination)obj;

                while (m_ProcessThreadRunning)
                {
                    m_TcpRtpClientSocket = m_TcpRtpServerSocket.Accept();
                    try
                    {
                        ProcessClientConnection(m_TcpRtpClientSocket, dst);
                    }
                    catch (SocketException)
                    {
                    }
                    finally
                    {
                        if (m_TcpRtpClientSocket != null)
                        {
                            Socket toclose = m_TcpRtpClientSocket;
                            m_TcpRtpClientSocket = null;
                            toclose.Close();
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                IonLogger.GetInstance().Log(TraceModule.ModuleRtsp, TraceLevel.Warning, "AudioOut Mss ProcessThread ex: " + excep.ToString());
            }
        }
        void ProcessClientConnection(Socket clientSoc, Destination dst)
        {
            byte[] buffer = new byte[4096];
            Boolean bFindBegin = false;
            Boolean bFindLen = false;
            int seqLen = 0;
            int rtpSeqLen = 0;
            bool bPending = false;

            ILogger logger = IonLogger.GetInstance();

            while (m_ProcessThreadRunning)
            {
                if (bPending || clientSoc.Poll(250000, SelectMode.SelectRead))
                {
                    SocketError errorCode = SocketError.Success;
                    int cb = bPending ? 0 : clientSoc.Receive(buffer, seqLen, 4096 - seqLen, SocketFlags.None, out errorCode);

                    if ((cb <= 0) && !bPending)
                    {
                        if (cb < 0)
                        {
                            // Failed
                            logger.Log(TraceModule.ModuleRtsp, TraceLevel.Error, String.Format("Client Socket {0} error {1}", m_SocketName.Substring(1), errorCode));
                        }
                        // the socket is closed
                        break;
                    }

                    bPending = false;
                    seqLen += cb;

                    // find begin of Sequence

                    if (!bFindBegin)
                    {
                        for (int x = 0; x < seqLen && !bFindBegin; x++)
                        {
                            if (buffer[x] == 0x24)
                            {
                                bFindBegin = true;
                                if (x != 0)
                                {
                                    // shift
                                    for (int j = 0; j < seqLen - x; j++)
                                    {
                                        buffer[j] = buffer[j + x];
                                    }
                                    seqLen = seqLen - x;
                                }

                            }
                        }
                    }

                    // Find Sequence Size
                    if (bFindBegin && !bFindLen)
                    {
                        if (seqLen >= 4)
                        {
                            int RTPSeqLen = (buffer[2] << 8) + buffer[3];
                            bFindLen = true;
                            rtpSeqLen = RTPSeqLen + 4;
                        }
                    }

                    if (bFindBegin & bFindLen)
                    {
                        if (seqLen >= rtpSeqLen)
                        {
                            // find a packet

                            if (LibWrap.ManagedLockLock(m_ManagedLock, uint.MaxValue))
                            {
                                try
                                {
                                    dst.RtpSocket.Send(buffer, rtpSeqLen, SocketFlags.None);
                                }
                                catch
                                {
                                }
                                finally
                                {
                                    LibWrap.ManagedLockUnlock(m_ManagedLock);
                                }
                            }

                            // drop packet
                            if (seqLen > rtpSeqLen)
                            {
                                for (int x = 0; x < seqLen - rtpSeqLen; x++)
                                {
                                    buffer[x] = buffer[rtpSeqLen + x];
                                }
                                seqLen = seqLen - rtpSeqLen;
                                bPending = true;
                            }
                            else
                            {
                                seqLen = 0;
                            }

                            bFindBegin = false;
                            bFindLen = false;
                        }

                    }

                }
            }
        }
    }
}
