namespace Ion.Services.Media.Data
{
    /// <summary>
    /// Messages of the exceptions the configuration guards throw when they cannot enlist to write
    /// a default value.
    /// </summary>
    internal static class ExceptionMessages
    {
        public const string IveMarkingSetFailed = "Unable to enlist the IVE marking configuration to set its default values.";
        public const string RecorderConfigurationGuardFailed = "Unable to enlist the recorder configuration to set its default values.";
        public const string RtspServerConfigurationGuardFailed = "Unable to enlist the RTSP server configuration to set its default values.";
    }
}
