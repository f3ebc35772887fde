using System;

namespace Ion.Services.Media.Common
{
    [Flags]
    public enum VideoSensorAvailableZoomModes
    {
        /// <summary>
        /// These are flags, unlike VideoSensorZoomMode, whose values start at 1.
        /// </summary>
        None        = 0,
        AnalogOnly  = 1 << 0,
        Mixed       = 1 << 1,
        DigitalOnly = 1 << 2,

        // Values that callers name and no member above holds.
        Absolute = 8,
        RestartReStore = 16,
        ShutdownRestore = 32,

        // Other spellings callers use for the members above.
        ContinuousOptical = AnalogOnly,
        Optical = AnalogOnly,
        DIGITAL_ONLY = DigitalOnly,
        Digital = DigitalOnly,
        DigitalZoom = DigitalOnly,
        ZOOM_DIGITAL = DigitalOnly,
        NoAvailableZoomModes = None,
    }
}
