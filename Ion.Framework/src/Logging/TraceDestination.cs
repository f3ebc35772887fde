using System;

namespace Ion.Framework.Logging
{
    /// <summary>
    /// Members are flags and combine; for example, Console | System is 0x0005.
    /// </summary>
    [Flags]
    public enum TraceDestination
    {
        None        = 0x0,

        Console     = 0x0001,
        Volatile    = 0x0002,
        System      = 0x0004,
        UserAccess  = 0x0008,
        Bootup      = 0x0010,
        Internal    = 0x0020,

        All         = 0x003F,
        // Other spellings of the members above, used by other parts (same values).
        TraceOnGui = Console,
    }
}
