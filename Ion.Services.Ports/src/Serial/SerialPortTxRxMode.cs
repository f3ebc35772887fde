/*
 * Bit flags for transmit and receive control, e.g. ENABLE_TX|ENABLE_RX equals five.
 */
using System;

namespace Ion.Services.Ports.Serial
{
    // Contract.
    [Flags]
    public enum SerialPortTxRxMode
    {
        ENABLE_TX = 1,
        DISABLE_TX = 2,
        ENABLE_RX = 4,
        DISABLE_RX = 8,
    }
}
