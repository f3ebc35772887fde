// Stand-in for the modified websocket-sharp library: the event data and enumerations of a WebSocket.
using System;
using System.Text;

namespace WebSocketSharp
{
    /// <summary>
    /// The frame types of RFC 6455.
    /// </summary>
    public enum Opcode : byte
    {
        Cont = 0x0,
        Text = 0x1,
        Binary = 0x2,
        Close = 0x8,
        Ping = 0x9,
        Pong = 0xa
    }

    /// <summary>
    /// The states of a WebSocket connection.
    /// </summary>
    public enum WebSocketState : ushort
    {
        Connecting = 0,
        Open = 1,
        Closing = 2,
        Closed = 3
    }

    /// <summary>
    /// A message received: a text or binary message, whole.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private readonly Opcode m_Opcode;
        private readonly byte[] m_RawData;

        internal MessageEventArgs(Opcode opcode, byte[] rawData)
        {
            m_Opcode = opcode;
            m_RawData = rawData;
        }

        /// <summary>
        /// Text or Binary.
        /// </summary>
        public Opcode Type
        {
            get { return m_Opcode; }
        }

        /// <summary>
        /// The payload of the message.
        /// </summary>
        public byte[] RawData
        {
            get { return m_RawData; }
        }

        /// <summary>
        /// The payload of a text message, decoded as UTF-8.
        /// </summary>
        public string Data
        {
            get { return Encoding.UTF8.GetString(m_RawData); }
        }
    }

    /// <summary>
    /// The close of a connection: the status code and reason sent or received.
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        public CloseEventArgs()
            : this(1005, string.Empty)
        {
        }

        public CloseEventArgs(ushort code, string reason)
        {
            Code = code;
            Reason = reason ?? string.Empty;
        }

        /// <summary>
        /// The status code; 1005 when none was given.
        /// </summary>
        public ushort Code { get; private set; }

        public string Reason { get; private set; }

        /// <summary>
        /// Whether the close handshake completed.
        /// </summary>
        public bool WasClean { get; internal set; }
    }

    /// <summary>
    /// An error of a connection, such as an exception of a message handler.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; private set; }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// Takes over the frames a WebSocket sends (WebSocket.StreamRedirect): each frame, complete
    /// with its header, is handed to Send instead of being written to the connection, so that
    /// another writer of the connection (a native media session) keeps the frames whole.
    /// </summary>
    public interface IStreamRedirect
    {
        void Send(byte[] data);
    }

    /// <summary>
    /// The log of a context; the web services pass none.
    /// </summary>
    public class Logger
    {
    }
}
