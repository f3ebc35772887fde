using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    /// <summary>
    /// One media description ("m=" section) of an SDP.
    /// </summary>
    public class RtspSdpTrack
    {
        /// <summary>
        /// "video", "audio", "application", ...
        /// </summary>
        public string MediaType { get; set; } = string.Empty;

        public int PayloadType { get; set; } = -1;

        /// <summary>
        /// Encoding of the payload type's rtpmap, such as "H264/90000"; empty without one.
        /// </summary>
        public string PayloadInfo { get; set; } = string.Empty;

        /// <summary>
        /// Absolute URI of the track, for its SETUP.
        /// </summary>
        public string ControlUri { get; set; }

        public int RtpPort { get; set; }

        public int RtcpPort { get; set; }

        /// <summary>
        /// Connection address of the track (or of the session), when the SDP gives one.
        /// </summary>
        public IPAddressEx MulticastGroup { get; set; }

        /// <summary>
        /// Parameter sets from the fmtp line (sprop-*), as NAL units without start codes.
        /// </summary>
        public byte[] Vps { get; set; }

        public byte[] Sps { get; set; }

        public byte[] Pps { get; set; }

        /// <summary>
        /// The lines of this media description.
        /// </summary>
        public List<string> SdpLines { get; } = new List<string>();
    }

    /// <summary>
    /// Session description (RFC 4566) of a DESCRIBE reply.
    /// </summary>
    public class RtspSdp
    {
        /// <summary>
        /// The session-level lines, before the first "m=".
        /// </summary>
        public List<string> GlobalSdpLines { get; } = new List<string>();

        /// <summary>
        /// The media descriptions, in SDP order from 0.
        /// </summary>
        public Dictionary<int, RtspSdpTrack> Tracks { get; } = new Dictionary<int, RtspSdpTrack>();

        /// <summary>
        /// Parses an SDP; relative track controls resolve against <paramref name="baseUri"/>.
        /// </summary>
        public static RtspSdp Parse(string text, string baseUri)
        {
            var sdp = new RtspSdp();
            IPAddressEx sessionAddress = null;
            RtspSdpTrack track = null;

            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("m=", StringComparison.Ordinal))
                {
                    // m=<media> <port> <proto> <fmt> ...
                    string[] fields = line.Substring(2).Split(' ');
                    track = new RtspSdpTrack { MediaType = fields[0], MulticastGroup = sessionAddress, ControlUri = baseUri };
                    if (fields.Length > 1)
                    {
                        int.TryParse(fields[1].Split('/')[0], out int port);
                        track.RtpPort = port;
                        track.RtcpPort = port == 0 ? 0 : port + 1;
                    }
                    if (fields.Length > 3 && int.TryParse(fields[3], out int payloadType))
                    {
                        track.PayloadType = payloadType;
                    }
                    sdp.Tracks[sdp.Tracks.Count] = track;
                }

                if (track == null)
                {
                    sdp.GlobalSdpLines.Add(line);
                    if (line.StartsWith("c=", StringComparison.Ordinal))
                    {
                        sessionAddress = ParseConnection(line);
                    }
                    continue;
                }

                track.SdpLines.Add(line);
                if (line.StartsWith("c=", StringComparison.Ordinal))
                {
                    track.MulticastGroup = ParseConnection(line) ?? track.MulticastGroup;
                }
                else if (line.StartsWith("a=control:", StringComparison.Ordinal))
                {
                    track.ControlUri = ResolveControl(baseUri, line.Substring("a=control:".Length).Trim());
                }
                else if (line.StartsWith("a=rtpmap:", StringComparison.Ordinal))
                {
                    // a=rtpmap:<payload type> <encoding>/<clock rate>
                    string[] fields = line.Substring("a=rtpmap:".Length).Split(new[] { ' ' }, 2);
                    if (fields.Length == 2 && int.TryParse(fields[0], out int payloadType) && payloadType == track.PayloadType)
                    {
                        track.PayloadInfo = fields[1].Trim().ToUpperInvariant();
                    }
                }
                else if (line.StartsWith("a=fmtp:", StringComparison.Ordinal))
                {
                    ParseParameterSets(track, line.Substring(line.IndexOf(' ') + 1));
                }
            }
            return sdp;
        }

        /// <summary>
        /// "c=IN IP4 239.1.2.3/16" gives 239.1.2.3.
        /// </summary>
        private static IPAddressEx ParseConnection(string line)
        {
            string[] fields = line.Substring(2).Split(' ');
            if (fields.Length >= 3 && System.Net.IPAddress.TryParse(fields[2].Split('/')[0], out System.Net.IPAddress address))
            {
                return new IPAddressEx(address.GetAddressBytes());
            }
            return null;
        }

        private static string ResolveControl(string baseUri, string control)
        {
            if (control == "*" || string.IsNullOrEmpty(baseUri))
            {
                return string.IsNullOrEmpty(baseUri) ? control : baseUri;
            }
            if (control.StartsWith("rtsp://", StringComparison.OrdinalIgnoreCase) || control.StartsWith("rtsps://", StringComparison.OrdinalIgnoreCase))
            {
                return control;
            }
            return baseUri.TrimEnd('/') + "/" + control.TrimStart('/');
        }

        /// <summary>
        /// Reads sprop-parameter-sets (H.264: SPS,PPS) and sprop-vps/sps/pps (H.265), base64.
        /// </summary>
        private static void ParseParameterSets(RtspSdpTrack track, string parameters)
        {
            foreach (string parameter in parameters.Split(';').Select(p => p.Trim()))
            {
                int equals = parameter.IndexOf('=');
                if (equals <= 0)
                {
                    continue;
                }
                string name = parameter.Substring(0, equals).ToLowerInvariant();
                string value = parameter.Substring(equals + 1);
                try
                {
                    switch (name)
                    {
                        case "sprop-parameter-sets":
                            string[] sets = value.Split(',');
                            track.Sps = Convert.FromBase64String(sets[0]);
                            if (sets.Length > 1)
                            {
                                track.Pps = Convert.FromBase64String(sets[1]);
                            }
                            break;
                        case "sprop-vps":
                            track.Vps = Convert.FromBase64String(value.Split(',')[0]);
                            break;
                        case "sprop-sps":
                            track.Sps = Convert.FromBase64String(value.Split(',')[0]);
                            break;
                        case "sprop-pps":
                            track.Pps = Convert.FromBase64String(value.Split(',')[0]);
                            break;
                    }
                }
                catch (FormatException)
                {
                    // A parameter set that is not base64 is left out; the stream carries it too.
                }
            }
        }
    }
}
