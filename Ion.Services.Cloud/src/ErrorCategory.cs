namespace Ion.Services.Cloud
{
    /// <summary>
    /// Kind of failure the block uploader reports in UploadErrorInfo.
    /// </summary>
    public enum ErrorCategory
    {
        /// <summary>
        /// No failure.
        /// </summary>
        None = 0,

        /// <summary>
        /// The storage could not be reached (connection, name resolution, TLS).
        /// </summary>
        NetworkError = 1,

        /// <summary>
        /// The storage answered with an HTTP error that carries no storage error code.
        /// </summary>
        HttpError = 2,

        /// <summary>
        /// The storage answered with an error code of its own (AzureCode, AzureDetails).
        /// </summary>
        AzureError = 3,

        /// <summary>
        /// The caller cancelled the upload.
        /// </summary>
        Cancelled = 4
    }
}
