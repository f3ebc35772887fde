/*
 * A device that also reports which transport it streams over.
 */
namespace Ion.Framework;

public interface IGenericDevice : IDevice, IDeviceInfo
{
    DeviceTransport Transport { get; }
}
