/*
 * Noise reduction modes with explicit values 0 through 4, MODE_NONE first.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcNoiseReductionMode
    {
        MODE_NONE = 0,
        MODE_2D = 1,
        MODE_3D = 2,
        MODE_STRONG = 3,
        MODE_BLEND = 4
    };
}
