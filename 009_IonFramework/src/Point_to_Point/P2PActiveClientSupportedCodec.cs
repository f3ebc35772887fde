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
    }
}
