/*
 * Reported recording settings that echo the automatic-upload flag. Unlike the template property,
 * Frequency here carries no JsonIgnore and defaults to 900.
 */
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording
{
    public class SystemMediaRecordingSettingsV1Reported : BaseReportedProperty<SystemMediaRecordingSettingsV1Reported>
    {
        public bool AutomaticUploadEnabled { get; set; }

        public override int Frequency { get; set; } = 900;
    }
}
