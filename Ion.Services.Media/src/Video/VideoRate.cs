/*
 * Plain data holders for video rates: VideoRate describes one rate option with its frame rate
 * list, a capture rate defaulting to 30 and degraded support defaulting to true, and
 * ComputedVideoRate pairs a chosen VideoRate with the frame rates to apply.
 */
namespace Ion.Services.Media.Video
{
    using System.Collections.Generic;

    public class ComputedVideoRate
    {
        public List<double> FrameRateToApply { get; set; } = new List<double>();
        public VideoRate VideoRateToApply { get; set; }

        public override string ToString()
        {
            // An unset VideoRateToApply prints as empty text, and the frame rates are joined with
            // commas.
            return string.Format("VideoRateToApply: {0}, FrameRateToApply: {1}", VideoRateToApply, string.Join(",", FrameRateToApply.ToArray()));
        }
    }

    public class VideoRate
    {
        public int Index { get; set; }

        public int LCM { get; set; }

        public bool IsDegradedSupported { get; set; } = true;

        public List<double> FrameRateList { get; set; } = new List<double>();

        public int CaptureRate { get; set; } = 30;

        public override string ToString()
        {
            return string.Format("Index: {0}, LCM: {1}, IsDegradedSupported: {2}, CaptureRate: {3}, FrameRateList: {4}", Index, LCM, IsDegradedSupported, CaptureRate, string.Join(",", FrameRateList.ToArray()));
        }
    }
}
