/*
 * Checks that the static VideoClipRangeBuilder combines the archive ranges of every registered
 * builder. Two stub builders report fixed ranges and both are registered. The combined range must
 * run from the earliest start to the latest end. Registration is static, so the test unregisters
 * both builders in a finally block to keep them out of other tests.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;
using Xunit;

namespace Ion.Framework.Tests
{
    public class VideoClipRangeBuilderTests
    {
        /// <summary>
        /// Stub builder whose clip building does nothing. It answers every archive-range query with
        /// the fixed range given to its constructor, whatever the source asked for.
        /// </summary>
        private class ArchiveBuilder : IClipVideoTimeRangeBuilder
        {
            private readonly VideoClipRangeBuilder.TimeRange m_Range;

            public ArchiveBuilder(DateTime start, DateTime end)
            {
                m_Range = new VideoClipRangeBuilder.TimeRange { StartDate = start, EndDate = end };
            }

            public void BuildClipVideoTimeRange(IList<VideoClipRangeBuilder.ClipRange> clipVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
            {
            }

            public VideoClipRangeBuilder.TimeRange GetArchiveTimeRange(string desiredSource)
            {
                return m_Range;
            }
        }

        [Fact]
        public void ArchiveTimeRangeStartsAtTheOldestRecording()
        {
            var first = new ArchiveBuilder(new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 2, 8, 0, 0, DateTimeKind.Utc));
            var second = new ArchiveBuilder(new DateTime(2024, 2, 1, 8, 0, 0, DateTimeKind.Utc), new DateTime(2024, 2, 3, 8, 0, 0, DateTimeKind.Utc));
            VideoClipRangeBuilder.RegisterClipVideoTimeRangeBuilder(first);
            VideoClipRangeBuilder.RegisterClipVideoTimeRangeBuilder(second);
            try
            {
                // The second builder starts on 1 February and the first ends on 2 March. The
                // expected range is therefore 1 Feb 08:00 to 2 Mar 08:00, although neither builder
                // holds both ends.
                VideoClipRangeBuilder.TimeRange range = VideoClipRangeBuilder.GetArchiveTimeRange("videoinput_1:0");

                Assert.Equal(new DateTime(2024, 2, 1, 8, 0, 0, DateTimeKind.Utc), range.StartDate);
                Assert.Equal(new DateTime(2024, 3, 2, 8, 0, 0, DateTimeKind.Utc), range.EndDate);
            }
            finally
            {
                // Unregistering in finally keeps these stubs out of the static registry even when
                // an assertion fails.
                VideoClipRangeBuilder.UnregisterClipVideoTimeRangeBuilder(first);
                VideoClipRangeBuilder.UnregisterClipVideoTimeRangeBuilder(second);
            }
        }
    }
}
