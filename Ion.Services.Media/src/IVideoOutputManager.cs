/*
 * Starts an output for an identifier, IP address and port and returns an int, which Stop takes as
 * sessionId.
 */
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Media
{
    public interface IVideoOutputManager
    {
        int Start(string identifier, string ip, int port);
        bool Stop(int sessionId);
    }
}
