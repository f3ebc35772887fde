// Stand-in for the embedded web-server library: the answer to a request, written to its connection.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Ion.Framework.Http;

namespace HttpServer
{
    /// <summary>
    /// Writes the answer to a request on its connection: with a Content-Length when it is known
    /// before the headers go out, chunked when Chunked is set, else delimited by the end of the
    /// connection.
    /// </summary>
    internal class HttpResponse : IHttpResponse
    {
        private const int c_CopyBufferSize = 0x10000;

        private readonly HttpClientContext m_Context;
        private readonly Stream m_Stream;
        private readonly bool m_HeadOnly;
        private readonly bool m_RequestKeepAlive;
        private readonly bool m_WriteHeaders;
        private readonly NameValueCollection m_Headers = new NameValueCollection();
        private readonly MemoryStream m_Body = new MemoryStream();
        private readonly object m_Lock = new object();
        private bool m_HeadersSent;
        private bool m_Sent;
        private bool m_ChunkedOutput;
        private bool m_NoBody;
        private bool m_CloseConnection;

        /// <param name="context">The connection.</param>
        /// <param name="stream">The stream the response is written to.</param>
        /// <param name="request">The request answered.</param>
        /// <param name="writeHeaders">False for an in-process request, whose caller receives the
        /// body only.</param>
        internal HttpResponse(HttpClientContext context, Stream stream, HttpRequest request, bool writeHeaders)
        {
            m_Context = context;
            m_Stream = stream;
            m_HeadOnly = string.Equals(request.Method, "HEAD", StringComparison.OrdinalIgnoreCase);
            m_RequestKeepAlive = request.KeepAlive;
            m_WriteHeaders = writeHeaders;
        }

        #region IHttpResponse

        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

        public string ContentType { get; set; } = "text/html";

        public long ContentLength { get; set; } = -1;

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public int KeepAlive { get; set; } = 60;

        public bool Chunked { get; set; }

        public Stream Body
        {
            get { return m_Body; }
        }

        public Stream ResponseStream
        {
            get { return m_Stream; }
        }

        public bool Sent
        {
            get { return m_Sent; }
        }

        public bool IsConnected
        {
            get { return m_Context.IsConnected; }
        }

        public void AddHeader(string name, string value)
        {
            m_Headers[name] = value;
        }

