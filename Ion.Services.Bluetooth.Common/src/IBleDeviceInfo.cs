/*
 * Describes a known BLE device by its type, its descriptor and whether it is online.
 */
namespace Ion.Services.Bluetooth.Common
{
    public interface IBleDeviceInfo
    {

        string DeviceType
        {
            get;
        }

        IDeviceDescriptor DeviceDesc
        {
            get;
        }

        bool IsOnline
        {
            get;

        }
    }
}
