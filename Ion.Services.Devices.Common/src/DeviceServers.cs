/*
 * Gathers the shared names for device services: category GUID strings, service identifier names,
 * short HTTP service names and the IOPSService contract. Callers of the contract pass
 * organizations and devices as string ids. The DeviceActivationInfo it returns carries an int
 * DeviceId next to a string CloudDeviceId. Security keys can be added, validated, removed or
 * mapped back to an organization.
 */
namespace Ion.Services.Devices.Common
{
#region Using Directives

using System.Collections.Generic;
using Ion.BranoZo.Client;
using Ion.Framework;

#endregion Using Directives

public static class DeviceServiceCategories
{
#region Constants and Fields
/// <summary>
/// Each category is a GUID written as a string constant, not a Guid value.
/// </summary>
public const string DeviceManagerServiceCategory = "14172748-DF67-4c76-A8A3-68F6289D33CF";
public const string OpenPlatformServiceCategory = "AED52855-CC44-4870-B75A-90DDA7325BA0";
public const string VirtualDeviceManagerServiceCategory = "D0A5CCE5-0962-4949-B6CE-874BF6E394DB";

#endregion Constants and Fields
}

public static class DeviceServiceIdentifiers
{
#region Constants and Fields

    /// <summary>
    /// Provider and manager identifiers come in pairs, one for devices and one for virtual devices.
    /// </summary>
    public const string DeviceServicesProviders = "DeviceServicesProviders";
    public const string DeviceManagerService = "DeviceManagerService";
    public const string OpenPlatformService = "OpenPlatformService";
    public const string VirtualDeviceServicesProviders = "VirtualDeviceServicesProviders";
    public const string VirtualDeviceManagerService = "VirtualDeviceManagerService";

#endregion Constants and Fields
}

public static class HttpServiceIdentifiers
{
#region Constants and Fields

    /// <summary>
    /// These names are lowercase, unlike the PascalCase identifiers above.
    /// </summary>
    public const string HttpDeviceService = "device";
    public const string HttpOPSService = "openplatform";

#endregion Constants and Fields
}

public interface IOPSService : IService
{
    void ActivateDevice(string organizationId, string deviceId);

    string AddSecurityKey(string securityKey);

    void DeactivateDevice(string organizationId, string deviceId);

    CloudDevice GetDevice(string organizationId, string deviceId);

    DeviceActivationInfo GetDeviceActivationInfo(string organizationId, string deviceId);

    List<CloudDevice> GetDevices(string organizationId);

    CloudOrganizationV1 GetOrganization(string organizationId);

    CloudOrganizationV1 GetOrganizationFromSecurityKey(string securityKey);

    List<CloudOrganizationV1> GetOrganizations();

    void OpenPlatformLogMessage(LogMessageInfo logMessageInfo);

    /// <summary>
    /// Removing a key also needs the organization id, while AddSecurityKey takes only the key.
    /// </summary>
    void RemoveSecurityKey(string securityKey, string organizationId);

    string ValidateSecurityKey(string securityKey);

    /// <summary>
    /// The trace level is passed as a string, not an enum.
    /// </summary>
    string TraceLevel { get; set; }
}
}
