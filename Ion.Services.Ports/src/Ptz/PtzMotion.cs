/*
 * PTZ motion axes whose values are implicit, so reordering members changes them.
 */
namespace Ion.Services.Ports.Ptz
{
    internal enum PtzMotion
    {
        Pan = 0,
        Tilt,
        Zoom,
        Focus,
        Iris
    }
}
