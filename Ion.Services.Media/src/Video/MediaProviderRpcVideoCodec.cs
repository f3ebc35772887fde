/*
 * Encoder standards where CODEC_INVALID at -1 stays apart from JPEG at 0 and H264 at 1.
 */
using System.Text;


namespace Ion.Services.Media.Video
{
    /** @brief Encoder coding standard.
     */
    public enum MediaProviderRpcVideoCodec
    {
        CODEC_INVALID = -1,
        JPEG = 0,
        H264 = 1,
    };
}
