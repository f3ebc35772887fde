/*
 * A client session on a serial port, with start, stop and close controls.
 */
namespace Ion.Services.Ports.Common
{
    public interface ISerialPortSession
    {
        string Id { get; }
        int Tid { get; }
        void Close();
        void Start();
        void Stop();
    }
}
