/*
 * Color lookup table choices numbered by declaration order, from WHITEHOT at 0 to RAIN at 19, so
 * adding a member at the end keeps existing values unchanged.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorColorLut
    {
        WHITEHOT = 0,
        BLACKHOT,
        RAINBOW,
        RAINBOW_HC,
        IRONBOW,
        LAVA,
        ARCTIC,
        GLOBOW,
        GRADEDFIRE,
        HOTTEST,
        INFERNO,
        SOFTLIGHT,
        ARCUS,
        FULLSPECTRUM,
        MEMORIAM,
        OCEAN,
        REDLIGHT,
        SUNSET,
        FLAMMA,
        RAIN
    }
}
