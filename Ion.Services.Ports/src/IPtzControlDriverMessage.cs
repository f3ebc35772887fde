/*
 * A PTZ driver message holds a message type, a timestamp and an untyped Object value.
 */
using System;

using Ion.Services.Ports.Common;

namespace Ion.Services.Ports
{
    public interface IPtzControlDriverMessage
    {
        IPtzControlDriverMessageType MessageType { get; }
        DateTime TimeStamp { get; }
        Object Value { get; }
    }
}
