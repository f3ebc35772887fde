// Stand-in for the embedded web-server library: a client connection and the requests read from it.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using HttpServer.Exceptions;

namespace HttpServer
{
    /// <summary>
    /// A client connection: it reads the requests one after the other (keep-alive), hands each to
    /// the server, and closes when the client or a response ends the connection. A connection
    /// upgraded to WebSocket is handed over and left open.
    /// </summary>
    internal sealed class HttpClientContext : IHttpClientContext
    {
        private const int c_MaxHeadSize = 0x10000;
        private const int c_MaxBufferedBody = 0x100000;

        private readonly HttpServer m_Server;
        private readonly Socket m_Socket;
        private readonly Stream m_Stream;
        private readonly bool m_Secure;
        private readonly string m_RemoteAddress;
        private readonly string m_RemotePort;
        private readonly string m_LocalAddress;
        private readonly int m_ListenerPort;
        private readonly ConnectionReader m_Reader;
        private readonly object m_Lock = new object();
        private HttpSession m_Session;
        private bool m_Closed;
        private bool m_HandedOver;

        public event Action OnClientClose;

        /// <summary>
        /// A connection accepted by a listener.
        /// </summary>
        internal HttpClientContext(HttpServer server, Socket socket, Stream stream, bool secure, int listenerPort)
        {
            m_Server = server;
            m_Socket = socket;
            m_Stream = stream;
            m_Secure = secure;
            m_ListenerPort = listenerPort;
            IPEndPoint remote = (IPEndPoint)socket.RemoteEndPoint;
            IPEndPoint local = (IPEndPoint)socket.LocalEndPoint;
            m_RemoteAddress = Unmap(remote.Address).ToString();
            m_RemotePort = remote.Port.ToString(CultureInfo.InvariantCulture);
            m_LocalAddress = Unmap(local.Address).ToString();
            m_Reader = new ConnectionReader(stream);
        }

        /// <summary>
        /// An in-process request, read from and answered to memory as if it came to the listener
        /// of listenerPort from this machine.
        /// </summary>
        internal HttpClientContext(HttpServer server, Stream input, Stream output, int listenerPort)
        {
            m_Server = server;
            m_Stream = output;
            m_ListenerPort = listenerPort;
            m_RemoteAddress = IPAddress.Loopback.ToString();
            m_RemotePort = "0";
            m_LocalAddress = IPAddress.Loopback.ToString();
            m_Reader = new ConnectionReader(input);
        }

        internal Socket Socket
        {
            get { return m_Socket; }
        }

        internal Stream Stream
        {
            get { return m_Stream; }
        }

        internal bool Secure
        {
            get { return m_Secure; }
        }

        /// <summary>
        /// Whether the request came through ExecuteInternalRequest rather than a socket.
        /// </summary>
        internal bool IsInternal
        {
            get { return m_Socket == null; }
        }

        /// <summary>
        /// Whether the connection was handed to a WebSocket processor.
        /// </summary>
        internal bool IsHandedOver
        {
            get { return m_HandedOver; }
        }

        internal bool IsConnected
        {
            get { return !m_Closed && (m_Socket == null || IsSocketConnected(m_Socket)); }
        }

        /// <summary>
        /// The session of the connection, a new one when the previous ended.
        /// </summary>
        internal HttpSession Session
        {
            get
            {
                if (m_Session == null || !m_Session.Touch())
                {
                    m_Session = new HttpSession();
                }
                return m_Session;
            }
        }

