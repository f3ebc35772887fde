namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Video compressions a P2P active client consumer accepts.
    /// </summary>
    public enum P2PActiveClientSupportedCodec
    {
        H264,
        H265,
        MJPEG,
        MPEG2,
        MPEG4,
        // Members other parts name.
        AUDIO_G711U = 5,
        AUDIO_MPA = 6,
        AUDIO_MPA_L1 = 7,
        PixelAspectRatio = 8,
        // Other spellings of the members above, used by other parts (same values).
        P2P_AUDIO_VIDEO_H264 = H264,
        H264P2pActiveClientSupportedCodec = H264,
        JPEG = MJPEG,
    }
}
