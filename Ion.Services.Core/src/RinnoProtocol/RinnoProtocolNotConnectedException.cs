/*
 * Exception the Rinno protocol manager throws when a call is made while its connection count is
 * zero, with a default message and optional inner exception.
 */
using System;

namespace Ion.Services.Core.RinnoProtocol
{
    public class RinnoProtocolNotConnectedException
        :   Exception
    {
        public RinnoProtocolNotConnectedException()
            :   base("Rinno protocol is not connected.")
        {
        }

        public RinnoProtocolNotConnectedException(string message)
            :   base(message)
        {
        }

        public RinnoProtocolNotConnectedException(string message, Exception innerException)
            :   base(message, innerException)
        {
        }
    }
}
