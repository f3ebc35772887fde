/*
 * Exposes one SystemMediaRecordingSettingsV1Property, created with this unsealed capability and
 * reachable only through the getter-only Property.
 */
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    public class SystemMediaRecordingSettingsV1Capability : ICapability<SystemMediaRecordingSettingsV1Property>
    {
        public SystemMediaRecordingSettingsV1Property Property { get; } = new SystemMediaRecordingSettingsV1Property();
    }
}
