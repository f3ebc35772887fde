namespace Ion.Services.Media.Video
{
    /** @brief Profile level of the H.264 codec output.
     */
    public enum MediaProviderRpcProfile
    {
        /// <summary>
        /// Numeric values 0 to 2 are the wire codes.
        /// </summary>
        PROFILE_BASELINE = 0,
        PROFILE_MAIN,
        PROFILE_HIGH
    };
}
