using System.Collections.Generic;

namespace Ion.Framework
{
    /// <summary>
    /// Device manager interface
    /// </summary>
    public interface IDeviceManager : IService
    {
        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="streamUri">The stream URI.</param>
        /// <returns></returns>
        string RegisterDevice(string name, string host, int port, string username, string password, DeviceProtocol protocol, string streamUri);

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="guid">The globally unique identifier.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="streamUri">The stream URI.</param>
        /// <returns></returns>
        string RegisterDevice(string name, string guid, string host, int port, string username, string password, DeviceProtocol protocol, string streamUri);

        /// <summary>
        /// Registers an Onvif device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="profiletoken">The profiletoken.</param>
        /// <param name="transport">The transport.</param>
        /// <returns></returns>
        IDevice RegisterOnvifDevice(string name, string description, string host, int port, string username, string password, string profiletoken, DeviceTransport transport);

        /// <summary>
        /// Registers an Onvif device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="profiletoken">The profiletoken.</param>
        /// <param name="transport">The transport.</param>
        /// <param name="secured">IF true, the Onvif device is registered with the https protocol. Otherwise, the plain http protocol is used.</param>
        /// <returns></returns>
        IDevice RegisterOnvifDevice(string name, string description, string host, int port, string username, string password, string profiletoken, DeviceTransport transport, bool secured);

        /// <summary>
        /// Registers a Generic device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="streamUri">The stream URI.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        IDevice RegisterGenericDevice(string name, string description, string streamUri, string username, string password);

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host device.</param>
        /// <param name="port">The port device.</param>
        /// <param name="username">The username to connect with.</param>
        /// <param name="password">The password to connect with.</param>
        /// <param name="protocol">the protocol..</param>
        /// <returns>The new <see cref="IDevice"/> instance.</returns>
        IDevice RegisterDevice(string name, string host, int port, string username, string password, DeviceProtocol protocol);

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="device">The device.</param>
        void RegisterDevice(IDevice device);

        /// <summary>
        /// Unregister the device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        string UnRegisterDevice(int deviceId);

        /// <summary>
        /// Determines whether [is device registered] [the specified device].
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is device registered] [the specified device]; otherwise, <c>false</c>.
        /// </returns>
        bool DeviceExist(int deviceId);

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns></returns>
        IDevice GetDevice(int deviceId);

        /// <summary>
        /// Gets the device list.
        /// </summary>
        IEnumerable<IDevice> DeviceList { get; }

        /// <summary>
        /// Passes a tampering state for one device by its integer id; AlarmType also defines
        /// tampering.
        /// </summary>
        void Tampering(int deviceId, bool state);

        /// <summary>
        /// Devices the setup streaming.
        /// </summary>
        /// <param name="inputId">The input identifier.</param>
        /// <returns></returns>
        bool IsAllowedAudioVideoStreaming(string inputId);

        /// <summary>
        /// Settable as well as readable; holds the board id to be used next.
        /// </summary>
        int NextBoardId { get; set; }
    }
}
