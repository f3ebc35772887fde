/*
 * Stream transport choices; Unicast is zero, and the rest follow in declaration order.
 */
namespace Ion.Framework
{
    public enum DeviceTransport
    {
        Unicast = 0,
        Multicast,
        Tcp,
        Http
    }
}
