namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Names of the RTSP client service and of the HTTP service that publishes its properties.
    /// </summary>
    internal static class ServicesDescriptors
    {
        public const string MediaServiceName = "media";
        public const string RtspClientServiceName = "RtspClientService";
    }
}
