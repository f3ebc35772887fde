/*
 * Bit flags for serial line standards that can be combined, e.g. RS232|RS485 is five.
 */
using System;

namespace Ion.Services.Ports.Serial
{
    // Contract.
    [Flags]
    public enum SerialPortMode
    {
        RS232 = 1,
        RS422 = 2,
        RS485 = 4,
    }
}
