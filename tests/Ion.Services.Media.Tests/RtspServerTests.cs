using System;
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
            {
                RtspAnswer options = rtsp.Send("OPTIONS", Url);
                Assert.Equal(200, options.Status);
                Assert.Contains("DESCRIBE", options.Header("Public"));
                Assert.Contains("PLAY", options.Header("Public"));

                // The Digest challenge comes first, then the answer with the operator's login.
                Assert.Equal(401, rtsp.Send("DESCRIBE", Url, "Accept: application/sdp").Status);
                rtsp.Login(MediaServices.Operator, MediaServices.OperatorPassword);
                RtspAnswer describe = rtsp.Send("DESCRIBE", Url, "Accept: application/sdp");
                Assert.Equal(200, describe.Status);
                Assert.Equal("application/sdp", describe.Header("Content-Type"));
                // The SDP carries the parameter sets of the running H.264 encoder.
                Assert.Matches("m=video \\d+ RTP/AVP 96", describe.Body);
                Assert.Contains("a=rtpmap:96 H264/90000", describe.Body);
                Assert.Contains("sprop-parameter-sets=Z0LAH9oBQBbk,aM48gA==", describe.Body);
                string control = Regex.Match(describe.Body, "a=control:(\\S+)").Groups[1].Value;
                Assert.NotEmpty(control);

                string track = control.StartsWith("rtsp:") ? control : Url + "/" + control;
                RtspAnswer setup = rtsp.Send("SETUP", track, "Transport: RTP/AVP;unicast;client_port=50000-50001");
                Assert.Equal(200, setup.Status);
                Assert.Contains("client_port=50000-50001", setup.Header("Transport"));
                Assert.Matches("server_port=\\d+-\\d+", setup.Header("Transport"));
                string session = setup.Header("Session").Split(';')[0];

                RtspAnswer play = rtsp.Send("PLAY", Url, "Session: " + session, "Range: npt=0.000-");
                Assert.Equal(200, play.Status);
                Assert.Equal(session, play.Header("Session").Split(';')[0]);
                Assert.Matches("seq=\\d+", play.Header("RTP-Info"));

                Assert.Equal(200, rtsp.Send("TEARDOWN", Url, "Session: " + session).Status);
            }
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
    }
}
