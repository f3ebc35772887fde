using System;

namespace Ion.Framework
{
    /// <summary>
    /// Bands combine as bits, so a radio on both bands reports 3.
    /// </summary>
    [Flags]
    public enum AccessPointBands
    {
        Unknown = 0,
        _2400 = 1,
        _5000 = 2,
        // Other spellings of the members above, used by other parts (same values).
        None = Unknown,
        NONE = Unknown,
        BAND_2GHZ = _2400,
        Band2_4GHz = _2400,
        Band5GHz = _5000,
        GHZ_24 = _2400,
        GHZ_5 = _5000,
        ACCESSPOINT_BANDS_NONE = Unknown,
        BAND_5GHZ = _5000,
        Band_2_4GHz = _2400,
        Band_5GHz = _5000,
        Frequency24GHz = _2400,
        Frequency5GHz = _5000,
        UNDEFINED = Unknown,
    }
}
