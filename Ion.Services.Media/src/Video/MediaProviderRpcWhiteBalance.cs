namespace Ion.Services.Media.Video
{
    /** @brief White balance encode options available. */
    public enum MediaProviderRpcWhiteBalance
    {
        /// <summary>
        /// Values are implicit from AUTOMATIC = 0.
        /// </summary>
        AUTOMATIC = 0,
        INDOOR,
        OUTDOOR
    };
}
