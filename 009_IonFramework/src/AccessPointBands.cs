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
        _5000 = 2
    }
}
