/*
 * Holds the fixed text the RTSP code sends and matches: composite-format templates for every RTSP
 * reply, SDP session templates and tokens, header and challenge parameter names, and configuration
 * keys. Each reply template takes the request's CSeq as {0}, so every response echoes the sequence
 * number it answers. MediaSession.GenerateSdpDescription fills Sdp.SessionFmt and picks the
 * Sdp.Network token from the server address family. The nested classes only group names; none of
 * them holds state or needs calls in any order.
 */
using System;

namespace Ion.Services.Media.Rtsp {
    /// <summary>
    /// No instances are created from this type; only SessionTimeoutInMs sits at the outer level and
    /// everything else hangs off the nested classes.
    /// </summary>
    public class Constants {

        /// <summary>
        /// Time a tunnelled session waits for its POST channel before it closes: the default RTSP
        /// session timeout (30 s).
        /// </summary>
        internal const int SessionTimeoutInMs = 30000;

        // RTSP Constants
        internal class Rtsp
        {
            /// <summary>
            /// The standard RTSP port number.
            /// </summary>
            internal const ushort DefaultPort = 554;

            /// <summary>
            /// Start of the status line of every RTSP response.
            /// </summary>
            internal const string ServerPrefix = "RTSP/";

            /// <summary>
            /// Header names, lower case as the client compares them.
            /// </summary>
            internal class ReservedTokens
            {
                /// <summary>
                /// The Options reply writes the header as "Public:" in mixed case, so this
                /// lower-case token is for matching received headers, not for output.
                /// </summary>
                internal const string Public = "public";
            }

            /// <summary>
            /// Parameters of a WWW-Authenticate challenge.
            /// </summary>
            internal class Authenticate
            {
                /// <summary>
                /// These are the HTTP Digest challenge parameter names, so a lookup has to use
                /// exactly these spellings.
                /// </summary>
                internal const string Key_Realm = "realm";
                internal const string Key_Nonce = "nonce";
                internal const string Key_Opaque = "opaque";
                internal const string Key_Algorithm = "algorithm";
                internal const string Key_Qop = "qop";
            }

            /// <summary>
            /// Each nested class pairs a method Name with composite format strings for its replies.
            /// Every template except Play's contains the empty line (\r\n\r\n) that closes the
            /// header block. Names and templates are static readonly rather than const, so they
            /// cannot be used as switch case labels.
            /// </summary>
            internal class Commands
            {
                internal class Options
                {
                    internal static readonly string Name = "OPTIONS";
                    /// <summary>
                    /// {1} is the method list for the Public header; with CSeq 2 and "OPTIONS,
                    /// DESCRIBE" the reply reads RTSP/1.0 200 OK, CSeq: 2, Public: OPTIONS,
                    /// DESCRIBE, then the closing empty line.
                    /// </summary>
                    internal static readonly string ResponseFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nPublic: {1}\r\n\r\n";
                }

                internal class Describe
                {
                    internal static readonly string Name = "DESCRIBE";
                    internal static readonly string RespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nContent-Base: {1}/\r\nContent-Type: application/sdp\r\nDate: {4}\r\nContent-Length: {2}\r\n\r\n{3}";
                }

                internal class Setup
                {
                    internal static readonly string Name = "SETUP";
                    /// <summary>
                    /// Multicast reply: {1} the destination group, {2} the TTL, {3}-{4} the
                    /// RTP/RTCP port pair, {5} the session id and {6} its timeout.
                    /// </summary>
                    internal static readonly string RtpUdpMcastRespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nTransport: RTP/AVP;multicast;destination={1};ttl={2};port={3}-{4};mode=\"play\"\r\nSession: {5};timeout={6}\r\n\r\n";
                    /// <summary>
                    /// Unicast UDP: {1}-{2} echo the client's port pair, {3}-{4} give the server's,
                    /// then {5} session id and {6} timeout.
                    /// </summary>
                    internal static readonly string RtpUdpUcastRespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nTransport: RTP/AVP/UDP;unicast;client_port={1}-{2};server_port={3}-{4};mode=\"play\"\r\nSession: {5};timeout={6}\r\n\r\n";
                    /// <summary>
                    /// Interleaved TCP carries no ports: {1}-{2} are the channel numbers framed on
                    /// the RTSP connection, so session id and timeout shift to {3} and {4}.
                    /// </summary>
                    internal static readonly string RtpTcpUcastRespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nTransport: RTP/AVP/TCP;unicast;interleaved={1}-{2};mode=\"play\"\r\nSession: {3};timeout={4}\r\n\r\n";

                }

                internal class Play
                {
                    internal static readonly string Name = "PLAY";
                    /// <summary>
                    /// Unlike the other templates this one stops after the Session line with a
                    /// single CRLF, leaving the header block open after formatting.
                    /// </summary>
                    internal static readonly string RespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nSession: {1}\r\n";
                }

                internal class Pause
                {
                    internal static readonly string Name = "PAUSE";
                    internal static readonly string RespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\n\r\n";
                }

                internal class Teardown
                {
                    internal static readonly string Name = "TEARDOWN";
                    internal static readonly string RespFmt = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\n\r\n";
                }

                internal class GetParameter
                {
                    internal static readonly string Name = "GET_PARAMETER";
                    internal static readonly string RespFmtWithNoBody = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\n\r\n";
                    /// <summary>
                    /// {1} is the Content-Length of the text/parameters body placed in {2};
                    /// RespFmtWithNoBody covers replies that carry no body.
                    /// </summary>
                    internal static readonly string RespFmtWithBody = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\nContent-Length: {1}\r\nContent-Type: text/parameters\r\n\r\n{2}";
                }

