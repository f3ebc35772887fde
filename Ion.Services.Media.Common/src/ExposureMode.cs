/*
 * Lists camera exposure modes with fixed numbers: 0 to 12 for the first group, then 13 to 38 for
 * the further names callers use.
 */
namespace Ion.Services.Media.Common
{
    public enum ExposureMode
    {
        /// <summary>
        /// Because auto is 0, it is the default value of the type.
        /// </summary>
        auto = 0,
        shutter = 1,
        iris = 2,
        manual = 3,
        bright = 4,
        gain = 5,
        autoir1 = 6,
        autoir2 = 7,
        autoplus = 8,
        autoplusir1 = 9,
        autoplusir2 = 10,
        autoplusir3 = 11,
        exposure = 12,

        // Values that callers name and no member above holds.
        AGC = 13,
        APERTURE = 14,
        APERTURE_PRIORITY = 15,
        AUTOMATIC_LOW_LIGHT = 16,
        AUTO_ANALOGUE_DIGITAL = 17,
        AUTO_T = 18,
        AUTO_T_MIN = 19,
        AV = 20,
        AutoIris = 21,
        AutomaticBacklight = 22,
        AutomaticBrightness = 23,
        AutomaticLowNoise = 24,
        AutomaticNormal = 25,
        BRIL = 26,
        GAIN_IRIS = 27,
        INDOOR = 28,
        /// <summary>
        /// None is 29, not 0, so a zero-initialised ExposureMode reads as auto and never as None.
        /// </summary>
        None = 29,
        PRIORITY_EXPOSURE_TIME = 30,
        PRIORITY_GAIN = 31,
        SHUTTER_MIN = 32,
        SHUTTER_PRIORITY = 33,
        TV = 34,
        USER_GAIN = 35,
        USER_GAIN_MIN = 36,
        Unknown = 37,
        off = 38,
    }
}
