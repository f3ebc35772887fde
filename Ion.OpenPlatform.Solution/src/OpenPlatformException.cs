/*
 * Carries a failure message together with a CallStatus and, optionally, a numeric error code;
 * after the two-argument constructor, ErrorCode stays at its default of 0.
 */
using System;

namespace Ion.OpenPlatform.Solution
{
    public class OpenPlatformException : Exception
    {
        public OpenPlatformException( string message, CallStatus callStatus ) : base( message )
        {
            Status = callStatus;
        }

        public OpenPlatformException( string message, CallStatus callStatus, int errorCode ) : base( message )
        {
            Status = callStatus;
            ErrorCode = errorCode;
        }

        public CallStatus Status { get; }

        public int ErrorCode { get; }
    }
}
