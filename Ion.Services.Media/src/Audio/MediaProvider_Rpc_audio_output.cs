/*
 * Defines audio output configuration items, output codecs and the PTT and PTL modes. The output
 * codec set matches the general codec list for zero through two and adds MA as three.
 */
namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcAudioOutputConfig
    {
        ADD = 0,
        START = 1,
        STOP = 2,
        CODEC = 3,
        GAIN = 4,
        FRAME_SIZE = 5,
        PTL_MODE = 6,
        PTL_PUSH_STATE = 7,
        DIGITAL_GAIN_DB = 8
    }

    public enum MediaProviderRpcAudioOutputCodec
    {
        PCM = 0,
        G711 = 1,
        AAC = 2,
        MA = 3
    }

    public enum MediaProviderRpcAudioPttMode
    {
        PTT_MODE_NONE = 0,
        PTT_MODE_PTT = 1,
        PTT_MODE_PTT_LOOP = 2
    }

    public enum MediaProviderRpcAudioPtlMode
    {
        PTL_MODE_NONE = 0,
        PTL_MODE_PTL = 1
    }
}
