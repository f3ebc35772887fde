/*
 * Exposes read-only connection details: host address, port, username, password and a secured flag.
 */
using System.Net;
using System.Runtime.CompilerServices;

namespace Ion.OpenPlatform.Solution
{
    public interface IConnectionInfo
    {
        IPAddress Host { get; }
        ushort Port { get; }
        string Username { get; }
        string Password { get; }
        bool Secured { get; }
    }
}
