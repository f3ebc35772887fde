namespace Ion.Services.Media.Video
{
    /** @brief The layout style of the video out.  */
    public enum MediaProviderRpcVideoOutLayout
    {
        /// <summary>
        /// Values are implicit from STATIC_1X1 = 0.
        /// </summary>
        STATIC_1X1 = 0,
        STATIC_2X2,
        SEQUENCE_1X1
    };
}
