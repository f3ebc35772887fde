/*
 * Finds devices: StartDiscovery takes a filter, timeout and flags, discovered devices arrive
 * through DeviceDiscovered, and DeviceDiscoveryStopped reports a protocol when its search ends.
 */
namespace Ion.Framework
{
    public delegate void DeviceDiscoveredHandler(IDeviceInformation deviceInformation);
    public delegate void DeviceDiscoveryStoppedHandler(UnitDiscoveryProtocol protocol);

    public interface IDeviceDiscovery
	{
        /// <summary>
        /// This event is raised when a device has been discovered.
        /// </summary>
        event DeviceDiscoveredHandler DeviceDiscovered;

        event DeviceDiscoveryStoppedHandler DeviceDiscoveryStopped;

        void StartDiscovery(string filter, int timeout, UnitDiscoveryFlags flags);

        void StopDiscovery();

        /// <summary>
        /// Queries a single device directly by address and credentials, outside the discovery
        /// search.
        /// </summary>
        IDeviceInformation GetCapabilities(string ipAddress, int port, string username, string password, bool secured);

        IDeviceInformation GetEncoderCapabilities(string ipAddress, int port, string username, string password, string videoSourceToken);
    }
}
