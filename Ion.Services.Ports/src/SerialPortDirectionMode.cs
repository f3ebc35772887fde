/*
 * Serial direction setting, where monodirectional is zero and bidirectional is one.
 */
namespace Ion.Services.Ports
{
    public enum SerialPortDirectionMode
    {
        monodirectional = 0,
        bidirectional = 1,
    }
}
