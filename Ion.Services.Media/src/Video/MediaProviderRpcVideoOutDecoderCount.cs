namespace Ion.Services.Media.Video
{
    /** @brief The number of decoders available to use. */
    public enum MediaProviderRpcVideoOutDecoderCount
    {
        /// <summary>
        /// Codes 0 and 1 mean one and four decoders, not the counts themselves.
        /// </summary>
        DEC_COUNT_1 = 0,
        DEC_COUNT_4
    };
}
