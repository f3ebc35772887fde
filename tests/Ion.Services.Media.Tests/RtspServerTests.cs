using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The RTSP server of the media provider, on its port of this machine, streaming the board's
    /// first encoder.
    /// </summary>
    [Collection("MediaServices")]
    public class RtspServerTests
    {
        private readonly MediaServices m_Services;

        public RtspServerTests(MediaServices services)
        {
            m_Services = services;
        }

        private string Url
        {
            get { return "rtsp://127.0.0.1:" + m_Services.RtspPort + MediaServices.LiveStream; }
        }

        [Fact]
        public void PlayerOpensTheLiveStream()
        {
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            using (UdpClient rtp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                RtspAnswer options = rtsp.Send("OPTIONS", Url);
                Assert.Equal(200, options.Status);
                Assert.Contains("DESCRIBE", options.Header("Public"));
                Assert.Contains("PLAY", options.Header("Public"));

                // The Digest challenge comes first, then the answer with the operator's login.
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                string sprop;
                string track = Describe(rtsp, Url, out sprop);

                int port = ((IPEndPoint)rtp.Client.LocalEndPoint).Port;
                string ports = "client_port=" + port + "-" + (port + 1);
                RtspAnswer setup = rtsp.Send("SETUP", track, "Transport: RTP/AVP;unicast;" + ports);
                Assert.Equal(200, setup.Status);
                Assert.Contains(ports, setup.Header("Transport"));
                Assert.Matches("server_port=\\d+-\\d+", setup.Header("Transport"));
                string session = setup.Header("Session").Split(';')[0];

                RtspAnswer play = rtsp.Send("PLAY", Url, "Session: " + session, "Range: npt=0.000-");
                Assert.Equal(200, play.Status);
                Assert.Equal(session, play.Header("Session").Split(';')[0]);
                rtp.Client.ReceiveTimeout = 4000;
                IPEndPoint from = null;
                uint[] times = AssertH264(() => rtp.Receive(ref from), sprop, play);
                Assert.Equal(times[0] + 3000, times[1]);

                Assert.Equal(200, rtsp.Send("TEARDOWN", Url, "Session: " + session).Status);
            }
        }

        [Fact]
        public void PlayerReceivesTheLiveStreamInterleavedOnItsConnection()
        {
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                uint[] times = PlayInterleaved(rtsp, Url);
                Assert.Equal(times[0] + 3000, times[1]);
            }
        }

        [Fact]
        public void PlayerReceivesTheMjpegStreamAsItsSdpAnnouncesIt()
        {
            string url = "rtsp://127.0.0.1:" + m_Services.RtspPort + "/videoinput_1:0/mjpeg_3/media.stm";
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                RtspAnswer describe = rtsp.Send("DESCRIBE", url, "Accept: application/sdp");
                Assert.Equal(200, describe.Status);
                Assert.Matches("m=video \\d+ RTP/AVP 26\r\n", describe.Body);
                string control = Regex.Match(describe.Body, "a=control:(\\S+)").Groups[1].Value;
                RtspAnswer setup = rtsp.Send("SETUP", control.StartsWith("rtsp:") ? control : url + "/" + control, "Transport: RTP/AVP/TCP;unicast;interleaved=0-1");
                Assert.Equal(200, setup.Status);
                Assert.Equal(200, rtsp.Send("PLAY", url, "Session: " + setup.Header("Session").Split(';')[0], "Range: npt=0.000-").Status);

                // A frame as RTP/JPEG (RFC 2435, payload type 26): each packet's JPEG header goes
                // on from the fragment offset 0 and gives the size of the input's JPEG encoder
                // (704x480, in units of 8 pixels); the frame's last packet is marked.
                int offset = 0, channel;
                byte[] packet;
                do
                {
                    packet = rtsp.ReadInterleaved(out channel);
                    Assert.Equal(26, packet[1] & 0x7F);
                    Assert.Equal(offset, (packet[13] << 16) | (packet[14] << 8) | packet[15]);
                    Assert.Equal(new byte[] { 704 / 8, 480 / 8 }, new[] { packet[18], packet[19] });
                    offset += packet.Length - 20;
                } while ((packet[1] & 0x80) == 0);
            }
        }

        [Fact]
        public void PlayerPlaysARecordedClip()
        {
            m_Services.RecordedClips(out _);
            // The recorder announces the archive's input with its clips, which makes it playable.
            const string playback = "/videoplayback_1:0/media.stm";
            MediaServices.WaitFor(() => m_Services.Agent.HasStream(playback));
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", "rtsp://127.0.0.1:" + m_Services.RtspPort + playback, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                // The clip's frames from its first key frame, stamped with their recording time:
                // the start time of the PLAY answer, then 33 ms later.
                uint[] times = PlayInterleaved(rtsp, "rtsp://127.0.0.1:" + m_Services.RtspPort + playback);
                Assert.Equal(times[0] + 33 * 90, times[1]);
            }
        }

        /// <summary>
        /// DESCRIBE, SETUP on the RTSP connection and PLAY from the start; the H.264 stream that
        /// comes interleaved on the connection; the timestamps of its key frame and of the next
        /// frame.
        /// </summary>
        private static uint[] PlayInterleaved(RtspConnection rtsp, string url)
        {
            string sprop;
            string track = Describe(rtsp, url, out sprop);
            RtspAnswer setup = rtsp.Send("SETUP", track, "Transport: RTP/AVP/TCP;unicast;interleaved=0-1");
            Assert.Equal(200, setup.Status);
            Assert.Contains("interleaved=0-1", setup.Header("Transport"));
            string session = setup.Header("Session").Split(';')[0];

            RtspAnswer play = rtsp.Send("PLAY", url, "Session: " + session, "Range: npt=0.000-");
            Assert.Equal(200, play.Status);
            return AssertH264(() =>
            {
                int channel;
                byte[] packet = rtsp.ReadInterleaved(out channel);
                Assert.Equal(0, channel);
                return packet;
            }, sprop, play);
        }

        [Fact]
        public void RequestWithoutCredentialsIsRefused()
        {
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                RtspAnswer describe = rtsp.Send("DESCRIBE", Url, "Accept: application/sdp");
                Assert.Equal(401, describe.Status);
                Assert.StartsWith("Digest realm=", describe.Header("WWW-Authenticate"));

                // A wrong password gets a new challenge, not the stream.
                rtsp.Login(MediaServices.Operator, "Wrong-Day42");
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
            }
        }

        /// <summary>
        /// DESCRIBE with the login: the SDP of the H.264 track, whose parameter sets (sprop) are
        /// those of the running encoder at its configured size, 704x480 (44x30 macroblocks, level
        /// 3.0); the URL of the track.
        /// </summary>
        private static string Describe(RtspConnection rtsp, string url, out string sprop)
        {
            RtspAnswer describe = rtsp.Send("DESCRIBE", url, "Accept: application/sdp");
            Assert.Equal(200, describe.Status);
            Assert.Equal("application/sdp", describe.Header("Content-Type"));
            Assert.Matches("m=video \\d+ RTP/AVP 96", describe.Body);
            Assert.Contains("a=rtpmap:96 H264/90000", describe.Body);
            sprop = Regex.Match(describe.Body, "sprop-parameter-sets=(\\S+)").Groups[1].Value;
            Assert.Equal("Z0LAHtoCwPZA,aM48gA==", sprop);
            string control = Regex.Match(describe.Body, "a=control:(\\S+)").Groups[1].Value;
            Assert.NotEmpty(control);
            return control.StartsWith("rtsp:") ? control : url + "/" + control;
        }

        /// <summary>
        /// The RTP packets after PLAY (RFC 3550, payload 96, from the RTP-Info sequence number on)
        /// carry H.264 as RFC 6184 gives it: the first access unit (at the RTP-Info time when it
        /// names one) is the SPS and PPS of the SDP and a key frame (IDR slice, whole or in FU-A
        /// fragments), its last packet marked, then a frame of one packet; their timestamps.
        /// </summary>
        private static uint[] AssertH264(Func<byte[]> next, string sprop, RtspAnswer play)
        {
            string[] sets = sprop.Split(',');
            ushort seq = ushort.Parse(Regex.Match(play.Header("RTP-Info"), "seq=(\\d+)").Groups[1].Value);
            Match rtptime = Regex.Match(play.Header("RTP-Info"), "rtptime=(\\d+)");
            byte[] packet = next();
            uint timestamp = rtptime.Success ? uint.Parse(rtptime.Groups[1].Value) : Timestamp(packet);
            Assert.Equal(Convert.FromBase64String(sets[0]), Payload(packet, 0, seq++, timestamp));
            Assert.Equal(Convert.FromBase64String(sets[1]), Payload(next(), 0, seq++, timestamp));
            do
            {
                packet = next();
                byte[] payload = Payload(packet, packet[1] & 0x80, seq++, timestamp);
                Assert.True((payload[0] & 0x1F) == 5 || ((payload[0] & 0x1F) == 28 && (payload[1] & 0x1F) == 5), "no IDR slice");
            } while ((packet[1] & 0x80) == 0);
            packet = next();
            Assert.Equal(1, Payload(packet, 0x80, seq, Timestamp(packet))[0] & 0x1F);
            return new[] { timestamp, Timestamp(packet) };
        }

        private static uint Timestamp(byte[] packet)
        {
            return (uint)((packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7]);
        }

        /// <summary>
        /// The payload of an RTP packet of version 2 and payload type 96 with the given marker,
        /// sequence number and timestamp.
        /// </summary>
        private static byte[] Payload(byte[] packet, int marker, ushort seq, uint timestamp)
        {
            Assert.Equal(0x80, packet[0]);
            Assert.Equal(marker | 96, packet[1]);
            Assert.Equal(seq, (ushort)((packet[2] << 8) | packet[3]));
            Assert.Equal(timestamp, (uint)((packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7]));
            byte[] payload = new byte[packet.Length - 12];
            Array.Copy(packet, 12, payload, 0, payload.Length);
            return payload;
        }

        [Fact]
        public void EachPlayerGetsTheMetadataOnItsOwnChannel()
        {
            // The live stream's second track, its metadata, set up on the given channels.
            string SetUpMetadata(RtspConnection rtsp, string channels)
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                RtspAnswer setup = rtsp.Send("SETUP", Url + "/trackID=2", "Transport: RTP/AVP/TCP;unicast;interleaved=" + channels);
                Assert.Equal(200, setup.Status);
                return setup.Header("Session").Split(';')[0];
            }

            using (RtspConnection first = new RtspConnection(m_Services.RtspPort))
            using (RtspConnection second = new RtspConnection(m_Services.RtspPort))
            {
                string session = SetUpMetadata(first, "0-1");
                SetUpMetadata(second, "2-3");

                Assert.Equal(200, first.Send("PLAY", Url, "Session: " + session, "Range: npt=0.000-").Status);
                int channel;
                byte[] packet = first.ReadInterleaved(out channel);
                Assert.Equal(0, channel);
                // An RTP packet of the ONVIF metadata payload type (107).
                Assert.Equal(107, packet[1] & 0x7F);
            }
        }

        [Fact]
        public void TearingDownOneTrackKeepsTheSessionOfTheOther()
        {
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                string sprop;
                RtspAnswer setup = rtsp.Send("SETUP", Describe(rtsp, Url, out sprop), "Transport: RTP/AVP/TCP;unicast;interleaved=0-1");
                Assert.Equal(200, setup.Status);
                string session = "Session: " + setup.Header("Session").Split(';')[0];
                // The live stream's second track, its metadata.
                Assert.Equal(200, rtsp.Send("SETUP", Url + "/trackID=2", session, "Transport: RTP/AVP/TCP;unicast;interleaved=2-3").Status);

                Assert.Equal(200, rtsp.Send("TEARDOWN", Url + "/trackID=2", session).Status);
                Assert.Equal(200, rtsp.Send("PLAY", Url, session, "Range: npt=0.000-").Status);
                int channel;
                rtsp.ReadInterleaved(out channel);
                Assert.Equal(0, channel);
            }
        }

        [Fact]
        public void TrackSetUpWithoutChannelsGetsTheNextFreeOnes()
        {
            using (RtspConnection rtsp = new RtspConnection(m_Services.RtspPort))
            {
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                string sprop;
                RtspAnswer setup = rtsp.Send("SETUP", Describe(rtsp, Url, out sprop), "Transport: RTP/AVP/TCP;unicast");
                Assert.Equal(200, setup.Status);
                Assert.Contains("interleaved=0-1", setup.Header("Transport"));

                setup = rtsp.Send("SETUP", Url + "/trackID=2", "Session: " + setup.Header("Session").Split(';')[0], "Transport: RTP/AVP/TCP;unicast");
                Assert.Equal(200, setup.Status);
                Assert.Contains("interleaved=2-3", setup.Header("Transport"));
            }
        }
    }
}
