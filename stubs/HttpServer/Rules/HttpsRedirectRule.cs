// Stand-in for the embedded web-server library: the rule that sends plain HTTP clients to HTTPS.
using System;
using System.Globalization;
using Ion.Framework.Http;

namespace HttpServer.Rules
{
    /// <summary>
    /// Redirects the requests that come to the plain HTTP port to the same URI on the HTTPS port.
    /// </summary>
    public class HttpsRedirectRule : IRule
    {
        private readonly int m_HttpPort;
        private readonly int m_HttpsPort;

        public HttpsRedirectRule(int httpPort, int httpsPort)
        {
            m_HttpPort = httpPort;
            m_HttpsPort = httpsPort;
        }

        public bool Process(IHttpRequest request, IHttpResponse response)
        {
            if (request.Secure || request.Headers["listener_port"] != m_HttpPort.ToString(CultureInfo.InvariantCulture))
            {
                return false;
            }

            UriBuilder target = new UriBuilder(request.Uri) { Scheme = Uri.UriSchemeHttps, Port = m_HttpsPort };
            response.Redirect(target.Uri, false);
            return true;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "http:{0} -> https:{1}", m_HttpPort, m_HttpsPort);
        }
    }
}
