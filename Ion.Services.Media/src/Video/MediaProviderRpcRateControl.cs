namespace Ion.Services.Media.Video
{
    /** @brief Rate control method of the H.264 codec output. */
    public enum MediaProviderRpcRateControl
    {
        /// <summary>
        /// Numeric values 0 to 2 are the wire codes.
        /// </summary>
        FIXED_BITRATE = 0,
        FIXED_FRAMERATE,
        FIXED_QUALITY
    };
}
