/*
 * Exception for Rinno protocol failures, with a default message when none is given and an overload
 * that keeps the underlying exception as inner.
 */
using System;

namespace Ion.Services.Core.RinnoProtocol
{
    public class RinnoProtocolException
        :   Exception
    {
        public RinnoProtocolException()
            :   base("Rinno protocol encountered an error.")
        {
        }

        public RinnoProtocolException(string message)
            :   base(message)
        {
        }

        public RinnoProtocolException(string message, Exception innerException)
            :   base(message, innerException)
        {
        }
    }
}
