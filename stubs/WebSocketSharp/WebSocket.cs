// Stand-in for the modified websocket-sharp library: the server side of a WebSocket connection
// (RFC 6455 framing over the stream of an accepted connection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WebSocketSharp.Net.WebSockets;

namespace WebSocketSharp
{
    /// <summary>
    /// A WebSocket connection accepted by the server. Frames are read on a thread of their own;
    /// the messages go to OnMessage one after the other on another thread, so that a handler may
    /// run for long (an event push) while pings and the close of the client are still answered.
    /// </summary>
    public class WebSocket : IDisposable
    {
        private const int c_MaxMessageSize = 0x4000000;

        private readonly WebSocketContext m_Context;
        private readonly Stream m_Stream;
        private readonly object m_SendLock = new object();
        private readonly object m_StateLock = new object();
        private readonly Queue<MessageEventArgs> m_Messages = new Queue<MessageEventArgs>();
        private volatile WebSocketState m_ReadyState = WebSocketState.Connecting;
        private bool m_InMessage;
        private bool m_CloseRaised;

        internal event EventHandler OnOpen;
        internal event EventHandler<MessageEventArgs> OnMessage;
        internal event EventHandler<CloseEventArgs> OnClose;
        internal event EventHandler<ErrorEventArgs> OnError;

        internal WebSocket(WebSocketContext context, Stream stream)
        {
            m_Context = context;
            m_Stream = stream;
        }

        public WebSocketState ReadyState
        {
            get { return m_ReadyState; }
        }

        /// <summary>
        /// Whether the connection is open and its peer still connected.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                if (m_ReadyState != WebSocketState.Open)
                {
                    return false;
                }

