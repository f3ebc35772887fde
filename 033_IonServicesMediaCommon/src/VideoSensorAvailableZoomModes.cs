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
        DigitalOnly = 1 << 2
    }
}
