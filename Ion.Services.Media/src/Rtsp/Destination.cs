/*
 * Holds what is needed to send RTP to one receiver of a media subsession. That is either a UDP
 * endpoint with its RTP and RTCP sockets, or an RTSP client session with interleaved channel
 * numbers on a TCP connection. Instances come only from the internal constructors, which
 * MediaSubsessionState calls when it registers a destination. The tunnel stream and its flag are
 * the only values changed after construction. Interleaved data for the destination is passed on to
 * subscribers through an event.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace Ion.Services.Media.Rtsp
{
    public class Destination
    {
        private IPEndPoint m_DestEP = null;
        private IntPtr m_SinkInstance = IntPtr.Zero;
        private Socket m_RtpSocket = null;
        private Socket m_RtcpSocket = null;
        private bool m_IsMulticast = false;
        private bool m_IsTcp = false;
        private string m_ClientSessionId = null;
        /// <summary>
        /// Destinations built by the UDP constructor set neither channel id, so both keep 255.
        /// </summary>
        private byte m_RtpChannelId = 255;
        private byte m_RtcpChannelId = 255;
        private Stream m_TunnelOutputStream = null;
        private bool m_UseStreamForTcpSend = false;
        private List<string> m_ClientList = new List<string>();

        /// <summary>
        /// Used for UDP delivery, unicast or multicast. The client session id stays null, so
        /// MetaMediaSubsession keys such a destination by address and port.
        /// </summary>
        internal Destination(IPEndPoint destEP, IntPtr sinkInstance, Socket rtpSocket, Socket rtcpSocket, bool isMulticast, bool isTcp)
        {
            this.m_DestEP = destEP;
            this.m_SinkInstance = sinkInstance;
            this.m_RtpSocket = rtpSocket;
            this.m_RtcpSocket = rtcpSocket;
            this.m_IsMulticast = isMulticast;
            this.m_IsTcp = false;
        }

        internal Destination(IntPtr sinkInstance, string clientSessionId, byte rtpChannelId, byte rtcpChannelId)
        {
            this.m_SinkInstance = sinkInstance;
            this.m_ClientSessionId = clientSessionId;
            this.m_RtpChannelId = rtpChannelId;
            this.m_RtcpChannelId = rtcpChannelId;
            this.m_IsTcp = true;
        }

        /// <summary>
        /// Same as the constructor above, but it also keeps the TCP socket. MetaMediaSubsession
        /// checks that socket's protocol type to choose interleaved framing when sending.
        /// </summary>
        internal Destination(IntPtr sinkInstance, string clientSessionId, byte rtpChannelId, byte rtcpChannelId, Socket rtpSocket)
        {
            this.m_SinkInstance = sinkInstance;
            this.m_ClientSessionId = clientSessionId;
            this.m_RtpChannelId = rtpChannelId;
            this.m_RtcpChannelId = rtcpChannelId;
            this.m_IsTcp = true;
            this.m_RtpSocket = rtpSocket;
        }

        internal IPEndPoint DestEP
        {
            get { return this.m_DestEP; }
        }

        internal List<string> ClientList
        {
            get { return this.m_ClientList; }
        }

        internal IntPtr SinkInstance
        {
            get { return this.m_SinkInstance; }
        }

        internal Socket RtpSocket
        {
            get { return this.m_RtpSocket; }
        }

        internal Socket RtcpSocket
        {
            get { return this.m_RtcpSocket; }
        }

        internal bool IsMulticast
        {
            get { return this.m_IsMulticast; }
        }

        internal string ClientSessionId
        {
            get { return this.m_ClientSessionId; }
        }

        internal byte RtpChannelId
        {
            get { return this.m_RtpChannelId; }
        }

        internal byte RtcpChannelId
        {
            get { return this.m_RtcpChannelId; }
        }

        internal bool IsTcp
        {
            get { return this.m_IsTcp; }
        }

        internal Stream TunnelOutputStream
        {
            get { return this.m_TunnelOutputStream; }
            set { this.m_TunnelOutputStream = value; }
        }

        /// <summary>
        /// MetaMediaSubsession sets this to true together with TunnelOutputStream whenever a tunnel
        /// output stream is supplied at setup.
        /// </summary>
        internal bool UseStreamForTcpSend
        {
            get { return this.m_UseStreamForTcpSend; }
            set { this.m_UseStreamForTcpSend = value; }
        }

        public event Action<byte[], int> OnInterleavedMessage;

        /// <summary>
        /// Raises OnInterleavedMessage with the buffer and its valid length. When no handler is
        /// attached, nothing happens.
        /// </summary>
        internal void InterleavedMessage(byte[] data, int length)
        {
            this.OnInterleavedMessage?.Invoke(data, length);
        }
    }
}
