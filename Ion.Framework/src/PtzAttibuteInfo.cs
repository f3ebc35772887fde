/*
 * Holds capability values as public fields: maximum tilt, pan, zoom and focus speeds, preset, tour
 * and auxiliary counts, the preset id range and support flags, all zero or false until set.
 */
namespace Ion.Framework
{
    public class PtzAttibuteInfo
    {
        public int MaxTiltSpeed = 0;
        public int MaxPanSpeed = 0;
        public int MaxZoomSpeed = 0;
        public int MaxFocusSpeed = 0;

        public bool HomeSupported = false;
        public int MaximumNumberOfPresets = 0;
        public int MaximumNumberOfPresetTours = 0;
        public int MaximumNumberOfAuxiliary = 0;

        public int PresetLowerId = 0;
        public int PresetHigherId = 0;
        public int HighestProgrammablePresetId = 0;
        public bool EFlipSupported = false;
        public bool ReverseSupported = false;
        public bool AuxiliarySupported = false;
    };
}
