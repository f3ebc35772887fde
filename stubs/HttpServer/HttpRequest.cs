// Stand-in for the embedded web-server library: an HTTP/1.1 request as the server parses it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Principal;
using HttpServer.Exceptions;
using Ion.Framework.Http;

namespace HttpServer
{
    /// <summary>
    /// A request read from a connection: request line, headers and body, with its URI, query
    /// string and decoded form.
    /// </summary>
    internal class HttpRequest : IHttpRequest
    {
        private readonly NameValueCollection m_Headers;
        private readonly string m_HttpVersion;
        private readonly string m_RawTarget;
        private readonly bool m_Secure;
        private Uri m_Uri;
        private string[] m_UriParts;
        private HttpForm m_QueryString;

        private HttpRequest(string method, string rawTarget, string httpVersion, NameValueCollection headers, Uri uri, bool secure)
        {
            Method = method;
            m_RawTarget = rawTarget;
            m_HttpVersion = httpVersion;
            m_Headers = headers;
            m_Secure = secure;
            Uri = uri;

            ContentType = headers["Content-Type"];
            string accept = headers["Accept"];
            if (accept != null)
            {
                List<string> types = new List<string>();
                foreach (string item in accept.Split(','))
                {
                    string type = item.Split(';')[0].Trim();
                    if (type.Length > 0)
                    {
                        types.Add(type);
                    }
                }
                AcceptTypes = types;
            }
        }

        #region IHttpRequest

        public Uri Uri
        {
            get { return m_Uri; }
            set
            {
                m_Uri = value;
                m_UriParts = value.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                m_QueryString = ParseQuery(value.Query);
            }
        }

        public string[] UriParts
        {
            get { return m_UriParts; }
        }

        public string Method { get; set; }

        public NameValueCollection Headers
        {
            get { return m_Headers; }
        }

        public void AddHeader(string name, string value)
        {
            m_Headers[name] = value;
        }

        public IList<string> AcceptTypes { get; private set; }

        public bool Secure
        {
            get { return m_Secure; }
        }

        public string ContentType { get; set; }

        public int ContentLength { get; set; }

        public Stream Body { get; set; }

        public bool BodyIsComplete { get; internal set; }

        public bool AuthenticationRequired { get; set; } = true;

        public IPrincipal Principal { get; internal set; }

        public IHttpInput QueryString
        {
            get { return m_QueryString; }
        }

        public HttpForm Form { get; internal set; } = HttpForm.EmptyForm;

        #endregion

        /// <summary>
        /// The version of the request line, for example "HTTP/1.1".
        /// </summary>
        internal string HttpVersion
        {
            get { return m_HttpVersion; }
        }

        /// <summary>
        /// The target of the request line as the client sent it.
        /// </summary>
        internal string RawTarget
        {
            get { return m_RawTarget; }
        }

        /// <summary>
        /// Whether the client keeps the connection for another request.
        /// </summary>
        internal bool KeepAlive
        {
            get
            {
                string connection = m_Headers["Connection"] ?? string.Empty;
                if (m_HttpVersion == "HTTP/1.0")
                {
                    return connection.IndexOf("keep-alive", StringComparison.OrdinalIgnoreCase) >= 0;
                }
                return connection.IndexOf("close", StringComparison.OrdinalIgnoreCase) < 0;
            }
        }

        /// <summary>
        /// Parses the request line and the headers (the head, without its empty last line).
        /// </summary>
        /// <param name="head">The head as received.</param>
        /// <param name="secure">Whether the connection is HTTPS.</param>
        /// <param name="defaultHost">Host of the URI when the request has no Host header.</param>
        internal static HttpRequest Parse(string head, bool secure, string defaultHost)
        {
            string[] lines = head.Replace("\r\n", "\n").Split('\n');
            string[] requestLine = lines[0].Split(' ');
            if (requestLine.Length != 3 || requestLine[0].Length == 0 || !requestLine[2].StartsWith("HTTP/", StringComparison.Ordinal))
            {
                throw new BadRequestException("Invalid request line.");
            }

            NameValueCollection headers = new NameValueCollection();
            string lastName = null;
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Length == 0)
                {
                    continue;
                }

                if ((line[0] == ' ' || line[0] == '\t') && lastName != null)
                {
                    // A folded line continues the value of the previous header.
                    headers[lastName] = headers[lastName] + " " + line.Trim();
                    continue;
                }

                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    throw new BadRequestException("Invalid header line.");
                }

                lastName = line.Substring(0, colon).Trim();
                headers.Add(lastName, line.Substring(colon + 1).Trim());
            }

            string target = requestLine[1];
            string host = headers["Host"];
            if (string.IsNullOrEmpty(host))
            {
                host = defaultHost;
            }

            string uriText;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                uriText = target;
            }
            else
            {
                uriText = (secure ? "https://" : "http://") + host + (target == "*" ? "/" : target);
            }

            Uri uri;
            if (!Uri.TryCreate(uriText, UriKind.Absolute, out uri))
            {
                throw new BadRequestException("Invalid request target.");
            }

            HttpRequest request = new HttpRequest(requestLine[0], target, requestLine[2], headers, uri, secure);

            string length = headers["Content-Length"];
            if (length != null)
            {
                int contentLength;
                if (!int.TryParse(length, NumberStyles.None, CultureInfo.InvariantCulture, out contentLength))
                {
                    throw new BadRequestException("Invalid Content-Length.");
                }
                request.ContentLength = contentLength;
            }

            return request;
        }

        private static HttpForm ParseQuery(string query)
        {
            HttpForm form = new HttpForm();
            if (string.IsNullOrEmpty(query))
            {
                return form;
            }

            foreach (string pair in query.TrimStart('?').Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = pair.IndexOf('=');
                if (separator < 0)
                {
                    form.Add(WebUtility.UrlDecode(pair), string.Empty);
                }
                else
                {
                    form.Add(WebUtility.UrlDecode(pair.Substring(0, separator)), WebUtility.UrlDecode(pair.Substring(separator + 1)));
                }
            }
            return form;
        }
    }
}
