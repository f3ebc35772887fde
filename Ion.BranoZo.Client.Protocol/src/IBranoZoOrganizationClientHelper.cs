using System.Collections.Generic;

namespace Ion.BranoZo.Client.Protocol
{
    /// <summary>
    /// Organization-level entry point that owns the per-device helpers.
    /// GetDeviceClientHelperInstance returns null when no instance exists for the given cloud
    /// device id, so callers must handle that case. Each helper obtained this way should be given
    /// back through ReleaseDeviceClientHelperInstance with the same id, and the organization helper
    /// itself through ReleaseOrganizationClientHelperInstance with its app key. The supported
    /// property and command names are kept as lists through the add and remove methods, and the
    /// contract does not say how a duplicate add or the removal of an absent name is treated.
    /// DeleteDevice and DeleteOrganization act on the cloud registration and return nothing, so any
    /// failure can only surface as an exception. DevicesInformation is a mutable List that is
    /// exposed directly.
    /// </summary>
    public interface IBranoZoOrganizationClientHelper
    {
        /// <summary>
        /// Ion Cloud Client reference
        /// </summary>
        IBranoZoClient Client { get; }

        /// <summary>
        /// Organization Id
        /// </summary>
        string OrganizationId { get; }

        /// <summary>
        /// Organization Information
        /// </summary>
        CloudOrganizationV1 OrganizationInfo { get; }

        /// <summary>
        /// Organization Data Path
        /// </summary>
        string OrganizationDataPath { get; }

        /// <summary>
        /// The list of all the cloud devices associated with this organization
        /// </summary>
        List<CloudDevice> DevicesInformation { get; }

        /// <summary>
        /// Provides the ability to get the cloud device client helper instance 
        /// </summary>
        /// <param name="cloudDeviceId">cloud device</param> 
        /// <returns>IBranoZoDeviceClientHelper if the instance exists, null otherwise</returns>
        IBranoZoDeviceClientHelper GetDeviceClientHelperInstance(string cloudDeviceId);

        /// <summary>
        /// Release organization cloud client helper instance 
        /// </summary>
        /// <param name="appKey">Ion Console App Key</param>   
        void ReleaseOrganizationClientHelperInstance(string appKey);

        /// <summary>
        /// Release device cloud client helper instance 
        /// </summary>
        /// <param name="cloudDeviceId">cloud device id</param>
        void ReleaseDeviceClientHelperInstance(string cloudDeviceId);
        
        /// <summary>
        /// Adds the supported property name to the list
        /// </summary>
        /// <param name="propertyName">Property Name to be added</param>
        void AddSupportedProperty(string propertyName);

        /// <summary>
        /// Removes the supported property name from the list
        /// </summary>
        /// <param name="propertyName">Property Name to be removed</param>
        void RemoveSupportedProperty(string propertyName);

        /// <summary>
        /// Adds the supported command name to the list
        /// </summary>
        /// <param name="commandName">Command Name to be added</param>
        void AddSupportedCommand(string commandName);

        /// <summary>
        /// Removes the supported command name from the list
        /// </summary>
        /// <param name="commandName">Command Name to be removed</param>
        void RemoveSupportedCommand(string commandName);

        /// <summary>
        /// Delete organization
        /// </summary>
        void DeleteOrganization();

        /// <summary>
        /// Delete device
        /// </summary>
        /// <param name="cloudDeviceId">cloud device id</param>
        void DeleteDevice(string cloudDeviceId);

        /// <summary>
        /// Gets the device activation information
        /// </summary>
        List<BranoZoDeviceActivationInfo> GetDevicesActivationInfo();

        /// <summary>
        /// Gets the device activation information
        /// </summary>
        BranoZoDeviceActivationInfo GetDeviceActivationInfo(string cloudDeviceId);

        /// <summary>
        /// Logs a message to the cloud
        /// </summary>
        /// <param name="logMessage">The cloud log message to send to the service</param>
        void LogMessage(LogMessageInfo logMessage);
    }
}
