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
        TKIP = 2,
        // Members other parts name.
        CCMP_TKIP = 0x4,
        CipherCCMP_TKIP = 0x8,
        // Other spellings of the members above, used by other parts (same values).
        AES = CCMP,
        CipherCCMP = CCMP,
        CipherTKIP = TKIP,
        NONE = None,
    }
}
