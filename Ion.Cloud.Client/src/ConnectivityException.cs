/*
 * Error type that TestConnectionAsync uses for all its failures.
 */
using System;

namespace Ion.Cloud.Client
{
    public class ConnectivityException : Exception
    {
        public ConnectivityException(string message) : base(message)
        {
        }
    }
}
