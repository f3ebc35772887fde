/*
 * White balance modes with explicit values 0 to 19, starting from AUTO at 0 and ending with MANUAL
 * at 19.
 */
namespace Ion.Services.Media.Video
{
    /** @brief Camera white balance settings. */
    public enum MediaProviderRpcSensorWhiteBalanceMode
    {
        AUTO                = 0,
        INDOOR              = 1,
        OUTDOOR             = 2,
        /// <summary>
        /// OUTDOOR_AUTO (3) and SODIUM_LAMP_AUTO (4) are values of their own, separate from the
        /// fixed OUTDOOR (2) and SODIUM_LAMP (5).
        /// </summary>
        OUTDOOR_AUTO        = 3,
        SODIUM_LAMP_AUTO    = 4,
        SODIUM_LAMP         = 5,
        LIGHT_BULB          = 6,
        OUTDOOR_CLEAR       = 7,
        OUTDOOR_CLOUDY      = 8,
        NEUTRAL_FLUO        = 9,
        DAYLIGHT_FLUO       = 10,
        BULB_FLUO           = 11,
        MERCURY_LAMP        = 12,
        SHADE               = 13,
        INCANDESCENT        = 14,
        WARM_FLUO           = 15,
        TWILIGHT            = 16,
        ATW                 = 17,
        TRIGGER             = 18,
        MANUAL              = 19
    };
}
