/*
 * Defines the integer codes for audio input configuration items and for input creation modes. Each
 * member has an explicit value, so renumbering one changes what every consumer receives.
 */
namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcAudioInputConfig
    {
        ADD = 0,
        START = 1,
        STOP = 2,
        SAMPLING = 3,
        GAIN = 4,
        MICBOOST = 5,
        FRAMESIZE = 6,
        CODEC = 7,
        SELECT_INPUT = 8,
        BUS_SAMPLING = 9,
        PTT_MODE = 10,
        PTT_PUSH_STATE = 11,
        LOOPBACK = 12,
        PREPROCESSING = 13,
        POSTPROCESSING = 14,
        MUTE = 15
    }

    public enum MediaProviderRpcAudioInputCreationMode
    {
        SPLIT = 0,
        LEFT = 1,
        RIGHT = 2,
        STEREO = 3,
    }
}