                // Only the socket is polled here; websocket-sharp's IsAlive sends a ping and
                // reports whether a pong came back in time.
                Socket socket = m_Context.ClientSocket;
                try
                {
                    // Readable with nothing to read means the peer closed the connection.
                    return socket == null || !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// When set, the frames sent are handed to it instead of being written to the connection.
        /// </summary>
        public IStreamRedirect StreamRedirect { get; set; }

        /// <summary>
        /// Sends a text message.
        /// </summary>
        public void Send(string data)
        {
            // A null string goes out as an empty text message here; websocket-sharp refuses null
            // data instead of sending anything.
            SendFrame(Opcode.Text, Encoding.UTF8.GetBytes(data ?? string.Empty), 0, -1);
        }

        /// <summary>
        /// Sends a binary message.
        /// </summary>
        public void Send(byte[] data)
        {
            SendFrame(Opcode.Binary, data, 0, data.Length);
        }

        /// <summary>
        /// Sends a binary message of count bytes of data from offset.
        /// </summary>
        public void Send(byte[] data, int offset, int count)
        {
            SendFrame(Opcode.Binary, data, offset, count);
        }

        /// <summary>
        /// Starts the close handshake (status 1000) and closes the connection.
        /// </summary>
        public void Close()
        {
            Close(1000, string.Empty);
        }

        public void Close(ushort code, string reason)
        {
            lock (m_StateLock)
            {
                if (m_ReadyState != WebSocketState.Open && m_ReadyState != WebSocketState.Connecting)
                {
                    return;
                }
                m_ReadyState = WebSocketState.Closing;
            }

            try
            {
                WriteFrame(Opcode.Close, CreateClosePayload(code, reason), 0, -1, true);
            }
            catch (Exception)
            {
                // The connection is closed below in any case.
            }
            // The connection closes as soon as the close frame is written; websocket-sharp first
            // waits a short time for the client's close frame.
            CloseConnection(new CloseEventArgs(code, reason));
        }

        /// <summary>
        /// Closes the connection without waiting for the close frame to be sent.
        /// </summary>
        public void CloseAsync()
        {
            ThreadPool.QueueUserWorkItem(state => Close());
        }

        /// <summary>
        /// Closes the connection without a close frame.
        /// </summary>
        internal void Abort()
        {
            CloseConnection(new CloseEventArgs(1006, string.Empty));
        }

        public void Dispose()
        {
            Close(1001, string.Empty);
        }

        #region Server side

        /// <summary>
        /// Answers the opening handshake of the context's request; false (and the connection closed
        /// with an HTTP error) when the request is no WebSocket handshake.
        /// </summary>
        internal bool Accept()
        {
            string key = m_Context.Headers["Sec-WebSocket-Key"];
            string version = m_Context.Headers["Sec-WebSocket-Version"];
            string upgrade = m_Context.Headers["Upgrade"];
            if (string.IsNullOrEmpty(key) || upgrade == null || upgrade.IndexOf("websocket", StringComparison.OrdinalIgnoreCase) < 0 ||
                !string.Equals(m_Context.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
            {
                m_Context.Close(Net.HttpStatusCode.BadRequest);
                return false;
            }
            // A request without Sec-WebSocket-Version passes in this stub, while websocket-sharp
            // refuses a handshake that lacks that header.
            if (version != null && version.Trim() != "13")
            {
                m_Context.Close(Net.HttpStatusCode.BadRequest);
                return false;
            }

            StringBuilder response = new StringBuilder();
            response.Append("HTTP/1.1 101 Switching Protocols\r\n");
            response.Append("Upgrade: websocket\r\n");
            response.Append("Connection: Upgrade\r\n");
            response.Append("Sec-WebSocket-Accept: ").Append(WebSocketContext.CreateAcceptKey(key.Trim())).Append("\r\n\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(response.ToString());
            lock (m_SendLock)
            {
                m_Stream.Write(bytes, 0, bytes.Length);
                m_Stream.Flush();
            }

            m_ReadyState = WebSocketState.Open;
            return true;
        }

        /// <summary>
        /// Raises OnOpen and starts reading the frames of the client. An exception of OnOpen refuses
        /// the connection (close 1008).
        /// </summary>
        internal void Open()
        {
            try
            {
                OnOpen?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                RaiseError("An exception has occurred during the OnOpen event.", e);
                Close(1008, e.Message);
                return;
            }

            Thread receiver = new Thread(Receive) { IsBackground = true, Name = "WebSocket:" + m_Context.RequestUri?.AbsolutePath };
            receiver.Start();
        }

        private void Receive()
        {
            Opcode messageOpcode = Opcode.Cont;
            MemoryStream message = null;
            CloseEventArgs closeArgs = null;
            try
            {
                while (m_ReadyState == WebSocketState.Open || m_ReadyState == WebSocketState.Closing)
                {
                    bool fin;
                    Opcode opcode;
                    byte[] payload = ReadFrame(out fin, out opcode);
                    if (payload == null)
                    {
                        break;
                    }

                    switch (opcode)
                    {
                        case Opcode.Ping:
                            WriteFrame(Opcode.Pong, payload, 0, payload.Length, true);
                            break;
                        case Opcode.Pong:
                            break;
                        case Opcode.Close:
                            closeArgs = ParseClosePayload(payload);
                            lock (m_StateLock)
                            {
                                if (m_ReadyState == WebSocketState.Open)
                                {
                                    m_ReadyState = WebSocketState.Closing;
                                    WriteFrame(Opcode.Close, payload, 0, Math.Min(payload.Length, 2), true);
                                }
                            }
                            closeArgs.WasClean = true;
                            return;
                        case Opcode.Text:
                        case Opcode.Binary:
                        case Opcode.Cont:
                            if (opcode != Opcode.Cont)
                            {
                                messageOpcode = opcode;
                                message = new MemoryStream();
                            }
                            else if (message == null)
                            {
                                throw new IOException("A continuation frame without a message.");
                            }
                            message.Write(payload, 0, payload.Length);
                            if (message.Length > c_MaxMessageSize)
                            {
                                throw new IOException("Message too large.");
                            }
                            if (fin)
                            {
                                EnqueueMessage(new MessageEventArgs(messageOpcode, message.ToArray()));
                                message = null;
                            }
                            break;
                        default:
                            throw new IOException("Unknown opcode " + opcode + ".");
                    }
                }
            }
            catch (Exception e)
            {
                if (m_ReadyState == WebSocketState.Open)
                {
                    RaiseError("The connection failed.", e);
                    try
                    {
                        WriteFrame(Opcode.Close, CreateClosePayload(1002, string.Empty), 0, -1, true);
                    }
                    catch (Exception)
                    {
                    }
                }
                closeArgs = new CloseEventArgs(1006, e.Message);
            }
            finally
            {
                CloseConnection(closeArgs ?? new CloseEventArgs(1006, string.Empty));
            }
        }

        private void EnqueueMessage(MessageEventArgs e)
        {
            lock (m_Messages)
            {
                m_Messages.Enqueue(e);
                if (m_InMessage)
                {
                    return;
                }
                m_InMessage = true;
            }
            ThreadPool.QueueUserWorkItem(state => DispatchMessages());
        }

        private void DispatchMessages()
        {
            while (true)
            {
                MessageEventArgs e;
                lock (m_Messages)
                {
                    if (m_Messages.Count == 0 || m_ReadyState != WebSocketState.Open)
                    {
                        m_Messages.Clear();
                        m_InMessage = false;
                        return;
                    }
                    e = m_Messages.Dequeue();
                }

                try
                {
                    OnMessage?.Invoke(this, e);
                }
                catch (Exception ex)
                {
                    RaiseError("An exception has occurred during an OnMessage event.", ex);
                }
            }
        }

        private void CloseConnection(CloseEventArgs e)
        {
            lock (m_StateLock)
            {
                m_ReadyState = WebSocketState.Closed;
                if (m_CloseRaised)
                {
                    return;
                }
                m_CloseRaised = true;
            }

            try
            {
                m_Stream.Close();
                Socket socket = m_Context.ClientSocket;
                if (socket != null)
                {
                    socket.Close();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                OnClose?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                RaiseError("An exception has occurred during the OnClose event.", ex);
            }
        }

        private void RaiseError(string message, Exception exception)
        {
            try
            {
                OnError?.Invoke(this, new ErrorEventArgs(message, exception));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Frames

        private void SendFrame(Opcode opcode, byte[] data, int offset, int count)
        {
            if (m_ReadyState != WebSocketState.Open)
            {
                throw new WebSocketException("The connection is not open.");
            }
            // Each message goes out as one frame, whatever its length; websocket-sharp splits data
            // longer than its fragment length of 1016 bytes into continuation frames.
            WriteFrame(opcode, data, offset, count, false);
        }

        /// <summary>
        /// Writes one unmasked frame (the server never masks); count -1 is the whole array.
        /// </summary>
        private void WriteFrame(Opcode opcode, byte[] data, int offset, int count, bool control)
        {
            if (count < 0)
            {
                count = data.Length - offset;
            }

            int headerLength = count < 126 ? 2 : count <= 0xffff ? 4 : 10;
            byte[] frame = new byte[headerLength + count];
            frame[0] = (byte)(0x80 | (byte)opcode);
            if (count < 126)
            {
                frame[1] = (byte)count;
            }
            else if (count <= 0xffff)
            {
                frame[1] = 126;
                frame[2] = (byte)(count >> 8);
                frame[3] = (byte)count;
            }
            else
            {
                frame[1] = 127;
                long length = count;
                for (int i = 0; i < 8; i++)
                {
                    frame[9 - i] = (byte)(length >> (8 * i));
                }
            }
            Buffer.BlockCopy(data, offset, frame, headerLength, count);

            IStreamRedirect redirect = StreamRedirect;
            if (redirect != null && !control)
            {
                redirect.Send(frame);
                return;
            }

            lock (m_SendLock)
            {
                m_Stream.Write(frame, 0, frame.Length);
                m_Stream.Flush();
            }
        }

        /// <summary>
        /// Reads one frame of the client, unmasked; null when the connection ends.
        /// </summary>
        private byte[] ReadFrame(out bool fin, out Opcode opcode)
        {
            fin = false;
            opcode = Opcode.Cont;
            byte[] header = ReadExactly(2, true);
            if (header == null)
            {
                return null;
            }

            fin = (header[0] & 0x80) != 0;
            opcode = (Opcode)(header[0] & 0x0f);
            // The reserved bits are ignored, and control frames are not checked for a payload over
            // 125 bytes or for fragmentation, which websocket-sharp treats as protocol errors.
            bool masked = (header[1] & 0x80) != 0;
            long length = header[1] & 0x7f;
            if (length == 126)
            {
                byte[] extended = ReadExactly(2, false);
                length = (extended[0] << 8) | extended[1];
            }
            else if (length == 127)
            {
                byte[] extended = ReadExactly(8, false);
                length = 0;
                for (int i = 0; i < 8; i++)
                {
                    length = (length << 8) | extended[i];
                }
            }

            if (!masked)
            {
                throw new IOException("A client frame is not masked.");
            }
            if (length < 0 || length > c_MaxMessageSize)
            {
                throw new IOException("Frame too large.");
            }

            byte[] mask = ReadExactly(4, false);
            byte[] payload = ReadExactly((int)length, false);
            for (int i = 0; i < payload.Length; i++)
            {
                payload[i] ^= mask[i % 4];
            }
            return payload;
        }

        private byte[] ReadExactly(int count, bool allowEnd)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = m_Stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    if (allowEnd && read == 0)
                    {
                        return null;
                    }
                    throw new EndOfStreamException("The connection ended within a frame.");
                }
                read += n;
            }
            return buffer;
        }

        private static byte[] CreateClosePayload(ushort code, string reason)
        {
            byte[] text = Encoding.UTF8.GetBytes(reason ?? string.Empty);
            int length = Math.Min(text.Length, 123);
            byte[] payload = new byte[2 + length];
            payload[0] = (byte)(code >> 8);
            payload[1] = (byte)code;
            Buffer.BlockCopy(text, 0, payload, 2, length);
            return payload;
        }

        private static CloseEventArgs ParseClosePayload(byte[] payload)
        {
            if (payload.Length < 2)
            {
                return new CloseEventArgs();
            }
            ushort code = (ushort)((payload[0] << 8) | payload[1]);
            return new CloseEventArgs(code, Encoding.UTF8.GetString(payload, 2, payload.Length - 2));
        }

        #endregion
    }

    /// <summary>
    /// An operation on a connection that is not open.
    /// </summary>
    public class WebSocketException : Exception
    {
        public WebSocketException(string message)
            : base(message)
        {
        }
    }
}
