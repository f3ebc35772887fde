/*
 * Declares a client contract that inherits the connection details and adds change events, a
 * settable trace level, and calls to connect, manage security keys, query organizations and
 * devices, and change device activation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.XPath;

namespace Ion.OpenPlatform.Solution
{
    public delegate void OrganizationChanged( string organizationId );
    /// <summary>
    /// Handlers get the message with its TraceLevel, timestamp and the organization, cloud device
    /// and video source identifiers.
    /// </summary>
    public delegate void LogMessage( TraceLevel traceLevel, string organizationId, string cloudDeviceId, string videoSourceId, string message, DateTime timestamp );

    public interface IOpenPlatformClient : IConnectionInfo
    {
        event OrganizationChanged OnOrganizationChanged;
        event DeviceUpdated OnDeviceUpdated;
        event DeviceListChanged OnDeviceListChanged;
        event DeviceVideoConfigurationListChanged OnDeviceVideoConfigurationListChanged;
        event DeviceVideoConfigurationUpdated OnDeviceVideoConfigurationUpdated;
        event DeviceActivationChanged OnDeviceActivationChanged;
        event LogMessage OnLogMessage;

        /// <summary>
        /// This is the same System.Diagnostics TraceLevel type that LogMessage handlers receive.
        /// </summary>
        TraceLevel TraceLevel { get; set; }

        bool Connect();

        string AddSecurityKey( string securityKey );
        /// <summary>
        /// Removing a key needs an organization identifier as well, while adding a key needs only
        /// the key and returns a string.
        /// </summary>
        void RemoveSecurityKey( string securityKey, string organizationId );


        List<Organization> GetOrganizations();
        Organization GetOrganization( string organizationId );
        List<Device> GetDevices( string organizationId );
        Device GetDevice( string organizationId, string deviceId );
        StaticPositioning GetDeviceStaticPositioning( string organizationId, string deviceId ); 


        /// <summary>
        /// Activation, deactivation and the plain query all return DeviceActivationInfo for one
        /// device in one organization.
        /// </summary>
        DeviceActivationInfo ActivateDevice( string organizationId, string deviceId );
        DeviceActivationInfo DeactivateDevice( string organizationId, string deviceId );
        DeviceActivationInfo GetDeviceActivationInfo( string organizationId, string deviceId );
    }


     
}
