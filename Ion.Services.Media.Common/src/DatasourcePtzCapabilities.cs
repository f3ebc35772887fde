/*
 * Flags for a data source's pan, tilt, zoom and preset abilities, one bit each from bit 0 to bit
 * 10.
 */
using System;

namespace Ion.Services.Media.Common
{
    [Flags]
    public enum DatasourcePtzCapabilities
    {
        /// <summary>
        /// Example: PanTiltContinuous | Presets is 1 + 512 = 513.
        /// </summary>
        None = 0,
        PanTiltContinuous  = 1 << 0,
        PanTiltAbsolute    = 1 << 1,
        PanTiltRelative    = 1 << 2,
        AnalogZoomContinuous  = 1 << 3,
        AnalogZoomAbsolute    = 1 << 4,
        AnalogZoomRelative    = 1 << 5,
        DigitalZoomContinuous = 1 << 6,
        DigitalZoomAbsolute   = 1 << 7,
        DigitalZoomRelative   = 1 << 8,
        Presets = 1 << 9,
        HomePreset = 1 << 10
    }
}
