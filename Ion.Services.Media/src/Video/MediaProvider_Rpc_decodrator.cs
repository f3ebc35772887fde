/*
 * Declares the same two decodrator enums in both the Video and Audio namespaces. They are distinct
 * types, so converting between them needs an integer cast, and INVALID uses -1.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcDecodratorType
    {
        INVALID = -1,
        RTP = 0
    }

    public enum MediaProviderRpcDecodratorCfg
    {
        MEDIA_RPC_MEDIA_DECORATOR_CFG_RTP_FLAVOR = 0, //int
        MEDIA_RPC_MEDIA_DECORATOR_CFG_RTP_PTTYPE = 1 // single string
    }
}

namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcDecodratorType
    {
        INVALID = -1,
        RTP = 0
    }

    public enum MediaProviderRpcDecodratorCfg
    {
        MEDIA_RPC_MEDIA_DECORATOR_CFG_RTP_FLAVOR = 0, //int
        MEDIA_RPC_MEDIA_DECORATOR_CFG_RTP_PTTYPE = 1 // single string
    }
}
