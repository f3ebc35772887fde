/*
 * Lists CAN bus operating modes with fixed values zero through four.
 */
namespace Ion.Services.Ports.CanBusWrapper
{
    public enum CanBusMode
    {
        NORMAL = 0,
        SLEEP = 1,
        LOOPBACK = 2,
        LISTENONLY = 3,
        CONFIGURATION = 4,
    }
}
