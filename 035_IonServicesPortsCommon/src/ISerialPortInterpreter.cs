namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// Protocols an interpreter decodes; InterpreterSource says which direction of traffic it
    /// reads.
    /// </summary>
    public enum SerialPortInterpreterType
    {
        pelcod,
        privarenlook
    }

    public enum SerialPortInterpreterSource
    {
        incoming,
        outgoing
    }
    /// <summary>
    /// Binds an interpreter to its serial port and traffic direction.
    /// </summary>
    public interface ISerialPortInterpreter
    {
        bool Enable { get; }
        SerialPortInterpreterType InterpreterType { get; }
        ISerialPort SerialPort { get; }
        SerialPortInterpreterSource InterpreterSource { get; }
    }
}
