/*
 * Bit flags that combine with OR; for example, VIDEO | AUDIO gives 0x03.
 */
using System;

namespace Ion.Services.Media.Video
{
    [Flags]
    public enum MediaProviderRpcPNPData_t
    {
        NONE = 0x00,
        VIDEO = 0x01,
        AUDIO = 0x02,
        DESC = 0x04
    }
}
