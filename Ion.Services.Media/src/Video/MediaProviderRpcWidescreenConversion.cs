namespace Ion.Services.Media.Video
{
    /** @brief RPC command for converting a 16:9 input to something else on the output..  */
    public enum MediaProviderRpcWidescreenConversion
    {
        /// <summary>
        /// STRETCH is 0 and CROP is 1.
        /// </summary>
        WIDESCREEN_STRETCH = 0,
        WIDESCREEN_CROP = 1
    };
}
