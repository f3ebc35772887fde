namespace Ion.Services.Cloud.Common
{
    using System;

    /// <summary>
    /// IClipInfo indicates information required for obtaining clip information.
    /// </summary>
    public interface IClipInfo
    {
        /// <summary>
        /// Gets or sets the clip name.
        /// </summary>
        string ClipName { get; set; }

        /// <summary>
        /// Gets or sets the clip path.
        /// </summary>
        string ClipPath { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>Creation time in UTC.</value>
        DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the duration of the clip.
        /// </summary>
        TimeSpan Duration { get; set; }

        /// <summary>
        /// Gets or sets the archived clip size in bytes.
        /// </summary>
        long Size { get; set; }

        /// <summary>
        /// Gets or sets the action taken on the clip.
        /// Uploaded: Indicates that a clip has been uploaded to the archive.
        /// </summary>
        string Action { get; set; }
    }


    /// <summary>
    /// IAssetUploaderDiagnostics interface
    /// </summary>
    public interface IAssetUploaderDiagnostics
    {
        /// <summary>
        /// Get the aggregate report of the asset upload queue.
        /// </summary>
        /// <param name="details">True to return details, otherwise false to return summary report.</param>
        /// <returns>Report.</returns>
        string GetAssetsUploadQueueStatus(bool details);
    }


    /// <summary>
    /// Cloud Archive interface.
    /// </summary>
    public interface ICloudArchive
    {
        /// <summary>
        /// Get the latest uploaded clip info.
        /// </summary>
        /// <returns>The latest uploaded clip info.</returns>
        IClipInfo GetLatestUploadedClipInfo();

        /// <summary>
        /// Process the specified clip for upload to the archive.
        /// </summary>
        /// <param name="clip">Clip to upload to the archive.</param>
        /// <returns>True if the process is successful, otherwise false.</returns>
        bool UploadClip(IClipInfo clip);
    }
}
