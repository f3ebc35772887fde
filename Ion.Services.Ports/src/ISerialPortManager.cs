/*
 * Declares a single lookup that returns an ISerialPort for a source string.
 */
using Ion.Services.Ports.Serial;

namespace Ion.Services.Ports
{
    public interface ISerialPortManager
    {
        ISerialPort GetSerialPort(string source);
    }
}
