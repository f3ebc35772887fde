/*
 * Byte-sized flag set for board sub-revision features; bit 1 is skipped, and the zero member
 * matches when no bit is set.
 */
using System;
namespace Ion.Framework
{
    [Flags]
    public enum BoardInfoSubRevMask : byte
    {
        BOARDINFO_SUBREV_AID_NA_EM = 0,
        BOARDINFO_SUBREV_AID_IMU = 2,
        BOARDINFO_SUBREV_AID_CAN = 4,
        BOARDINFO_SUBREV_AID_WIFI_ONLY = 8,
        BOARDINFO_SUBREV_AID_NO_ETH = 16
    }
}
