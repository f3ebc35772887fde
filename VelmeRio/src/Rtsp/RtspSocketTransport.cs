/*
 * Manages one TCP socket for RTSP requests and replies. Connect opens the socket within a bounded
 * wait. Read polls before it receives, so a caller can tell a timeout from a closed connection.
 * WriteRtspRequest loops until the whole request is sent. The only state is m_Socket: Connect and
 * Close replace or clear it, and Read and WriteRtspRequest throw while it is null.
 */
using System;
using System.Net.Sockets;

namespace VelmeRio
{
    /// <summary>
    /// Plain TCP connection to an RTSP server. Read returns -1 on timeout and 0 once the server
    /// has closed the connection.
    /// </summary>
    internal class RtspSocketTransport : IRtspClientTransport
    {
        private readonly string m_Host;
        private readonly int m_Port;
        /// <summary>
        /// Null until a connect succeeds, and null again after Close. Each method copies it into a
        /// local first, so a concurrent Close that clears the field cannot turn the rest of the
        /// call into a null dereference.
        /// </summary>
        private Socket m_Socket;

        public RtspSocketTransport(string host, int port)
        {
            m_Host = host;
            m_Port = port;
        }

        public bool IsConnected
        {
            get { return m_Socket != null && m_Socket.Connected; }
        }

        public bool HasDataAvailable
        {
            get { return m_Socket != null && m_Socket.Available > 0; }
        }

        /// <summary>
        /// Connects within <paramref name="timeoutMs"/>; IsConnected tells whether it did.
        /// </summary>
        public void Connect(int timeoutMs)
        {
            // Any earlier socket is closed before a new attempt replaces it.
            Close();
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            IAsyncResult result = socket.BeginConnect(m_Host, m_Port, null, null);
            // The wait handle only tells that the attempt finished, whether it succeeded or
            // failed. Connected tells success apart from failure, so a refused attempt or a
            // timed-out one goes to Close below.
            if (result.AsyncWaitHandle.WaitOne(timeoutMs) && socket.Connected)
            {
                socket.EndConnect(result);
                m_Socket = socket;
            }
            else
            {
                socket.Close();
            }
        }

        public int Read(byte[] buffer, int offset, int count, int timeoutMs)
        {
            Socket socket = m_Socket;
            if (socket == null)
            {
                throw new InvalidOperationException("The RTSP connection is not open.");
            }
            // Poll takes microseconds; a negative timeout waits for ever.
            if (!socket.Poll(timeoutMs < 0 ? -1 : timeoutMs * 1000, SelectMode.SelectRead))
            {
                return -1;
            }
            // Poll also reports readable once the peer has closed, so Receive then returns 0 at
            // once instead of blocking.
            return socket.Receive(buffer, offset, count, SocketFlags.None);
        }

        public void WriteRtspRequest(byte[] request)
        {
            Socket socket = m_Socket;
            if (socket == null)
            {
                throw new InvalidOperationException("The RTSP connection is not open.");
            }
            int sent = 0;
            while (sent < request.Length)
            {
                // Send may accept fewer bytes than asked, so the offset advances by what it took
                // until all of the request is out.
                sent += socket.Send(request, sent, request.Length - sent, SocketFlags.None);
            }
        }

        public void Close()
        {
            Socket socket = m_Socket;
            // The field is cleared before shutdown, so IsConnected and later calls see the
            // connection as gone even while the old socket is still being torn down.
            m_Socket = null;
            if (socket != null)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                    // Already closed by the server.
                }
                socket.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
