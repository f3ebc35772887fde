namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Codes follow each other from ENABLE = 0, so inserting a member shifts every later string
    /// setting.
    /// </summary>
    public enum MediaProviderRpcInputTextConfig
    {
        ENABLE = 0,           // (bool) enable general text (text may remain but not displayed)
        STRING_1_SIZE,        // char* size string identifier
        STRING_1_POSITION,    // char* position identifier
        STRING_1,             // char*
        STRING_2_SIZE,
        STRING_2_POSITION,
        STRING_2,
        /// <summary>
        /// Takes a MediaProviderRpcInputTextColor value.
        /// </summary>
        STRING_COLOR          // MEDIA_RPC_INPUT_TEXT_COLOR_X
    }
}
