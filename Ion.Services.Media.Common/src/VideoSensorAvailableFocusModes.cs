using System;

namespace Ion.Services.Media.Common
{
    [Flags]
    public enum VideoSensorAvailableFocusModes
    {
        /// <summary>
        /// As flags, Auto | Manual is 3 when a sensor offers both.
        /// </summary>
        None   = 0,
        Auto   = 1 << 0,
        Manual = 1 << 1,

        // Other spellings callers use for the members above.
        Absolute = Manual,
        ContinuousFocus = Auto,
        EITHER = Auto | Manual,
        NoAvailableFocusModes = None,
    }
}
