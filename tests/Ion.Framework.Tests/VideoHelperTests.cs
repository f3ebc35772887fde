/*
 * Checks that the input format derived from a 1280x720 resolution at 25 frames per second maps
 * back to a frame rate of 25.
 */
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class VideoHelperTests
    {
        [Fact]
        public void SourceFormat720p25RunsAt25FramesPerSecond()
        {
            Assert.Equal(25, VideoHelper.GetHDSourceFrameRate(VideoHelper.GetDigitalInputFormatFromResolution("1280x720", 25)));
        }
    }
}