        public void SendHeaders()
        {
            lock (m_Lock)
            {
                if (m_HeadersSent)
                {
                    return;
                }

                int code = (int)Status;
                m_NoBody = m_HeadOnly || code < 200 || code == 204 || code == 304;

                string length = m_Headers["Content-Length"];
                if (length == null && ContentLength >= 0)
                {
                    length = ContentLength.ToString(CultureInfo.InvariantCulture);
                }

                m_ChunkedOutput = length == null && Chunked && !m_NoBody && m_WriteHeaders;
                if (length == null && !m_ChunkedOutput && !m_NoBody)
                {
                    // Nothing else tells the client where the body ends.
                    m_CloseConnection = true;
                }
                if (!m_RequestKeepAlive || KeepAlive <= 0)
                {
                    m_CloseConnection = true;
                }

                m_HeadersSent = true;
                if (!m_WriteHeaders)
                {
                    return;
                }

                StringBuilder head = new StringBuilder();
                head.Append("HTTP/1.1 ").Append(code.ToString(CultureInfo.InvariantCulture)).Append(' ').Append(GetReason(Status)).Append("\r\n");
                head.Append("Date: ").Append(DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture)).Append("\r\n");
                if (ContentType != null && m_Headers["Content-Type"] == null)
                {
                    head.Append("Content-Type: ").Append(ContentType).Append("\r\n");
                }
                if (length != null && m_Headers["Content-Length"] == null)
                {
                    head.Append("Content-Length: ").Append(length).Append("\r\n");
                }
                if (m_ChunkedOutput)
                {
                    head.Append("Transfer-Encoding: chunked\r\n");
                }
                if (m_CloseConnection)
                {
                    head.Append("Connection: close\r\n");
                }
                else
                {
                    head.Append("Connection: keep-alive\r\n");
                    head.Append("Keep-Alive: timeout=").Append(KeepAlive.ToString(CultureInfo.InvariantCulture)).Append("\r\n");
                }
                foreach (string name in m_Headers.AllKeys)
                {
                    foreach (string value in m_Headers.GetValues(name))
                    {
                        head.Append(name).Append(": ").Append(value).Append("\r\n");
                    }
                }
                head.Append("\r\n");

                byte[] bytes = Encoding.ASCII.GetBytes(head.ToString());
                m_Stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void SendBody(byte[] buffer)
        {
            SendBody(buffer, 0, buffer.Length);
        }

        public void SendBody(byte[] buffer, int offset, int count)
        {
            lock (m_Lock)
            {
                SendHeaders();
                WriteBody(buffer, offset, count);
            }
        }

        public void SendBody(string text)
        {
            SendBody(Encoding.GetBytes(text));
        }

        public void SendBody(Stream stream)
        {
            lock (m_Lock)
            {
                SendHeaders();
                CopyBody(stream);
            }
        }

        public void Send()
        {
            lock (m_Lock)
            {
                if (m_Sent)
                {
                    return;
                }

                if (!m_HeadersSent && ContentLength < 0 && !Chunked && m_Headers["Content-Length"] == null)
                {
                    ContentLength = m_Body.Length;
                }
                SendHeaders();
                WriteBody(m_Body.GetBuffer(), 0, (int)m_Body.Length);
                End();
            }
        }

        public void Send(string text)
        {
            lock (m_Lock)
            {
                byte[] bytes = Encoding.GetBytes(text);
                m_Body.Write(bytes, 0, bytes.Length);
                Send();
            }
        }

        public void SendMultipart(string header, string payloadPath, string footer)
        {
            using (FileStream file = new FileStream(payloadPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                SendMultipart(header, file, footer);
            }
        }

        public void SendMultipart(string header, Stream payload, string footer)
        {
            lock (m_Lock)
            {
                byte[] headerBytes = Encoding.GetBytes(header ?? string.Empty);
                byte[] footerBytes = Encoding.GetBytes(footer ?? string.Empty);
                if (!m_HeadersSent && ContentLength < 0 && !Chunked && payload != null && payload.CanSeek)
                {
                    ContentLength = headerBytes.Length + (payload.Length - payload.Position) + footerBytes.Length;
                }
                SendHeaders();
                WriteBody(headerBytes, 0, headerBytes.Length);
                if (payload != null)
                {
                    CopyBody(payload);
                }
                WriteBody(footerBytes, 0, footerBytes.Length);
                End();
            }
        }

        public void WriteFile(string path)
        {
            lock (m_Lock)
            {
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (!m_HeadersSent && ContentLength < 0 && !Chunked)
                    {
                        ContentLength = file.Length;
                    }
                    SendHeaders();
                    CopyBody(file);
                }
                End();
            }
        }

        public void Redirect(Uri uri, bool terminateConnection)
        {
            lock (m_Lock)
            {
                Status = HttpStatusCode.Found;
                AddHeader("Location", uri.AbsoluteUri);
                if (terminateConnection)
                {
                    m_CloseConnection = true;
                }
                Send();
            }
        }

        public void Disconnect()
        {
            m_Context.Close();
        }

        #endregion

        /// <summary>
        /// Adds a header line, beside those of the same name.
        /// </summary>
        internal void AppendHeader(string name, string value)
        {
            m_Headers.Add(name, value);
        }

        /// <summary>
        /// Whether the headers are out.
        /// </summary>
        internal bool HeadersSent
        {
            get { return m_HeadersSent; }
        }

        /// <summary>
        /// Whether the connection must close once the response is complete.
        /// </summary>
        internal bool CloseConnection
        {
            get { return m_CloseConnection; }
        }

        /// <summary>
        /// Ends the response once the modules are done with it: what was not sent yet is sent.
        /// </summary>
        internal void Complete()
        {
            lock (m_Lock)
            {
                if (m_Sent)
                {
                    return;
                }

                if (!m_HeadersSent)
                {
                    Send();
                }
                else
                {
                    End();
                }
            }
        }

        /// <summary>
        /// Ends the response with an error page, when nothing of it is out yet.
        /// </summary>
        internal void SendError(HttpStatusCode status, string message)
        {
            lock (m_Lock)
            {
                if (m_HeadersSent)
                {
                    m_CloseConnection = true;
                    return;
                }

                Status = status;
                ContentType = "application/xml; charset=utf-8";
                ContentLength = -1;
                Chunked = false;
                Encoding = Encoding.UTF8;
                m_Body.SetLength(0);
                Send(Representations.Integrators.Xml.XmlErrorRepresentation.Create(status, message));
            }
        }

        private void WriteBody(byte[] buffer, int offset, int count)
        {
            if (m_NoBody || count <= 0)
            {
                return;
            }

            if (m_ChunkedOutput)
            {
                byte[] size = Encoding.ASCII.GetBytes(count.ToString("X", CultureInfo.InvariantCulture) + "\r\n");
                m_Stream.Write(size, 0, size.Length);
                m_Stream.Write(buffer, offset, count);
                m_Stream.Write(s_CrLf, 0, s_CrLf.Length);
            }
            else
            {
                m_Stream.Write(buffer, offset, count);
            }
        }

        private void CopyBody(Stream stream)
        {
            byte[] buffer = new byte[c_CopyBufferSize];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                WriteBody(buffer, 0, read);
            }
        }

        private void End()
        {
            if (m_ChunkedOutput)
            {
                byte[] last = Encoding.ASCII.GetBytes("0\r\n\r\n");
                m_Stream.Write(last, 0, last.Length);
            }
            m_Stream.Flush();
            m_Sent = true;
        }

        /// <summary>
        /// The reason phrase of a status: its name with spaces between the words, "Not Found".
        /// </summary>
        private static string GetReason(HttpStatusCode status)
        {
            switch ((int)status)
            {
                // Names that HttpStatusCode gives two members.
                case 300: return "Multiple Choices";
                case 301: return "Moved Permanently";
                case 302: return "Found";
                case 303: return "See Other";
                case 307: return "Temporary Redirect";
            }

            string name = status.ToString();
            StringBuilder reason = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                {
                    reason.Append(' ');
                }
                reason.Append(name[i]);
            }
            return reason.ToString();
        }

        private static readonly byte[] s_CrLf = { (byte)'\r', (byte)'\n' };
    }
}
