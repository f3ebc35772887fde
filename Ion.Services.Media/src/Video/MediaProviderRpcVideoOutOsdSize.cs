namespace Ion.Services.Media.Video
{
    /** @brief Size in points of the text, must be positive and should be less than the OSD area. */
    public enum MediaProviderRpcVideoOutOsdSize
    {
        /// <summary>
        /// Values are point sizes rather than indices, so they are not consecutive.
        /// </summary>
        Small = 8,
        Medium = 12,
        Large = 16
    };

}
