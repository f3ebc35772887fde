namespace Ion.Services.Media.Video
{
    /** @brief Variable bit rate aggressiveness of the platform. */
    public enum MediaProviderRpcVbrAggressiveness
    {
        /// <summary>
        /// Zero disables VBR; higher values are more aggressive.
        /// </summary>
        VBR_DISABLED = 0,
        VBR_CONSERVATIVE,
        VBR_MODERATE,
        VBR_AGGRESSIVE
    };
}
