// Stand-in for the modified websocket-sharp library: the request of a WebSocket connection, as the
// services see it.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace WebSocketSharp.Net.WebSockets
{
    /// <summary>
    /// The opening request of a WebSocket connection and the WebSocket it became.
    /// </summary>
    public abstract class WebSocketContext
    {
        private const string c_Guid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private NameValueCollection m_QueryString;

        /// <summary>
        /// The headers of the opening request (names compared without case).
        /// </summary>
        public abstract NameValueCollection Headers { get; }

        /// <summary>
        /// The URI of the request: ws:// or wss://, the Host header, the request target.
        /// </summary>
        public abstract Uri RequestUri { get; }

        public abstract bool IsSecureConnection { get; }

        /// <summary>
        /// The socket of the connection.
        /// </summary>
        public abstract Socket ClientSocket { get; }

        /// <summary>
        /// The end point of the client.
        /// </summary>
        public abstract IPEndPoint UserEndPoint { get; }

        public abstract WebSocket WebSocket { get; }

        internal abstract string HttpMethod { get; }

        /// <summary>
        /// The parameters of the query of the request, decoded.
        /// </summary>
        public NameValueCollection QueryString
        {
            get
            {
                if (m_QueryString == null)
                {
                    m_QueryString = ParseQuery(RequestUri != null ? RequestUri.Query : string.Empty);
                }
                return m_QueryString;
            }
        }

        /// <summary>
        /// Answers the request with an HTTP error and closes the connection.
        /// </summary>
        public abstract void Close(HttpStatusCode code);

        /// <summary>
        /// The Sec-WebSocket-Accept value of a Sec-WebSocket-Key (RFC 6455 4.2.2).
        /// </summary>
        internal static string CreateAcceptKey(string key)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + c_Guid)));
            }
        }

        private static NameValueCollection ParseQuery(string query)
        {
            NameValueCollection result = new NameValueCollection();
            if (string.IsNullOrEmpty(query))
            {
                return result;
            }

            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int equal = pair.IndexOf('=');
                string name = equal >= 0 ? pair.Substring(0, equal) : pair;
                string value = equal >= 0 ? pair.Substring(equal + 1) : string.Empty;
                result.Add(Decode(name), Decode(value));
            }
            return result;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }
}
