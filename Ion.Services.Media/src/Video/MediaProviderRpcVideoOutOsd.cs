namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Each of the four strings has five settings in the same order, so STRINGn_TEXT is code 3 + 5
    /// * (n - 1), e.g. STRING3_TEXT = 13.
    /// </summary>
    public enum MediaProviderRpcVideoOutOsd
    {
        ENABLED = 0,

        BACKGROUND_COLOR,  //!<0-255 grayscale    See MEDIA_RPC_VIDEO_OUT_OSD_XXX

        FOREGROUND_COLOR,  //!<0-255 grayscale
    
        STRING1_TEXT,
    
        /// <summary>
        /// Takes a MediaProviderRpcVideoOutOsdAlignment value.
        /// </summary>
        STRING1_ALIGNMENT, //!< MEDIA_RPC_VIDEO_OUT_OSD_ALIGNMENT_XXX
        STRING1_OFFSET,
        STRING1_POSITION,  //!< Absolute horizontal offset of the text in pixels. Only matters if alignment == absolute
        /// <summary>
        /// Takes a MediaProviderRpcVideoOutOsdSize value, which is the point size itself.
        /// </summary>
        STRING1_SIZE,  //!< MEDIA_RPC_VIDEO_OUT_OSD_SIZE_XXX
    
        STRING2_TEXT,
        STRING2_ALIGNMENT, //!< MEDIA_RPC_VIDEO_OUT_OSD_ALIGNMENT_XXX
        STRING2_OFFSET,
        STRING2_POSITION,  //!< Absolute horizontal offset of the text in pixels. Only matters if alignment == absolute
        STRING2_SIZE,  //!< MEDIA_RPC_VIDEO_OUT_OSD_SIZE_XXX
    
        STRING3_TEXT,
        STRING3_ALIGNMENT, //!< MEDIA_RPC_VIDEO_OUT_OSD_ALIGNMENT_XXX
        STRING3_OFFSET,
        STRING3_POSITION,  //!< Absolute horizontal offset of the text in pixels. Only matters if alignment == absolute
        STRING3_SIZE,  //!< MEDIA_RPC_VIDEO_OUT_OSD_SIZE_XXX
    
        STRING4_TEXT,
        STRING4_ALIGNMENT, //!< MEDIA_RPC_VIDEO_OUT_OSD_ALIGNMENT_XXX
        STRING4_OFFSET,
        STRING4_POSITION,  //!< Absolute horizontal offset of the text in pixels. Only matters if alignment == absolute
        STRING4_SIZE,  //!< MEDIA_RPC_VIDEO_OUT_OSD_SIZE_XXX
    };
}
