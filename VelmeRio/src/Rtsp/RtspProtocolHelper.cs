/*
 * Turns the client side of an RTSP 1.0 exchange into request text and folds each reply back into
 * state. Each Build…Request goes through BuildRequest, which records the method and URI, stamps
 * the next CSeq and adds an Authorization answering the last 401 challenge plus the current
 * session. ParseRtspResponse then reads the reply for that recorded method: it stores status,
 * session id and timeout, and on 200 it stores the SDP, the Transport parsed by RtspTransport, or
 * the new state. A 401 reply only stores its challenge, so the request must be rebuilt and resent
 * to carry credentials. Replies are matched to the last request built, not by CSeq, so each reply
 * must be parsed before the next request is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    /// <summary>
    /// Transport header of a SETUP reply (RFC 2326 12.39).
    /// </summary>
    public class RtspTransport
    {
        /// <summary>
        /// "multicast", "unicast", or "" when the server names neither.
        /// </summary>
        public string Cast { get; set; } = string.Empty;
        public IPAddressEx Destination { get; set; }
        public int RtpPort { get; set; }
        public int RtcpPort { get; set; }
        public int ClientRtpPort { get; set; }
        public int ClientRtcpPort { get; set; }
        public int ServerRtpPort { get; set; }
        public int ServerRtcpPort { get; set; }
        /// <summary>
        /// Stays -1 when the reply has no interleaved parameter.
        /// </summary>
        public int RtpChannel { get; set; } = -1;
        public int RtcpChannel { get; set; } = -1;

        /// <summary>
        /// Reads "RTP/AVP;multicast;destination=a;port=p-q", "...;client_port=p-q;server_port=r-s"
        /// or "RTP/AVP/TCP;interleaved=c-d".
        /// </summary>
        public static RtspTransport Parse(string header)
        {
            // Each ';'-separated part is trimmed and matched by lower-cased key. The leading
            // protocol token, such as "RTP/AVP/TCP", matches no case and is skipped, as are
            // unknown parameters.
            var transport = new RtspTransport();
            foreach (string part in header.Split(';').Select(p => p.Trim()))
            {
                // Splitting at the first '=' only keeps any later '=' inside the value. A bare
                // flag such as "unicast" gives a key with an empty value.
                string[] pair = part.Split(new[] { '=' }, 2);
                string key = pair[0].ToLowerInvariant();
                string value = pair.Length > 1 ? pair[1].Trim('"') : string.Empty;
                switch (key)
                {
                    case "multicast":
                    case "unicast":
                        transport.Cast = key;
                        break;
                    case "destination":
                        // Only a literal IP address is kept; a host name leaves Destination as it
                        // was.
                        if (System.Net.IPAddress.TryParse(value, out System.Net.IPAddress destination))
                        {
                            transport.Destination = new IPAddressEx(destination.GetAddressBytes());
                        }
                        break;
                    case "port":
                        // For example, "port=5000-5001" gives RtpPort 5000 and RtcpPort 5001, and
                        // "port=5000" gives 5000 and 5001.
                        ParseRange(value, out int rtp, out int rtcp);
                        transport.RtpPort = rtp;
                        transport.RtcpPort = rtcp;
                        break;
                    case "client_port":
                        ParseRange(value, out rtp, out rtcp);
                        transport.ClientRtpPort = rtp;
                        transport.ClientRtcpPort = rtcp;
                        break;
                    case "server_port":
                        ParseRange(value, out rtp, out rtcp);
                        transport.ServerRtpPort = rtp;
                        transport.ServerRtcpPort = rtcp;
                        break;
                    case "interleaved":
                        ParseRange(value, out rtp, out rtcp);
                        transport.RtpChannel = rtp;
                        transport.RtcpChannel = rtcp;
                        break;
                }
            }
            return transport;
        }

        /// <summary>
        /// "p-q" gives p and q; a single "p" gives p and p + 1.
        /// </summary>
        private static void ParseRange(string value, out int first, out int second)
        {
            // An empty or non-numeric first bound leaves first at 0, so "" yields 0 and 1.
            string[] bounds = value.Split('-');
            int.TryParse(bounds[0], out first);
            if (bounds.Length < 2 || !int.TryParse(bounds[1], out second))
            {
                second = first + 1;
            }
        }
    }

    /// <summary>
    /// Client side of the RTSP 1.0 dialogue (RFC 2326): builds OPTIONS, DESCRIBE, SETUP, PLAY and
    /// TEARDOWN requests with their CSeq, session and Basic or Digest authorization, and parses the
    /// replies, the SDP of DESCRIBE and the Transport of SETUP. <see cref="State"/> follows the
    /// replies: Ready, then SETUP after a SETUP, then Playing after a PLAY.
    /// </summary>
    public class RtspProtocolHelper
    {
        #region Constants

        private const string USER_AGENT = "VelmeRio";

        /// <summary>
        /// Session timeout in seconds when the server names none (RFC 2326 12.37).
        /// </summary>
        private const int DEFAULT_SESSION_TIMEOUT = 60;

        #endregion

        #region Members

        private string m_AuthScheme;
        private string m_AuthRealm;
        private string m_AuthNonce;
        private string m_AuthOpaque;
        private string m_AuthQop;
        private int m_AuthNonceCount;
        private string m_RequestUri;

        #endregion

        public RtspProtocolHelper()
        {
            // Reset sets every default, so a new helper starts Ready with CSeq 1.
            Reset();
        }

        #region Properties

        public string Server { get; set; }
        public uint Port { get; set; } = 554;
        public string Username { get; set; }
        public string Password { get; set; }
        public string UriPath { get; set; }

        public RtspState State { get; private set; }

        /// <summary>
        /// The method of the last request built.
        /// </summary>
        public RtspMethod LastRequest { get; private set; }

        /// <summary>
        /// The CSeq of the next request.
        /// </summary>
        public int CSeq { get; private set; }

        public int StatusCode { get; private set; }

        /// <summary>
        /// Status code and reason of the last reply, as "401 Unauthorized".
        /// </summary>
        public string StatusCodeDescription { get; private set; }

        public string SessionId { get; private set; }

        /// <summary>
        /// Session timeout in seconds.
        /// </summary>
        public int SessionTimeout { get; private set; }

        /// <summary>
        /// Content-Base (or Content-Location) of the DESCRIBE reply.
        /// </summary>
        public string ContentBase { get; private set; }

        public RtspSdp Sdp { get; private set; }

        public RtspTransport Transport { get; private set; }

        #endregion

        #region Public

        /// <summary>
        /// Forgets the session, the SDP and the credentials' challenge, and goes back to Ready.
        /// </summary>
        public void Reset()
        {
            State = RtspState.Ready;
            LastRequest = RtspMethod.Unknown;
            // The first request built after a reset carries CSeq 1.
            CSeq = 1;
            StatusCode = 0;
            StatusCodeDescription = string.Empty;
            SessionId = null;
            SessionTimeout = DEFAULT_SESSION_TIMEOUT;
            ContentBase = null;
            Sdp = new RtspSdp();
            Transport = new RtspTransport();
            m_AuthScheme = null;
            // With the scheme cleared, BuildAuthorization returns null until a new 401 challenge
            // is parsed. Realm, nonce, opaque and qop keep their old values but are not used
            // without a scheme.
            m_AuthNonceCount = 0;
        }

        public string BuildOptionsRequest(string uri)
        {
            return BuildRequest(RtspMethod.Options, "OPTIONS", uri, null);
        }

        public string BuildDescribeRequest(string uri)
        {
            // On a 200 reply to this request, ParseRtspResponse parses the body as SDP.
            return BuildRequest(RtspMethod.Describe, "DESCRIBE", uri, "Accept: application/sdp\r\n");
        }

        public string BuildSetupRequest(string controlUri, string transport)
        {
            return BuildRequest(RtspMethod.Setup, "SETUP", controlUri, "Transport: " + transport + "\r\n");
        }

        public string BuildPlayRequest(string uri)
        {
            // npt=0.000- asks for playback from the start with no end point.
            return BuildRequest(RtspMethod.Play, "PLAY", uri, "Range: npt=0.000-\r\n");
        }

        public string BuildTeardownRequest(string uri, string sessionId)
        {
            // A given sessionId is sent in place of the stored SessionId. When it is null, the
            // stored one is used.
            return BuildRequest(RtspMethod.Teardown, "TEARDOWN", uri, null, sessionId);
        }

        /// <summary>
        /// Transport of a UDP SETUP: multicast to a group when one is given, else unicast to
        /// the local ports.
        /// </summary>
        public string BuildTransportString(IPAddressEx multicastGroup, int rtpPort, int rtcpPort)
        {
            // Example: with no group, ports 5000 and 5001 give
            // "RTP/AVP;unicast;client_port=5000-5001".
            return multicastGroup != null
                ? string.Format(CultureInfo.InvariantCulture, "RTP/AVP;multicast;destination={0};port={1}-{2}", multicastGroup, rtpPort, rtcpPort)
                : string.Format(CultureInfo.InvariantCulture, "RTP/AVP;unicast;client_port={0}-{1}", rtpPort, rtcpPort);
        }

        /// <summary>
        /// Transport of an interleaved (RTSP over TCP) SETUP.
        /// </summary>
        public string BuildTransportString(int rtpChannel, int rtcpChannel)
        {
            return string.Format(CultureInfo.InvariantCulture, "RTP/AVP/TCP;unicast;interleaved={0}-{1}", rtpChannel, rtcpChannel);
        }

        /// <summary>
        /// Parses one whole reply. Returns false when it is not an RTSP reply.
        /// </summary>
        public bool ParseRtspResponse(byte[] buffer, int offset, int length)
        {
            if (buffer == null || length <= 0)
            {
                return false;
            }

            // The header and body split at the first blank line. With no blank line, the whole
            // text is treated as header and the body is empty.
            string text = Encoding.UTF8.GetString(buffer, offset, length);
            int headerEnd = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = headerEnd >= 0 ? text.Substring(0, headerEnd) : text;
            string body = headerEnd >= 0 ? text.Substring(headerEnd + 4) : string.Empty;

            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The status line is split into at most three fields. "RTSP/1.0 401 Unauthorized"
            // gives code 401 and reason "Unauthorized", and the reason may hold spaces.
            string[] status = lines[0].Split(new[] { ' ' }, 3);
            if (status.Length < 2 || !status[0].StartsWith("RTSP/", StringComparison.Ordinal) || !int.TryParse(status[1], out int statusCode))
            {
                return false;
            }

            StatusCode = statusCode;
            StatusCodeDescription = statusCode + (status.Length > 2 ? " " + status[2] : string.Empty);

            // Header names match without regard to case. Lines without a colon after at least one
            // character are ignored. For a repeated header the last value wins, except that a
            // Digest challenge is kept.
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    string name = line.Substring(0, colon).Trim();
                    string value = line.Substring(colon + 1).Trim();
                    // Of several challenges, Digest is kept over Basic.
                    if (headers.TryGetValue(name, out string existing) && name.Equals("WWW-Authenticate", StringComparison.OrdinalIgnoreCase) &&
                        existing.StartsWith("Digest", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    headers[name] = value;
                }
            }

            // A 401 with a challenge only stores it and returns at once, so its Session header and
            // the state are not touched.
            if (statusCode == 401 && headers.TryGetValue("WWW-Authenticate", out string challenge))
            {
                ParseChallenge(challenge);
                return true;
            }

            // Example: "Session: 12345678;timeout=30" sets SessionId "12345678" and SessionTimeout
            // 30. A missing, zero or non-numeric timeout keeps the current value.
            if (headers.TryGetValue("Session", out string session))
            {
                string[] parts = session.Split(';');
                SessionId = parts[0].Trim();
                foreach (string part in parts.Skip(1))
                {
                    string[] pair = part.Split('=');
                    if (pair.Length == 2 && pair[0].Trim().Equals("timeout", StringComparison.OrdinalIgnoreCase) &&
                        int.TryParse(pair[1].Trim(), out int timeout) && timeout > 0)
                    {
                        SessionTimeout = timeout;
                    }
                }
            }

            // Non-200 replies update status and session only. The state, SDP and Transport stay
            // unchanged.
            if (statusCode != 200)
            {
                return true;
            }

            // The reply is interpreted by the method of the last request built, so it must belong
            // to that request.
            switch (LastRequest)
            {
                case RtspMethod.Describe:
                    if (headers.TryGetValue("Content-Base", out string contentBase) || headers.TryGetValue("Content-Location", out contentBase))
                    {
                        ContentBase = contentBase;
                    }
                    // Relative control URLs in the SDP are resolved against Content-Base, else
                    // Content-Location, else the URI of the DESCRIBE itself. A reply without
                    // either header keeps any earlier ContentBase.
                    Sdp = RtspSdp.Parse(body, ContentBase ?? m_RequestUri);
                    break;

                case RtspMethod.Setup:
                    if (headers.TryGetValue("Transport", out string transport))
                    {
                        Transport = RtspTransport.Parse(transport);
                    }
                    // The state moves to SETUP even without a Transport header. In that case the
                    // earlier Transport is kept.
                    State = RtspState.SETUP;
                    break;

                case RtspMethod.Play:
                    State = RtspState.Playing;
                    break;

                case RtspMethod.Teardown:
                    // After a successful TEARDOWN, later requests carry no Session header unless
                    // one is passed in.
                    State = RtspState.Ready;
                    SessionId = null;
                    break;
            }
            return true;
        }

        #endregion

        #region Private

        private string BuildRequest(RtspMethod method, string methodName, string uri, string extraHeaders, string sessionId = null)
        {
            // These are recorded for ParseRtspResponse, which uses the method to interpret the
            // reply and the URI as the SDP base fallback.
            LastRequest = method;
            m_RequestUri = uri;

            var request = new StringBuilder();
            request.AppendFormat("{0} {1} RTSP/1.0\r\n", methodName, uri);
            // Post-increment: the request carries the current value and the CSeq property then
            // names the next one.
            request.AppendFormat(CultureInfo.InvariantCulture, "CSeq: {0}\r\n", CSeq++);
            // This is computed for every request, so with Digest and qop=auth each request
            // advances the nonce count.
            string authorization = BuildAuthorization(methodName, uri);
            if (authorization != null)
            {
                request.Append("Authorization: ").Append(authorization).Append("\r\n");
            }
            string session = sessionId ?? SessionId;
            // DESCRIBE never carries a session. Every other method carries one when a session is
            // known or passed in.
            if (!string.IsNullOrEmpty(session) && method != RtspMethod.Describe)
            {
                request.Append("Session: ").Append(session).Append("\r\n");
            }
            if (extraHeaders != null)
            {
                request.Append(extraHeaders);
            }
            request.Append("User-Agent: ").Append(USER_AGENT).Append("\r\n\r\n");
            return request.ToString();
        }

        private void ParseChallenge(string challenge)
        {
            int space = challenge.IndexOf(' ');
            // The scheme is the first word of the challenge, or the whole challenge when it has no
            // space.
            m_AuthScheme = (space > 0 ? challenge.Substring(0, space) : challenge).Trim();
            m_AuthRealm = GetChallengeParameter(challenge, "realm");
            m_AuthNonce = GetChallengeParameter(challenge, "nonce");
            m_AuthOpaque = GetChallengeParameter(challenge, "opaque");
            m_AuthQop = GetChallengeParameter(challenge, "qop");
            // The count restarts, so the first request answering this challenge sends nc=00000001.
            m_AuthNonceCount = 0;
        }

        private static string GetChallengeParameter(string challenge, string name)
        {
            int index = 0;
            // Example: for Digest realm="cam", nonce="abc", qop="auth", asking for "realm" finds
            // it after a space and returns cam. A match not at a parameter start skips past the
            // name and searches again.
            while ((index = challenge.IndexOf(name + "=", index, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                // The name must start a parameter, so "nonce" does not match inside "cnonce".
                if (index == 0 || challenge[index - 1] == ' ' || challenge[index - 1] == ',')
                {
                    int start = index + name.Length + 1;
                    // Quoted values run to the next quote. A missing closing quote yields null.
                    if (start < challenge.Length && challenge[start] == '"')
                    {
                        int end = challenge.IndexOf('"', start + 1);
                        return end > start ? challenge.Substring(start + 1, end - start - 1) : null;
                    }
                    int stop = challenge.IndexOf(',', start);
                    // Unquoted values run to the next comma, or to the end, and are trimmed.
                    return (stop > 0 ? challenge.Substring(start, stop - start) : challenge.Substring(start)).Trim();
                }
                index += name.Length;
            }
            return null;
        }

        /// <summary>
        /// The Authorization header answering the last challenge; null before any or without a
        /// user.
        /// </summary>
        private string BuildAuthorization(string methodName, string uri)
        {
            // Credentials are sent only after a 401 challenge has been parsed and only when a user
            // name is set. Before that, requests go out without Authorization.
            if (m_AuthScheme == null || string.IsNullOrEmpty(Username))
            {
                return null;
            }

            if (m_AuthScheme.Equals("Basic", StringComparison.OrdinalIgnoreCase))
            {
                // Basic sends "user:password" in Base64 on every request, independent of realm or
                // nonce.
                return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + Password));
            }

            // Any scheme other than Basic is answered as Digest. HA1 hashes user, realm and
            // password, and HA2 hashes method and request URI, so HA2 changes per request.
            string ha1 = Md5(Username + ":" + m_AuthRealm + ":" + Password);
            string ha2 = Md5(methodName + ":" + uri);
            var header = new StringBuilder();
            header.AppendFormat("Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\"", Username, m_AuthRealm, m_AuthNonce, uri);
            // qop is honoured only when its comma-separated list holds the exact token "auth". For
            // example, "auth,auth-int" qualifies but "auth-int" alone falls back to the plain
            // response.
            if (!string.IsNullOrEmpty(m_AuthQop) && m_AuthQop.Split(',').Any(q => q.Trim() == "auth"))
            {
                // Eight lowercase hex digits, so the second request after a challenge sends
                // 00000002.
                string nonceCount = (++m_AuthNonceCount).ToString("x8", CultureInfo.InvariantCulture);
                // The client nonce is the first 16 hex characters of a fresh GUID, new for each
                // request.
                string clientNonce = Guid.NewGuid().ToString("N").Substring(0, 16);
                string response = Md5(ha1 + ":" + m_AuthNonce + ":" + nonceCount + ":" + clientNonce + ":auth:" + ha2);
                header.AppendFormat(", qop=auth, nc={0}, cnonce=\"{1}\", response=\"{2}\"", nonceCount, clientNonce, response);
            }
            else
            {
                // Without qop, the response hashes only HA1, the nonce and HA2.
                header.AppendFormat(", response=\"{0}\"", Md5(ha1 + ":" + m_AuthNonce + ":" + ha2));
            }
            if (!string.IsNullOrEmpty(m_AuthOpaque))
            {
                header.AppendFormat(", opaque=\"{0}\"", m_AuthOpaque);
            }
            return header.ToString();
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                // Each byte becomes two lowercase hex digits, giving a 32-character string.
                return string.Concat(hash.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }

        #endregion
    }
}
