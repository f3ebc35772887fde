using System.Collections.Generic;
using Ion.OnVif.Client;
using Ion.Services.Media.Common;
using Xunit;

namespace Ion.Services.Media.Common.Tests
{
    public class VideoResolutionComparerTests
    {
        /// <summary>
        /// DataSource sorts the encoder's resolutions with this comparer and keeps the last one
        /// within a bound, so the order must be ascending by pixel area.
        /// </summary>
        [Fact]
        public void SortsByAreaSoTheLastWithinSdIsTheLargest()
        {
            var rezs = new List<VideoResolution>
            {
                new VideoResolution { Width = 1280, Height = 720 },
                new VideoResolution { Width = 352, Height = 288 },
                new VideoResolution { Width = 720, Height = 576 },
                new VideoResolution { Width = 1024, Height = 768 },
            };

            rezs.Sort(new VideoResolutionComparer());

            Assert.Equal(new[] { 352, 720, 1024, 1280 }, rezs.ConvertAll(r => r.Width).ToArray());
            VideoResolution sd = null;
            rezs.ForEach(r => { if (r.Width <= 720 && r.Height <= 576) sd = r; });
            Assert.Equal(576, sd.Height);
            Assert.Equal(0, new VideoResolutionComparer().Compare(rezs[1], new VideoResolution { Width = 720, Height = 576 }));
        }
    }
}
