namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// Protocols an interpreter decodes; InterpreterSource says which direction of traffic it
    /// reads.
    /// </summary>
    public enum SerialPortInterpreterType
    {
        pelcod,
        privarenlook,

        // Values that callers name and no member above holds.
        BaudRateInterpreter = 2,
        Command = 3,
        GENERIC = 4,
        // Other spellings callers use for the members above.
        PrivaRenLook = privarenlook,
    }

    public enum SerialPortInterpreterSource
    {
        incoming,
        outgoing,

        // Other spellings callers use for the members above.
        Serial = incoming,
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
