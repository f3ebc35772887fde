using System;

using Ion.Services.Ports.Common;

namespace Ion.Services.Ports
{
    /// <summary>
    /// Raised by an interpreter with the bytes to write. Only the first dataLen bytes of data are
    /// valid.
    /// </summary>
    public delegate void InterpreterDataToSend(byte[] data, uint dataLen);

    public interface IInterpreter : IInterpreterPublic, IDisposable
    {
        event InterpreterDataToSend DataToSend;
        bool LogActive { get; set; }
        SerialPortInterpreterSource DataSource { get; set; }
        /// <summary>
        /// Data received on the port is pushed in here. Only the first dataLen bytes are valid.
        /// </summary>
        void DataReceived(byte[] data, uint dataLen);
    }

    /// <summary>
    /// A message decoded from the received data and queued for ProcessReceivedMessage; each
    /// interpreter defines its own message classes.
    /// </summary>
    public interface IInterpreterMessage
    {
    }

    public interface IInterpreterResponseMessage : IInterpreterPublicMsg
    {
        Byte[] Serialize();
    }
}
