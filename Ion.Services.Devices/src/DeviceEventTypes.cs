/*
 * Declares an empty sealed class with only a parameterless constructor.
 */
using Ion.Framework;

namespace Ion.Services.Devices
{
    public sealed class DeviceEventTypes
    {
        public DeviceEventTypes()
        { }
    }
}
