/*
 * Defines audio encoder configuration items together with the value sets for channel type, AAC
 * type and G711 law, each pinned to explicit integers.
 */
namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcAudioChannelType
    {
        MONO = 0,
        STEREO = 1
    }

    public enum MediaProviderRpcAudioEncoderConfig
    {
        G711_LAW = 0,
        BITRATE = 1,
        AAC_TYPE = 2,
        STREAM_REQUEST = 3,
        ALWAYS_ON = 4,
        CHANNEL_TYPE = 5
    }

    public enum MediaProviderRpcAudioAacType
    {
        AAC_LD = 0,
        AAC_LC = 1
    }

    public enum MediaProviderRpcAudioG711Law
    {
        U_LAW = 0,
        A_LAW = 1
    }
}
