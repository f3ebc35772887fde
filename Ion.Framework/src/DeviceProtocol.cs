/*
 * Device protocols as combinable bits, so one value can hold several protocols; Unknown is zero,
 * and each member takes its own bit up to 0x200.
 */
using System;
namespace Ion.Framework
{
    [Flags]
    public enum DeviceProtocol
    {
        Unknown = 0,
        Internal = 1,
        ALTETIX = 2,
        OnVif = 4,
        PSIA = 8,
        SOLRONIX = 0x10,
        AXIS = 0x20,
        Generic = 0x40,
        Lantedor = 0x80,
        BranoZo = 0x100,
        // Members other parts name.
        BranoZoGateway = 0x200,
    }
}
