/*
 * Registers and unregisters serial port interpreters, and checks whether a source is registered.
 */
namespace Ion.Services.Ports.Common
{
    public interface IInterpreterManagerCtrl
    {
        bool IsRegistered(string source);
        void Register(ISerialPortInterpreter interpreter);
        void Unregister(ISerialPortInterpreter interpreter);
    }
}
