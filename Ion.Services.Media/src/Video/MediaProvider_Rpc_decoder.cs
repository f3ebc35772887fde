/*
 * Defines decoder configuration items and the starve action choices BACKGROUND, LAST_DECODE and
 * CONFIG_CODEC, each with an explicit value.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcDecoderConfig
    {
        SETALIVE_SATE = 0,
        STARVE_ACTION = 1,
        CODEC = 2,
        RESOLUTION = 3,
        LOW_LATENCY = 4
    }

    public enum MediaProviderRpcDecoderStarve
    {
        BACKGROUND = 0,
        LAST_DECODE = 1,
        CONFIG_CODEC = 2
    }
}
