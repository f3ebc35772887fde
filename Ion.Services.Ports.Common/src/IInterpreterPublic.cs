/*
 * Interpreters publish messages as a type code, a status and an untyped argument object, which
 * they raise through NewInterpreterMessage. Each interpreter also reports its
 * SerialPortInterpreterType.
 */
using System;

namespace Ion.Services.Ports.Common
{
    public delegate void NewInterpreterMessageEvent(IInterpreterPublicMsg Msg);

    public interface IInterpreterPublicMsg
    {
        int MessageType { get; }
        int Status { get; }
        Object Arguments { get; }
    }

    public interface IInterpreterPublic
    {
        event NewInterpreterMessageEvent NewInterpreterMessage;
        SerialPortInterpreterType InterpreterType { get; }
    }
}
