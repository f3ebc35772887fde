/*
 * Reported firmware state: version and build strings, an optional install time, and firmware
 * update details.
 */
using System;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;

namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemFirmwareV1Reported : BaseReportedProperty<SystemFirmwareV1Reported>
    {
        public override int Frequency { get; set; } = 900;

        public string Version {get;set;} = string.Empty;
        public string Build {get;set;} = string.Empty;

        /// <summary>
        /// Stays null until an installation time is set.
        /// </summary>
        public DateTime? InstallationDateUtc {get;set;} = null;

        /// <summary>
        /// Starts as a new SystemFirmwareV1FirmwareUpdate, so it is not null by default.
        /// </summary>
        public SystemFirmwareV1FirmwareUpdate FirmwareUpdate { get; set; } = new SystemFirmwareV1FirmwareUpdate();
    }
}
