/*
 * Status strings for a firmware update across download and install stages; as static getters
 * rather than const fields, they cannot serve as constant case labels.
 */
namespace Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;

/// <summary>
/// Provides holders for possible state values
/// </summary>
public static class SystemFirmwareV1FirmwareUpdateStatus
{
    public static string Downloading => "Downloading";
    public static string DownloadFailed => "DownloadFailed";
    public static string Installing => "Installing";
    public static string InstallationSuccess => "InstallationSuccess";
    public static string InstallationFailed => "InstallationFailed";
}
