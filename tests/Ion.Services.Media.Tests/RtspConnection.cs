/*
 * Speaks RTSP 1.0 over a loopback TCP connection. Send writes a request with the next CSeq, then
 * blocks in Read until the answer's headers and its Content-Length body have arrived. Any answer
 * with a WWW-Authenticate header stores its realm and nonce and resets the nonce count. From then
 * on, once Login has set a user, each request carries a SHA-256 Digest Authorization. After PLAY,
 * ReadInterleaved takes the framed packets off the same stream, and both readers rely on ReadBytes
 * to collect exact lengths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Ion.Framework.Http.Authentication;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// An RTSP client connection (RFC 2326) as a player opens it: requests with a CSeq, answers
    /// read up to the end of their headers and body, and the Digest answer (RFC 7616, SHA-256) to
    /// the server's challenge once it has sent one, and the packets interleaved after PLAY.
    /// </summary>
    public sealed class RtspConnection : IDisposable
    {
        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        /// <summary>
        /// Pre-incremented in Send, so the first request carries CSeq 1.
        /// </summary>
        private int m_CSeq;
        private string m_Realm;
        private string m_Nonce;
        /// <summary>
        /// Reset to 0 by each new challenge, so the first authorized request after it sends
        /// nc=00000001.
        /// </summary>
        private int m_NonceCount;
        private string m_User;
        private string m_Password;

        public RtspConnection(int port)
        {
            m_Client = new TcpClient("127.0.0.1", port);
            // Ten seconds, so a silent server fails the read instead of blocking the test.
            m_Client.ReceiveTimeout = 10000;
            m_Stream = m_Client.GetStream();
        }

        public void Dispose()
        {
            m_Client.Close();
        }

        /// <summary>
        /// Later requests carry a Digest answer for this user, once a challenge was received.
        /// </summary>
        public void Login(string user, string password)
        {
            m_User = user;
            m_Password = password;
        }

        public RtspAnswer Send(string method, string url, params string[] headers)
        {
            StringBuilder request = new StringBuilder();
            request.AppendFormat("{0} {1} RTSP/1.0\r\nCSeq: {2}\r\n", method, url, ++m_CSeq);
            // The request that draws the challenge goes out without Authorization; the caller has
            // to send it again to be answered with credentials.
            if (m_User != null && m_Nonce != null)
            {
                // Eight lowercase hex digits: the third request after a challenge sends 00000003.
                string nc = (++m_NonceCount).ToString("x8");
                string response = DigestAuthenticationHelper.Encrypt(m_Realm, m_User, m_Password, method, url, "auth", m_Nonce, nc, "0a4f113b", DigestAlgorithm.SHA256);
                request.AppendFormat("Authorization: Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\", qop=auth, nc={4}, cnonce=\"0a4f113b\", response=\"{5}\", algorithm=SHA-256\r\n",
                    m_User, m_Realm, m_Nonce, url, nc, response);
            }
            foreach (string header in headers)
            {
                request.Append(header).Append("\r\n");
            }
            request.Append("\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(request.ToString());
            m_Stream.Write(bytes, 0, bytes.Length);

            // A challenge in any answer replaces the stored nonce, and the next request answers
            // the new one.
            RtspAnswer answer = Read();
            string challenge = answer.Header("WWW-Authenticate");
            if (challenge != null)
            {
                m_Realm = Regex.Match(challenge, "realm=\"([^\"]*)\"").Groups[1].Value;
                m_Nonce = Regex.Match(challenge, "nonce=\"([^\"]*)\"").Groups[1].Value;
                m_NonceCount = 0;
            }
            return answer;
        }

        private RtspAnswer Read()
        {
            StringBuilder head = new StringBuilder();
            // Reading one byte at a time stops exactly at the blank line, so no byte of the body
            // or of a following interleaved packet is consumed here.
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = m_Stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException("The server closed the connection.");
                }
                head.Append((char)b);
            }

            RtspAnswer answer = new RtspAnswer();
            string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The status is the second space-separated token: "RTSP/1.0 401 Unauthorized" gives
            // 401.
            answer.Status = int.Parse(lines[0].Split(' ')[1]);
            for (int i = 1; i < lines.Length; i++)
            {
                // Splitting at the first colon keeps values that contain colons, such as URLs,
                // whole.
                int colon = lines[i].IndexOf(':');
                answer.Headers.Add(new KeyValuePair<string, string>(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim()));
            }

            // Without a Content-Length header the body is empty.
            answer.Body = Encoding.ASCII.GetString(ReadBytes(Convert.ToInt32(answer.Header("Content-Length") ?? "0")));
            return answer;
        }

        /// <summary>
        /// The next packet interleaved on the connection after PLAY (RFC 2326 10.12: '$', the
        /// channel, the length) and its channel.
        /// </summary>
        public byte[] ReadInterleaved(out int channel)
        {
            byte[] head = ReadBytes(4);
            if (head[0] != '$')
            {
                throw new InvalidDataException("No interleaved packet.");
            }
            channel = head[1];
            // The length is a big-endian 16-bit value: 0x05 0xDC reads 1500 bytes.
            return ReadBytes((head[2] << 8) | head[3]);
        }

        private byte[] ReadBytes(int length)
        {
            byte[] bytes = new byte[length];
            // Stream.Read may return fewer bytes than asked, so the loop continues until length
            // bytes are in, and a closed stream ends it with an exception.
            for (int read = 0; read < length;)
            {
                int n = m_Stream.Read(bytes, read, length - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException("The server closed the connection.");
                }
                read += n;
            }
            return bytes;
        }
    }

    public sealed class RtspAnswer
    {
        public int Status { get; set; }

        public List<KeyValuePair<string, string>> Headers { get; } = new List<KeyValuePair<string, string>>();

        public string Body { get; set; }

        /// <summary>
        /// The name is compared ignoring case, and the first matching header wins. An absent header
        /// gives null.
        /// </summary>
        public string Header(string name)
        {
            foreach (KeyValuePair<string, string> header in Headers)
            {
                if (string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    return header.Value;
                }
            }
            return null;
        }
    }
}
