/*
 * Lists audio codecs with fixed integer values zero through two.
 */
namespace Ion.Services.Media.Audio
{
    public enum MediaProviderRpcAudioCodec
    {
        PCM = 0,
        G711 = 1,
        AAC = 2
    }
}
