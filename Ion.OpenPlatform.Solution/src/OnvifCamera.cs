namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// ONVIF camera connection data.
    /// </summary>
    public class OnvifCamera
    {
        /// <summary>
        /// Camera profile with transport.
        /// </summary>
        public CameraProfile CameraProfile { get; internal set; }

        /// <summary>
        /// Device network IP address.
        /// </summary>
        public string IpAddress { get; internal set; }

        /// <summary>
        /// Device network port.
        /// </summary>
        public int Port { get; internal set; }
    }

    /// <summary>
    /// ONVIF camera profile with used transport.
    /// </summary>
    public class CameraProfile
    {
        /// <summary>
        /// Camera profile ID.
        /// </summary>
        public string ProfileId { get; internal set; }

        /// <summary>
        /// Transport type.
        /// </summary>
        public string Transport { get; internal set; }
    }

    /// <summary>
    /// Video profile.
    /// </summary>
    public class VideoProfile
    {
        /// <summary>
        /// Video source encoder bitrate.
        /// </summary>
        public int Bitrate { get; internal set; }

        /// <summary>
        /// Video encoder type: H264 / MJPEG / MPEG4.
        /// </summary>
        public string EncoderType { get; internal set; }

        /// <summary>
        /// Encoder framerate.
        /// </summary>
        public int Framerate { get; internal set; }

        /// <summary>
        /// Profile display name.
        /// </summary>
        public string ProfileDisplayName { get; internal set; }

        /// <summary>
        /// Camera profile ID.
        /// </summary>
        public string ProfileId { get; internal set; }

        /// <summary>
        /// Encoder resolution.
        /// </summary>
        public string Resolution { get; internal set; }
    }
}
