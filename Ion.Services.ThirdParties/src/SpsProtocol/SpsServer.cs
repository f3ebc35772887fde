/*
 * A small TCP protocol server together with its message codec. SpsMessage turns frames of the form
 * start byte, two-letter command, variable name, optional tab and value, then an end or NAK byte,
 * into typed objects, and converts them back. SpsServer runs a listen thread that accepts one
 * connection at a time and gives each socket its own pool thread. Each client thread gathers
 * received bytes in a buffer, cuts complete frames out with TryParse, raises MessageReceived and
 * sends back any reply message. Stop sets a shared stop event and closes the listen socket, and
 * the listen thread then closes every client socket and stops its threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ion.Framework.Logging;
using System.Threading;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;

namespace Ion.Services.ThirdParties.SpsProtocol
{
    /// <summary>
    /// Uppercase command codes are requests and lowercase ones are responses. Parse and the byte[]
    /// conversion use the same two-letter codes and variable names, so a message survives a round
    /// trip.
    /// </summary>
    public class SpsMessage
    {
        /// <summary>
        /// Delimiter at the start of the message.
        /// </summary>
        private const byte DELIMITER_START = 0x1B;

        /// <summary>
        /// Delimiter between the variable and the value (optional).
        /// </summary>
        private const byte DELIMITER_VALUE = 0x09;

        /// <summary>
        /// Delimiter at the end of the message (success).
        /// </summary>
        private const byte DELIMITER_END = 0x0D;

        /// <summary>
        /// Delimiter at the end of the message (failure).
        /// </summary>
        private const byte DELIMITER_NAK = 0x07;

        /// <summary>
        /// Delimiter at the start of the message.
        /// </summary>
        private const string STR_DELIMITER_START = "\x1B";

        /// <summary>
        /// Delimiter between the variable and the value (optional).
        /// </summary>
        private const string STR_DELIMITER_VALUE = "\x09";

        /// <summary>
        /// Delimiter at the end of the message (success).
        /// </summary>
        private const string STR_DELIMITER_END = "\x0D";

        /// <summary>
        /// Delimiter at the end of the message (failure).
        /// </summary>
        private const string STR_DELIMITER_NAK = "\x07";


        /// <summary>
        /// Defaults describe a successful read request for the application version with an empty
        /// value.
        /// </summary>
        public SpsMessage()
        {
            this.Command = SpsCommand.ReadRequest;
            this.Variable = SpsVariable.ApplicationVersion;
            this.Value = "";
            this.Success = true;
        }

        /// <summary>
        /// Command being sent.
        /// </summary>
        public SpsCommand Command { get; set; }

        /// <summary>
        /// Variable being targeted.
        /// </summary>
        public SpsVariable Variable { get; set; }

        /// <summary>
        /// Value contained by the variable.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Indicates whether the message indicates success.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Will try to parse the specified buffer and return a message.
        /// </summary>
        /// <param name="buffer">buffer containing bytes to parse</param>
        /// <param name="bufferSize">only first N bytes are valid in the buffer to parse</param>
        /// <param name="msg">message</param>
        /// <returns>number of bytes parsed</returns>
        public static Int32 TryParse(byte[] buffer, int bufferSize, out SpsMessage msg)
        {
            // Zero means no bytes can be dropped yet, for example when no start byte is present or
            // a frame has no terminator so far.
            Int32 parsedSize = 0;
            msg = null;

            if (null == buffer)
            {
                throw new ArgumentNullException("Buffer cannot be null.");
            }

            if (0 == buffer.Length)
            {
                throw new ArgumentOutOfRangeException("Buffer cannot be empty.");
            }

            // Only the first bufferSize bytes are searched. Bytes past that point are leftovers
            // from earlier reads.
            int startIndex = Array.IndexOf(buffer, DELIMITER_START, 0, bufferSize);
            if (startIndex >= 0)
            {
                // All three searches begin just after the start byte. Whichever delimiter comes
                // first decides whether the frame is complete, failed or cut off by a new frame.
                int indexEnd = Array.IndexOf(buffer, DELIMITER_END, startIndex + 1, (bufferSize - startIndex - 1));
                int indexNak = Array.IndexOf(buffer, DELIMITER_NAK, startIndex + 1, (bufferSize - startIndex - 1));
                int indexNext = Array.IndexOf(buffer, DELIMITER_START, startIndex + 1, (bufferSize - startIndex - 1));
                int length = -1;

                if ((indexEnd >= 0) || (indexNak >= 0) || (indexNext >= 0))
                {
                    length = bufferSize;
                    if (indexEnd >= 0)
                    {
                        length = Math.Min(length, indexEnd);
                    }

                    if (indexNak >= 0)
                    {
                        length = Math.Min(length, indexNak);
                    }

                    if (indexNext >= 0)
                    {
                        length = Math.Min(length, indexNext);
                    }
                }

                if (-1 != length)
                {
                    // A terminator came first, so the frame is complete. Length becomes one past
                    // the terminator, which is an absolute index, so any junk before the start
                    // byte is consumed as well. For example, with a start byte at 2 and CR at 11,
                    // the 10 bytes from 2 to 11 are parsed and 12 is returned.
                    if ((length == indexEnd) || (length == indexNak))
                    {
                        length += 1;
                        try
                        {
                            byte[] tmpBuff = new byte[length - startIndex];
                            Array.Copy(buffer, startIndex, tmpBuff, 0, (length - startIndex));
                            msg = SpsMessage.Parse(tmpBuff);
                        }
                        catch (Exception)
                        {
                            // A frame that fails to parse is still consumed, so a bad message
                            // cannot stall the buffer.
                            msg = null;
                        }

                        parsedSize = length;
                    }
                    else if (length == indexNext)
                    {
                        parsedSize = length;
                    }
                }
            }

            return parsedSize;
        }


        /// <summary>Convert from a byte array to a SpsMessage.</summary>
        /// <param name="buffer">Input Data</param>
        /// <returns>Output SpsMessage Object</returns>
        public static SpsMessage Parse(byte[] buffer)
        {
            if (null == buffer)
            {
                throw new ArgumentNullException("Buffer cannot be null.");
            }

            // Five bytes is the smallest frame that can pass the checks below: start byte, two
            // command letters, at least one data byte and the end byte.
            if (5 > buffer.Length) // "<CMD><VAR><TAB><VAL><CR>"
            {
                throw new ArgumentOutOfRangeException("Buffer too small to contain a valid SPS message.");
            }

            if (DELIMITER_START != buffer[0])
            {
                throw new FormatException("Missing SPS start delimiter.");
            }

            if ((DELIMITER_END != buffer[buffer.Length - 1]) && (DELIMITER_NAK != buffer[buffer.Length - 1]))
            {
                throw new FormatException("Missing SPS end delimiter.");
            }

            SpsMessage msg = new SpsMessage();
            string[] fields;

            // The command is always the two bytes right after the start byte.
            string str_cmd = Encoding.ASCII.GetString(buffer, 1, 2);
            // The data runs from index 3 up to, but not including, the final delimiter. For a
            // 14-byte frame holding "MO" and "CONTRAST\t50", this yields the 10 characters
            // "CONTRAST\t50".
            string str_data = Encoding.ASCII.GetString(buffer, 3, (buffer.Length - 4));

            switch (str_cmd)
            {
                case "MO":
                    msg.Command = SpsCommand.ReadRequest;
                    break;
                case "MS":
                    msg.Command = SpsCommand.WriteRequest;
                    break;
                case "mo":
                    msg.Command = SpsCommand.ReadResponse;
                    break;
                case "ms":
                    msg.Command = SpsCommand.WriteResponse;
                    break;
                default:
                    throw new FormatException("Invalid SPS command.");
            }

            // Splitting on tab gives the variable name first. For example, "CONTRAST\t50" gives
            // ["CONTRAST", "50"], and any text after a second tab is not kept.
            fields = str_data.Split(STR_DELIMITER_VALUE.ToCharArray());
            switch (fields[0])
            {
                case "APPLICATION_VERSION":
                    msg.Variable = SpsVariable.ApplicationVersion;
                    break;
                case "ARTICLE_CODE":
                    msg.Variable = SpsVariable.ArticleCode;
                    break;
                case "CAMERA_SET_IP":
                    msg.Variable = SpsVariable.CameraSetIp;
                    break;
                case "CAMERA_SINGLE_SHOT":
                    msg.Variable = SpsVariable.CameraSingleShot;
                    break;
                case "CAMERA_STREAMING":
                    msg.Variable = SpsVariable.CameraStreaming;
                    break;
                case "CAMERA_STREAMING_IP":
                    msg.Variable = SpsVariable.CameraStreamingIp;
                    break;
                case "STREAMING_PORT":
                    msg.Variable = SpsVariable.CameraStreamingPort;
                    break;
                case "CONTRAST":
                    msg.Variable = SpsVariable.Contrast;
                    break;
                case "JPEG_QUALITY":
                    msg.Variable = SpsVariable.JpegQuality;
                    break;
                case "PICTURE_SIZE_X":
                    msg.Variable = SpsVariable.PictureSizeX;
                    break;
                case "PICTURE_SIZE_Y":
                    msg.Variable = SpsVariable.PictureSizeY;
                    break;
                default:
                    throw new FormatException("Invalid SPS variable.");
            }

            // With no tab present, the value is empty rather than null.
            if (2 <= fields.Length)
            {
                msg.Value = fields[1];
            }
            else
            {
                msg.Value = "";
            }

            // The last byte alone decides Success, with NAK meaning failure.
            if (DELIMITER_NAK == buffer[buffer.Length - 1])
            {
                msg.Success = false;
            }
            else
            {
                msg.Success = true;
            }

            return msg;
        }

        /// <summary>Convert from SpsMessage Object to Byte Array.</summary>
        /// <param name="msg">Input SpsMessage Object</param>
        /// <returns>Output Data</returns>
        public static implicit operator byte[](SpsMessage msg)
        {
            // The frame is built in the same order that Parse reads it. Command and variable
            // values that are not in a switch add nothing to the string.
            string str = STR_DELIMITER_START;

            switch (msg.Command)
            {
                case SpsCommand.ReadRequest:
                    str += "MO";
                    break;
                case SpsCommand.WriteRequest:
                    str += "MS";
                    break;
                case SpsCommand.ReadResponse:
                    str += "mo";
                    break;
                case SpsCommand.WriteResponse:
                    str += "ms";
                    break;
            }

            switch (msg.Variable)
            {
                case SpsVariable.ApplicationVersion:
                    str += "APPLICATION_VERSION";
                    break;
                case SpsVariable.ArticleCode:
                    str += "ARTICLE_CODE";
                    break;
                case SpsVariable.CameraSetIp:
                    str += "CAMERA_SET_IP";
                    break;
                case SpsVariable.CameraSingleShot:
                    str += "CAMERA_SINGLE_SHOT";
                    break;
                case SpsVariable.CameraStreaming:
                    str += "CAMERA_STREAMING";
                    break;
                case SpsVariable.CameraStreamingIp:
                    str += "CAMERA_STREAMING_IP";
                    break;
                case SpsVariable.CameraStreamingPort:
                    str += "STREAMING_PORT";
                    break;
                case SpsVariable.Contrast:
                    str += "CONTRAST";
                    break;
                case SpsVariable.JpegQuality:
                    str += "JPEG_QUALITY";
                    break;
                case SpsVariable.PictureSizeX:
                    str += "PICTURE_SIZE_X";
                    break;
                case SpsVariable.PictureSizeY:
                    str += "PICTURE_SIZE_Y";
                    break;
            }

            // An empty or null value leaves out the tab, so Parse reads it back as an empty value.
            if (false == String.IsNullOrEmpty(msg.Value))
            {
                str += STR_DELIMITER_VALUE + msg.Value;
            }

            if (true == msg.Success)
            {
                str += STR_DELIMITER_END;
            }
            else
            {
                str += STR_DELIMITER_NAK;
            }

            // Only ASCII is encoded, so any character outside ASCII in Value does not round-trip.
            return Encoding.ASCII.GetBytes(str);
        }

        /// <summary>Return the message with its values as string.</summary>
        /// <returns>message with its values as string</returns>
        public override string ToString()
        {
            // The string is built by one format call and then passed through string.Format again
            // with no arguments.
            string id = string.Format("CMD:{0} {1} {2} {3}", Command, Variable, Value, Success);
            return string.Format(id, new object[0]);
        }
    }

    /// <summary>
    /// Owns the listen socket, the listen thread and the list of client sockets and pool thread
    /// ids. Start and Stop are serialized on one lock, and the client lists on another.
    /// </summary>
    public class SpsServer
    {

        #region Attributes

        ILogger m_Logger = IonLogger.GetInstance();

        #region Server

        /// <summary>
        /// Providing access in multi threading to the Start thread.
        /// </summary>
        Object m_ListenThreadAccess = new Object();

        /// <summary>
        /// Indicates that the Listen Thread has to be aborted.
        /// </summary>
        ManualResetEvent m_StopRequested = new ManualResetEvent(false);

        /// <summary>
        /// Server IP address.
        /// </summary>
        IPAddress m_ServerAddress;

        /// <summary>
        /// Server listening port.
        /// </summary>
        Int32 m_ServerPort;

        /// <summary>
        /// Server thread, listening to the n first requests on the provided port.
        /// </summary>
        Thread m_ListenThread;

        /// <summary>
        /// Server socket.
        /// </summary>
        Socket m_ListenSocket;

        #endregion

        #region Client

        /// <summary>
        /// Providing access in multi threading to the Client thread.
        /// </summary>
        Object m_ClientThreadAccess = new Object();

        /// <summary>
        /// Ids of pool threads taken from the thread manager, one for each accepted client, in the
        /// same order as the client sockets.
        /// </summary>
        List<int> m_ClientThreads = new List<int>();

        /// <summary>
        /// Client sockets.
        /// </summary>
        List<Socket> m_ClientSockets = new List<Socket>();

        #endregion

        #endregion

        /// <summary>
        /// Delegate of a message received.
        /// </summary>
        /// <param name="msg"></param>
        public delegate SpsMessage SpsMessageReceivedDelegate(SpsMessage msg);


        /// <summary>Starts listening on the specified address and port.</summary>
        public void Start(IPAddress address, Int32 port)
        {
            lock (m_ListenThreadAccess)
            {
                m_ServerAddress = address;
                m_ServerPort = port;
                // Resetting the stop event first keeps a stop signal left over from an earlier run
                // from ending the new listen thread at once.
                m_StopRequested.Reset();
                m_ListenThread = new Thread(ListenThread);
                m_ListenThread.Start();
            }
        }

        /// <summary>Stops listening and waits for the listen thread to end.</summary>
        public void Stop()
        {
            lock (m_ListenThreadAccess)
            {
                m_StopRequested.Set();
                // Closing the listen socket unblocks Accept in the listen thread, so Join can
                // return. The listen thread then treats the resulting exception as an expected
                // stop.
                m_ListenSocket.Close();
                m_ListenThread.Join();
                m_ListenThread = null;
            }
        }



        #region Thread methods
        public event SpsMessageReceivedDelegate MessageReceived;

        /// <summary>Thread method accepting client connections.</summary>
        private void ListenThread()
        {
            try
            {
                var remoteEP = new IPEndPoint(m_ServerAddress, m_ServerPort);
                m_ListenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_ListenSocket.Bind(remoteEP);

                // Each pass reserves a pool thread before accepting. When no thread is available
                // (id -1), it loops again without accepting anyone.
                while (false == m_StopRequested.WaitOne(0))
                {
                    // The backlog is 1, so at most one pending connection is queued while a client
                    // thread is being set up.
                    m_ListenSocket.Listen(1);

                    IThreadManager currentThreadManager = ThreadManager.GetInstance();
                    int Id = currentThreadManager.GetPoolThread(currentThreadManager.SystemThreadPoolId, "SpsServer.ClientThread", new ParameterizedThreadStart(ClientThread));
                    if (-1 != Id)
                    {
                        // Accept blocks here until a client connects or Stop closes the socket.
                        Socket sock = m_ListenSocket.Accept();

                        lock (m_ClientThreadAccess)
                        {
                            m_ClientThreads.Add(Id);
                            m_ClientSockets.Add(sock);

                            // The socket is recorded and its thread is started under the client
                            // lock, so CloseClientConnections sees each started thread in its
                            // list.
                            currentThreadManager.StartThread(Id, sock);
                        }
                    }
                }
            }
            catch (SocketException ex)
            {
                // A socket error is logged only when no stop was requested. During Stop it is the
                // expected result of closing the listen socket.
                if (false == m_StopRequested.WaitOne(0))
                {
                    m_Logger.Log(TraceModule.IONIX, ex);
                }
            }
            catch (ObjectDisposedException) { }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONIX, ex);
            }

            // Runs however the loop ends, so clients never outlive the listen thread.
            CloseClientConnections();
        }
        /// <summary>
        /// Reads frames from one client until the peer closes the connection, a stop is requested
        /// or the socket is closed from outside. Errors from socket shutdown or disposal end the
        /// thread quietly.
        /// </summary>
        private void ClientThread(object data)
        {

            Socket sock = data as Socket;

            byte[] buff = new byte[128];

            // Initialize buffer
            int buffIdx = 0;
            for (int i = 0; i < 128; ++i)
            {
                buff[i] = (byte)i;
            }

            try
            {
                while (false == m_StopRequested.WaitOne(0))
                {
                    // Each new read appends after bytes left from a partial frame, and at most the
                    // free space remaining in the 128-byte buffer is read.
                    int nbrRecvBytes = sock.Receive(buff, buffIdx, (buff.Length - buffIdx), SocketFlags.None);
                    if (0 < nbrRecvBytes)
                    {
                        buffIdx += nbrRecvBytes;

                        int parseSize;
                        do
                        {
                            SpsMessage msg = null;
                            // Parsing repeats until nothing more is consumed, so several frames
                            // that arrive in one read are all handled.
                            parseSize = SpsMessage.TryParse(buff, buffIdx, out msg);


                            if (0 < parseSize)
                            {
                                // Unconsumed bytes are moved to the front. For example, with 20
                                // bytes held and 12 parsed, the last 8 bytes move to index 0 and
                                // buffIdx becomes 8.
                                Array.Copy(buff, parseSize, buff, 0, (buffIdx - parseSize));
                                buffIdx -= parseSize;
                            }

                            if (null != msg)
                            {
                                // Every subscriber is invoked, but only the last handler's return
                                // value is used as the reply; a null reply sends nothing.
                                SpsMessage reply = MessageReceived?.Invoke(msg);
                                if (reply != null)
                                {
                                    // The reply is turned into its byte frame by SpsMessage's
                                    // implicit conversion to byte[].
                                    sock.Send(reply);
                                }

                            }
                        } while (0 < parseSize);
                    }
                    else
                    {
                        // Receive returning 0 means the peer has closed its side, so the loop ends
                        // and the socket is shut down.
                        break;
                    }
                }
                sock.Shutdown(SocketShutdown.Both);
                sock.Close();
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONIX, ex);
            }

        }

        /// <summary>
        /// Shuts down every recorded client socket first, which unblocks their Receive calls, and
        /// then stops each client thread. Every error is swallowed so that one bad socket or thread
        /// cannot stop the cleanup of the others.
        /// </summary>
        public void CloseClientConnections()
        {
            try
            {
                foreach (Socket sock in m_ClientSockets)
                {
                    try
                    {
                        sock.Shutdown(SocketShutdown.Both);
                        sock.Close();
                    }
                    catch { }
                }

                lock (m_ClientThreadAccess)
                {

                    IThreadManager currentThreadManager = ThreadManager.GetInstance();

                    while (0 < m_ClientThreads.Count)
                    {
                        int threadId = m_ClientThreads[0];
                        m_ClientThreads.Remove(threadId);
                        // Ids are removed before each stop, so the loop always moves forward,
                        // giving each thread up to 5000 units of timeout.
                        currentThreadManager.StopThread(threadId, 5000);
                    }
                }
            }
            catch { }
        }


        #endregion
    }
}