                internal class SetParameter
                {
                    internal static readonly string Name = "SET_PARAMETER";
                    internal static readonly string RespFmtWithNoBody = "RTSP/1.0 200 OK\r\nCSeq: {0}\r\n\r\n";
                    /// <summary>
                    /// 458 refuses a write to a parameter that can only be read; only CSeq is
                    /// filled in.
                    /// </summary>
                    internal static readonly string RespFmtReadOnlyWithNoBody = "RTSP/1.0 458 Parameter Is Read-Only\r\nCSeq: {0}\r\n\r\n";
                }

                internal class BadRequest
                {
                    /// <summary>
                    /// {1} is the Allow list of accepted methods, written the same way as the
                    /// OPTIONS Public list.
                    /// </summary>
                    internal static readonly string RespFmt = "RTSP/1.0 400 Bad Request\r\nCSeq: {0}\r\nAllow: {1}\r\n\r\n";
                }

                internal class NotAuthorized
                {
                    /// <summary>
                    /// {1} receives the complete WWW-Authenticate value, scheme and challenge
                    /// parameters together.
                    /// </summary>
                    internal static readonly string RespFmt = "RTSP/1.0 401 Unauthorized\r\nCSeq: {0}\r\nWWW-Authenticate: {1}\r\n\r\n";
                }

                internal class NotFound
                {
                    internal static readonly string RespFmt = "RTSP/1.0 404 Not Found\r\nCSeq: {0}\r\n\r\n";
                }

                internal class NotSupported
                {
                    /// <summary>
                    /// 405 also carries an Allow list in {1}, while every error template below it
                    /// takes only CSeq.
                    /// </summary>
                    internal static readonly string RespFmt = "RTSP/1.0 405 Method Not Allowed\r\nCSeq: {0}\r\nAllow: {1}\r\n\r\n";
                }

                internal class ParameterNotUnderstood
                {
                    internal static readonly string RespFmt = "RTSP/1.0 451 Parameter Not Understood\r\nCSeq: {0}\r\n\r\n";
                }

                internal class SessionNotFound
                {
                    internal static readonly string RespFmt = "RTSP/1.0 454 Session Not Found\r\nCSeq: {0}\r\n\r\n";
                }

                internal class InvalidRateControl
                {
                    internal static readonly string RespFmt = "RTSP/1.0 457 Invalid Rate Control\r\nCSeq: {0}\r\n\r\n";
                }

                internal class InvalidRange
                {
                    internal static readonly string RespFmt = "RTSP/1.0 457 Invalid Range\r\nCSeq: {0}\r\n\r\n";
                }

                internal class NotValidInThisState
                {
                    internal static readonly string RespFmt = "RTSP/1.0 455 Method Not Valid in This State\r\nCSeq: {0}\r\n\r\n";
                }

                internal class UnsupportedTransport
                {
                    internal static readonly string RespFmt = "RTSP/1.0 461 Unsupported Transport\r\nCSeq: {0}\r\n\r\n";
                }

                internal class InternalServerError
                {
                    internal static readonly string RespFmt = "RTSP/1.0 500 Internal Server Error\r\nCSeq: {0}\r\n\r\n";
                }

                internal class ServiceUnavailable
                {
                    internal static readonly string RespFmt = "RTSP/1.0 503 Service Unavailable\r\nCSeq: {0}\r\n\r\n";
                }
            }

            internal class StatusCode
            {
                /// <summary>
                /// Numeric codes matching the 200, 401 and 500 templates; as static readonly fields
                /// they are read at run time.
                /// </summary>
                public static readonly int Ok = 200;
                public static readonly int Unauthorized = 401;
                public static readonly int InternalServerError = 500;
            }
        }

        // Session Description Protocol Constants
        public class Sdp {

            /// <summary>
            /// npt=0- is an open-ended normal-play-time range that starts at zero and gives no end.
            /// </summary>
            public static readonly string RangeLine = "a=range:npt=0-\r\n";
            public static readonly string SessionFmt = "v=0\r\no=- {0} {1} IN {2} {3}\r\ns={4}\r\nc=IN {5} {6}\r\n";

            public class Network {
                /// <summary>
                /// Address-type tokens for the o= and c= lines; IP6 is chosen when the server
                /// address is IPv6.
                /// </summary>
                public static readonly string IpV4 = "IP4";
                public static readonly string IpV6 = "IP6";
            }

            public class MediaType {
                public static readonly string Video = "video";
                public static readonly string Audio = "audio";
                public static readonly string Application = "application";
            }

            public class PayloadType {
                /// <summary>
                /// SDP encoding names as they appear after the payload number in an a=rtpmap line.
                /// </summary>
                public static readonly string Mp4VideoEs = "MP4V-ES";
                public static readonly string H264 = "H264";
                public static readonly string Jpeg = "JPEG";
                public static readonly string Mpeg4_Generic = "mpeg4-generic";
                public static readonly string PCMA = "PCMA";
                public static readonly string PCMU = "PCMU";
                public static readonly string L16 = "L16";
                public static readonly string H265 = "H265";
                public static readonly string OnvifMeta = "vnd.onvif.metadata";
            }
        }

        /// <summary>
        /// Settings database of the RTSP client service, the names of its entries, and the system
        /// setting that disables multicast streaming.
        /// </summary>
        internal class Configuration
        {
            public const string FileName = "RtspClientServiceConfiguration.xml";
            public const string CollectionName = "RtspClientServiceConfiguration";
            public const string SendRtcpReports = "SendRtcpReports";
            public const string SendRtcpReportsComponentAttributeName = "#.sendrtcpreports";
            public const string DisableMulticastStreaming = "system.disablemulticaststreaming";
        }

    }

}
