namespace VelmeRio
{
    /// <summary>
    /// RTP supports multiple media formats such as H.264/AVC, H.265/HEVC, MJPEG.
    /// </summary>
    public enum RtpMediaType
    {
        /// <summary>
        /// H.264/AVC
        /// </summary>
        H264,

        /// <summary>
        /// H.265/HEVC
        /// </summary>
        H265,

        /// <summary>
        /// RTP/JPEG
        /// </summary>
        JPEG,

        /// <summary>
        /// Unknown RTP media type
        /// </summary>
        Unknown
    }
}
