/*
 * Describes a device seen in a scan by its type and descriptor, with no online state.
 */
namespace Ion.Services.Bluetooth.Common
{
    public interface IBleScannedDeviceInfo
    {

        string DeviceType
        {
            get;
        }

        IDeviceDescriptor DeviceDesc
            {
            get;
        }

    }
}
