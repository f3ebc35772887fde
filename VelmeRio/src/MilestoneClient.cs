/*
 * Keeps one camera's live image stream flowing from a video server on a background receive thread
 * that Start launches and Stop ends. Each pass of the thread logs in through a command connection
 * shared by every instance (static, guarded by a reader-writer lock). It then opens a TCP or TLS
 * socket to the image server, sends an XML connect command carrying the session token followed by
 * a live request, and reads replies until stop, token expiry or silence. Each image reply is
 * followed by a binary packet, which is copied into a pooled frame and handed to NewData
 * subscribers. LivenessChanged reports loss and recovery, and after a failed pass the thread
 * closes the socket and retries with growing backoff.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Ion.Framework.Logging;
using ServerCommandWrapper;
using ServerCommandWrapper.Basic;

namespace VelmeRio
{
    public class MilestoneClient
    {
        #region Data Members (2)

        /// <summary>
        /// Sent with the version and name on every Login to identify this integration to the
        /// server.
        /// </summary>
        private static readonly Guid c_IntegrationId = new Guid("AD11DA79-2D23-44D8-A52A-F33CE121D2A5");
        private const string c_IntegrationName = "ALTETIX Milestone Client";
        private const string c_IntegrationVersion = "1.0";
        /// <summary>
        /// Milliseconds without any reply text before the stream loop reports loss and reconnects;
        /// a double because it is compared with TotalMilliseconds.
        /// </summary>
        private const double c_ConnTimeout = 1000;
        /// <summary>
        /// Used twice: as the socket receive timeout in milliseconds, and as the backoff unit, so
        /// after n failed passes the thread waits n times 1000 ms.
        /// </summary>
        private const int c_RxTimeout = 1000;
        /// <summary>
        /// Milliseconds Stop waits for the thread before logging a warning and then waiting with no
        /// limit.
        /// </summary>
        private const int StopTimeout = 5000;
        private bool m_Started;
        private Thread m_RxThread;
        private TcpClient m_Connection;
        private Stream m_ConnectionStream;
        /// <summary>
        /// Last liveness value reported; starts false, so the first successful image is always
        /// reported as live.
        /// </summary>
        private bool m_Liveness;
        /// <summary>
        /// Set by Stop and reset by Start; the thread polls it each loop and uses it for sleeps
        /// that Stop can cut short.
        /// </summary>
        private readonly ManualResetEvent m_StopRequested = new ManualResetEvent(false);
        /// <summary>
        /// Set by OnTokenExpire and reset by each successful Login; ends the inner read loop so the
        /// next pass logs in again.
        /// </summary>
        private readonly ManualResetEvent m_TokenExpiredEvent = new ManualResetEvent(false);
        /// <summary>
        /// Request id written into each XML command; Login resets it to 1, so a fresh session sends
        /// connect as 1 and live as 2.
        /// </summary>
        private int m_RequestId = 1;

        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;

        #endregion Data Members

        #region Constructors (1)

        public MilestoneClient()
        {
        }

        #endregion Constructors

        #region Properties (9)

        public string Name { get; set; } = "";

        /// <summary>
        /// Empty selects a basic username/password connection in Login; any other value selects an
        /// NTLM connection.
        /// </summary>
        public string Domain { get; set; } = "";

        /// <summary>
        /// StreamAddress and ImageServerPort address the image socket, while Hostname and Port
        /// address the command connection used for login.
        /// </summary>
        public string StreamAddress { get; set; } = "";

        public string Hostname { get; set; } = "";

        public int Port { get; set; } = -1;

        public int ImageServerPort { get; set; } = -1;

        public string Username { get; set; } = "";

        public string Password { get; set; } = "";

        public string Uri { get; set; } = "";

        /// <summary>
        /// When true, the image socket is wrapped in an SslStream and the handshake uses
        /// StreamAddress as the server name.
        /// </summary>
        public bool Encryption { get; set; }

        /// <summary>
        /// Null until a TLS handshake runs certificate validation, then true only when there were
        /// no policy errors.
        /// </summary>
        public bool? IsCertificateValid { get; set; }

        #endregion Properties

        #region Public Methods (2)

        /// <summary>
        /// Returns true both on a fresh start and when the client was already started.
        /// </summary>
        public bool Start()
        {
            if (!m_Started)
            {
                // Cleared before the new thread runs so a stop signal left from an earlier Stop
                // does not end it at once.
                m_StopRequested.Reset();
                m_RxThread = new Thread(RxThread)
                {
                    Name = "MilestoneClient.RxThread"
                };
                m_RxThread.Start();
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.INFO, " MilestoneClient(" + Name + ") started.");
                m_Started = true;
            }
            else
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.INFO, " MilestoneClient(" + Name + ") already started.");
            }

            return m_Started;
        }

        public void Stop()
        {
            if (m_Started)
            {
                // The thread sees this at its next loop check or interruptible wait; a socket read
                // in progress can hold it for up to the receive timeout.
                m_StopRequested.Set();
                if (m_RxThread != null)
                {
                    // If the thread is still running after 5 s, the warning is logged and Stop
                    // keeps waiting, so it never returns while the thread runs.
                    if (!m_RxThread.Join(StopTimeout))
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                            TraceLevel.WARNING, " MilestoneClient(" + Name + ") FAILED TO STOP.");
                        m_RxThread.Join();
                    }

                    m_RxThread = null;
                }

                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.INFO, " MilestoneClient(" + Name + ") stopped.");
                m_Started = false;
            }
            else
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.INFO, " MilestoneClient(" + Name + ") already stopped.");
            }
        }

        #endregion Public Methods

        #region Events (3)

        public event OnLivenessChangedHandler LivenessChanged;

        public event OnPacketLostHandler PacketLost;

        /// <summary>
        /// The same frame object is reset right after handlers return, so a handler must copy any
        /// data it wants to keep.
        /// </summary>
        public event OnNewDataHandler NewData;

        #endregion Events

        #region Private Methods (11)

        private void RxThread()
        {
            // Counts consecutive passes that ended without liveness; it sets the wait length at
            // the end of each pass and is capped at 10.
            int backoff = 0;

            // Records that this pass incremented the shared connection count, so the finally block
            // decrements it exactly once.
            bool serverLogon = false;
            // A 4,194,304-byte packet buffer and one pooled frame are reused for every image for
            // the whole life of the thread.
            var packet = new MilestoneGenericByteDataPacket(4 * 1024 * 1024);
            var frame = RtpFramePool.GetInstance().Checkout();
            while (!m_StopRequested.WaitOne(0))
            {
                try
                {
                    // Cleared each pass so the error log below measures from this pass; if no
                    // reply arrived, the age is measured from DateTime.MinValue.
                    dbg_LastResponseReceiveTime = DateTime.MinValue;

                    if (Login())
                    {
                        if (Connect())
                        {
                            // Taken only after Login and Connect both succeed, and paired with the
                            // decrement in the finally block.
                            s_ServerCommandConnection.IncrementConnectionCount();
                            serverLogon = true;

                            // Substring(1) drops the leading slash of the path so the first split
                            // segment is the camera id.
                            string uri = new Uri(Uri).PathAndQuery.Substring(1);
                            string[] split = uri.Split('/');

                            // Get desired camera id/stream id.
                            string cameraId = split[0].ToUpper();
                            string streamId = "";
                            if (split.Length > 1)
                            {
                                streamId = split[1].ToUpper();
                            }

                            // Connect to camera.
                            string command = "";
                            string response = "";
                            DateTime lastMemberDataMessage = DateTime.UtcNow;

                            // Lock while the ServerCommandConnection still exists.
                            s_RwLock.EnterReadLock();
                            try
                            {
                                // Each command ends with a blank line (CRLF CRLF), the same
                                // terminator ProcessResponse looks for; the token sits in
                                // connectparam after id and the optional streamid, joined by the
                                // XML-escaped ampersand.
                                command = @"<?xml version=""1.0"" encoding=""utf-8""?>" +
                                          @"<methodcall>" + $"  <requestid>{m_RequestId}</requestid>" +
                                          @"  <methodname>connect</methodname>" +
                                          @"  <username>dummy</username>" +
                                          @"  <password>dummy</password>" +
                                          @"  <cameraid>" + cameraId + @"</cameraid>" +
                                          @"  <alwaysstdjpeg>no</alwaysstdjpeg>" +
                                          @"  <connectparam>id=" + cameraId + @"&amp;" +
                                          (streamId != "" ? @"streamid=" + streamId + @"&amp;" : "") +
                                          @"connectiontoken=" + s_ServerCommandConnection.LoginInfo.Token +
                                          @"</connectparam>" +
                                          @"</methodcall>" + "\r\n\r\n";
                            }
                            finally
                            {
                                s_RwLock.ExitReadLock();
                            }

                            SendCommand(command);
                            // The reply to connect is read and discarded; a read failure throws
                            // out to the catch blocks below.
                            ProcessResponse();
                            m_RequestId += 1;

                            // Request live data (full frame rate).
                            command = @"<?xml version=""1.0"" encoding=""utf-8""?>" +
                                      @"<methodcall>" + $"  <requestid>{m_RequestId}</requestid>" +
                                      @"  <methodname>live</methodname>" +
                                      @"  <attributes framerate=""full""/>" +
                                      @"</methodcall>" + "\r\n\r\n";
                            // No reply is read here; replies to live arrive in the loop below and
                            // are sorted by their text.
                            SendCommand(command);
                            m_RequestId += 1;

                            // A zero timeout makes WaitAny a poll: it returns WaitTimeout only
                            // while neither stop nor token expiry is set.
                            while (WaitHandle.WaitAny(new WaitHandle[] { m_StopRequested, m_TokenExpiredEvent }, 0) == WaitHandle.WaitTimeout)
                            {
                                // An empty result means the stream returned no bytes at the start
                                // of a reply.
                                response = ProcessResponse();
                                if (string.IsNullOrEmpty(response))
                                {
                                    // Example: the last message came at time t and an empty reply
                                    // is seen at t+1001 ms, so the client reports loss and leaves
                                    // the loop to reconnect.
                                    if ((DateTime.UtcNow - lastMemberDataMessage).TotalMilliseconds > c_ConnTimeout)
                                    {
                                        UpdateLiveness(false);
                                        break;
                                    }

                                    // Short pause that Stop can interrupt, so an empty-read loop
                                    // does not spin.
                                    m_StopRequested.WaitOne(1);
                                }
                                else if (response.TrimStart().StartsWith("ImageResponse"))
                                {
                                    lastMemberDataMessage = DateTime.UtcNow;

                                    var buffer = packet.Buffer;
                                    // The fixed 36-byte header must be complete before
                                    // ParseHeaders can work out ExpectedDataSize; a read of 0
                                    // bytes means the peer closed.
                                    while (packet.DataSize < 36)
                                    {
                                        int n = Read(buffer, packet.DataSize, 36);
                                        if (n <= 0)
                                        {
                                            throw new IOException("Connection closed while reading image packet.");
                                        }

                                        packet.DataSize += n;
                                    }

                                    packet.ParseHeaders();
                                    // Reads the rest of the packet until ExpectedDataSize is
                                    // reached, unless parsing the header set Error.
                                    while (!packet.Error && packet.DataSize < packet.ExpectedDataSize)
                                    {
                                        int n = Read(buffer, packet.DataSize,
                                            packet.ExpectedDataSize - packet.DataSize);
                                        if (n <= 0)
                                        {
                                            throw new IOException("Connection closed while reading image packet.");
                                        }

                                        packet.DataSize += n;
                                    }

                                    packet.ParseData();

                                    frame.MediaType = packet.MediaType;
                                    frame.Timestamp = (uint)packet.TimestampPict;
                                    // ORed so an error flag already on the frame is kept.
                                    frame.Error |= packet.Error;
                                    // Payload segments are appended in order, with DataSize
                                    // advancing by each length to give the next offset.
                                    foreach (var payload in packet.Payloads)
                                    {
                                        Array.Copy(payload.Data, payload.Offset, frame.Buffer, frame.DataSize,
                                            payload.Length);
                                        frame.DataSize += payload.Length;
                                    }

                                    NewData?.Invoke(this, frame);
                                    frame.Reset();

                                    // We have received data. That means we are fine.
                                    UpdateLiveness(true);

                                    // Read the 4 status bytes that are sent along with the image (otherwise bytestream will eventually hang up during an image the size a multiple of the block size)
                                    Read(buffer, 0, 4);
                                    // Clears the packet so the next image starts again at DataSize
                                    // 0.
                                    packet.Reset();
                                }
                                else
                                {
                                    // other (data messages, ...) - extend rx timeout.
                                    lastMemberDataMessage = DateTime.UtcNow;
                                }
                            }

                            // A session that ended without an exception restarts the backoff
                            // count.
                            backoff = 0;
                        }
                        else
                        {
                            UpdateLiveness(false);
                        }
                    }
                    else
                    {
                        UpdateLiveness(false);
                    }
                }
                catch (SocketException ex)
                {
                    if (ex.SocketErrorCode == SocketError.TimedOut ||
                        ex.SocketErrorCode == SocketError.Shutdown ||
                        ex.SocketErrorCode == SocketError.Interrupted ||
                        ex.SocketErrorCode == SocketError.ConnectionAborted)
                    {
                        // Not an error... just timeout condition.
                    }
                    else
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, TraceLevel.WARNING,
                            string.Format("MilestoneClient({0}): RxThread - Socket exception ({1}):",
                                Name, ex.SocketErrorCode));
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, ex);
                    }
                    UpdateLiveness(false);
                }
                catch (ObjectDisposedException)
                {
                    UpdateLiveness(false);
                }
                catch (AccessViolationException)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.WARNING, " MilestoneClient(" + Name + "): Access violation error while processing RTP data.");

                    throw;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.WARNING,
                        "MilestoneClient(" + Name + "): Error while processing Milestone negotiation.");
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, ex);
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.ALWAYS,
                        $"MilestoneClient({Name}): ### Last response received {(DateTime.UtcNow - dbg_LastResponseReceiveTime).TotalSeconds}s ago.");
                    UpdateLiveness(false);
                }
                finally
                {
                    // Cleanup runs after every pass: close the socket, drop this instance's token
                    // handler, release the shared count; any exception here is ignored so the
                    // retry loop continues.
                    try
                    {
                        Disconnect();
                        s_ServerCommandConnection.OnTokenExpire -= OnTokenExpire;
                        if (serverLogon)
                        {
                            s_ServerCommandConnection.DecrementConnectionCount();
                            serverLogon = false;
                        }
                    }
                    catch
                    {
                        // Do nothing
                    }
                }

                // Waits only after a pass that did not end live: 1 s, 2 s, 3 s and so on, reaching
                // 10 s from the tenth failure; Stop cuts the wait short.
                if (!m_Liveness)
                {
                    backoff = Math.Min(backoff + 1, 10);
                    m_StopRequested.WaitOne(c_RxTimeout * backoff);
                }
            }

            // The frame goes back to the pool only after the loop has ended.
            RtpFramePool.GetInstance().Checkin(frame);
        }

        /// <summary>
        /// Set by each ProcessResponse call and read only by the error log in RxThread.
        /// </summary>
        DateTime dbg_LastResponseReceiveTime = DateTime.MinValue;

        /// <summary>
        /// Holds the write lock because it may create or replace the shared connection. It logs in
        /// only when the token is not valid, so all instances reuse one token. On failure it drops
        /// the shared connection so the next call builds a new one.
        /// </summary>
        private bool Login()
        {
            s_RwLock.EnterWriteLock();
            try
            {
                if (s_ServerCommandConnection == null)
                {
                    if (string.IsNullOrEmpty(Domain))
                    {
                        s_ServerCommandConnection =
                            new BasicConnection(Username, Password, Hostname, Port);
                    }
                    else
                    {
                        // With a domain but no username, Windows default credentials are used;
                        // otherwise the given Windows account is used.
                        AuthenticationType authType = string.IsNullOrEmpty(Username) ? AuthenticationType.WindowsDefault : AuthenticationType.Windows;
                        s_ServerCommandConnection =
                            new ServerCommandWrapper.Ntlm.NtlmConnection(Domain, authType,
                                Username, Password, Hostname, Port);
                    }
                }

                try
                {
                    if (!s_ServerCommandConnection.IsTokenValid())
                    {
                        s_ServerCommandConnection.Login(c_IntegrationId, c_IntegrationVersion, c_IntegrationName);
                    }

                    m_TokenExpiredEvent.Reset();
                    // OnServerLogout is static, so every instance adds the same delegate; removing
                    // it first keeps just one copy.
                    s_ServerCommandConnection.OnServerLogout -= OnServerLogout;
                    s_ServerCommandConnection.OnServerLogout += OnServerLogout;
                    // Added on each login and removed in RxThread's finally block, so each pass
                    // has at most one subscription.
                    s_ServerCommandConnection.OnTokenExpire += OnTokenExpire;
                    m_RequestId = 1;
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.ALWAYS, $"MilestoneClient({Name}): ### Logged in.");
                    return true;
                }
                catch (Exception ex)
                {
                    m_RequestId = 1;
                    s_ServerCommandConnection.OnServerLogout -= OnServerLogout;
                    s_ServerCommandConnection.OnTokenExpire -= OnTokenExpire;
                    s_ServerCommandConnection = null;
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.WARNING, $"MilestoneClient({Name}): Failed to log in to server: " + ex.Message);
                    return false;
                }
            }
            finally
            {
                s_RwLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Opens the image socket with a 1000 ms receive timeout. The stream is stored before the
        /// TLS handshake so Disconnect can close it even when the handshake fails. Any failure,
        /// including in the TcpClient constructor, is logged and returns false.
        /// </summary>
        private bool Connect()
        {
            bool retVal;
            try
            {
                string server = StreamAddress;
                int port = ImageServerPort;
                m_Connection = new TcpClient(server, port)
                {
                    ReceiveTimeout = c_RxTimeout
                };
                if (Encryption)
                {
                    try
                    {
                        var sslStream = new SslStream(m_Connection.GetStream(), false, ValidateServerCertificate, null);
                        m_ConnectionStream = sslStream;
                        sslStream.AuthenticateAsClient(server);
                        retVal = true;
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                            TraceLevel.WARNING,
                            $"MilestoneClient({Name}): Failed to authenticate as client for sslSteam.");
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, ex);
                        retVal = false;
                    }
                }
                else
                {
                    m_ConnectionStream = m_Connection.GetStream();
                    retVal = true;
                }

                if (retVal)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                        TraceLevel.ALWAYS, $"MilestoneClient({Name}): ### Connected.");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING, $"MilestoneClient({Name}): Failed to connect: " + ex.Message);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Closes the stream before the client and clears both fields even on failure, so the next
        /// Connect starts fresh.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                m_ConnectionStream?.Close();
                m_ConnectionStream = null;
                m_Connection?.Close();
                m_Connection = null;
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.ALWAYS, $"MilestoneClient({Name}): ### Disconnected.");
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING, $"MilestoneClient({Name}): Failed to disconnect: " + ex.Message);
                m_ConnectionStream = null;
                m_Connection = null;
            }
        }

        private void SendCommand(string command)
        {
            try
            {
                // ASCII encoding turns any non-ASCII character, for example in a camera id, into a
                // question mark.
                byte[] data = Encoding.ASCII.GetBytes(command);
                Write(data);
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING,
                    $"MilestoneClient({Name}): Unexpected exception while processing command:");
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, ex);
                throw;
            }
        }

        /// <summary>
        /// Reads one byte at a time so no bytes of a following binary packet are consumed. It stops
        /// after four CR or LF bytes in a row; any other byte resets the count. It also stops when
        /// a read returns 0 bytes. Returns the text with its terminator, or an empty string when
        /// the stream ended before the first byte.
        /// </summary>
        private string ProcessResponse()
        {
            string response;
            var line = new byte[2048];
            int lineIndex = 0;
            int newlines = 0;
            try
            {
                while (newlines < 4)
                {
                    int c = Read(line, lineIndex, 1);

                    if (c <= 0)
                    {
                        break;
                    }

                    lineIndex += c;
                    // The 2048-byte buffer holds at most 2047 bytes of reply before this throws.
                    if (lineIndex >= line.Length)
                    {
                        throw new Exception("ProcessResponse buffer overrun.");
                    }

                    if (line[lineIndex - 1] == 10 || line[lineIndex - 1] == 13)
                    {
                        newlines += 1;
                    }
                    else
                    {
                        newlines = 0;
                    }
                }

                response = Encoding.ASCII.GetString(line, 0, lineIndex);
                // Updated on every return, including an empty one.
                dbg_LastResponseReceiveTime = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING,
                    $"MilestoneClient({Name}): Unexpected exception while processing response:");
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, ex);
                throw;
            }

            return response;
        }

        /// <summary>
        /// One stream read from offset 0, which may return fewer bytes than the buffer length.
        /// </summary>
        private int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// A single stream Read that may return fewer bytes than requested, or 0 when the peer
        /// closed. Exceptions are logged and rethrown so RxThread's catch blocks decide how to
        /// recover.
        /// </summary>
        private int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                int rr;
                rr = m_ConnectionStream.Read(buffer, offset, count);
                return rr;
            }
            catch (SocketException)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING, $"MilestoneClient({Name}): Socket read timed out.");
                throw;
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING, $"MilestoneClient({Name}): Failed to read: " + ex.Message);
                throw;
            }
        }

        private void Write(byte[] data)
        {
            Write(data, 0, data.Length);
        }

        /// <summary>
        /// Failures are logged and rethrown to SendCommand and then to RxThread.
        /// </summary>
        private void Write(byte[] data, int offset, int count)
        {
            try
            {
                m_ConnectionStream.Write(data, offset, count);
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL,
                    TraceLevel.WARNING, $"MilestoneClient({Name}): Failed to write: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Accepts the certificate only when there are no policy errors, and records the outcome in
        /// IsCertificateValid.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            IsCertificateValid = sslPolicyErrors == SslPolicyErrors.None;
            return IsCertificateValid.Value;
        }

        /// <summary>
        /// Raises every false and only the first true after a false; for inputs true, true, false,
        /// false the events are true, false, false.
        /// </summary>
        private void UpdateLiveness(bool liveness)
        {
            if ((!liveness) || (!m_Liveness))
            {
                m_Liveness = liveness;
                LivenessChanged?.Invoke(this, liveness);
            }
        }

        // static
        private static ConnectionBase s_ServerCommandConnection = null;
        /// <summary>
        /// Readers are token reads in RxThread; writers are Login and OnServerLogout, which replace
        /// or clear the shared connection.
        /// </summary>
        private static readonly ReaderWriterLockSlim s_RwLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Clears the shared connection under the write lock so the next Login on any instance
        /// builds a new one.
        /// </summary>
        private static void OnServerLogout(object sender, EventArgs e)
        {
            s_ServerCommandConnection.OnServerLogout -= OnServerLogout;

            s_RwLock.EnterWriteLock();
            try
            {
                s_ServerCommandConnection = null;
            }
            finally
            {
                s_RwLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Ends this instance's read loop; the next pass calls Login, which logs in again when the
        /// token is no longer valid.
        /// </summary>
        private void OnTokenExpire(object sender, EventArgs e)
        {
            m_TokenExpiredEvent.Set();
            m_Logger.Log(Ion.Framework.Logging.TraceModule.PANEL, TraceLevel.INFO,
                $"MilestoneClient({Name}): token expired, refreshing it");
        }

        #endregion Private Methods

        #region Delegates

        /// <summary>
        /// The live flag follows the rules in UpdateLiveness.
        /// </summary>
        public delegate void OnLivenessChangedHandler(MilestoneClient sender, bool live);

        public delegate void OnNewDataHandler(MilestoneClient sender, RtpFrame frame);

        public delegate void OnPacketLostHandler(MilestoneClient sender, uint packetsLost);

        #endregion Delegates
    }
}
