/*
 * Ties the recording settings desired and reported types together as the property
 * "system.media.recording.settings.v1" in the section "SystemMediaRecordingSettingsV1".
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording
{
    public class SystemMediaRecordingSettingsV1Property : BaseProperty<SystemMediaRecordingSettingsV1Desired, SystemMediaRecordingSettingsV1Reported>
    {
        public override string PropertyName { get; } = "system.media.recording.settings.v1";
        public override string PropertySectionName { get; } = "SystemMediaRecordingSettingsV1";
    }
}
