using Ion.Services.Media.Video;

namespace Ion.Services.Media
{
    /// <summary>
    /// Signal lock of a video input as reported by the capture hardware (VideoInput/VideoSignal):
    /// lock, analog standard and, for HD inputs, the detected digital format. A new state is
    /// unlocked, NTSC, SD, with no digital format.
    /// </summary>
    public class InputLockState
    {
        /// <summary>
        /// Whether the input has a signal.
        /// </summary>
        public InputLockStateEnum LockState { get; set; } = InputLockStateEnum.UNLOCK;

        /// <summary>
        /// Analog standard of the signal.
        /// </summary>
        public MediaProviderRpcStandard Standard { get; set; } = MediaProviderRpcStandard.NTSC;

        /// <summary>
        /// True when the signal carries a digital (HD) format.
        /// </summary>
        public bool IsHd { get; set; }

        /// <summary>
        /// True when the signal is HD but its format was not recognised.
        /// </summary>
        public bool DigialFormatUnknown { get; set; }

        /// <summary>
        /// Detected digital format, meaningful when IsHd is set and DigialFormatUnknown is not.
        /// </summary>
        public MediaProviderRpcDigitalInputFormat DigitalFormat { get; set; }

        /// <summary>
        /// Two states are the same signal when their texts are equal.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3},{4}", LockState, Standard, IsHd, DigialFormatUnknown, DigitalFormat);
        }
    }
}
