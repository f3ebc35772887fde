namespace Ion.Services.Cloud.Common
{
    using Ion.Services.Media.Common;

    /// <summary>
    /// ICloudStreaming interface
    /// </summary>
    public interface ICloudStreaming
    {
        /// <summary>
        /// Gets the streaming url.
        /// </summary>
        string LiveStreamingUrl { get; }

        /// <summary>
        /// Gets a value indicating whether streaming is turned on.
        /// </summary>
        bool IsStreaming { get; }

        /// <summary>
        /// Turns on the cloud streaming.
        /// </summary>
        /// <returns>True if starting the stream is success, otherwise false.</returns>
        bool StartStreaming();

        /// <summary>
        /// Turns off the cloud streaming.
        /// </summary>
        /// <returns>True if stopping the stream is success, otherwise false.</returns>
        bool StopStreaming();

        /// <summary>
        /// Gets or sets the video source type.
        /// </summary>
        VideoSourceType VideoSourceType { get; set; }

        /// <summary>
        /// Gets or sets the cloud video source index.
        /// This value is used for some systems that have multiple cloud-unused camera sources and must select one for cloud
        /// strean. For other source that have just one stream source, this value is 0.
        /// </summary>
        uint VideoSourceIndex { get; set; }
    }
}
