/*
 * Declares the public contract for talking to an open platform server. It covers connecting,
 * managing security keys, querying organizations and devices, and activating or deactivating
 * devices. Server-side changes are pushed to callers through the delegate-typed events. In the
 * implementation, these events fire from a background event stream rather than from the caller's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ion.OpenPlatform.Solution
{
    public delegate void OrganizationChanged(string organizationId);
    public delegate void LogMessage(TraceLevel traceLevel, string organizationId, string cloudDeviceId, string videoSourceId, string message, DateTime timestamp);
    public delegate void DeviceUpdated(string organizationId, string cloudDeviceId);
    /// <summary>
    /// In the implementation, at least one of the two ids is non-empty when this is raised, and the
    /// other may be null.
    /// </summary>
    public delegate void DeviceListChanged(string organizationId, string addedCloudDeviceId, string removedCloudDeviceId);
    public delegate void DeviceVideoArchiveChanged(string organizationId, string cloudDeviceId, DateTime start, DateTime stop);
    public delegate void DeviceVideoConfigurationUpdated(string organizationId, string cloudDeviceId);
    public delegate void DeviceVideoConfigurationListChanged(string organizationId, string cloudDeviceId);
    public delegate void DeviceActivationChanged(string organizationId, string cloudDeviceId, bool activated);

    #region OpenPlatformInterface

    /// <summary>
    /// The disposal contract matters: the implementation stops its background event monitor only
    /// when Dispose is called explicitly.
    /// </summary>
    public interface IOpenPlatformClient : IConnectionInfo, IDisposable
    {
        event OrganizationChanged OnOrganizationChanged;
        event DeviceUpdated OnDeviceUpdated;
        event DeviceListChanged OnDeviceListChanged;
        event DeviceActivationChanged OnDeviceActivationChanged;
        event DeviceVideoConfigurationUpdated OnDeviceVideoConfigurationUpdated;
        event DeviceVideoConfigurationListChanged OnDeviceVideoConfigurationListChanged;
        event LogMessage OnLogMessage;

        TraceLevel TraceLevel { get; set; }

        /// <summary>
        /// Call this before the other members: until it succeeds, the implementation builds a fresh
        /// API client on every call instead of reusing one.
        /// </summary>
        bool Connect();
        string AddSecurityKey(string securityKey);
        void RemoveSecurityKey(string securityKey, string organization);

        List<Organization> GetOrganizations();
        Organization GetOrganization(string organizationId);
        List<Device> GetDevices(string organizationId);
        Device GetDevice(string organizationId, string cloudDeviceId);

        DeviceActivationInfo ActivateDevice(string organizationId, string deviceId);
        DeviceActivationInfo DeactivateDevice(string organizationId, string deviceId);
        DeviceActivationInfo GetDeviceActivationInfo(string organizationId, string deviceId);
    }

    #endregion OpenPlatformInterface
}
