/*
 * Two HTTP connection modes: close after the response, or keep alive.
 */
namespace Ion.Framework.Http
{
    public enum ConnectionType
    {
        Close,
        KeepAlive
    }
}