        /// <summary>
        /// Reads and answers the requests of the connection until it ends.
        /// </summary>
        internal void Run()
        {
            try
            {
                int idleTimeout = 60;
                while (!m_Closed)
                {
                    if (m_Socket != null)
                    {
                        m_Socket.ReceiveTimeout = idleTimeout > 3600 ? 0 : idleTimeout * 1000;
                    }

                    string head = m_Reader.ReadHead(c_MaxHeadSize);
                    if (head == null)
                    {
                        break;
                    }

                    HttpRequest request;
                    try
                    {
                        request = HttpRequest.Parse(head, m_Secure, m_LocalAddress);
                    }
                    catch (BadRequestException e)
                    {
                        HttpRequest errorRequest = HttpRequest.Parse("GET / HTTP/1.0", m_Secure, m_LocalAddress);
                        new HttpResponse(this, m_Stream, errorRequest, !IsInternal).SendError(HttpStatusCode.BadRequest, e.Message);
                        break;
                    }

                    request.AddHeader("remote_addr", m_RemoteAddress);
                    request.AddHeader("remote_port", m_RemotePort);
                    request.AddHeader("local_endpoint", m_LocalAddress);
                    request.AddHeader("listener_port", m_ListenerPort.ToString(CultureInfo.InvariantCulture));

                    HttpResponse response = new HttpResponse(this, m_Stream, request, !IsInternal);
                    m_Server.ProcessRequest(this, request, response);

                    if (m_HandedOver || response.CloseConnection || !request.BodyIsComplete || IsInternal)
                    {
                        break;
                    }
                    idleTimeout = response.KeepAlive;
                }
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                if (!m_HandedOver)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Reads the body of the request: into memory, into a temporary file when large, or, for
        /// an RTSP tunnel that streams its body for as long as the session lasts, as a stream of
        /// the connection.
        /// </summary>
        internal void ReadBody(HttpRequest request)
        {
            string transferEncoding = request.Headers["Transfer-Encoding"];
            bool chunked = transferEncoding != null && transferEncoding.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0;
            if (!chunked && request.ContentLength <= 0)
            {
                request.Body = new MemoryStream(new byte[0], false);
                request.BodyIsComplete = true;
                return;
            }

            string expect = request.Headers["Expect"];
            if (expect != null && expect.IndexOf("100-continue", StringComparison.OrdinalIgnoreCase) >= 0 && !IsInternal)
            {
                byte[] goOn = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                m_Stream.Write(goOn, 0, goOn.Length);
                m_Stream.Flush();
            }

            if (string.Equals(request.ContentType, "application/x-rtsp-tunnelled", StringComparison.OrdinalIgnoreCase))
            {
                if (m_Socket != null)
                {
                    m_Socket.ReceiveTimeout = 0;
                }
                request.Body = new ConnectionBodyStream(m_Reader);
                request.BodyIsComplete = false;
                return;
            }

            Stream body;
            if (!chunked && request.ContentLength <= c_MaxBufferedBody)
            {
                body = new MemoryStream(request.ContentLength);
            }
            else
            {
                string directory = HttpServer.PrivateStore;
                if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                {
                    directory = Path.GetTempPath();
                }
                body = new FileStream(Path.Combine(directory, Guid.NewGuid().ToString("N") + ".body"), FileMode.CreateNew,
                    FileAccess.ReadWrite, FileShare.Read, 0x10000, FileOptions.DeleteOnClose);
            }

            try
            {
                if (chunked)
                {
                    m_Reader.CopyChunked(body);
                    request.ContentLength = (int)Math.Min(body.Length, int.MaxValue);
                }
                else
                {
                    m_Reader.CopyExactly(body, request.ContentLength);
                }
            }
            catch
            {
                body.Dispose();
                throw;
            }

            body.Seek(0, SeekOrigin.Begin);
            request.Body = body;
            request.BodyIsComplete = true;
        }

        /// <summary>
        /// Leaves the connection to a WebSocket processor: it is no longer read nor closed here.
        /// </summary>
        internal void HandOver()
        {
            m_HandedOver = true;
            if (m_Socket != null)
            {
                m_Socket.ReceiveTimeout = 0;
            }
            m_Server.OnClientClosed(this);
        }

        /// <summary>
        /// Closes the connection; OnClientClose is raised once.
        /// </summary>
        internal void Close()
        {
            lock (m_Lock)
            {
                if (m_Closed)
                {
                    return;
                }
                m_Closed = true;
            }

            try
            {
                OnClientClose?.Invoke();
            }
            catch (Exception)
            {
                // A handler's failure must not keep the connection open.
            }

            try
            {
                m_Stream.Dispose();
                if (m_Socket != null)
                {
                    m_Socket.Close();
                }
            }
            catch (Exception)
            {
            }
            m_Server.OnClientClosed(this);
        }

        internal static bool IsSocketConnected(Socket socket)
        {
            try
            {
                // Readable with nothing to read means the peer closed the connection.
                return socket.Connected && !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static IPAddress Unmap(IPAddress address)
        {
            return address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address;
        }

        #region ConnectionReader

        /// <summary>
        /// Reads a connection through a buffer: the head of a request up to its empty line, then
        /// the bytes of its body.
        /// </summary>
        private sealed class ConnectionReader
        {
            private readonly Stream m_Stream;
            private readonly byte[] m_Buffer = new byte[0x4000];
            private int m_Start;
            private int m_End;

            public ConnectionReader(Stream stream)
            {
                m_Stream = stream;
            }

            /// <summary>
            /// The head of the next request, without its empty last line; null when the
            /// connection ends before one starts.
            /// </summary>
            public string ReadHead(int maxSize)
            {
                StringBuilder head = new StringBuilder();
                while (true)
                {
                    if (m_Start == m_End && !Fill())
                    {
                        if (head.Length == 0)
                        {
                            return null;
                        }
                        throw new IOException("The connection ended within a request head.");
                    }

                    byte b = m_Buffer[m_Start++];
                    if (head.Length == 0 && (b == '\r' || b == '\n'))
                    {
                        // Empty lines before a request line are skipped.
                        continue;
                    }

                    head.Append((char)b);
                    int length = head.Length;
                    if (b == '\n' && length >= 4 && head[length - 2] == '\r' && head[length - 3] == '\n' && head[length - 4] == '\r')
                    {
                        head.Length -= 4;
                        return head.ToString();
                    }
                    if (b == '\n' && length >= 2 && head[length - 2] == '\n')
                    {
                        head.Length -= 2;
                        return head.ToString();
                    }

                    if (head.Length > maxSize)
                    {
                        throw new IOException("Request head too large.");
                    }
                }
            }

            public int Read(byte[] buffer, int offset, int count)
            {
                if (m_Start == m_End)
                {
                    return m_Stream.Read(buffer, offset, count);
                }

                int length = Math.Min(count, m_End - m_Start);
                Buffer.BlockCopy(m_Buffer, m_Start, buffer, offset, length);
                m_Start += length;
                return length;
            }

            public void CopyExactly(Stream output, long count)
            {
                byte[] buffer = new byte[0x10000];
                while (count > 0)
                {
                    int read = Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                    if (read <= 0)
                    {
                        throw new IOException("The connection ended within a request body.");
                    }
                    output.Write(buffer, 0, read);
                    count -= read;
                }
            }

            public void CopyChunked(Stream output)
            {
                while (true)
                {
                    string line = ReadLine();
                    int size;
                    if (!int.TryParse(line.Split(';')[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out size) || size < 0)
                    {
                        throw new IOException("Invalid chunk size.");
                    }

                    if (size == 0)
                    {
                        // Trailer lines up to the empty one.
                        while (ReadLine().Length > 0)
                        {
                        }
                        return;
                    }

                    CopyExactly(output, size);
                    ReadLine();
                }
            }

            private string ReadLine()
            {
                StringBuilder line = new StringBuilder();
                while (true)
                {
                    if (m_Start == m_End && !Fill())
                    {
                        throw new IOException("The connection ended within a chunked body.");
                    }

                    char c = (char)m_Buffer[m_Start++];
                    if (c == '\n')
                    {
                        return line.ToString().TrimEnd('\r');
                    }
                    line.Append(c);
                    if (line.Length > 1024)
                    {
                        throw new IOException("Chunk line too long.");
                    }
                }
            }

            private bool Fill()
            {
                m_Start = 0;
                m_End = m_Stream.Read(m_Buffer, 0, m_Buffer.Length);
                if (m_End <= 0)
                {
                    m_End = 0;
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The body of a request read straight from the connection, as long as the client sends.
        /// </summary>
        private sealed class ConnectionBodyStream : Stream
        {
            private readonly ConnectionReader m_Reader;
            private long m_Position;

            public ConnectionBodyStream(ConnectionReader reader)
            {
                m_Reader = reader;
            }

            public override bool CanRead
            {
                get { return true; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override long Length
            {
                get { throw new NotSupportedException(); }
            }

            public override long Position
            {
                get { return m_Position; }
                set { Seek(value, SeekOrigin.Begin); }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int read = m_Reader.Read(buffer, offset, count);
                m_Position += Math.Max(read, 0);
                return read;
            }

            /// <summary>
            /// Only the start can be sought, and only before anything is read.
            /// </summary>
            public override long Seek(long offset, SeekOrigin origin)
            {
                if (origin != SeekOrigin.Begin || offset != m_Position)
                {
                    throw new NotSupportedException();
                }
                return m_Position;
            }

            public override void Flush()
            {
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
