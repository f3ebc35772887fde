/*
 * Serial duplex setting, with half as zero and full as one.
 */
namespace Ion.Services.Ports
{
    // Contract.
    public enum SerialPortDuplexMode
    {
        half = 0,
        full = 1,
    }
}
