namespace Ion.Services.Cloud.Common
{
    using Ion.Services.Media.Common;

    /// <summary>
    /// ICloudMediaProvider collection of properties required by the cloud media gateway to operate.
    /// Some of the properties here are used by the CloudService to start streaming.
    /// </summary>
    public interface ICloudMediaProvider
    {
        /// <summary>
        /// Gets the video source.
        /// </summary>
        string VideoInput { get; set; }

        /// <summary>
        /// Gets the stream transport.
        /// </summary>
        StreamingMode Transport { get; set; }

        /// <summary>
        /// Gets a value indicating whether to upload snapshots.
        /// </summary>
        bool UploadThumbnail { get; set; }

        /// <summary>
        /// Gets a value indicating whether to upload images.
        /// </summary>
        bool UploadImage { get; set; }

        /// <summary>
        /// Gets a value indicating whether to upload clips.
        /// </summary>
        bool UploadRecordedClips { get; set; }

        /// <summary>
        /// Gets the video source type.
        /// </summary>
        VideoSourceType VideoSourceType { get; set; }

        /// <summary>
        /// Gets the cloud video source index.
        /// This value is used for some systems that have multiple cloud-unused camera sources and must select one for cloud
        /// stream. For other source that have just one stream source, this value is 0.
        /// </summary>
        uint VideoSourceIndex { get; set; }
    }
}
