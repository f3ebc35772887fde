/*
 * Holds the lowercase event names used for HTTP notifications about device, video source and
 * organization updates, and about Open Platform solution device activation, deactivation and log
 * messages.
 */
namespace Ion.Services.Devices.Common
{
#region Using Directives


#endregion Using Directives

public static class HttpConstants
{
#region Public Fields

    public static readonly string HttpDeviceUpdatedEvent = "deviceupdated";
    public static readonly string HttpDeviceVideoSourceUpdatedEvent = "devicevideosourceupdated";
    public static readonly string HttpDeviceOrganizationUpdatedEvent = "deviceorganizationupdated";
    /// <summary>
    /// These event strings leave out the OpenPlatformSolution prefix that the field names carry.
    /// </summary>
    public static readonly string HttpOpenPlatformSolutionDeviceActivatedEvent = "deviceactivated";
    public static readonly string HttpOpenPlatformSolutionDeviceDeactivatedEvent = "devicedeactivated";
    public static readonly string HttpOpenPlatformSolutionLogMessageEvent = "logmessage";

#endregion Public Fields
}
}
