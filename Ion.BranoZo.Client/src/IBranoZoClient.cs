using System;
using System.Collections.Generic;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Interface for the BranoZo Client
    /// </summary>
    public interface IBranoZoClient
    {
        /// <summary>
        /// Event
        /// </summary>
        event CloudEventReceived OnCloudEventReceived;
        /// <summary>
        /// Subscribers receive LogMessageInfo objects, the same type the LogMessage method takes.
        /// The delegate type, this event and that method all share the name LogMessage, so
        /// implementing classes see the name in all three roles.
        /// </summary>
        event LogMessage OnLogMessage;
        
        /// <summary>
        /// Token Service Credential Type
        /// </summary>
        TokenServiceCredentialType CredentialType { get; set; }

        /// <summary>
        /// Cloud Environment
        /// </summary>
        CloudEnvironment CloudEnvironment { get; set; }

        /// <summary>
        /// Cloud API Application Key
        /// </summary>
        string AppKey { get; set; }

        /// <summary>
        /// Organization Id
        /// </summary>
        string OrganizationId { get; }

        /// <summary>
        /// Try to Get Organization information
        /// </summary>
        /// <returns>Organization information if successful, null otherwise.</returns>
        CloudOrganizationV1 GetOrganizationInformation();

        /// <summary>
        /// Try to Get the list of devices
        /// </summary>
        /// <returns>List of device information if successful, null otherwise.</returns>
        List<CloudDevice> GetDevices();

        /// <summary>
        /// Try to Get device information
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>Cloud device information if successful, null otherwise.</returns>
        CloudDevice GetDeviceInformation(string deviceId);

        /// <summary>
        /// Try to Get device configurations.
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="category">configuration category</param>
        /// <returns>Device configuration if successful, null otherwise.</returns>
        T GetDeviceConfiguration<T>(string deviceId, string category);

        /// <summary>
        /// Try to retrieve the device property
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="property">device property</param>
        /// <returns>Device property if successful, null otherwise</returns>
        /// <remarks>
        /// For example: To retrieve the HardwareAcceleration property
        /// 
        /// HardwareAccelerationInfo hwAccelerationInfo = 
        ///     cloudClient.GetDeviceProperty&lt;HardwareAccelerationInfo&gt;(deviceId, "HardwareAcceleration");
        /// </remarks>
        T GetDeviceProperty<T>(string deviceId, string property);

        /// <summary>
        /// Try to Get Static Positioning information
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>Static Positioning information if successful, null otherwise.</returns>
        StaticPositioning GetDeviceStaticPositioning(string deviceId);

        /// <summary>
        /// Try to Get clip information about a device
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="sourceId">Video source Id</param>
        /// <param name="startDate">Request start date</param>
        /// <param name="endDate">Request end Date</param>        
        /// <returns>Device clip information if successful, null otherwise.</returns>
        RemoteMediaArchive GetDeviceClipInfo(string deviceId, string sourceId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Try to Get the cloud event uri
        /// </summary>
        /// <returns>Cloud event uri if successful, null otherwise.</returns>
        string GetCloudEventUri();

        /// <summary>
        /// Try to Synchronize all device information
        /// </summary>
        /// <returns>
        /// SynchronizationResult object <see cref="SynchronizationResult"/> describing the result of the operation.
        /// </returns>
        /// <remarks>
        /// When Synchronize all is called no update events are generated. 
        /// </remarks>
        SynchronizationResult Synchronize();

        /// <summary>
        /// Try to Synchronize device information
        /// </summary>
        /// <returns>
        /// SynchronizationResult object <see cref="SynchronizationResult"/> describing the result of the operation.
        /// </returns>
        /// <remarks>
        /// When Synchronize is called no update events are generated. 
        /// </remarks>
        SynchronizationResult Synchronize(string deviceId);

        /// <summary>
        /// Verify if any old device Ids match current information in the cloud.
        /// </summary>
        /// <param name="addedDevices">list of added devices we are to verify for current information.</param>
        /// <param name="removedDevices">list of removed devices we are to verify for current information.</param>
        /// <param name="updatedDevices">list of updated devices we are to verify for current information.</param>
        /// <returns>result of operation true for success, false for failure.</returns>
        /// <remarks>
        /// This is equivalent of Calling VerifyDeviceChanges for each device Id 
        /// However, the results are sent together without waiting of each individual response
        /// </remarks>
        bool VerifyDevicesChanges(List<string> addedDevices, List<string> removedDevices, List<string> updatedDevices);

        /// <summary>
        /// Verify if the given device matches current information in the cloud.
        /// </summary>
        /// <param name="deviceId">The device id to be verified.</param>
        /// <returns>result of operation true for success, false for failure.</returns>
        bool VerifyDeviceChanges(string deviceId);

        /// <summary>
        /// Verify a device source matches current information in the cloud.
        /// </summary>
        /// <param name="deviceId">The device id whose source is to be verified.</param>
        /// <param name="addedVideoSource">list of added sources we are to verify for current information.</param>
        /// <param name="removedVideoSource">list of removed sources we are to verify for current information.</param>
        /// <param name="updatedVideoSource">list of updated sources we are to verify for current information.</param>
        /// <returns>result of operation true for success, false for failure.</returns>
        bool VerifyVideoConfigurationChanges(string deviceId, List<string> addedVideoSource, List<string> removedVideoSource, List<string> updatedVideoSource);

        /// <summary>
        /// Try to log a debug message
        /// </summary>
        /// <param name="logInfo">information to log.</param>
        void LogMessage(LogMessageInfo logInfo);

        /// <summary>
        /// Adds a property to subscribe to cloud events.
        /// </summary>
        /// <param name="propertyName">property name</param>
        void AddSupportedProperty(string propertyName);

        /// <summary>
        /// Removes the property from subscription to cloud events.
        /// </summary>
        /// <param name="propertyName">property name</param>
        void RemoveSupportedProperty(string propertyName);

        /// <summary>
        /// Adds a command to subscribe to cloud events.
        /// </summary>
        /// <param name="commandName">command name</param>
        void AddSupportedCommand(string commandName);

        /// <summary>
        /// Removes the command from subscription to cloud events.
        /// </summary>
        /// <param name="commandName">command name</param>
        void RemoveSupportedCommand(string commandName);
    }    
}
