/*
 * Device lifecycle events: started, added or removed; Started is zero, the default.
 */
namespace Ion.Framework
{
    public enum DeviceState
    {
        Started,
        Added,
        Removed
    }
}
