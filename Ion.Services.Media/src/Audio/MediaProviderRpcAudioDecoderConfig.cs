/*
 * Holds a single audio decoder configuration item, SAMPLING, valued zero.
 */
namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcAudioDecoderConfig
    {
        SAMPLING = 0
    }
}
