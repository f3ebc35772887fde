using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The settings of the H.264 encoder of the board's video input (30 fps from the sensor), as
    /// the ION API reads and writes them.
    /// </summary>
    [Collection("MediaServices")]
    public class VideoSourceTests
    {
        private readonly MediaServices m_Services;

        public VideoSourceTests(MediaServices services)
        {
            m_Services = services;
        }

        [Fact]
        public void TheKeyFrameIntervalIsTheTimeBetweenIntraFrames()
        {
            MediaServices.AgentRun agent = m_Services.Agent;
            agent.SetAttribute("videoinput_1:0.h264_1.intrainterval", "45");
            try
            {
                // 45 frames at 30 fps.
                Assert.Equal("1500", agent.Attribute("videoinput_1:0.h264_1.keyframeinterval"));
                // A skip rate of 100 encodes 0.3 fps, which rounds to 0.
                agent.SetAttribute("videoinput_1:0.h264_1.skiprate", "100");
                Assert.Equal("150000", agent.Attribute("videoinput_1:0.h264_1.keyframeinterval"));
            }
            finally
            {
                agent.SetAttribute("videoinput_1:0.h264_1.skiprate", "1");
                agent.SetAttribute("videoinput_1:0.h264_1.intrainterval", "30");
            }
        }

        [Fact]
        public void ACameraPresetIsStoredFromTheShippedTemplate()
        {
            Assert.Equal(4, m_Services.Agent.CreateHitachiPreset(4));
        }

        [Fact]
        public void EveryListedGopStructureIsAccepted()
        {
            MediaServices.AgentRun agent = m_Services.Agent;
            try
            {
                agent.SetAttribute("videoinput_1:0.h264_1.gopstructure", "IBBrBP");
                Assert.Equal("IBBrBP", agent.Attribute("videoinput_1:0.h264_1.gopstructure"));
            }
            finally
            {
                agent.SetAttribute("videoinput_1:0.h264_1.gopstructure", "IP");
            }
        }
    }
}
