using System;

namespace Ion.Framework
{
    /// <summary>
    /// Ciphers combine as bits; CCMP with TKIP is 3, None is zero.
    /// </summary>
    [Flags]
    public enum AccessPointSecurityCiphers
    {
        None = 0,
        CCMP = 1,
        TKIP = 2
    }
}
