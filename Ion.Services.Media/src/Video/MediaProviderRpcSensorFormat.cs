/*
 * Sensor output formats with explicit values 0 to 47. The values do not follow resolution or frame
 * rate, so a larger number says nothing about a larger image. Each member must be matched by name,
 * and a new one should take 48 so that no existing number changes.
 */
namespace Ion.Services.Media.Video
{
    /** @brief Camera output resolution.  */
    public enum MediaProviderRpcSensorFormat
    {
        FORMAT_720p        = 0,
        FORMAT_720p50      = 1,
        FORMAT_720p30      = 2,
        FORMAT_720p25      = 3,
        FORMAT_1080p30     = 4,
        FORMAT_1080p25     = 5,
        FORMAT_1080i       = 6,
        FORMAT_1080i50     = 7,
        FORMAT_1600x1200p30= 8,
        FORMAT_1600x1200p25= 9,
        FORMAT_2592x1944   = 10,
        FORMAT_3264x2448   = 11,
        FORMAT_4128x3096   = 12,
        FORMAT_1080p       = 13,
        FORMAT_1080p15     = 14,
        FORMAT_1080p50     = 15,
        FORMAT_2096x1744   = 16,
        /// <summary>
        /// FORMAT_3840x2160 at 17 is a separate value from FORMAT_3840x2160p30, p29 and p25 at 22
        /// to 24, so code that handles one does not handle the others.
        /// </summary>
        FORMAT_3840x2160   = 17,
        FORMAT_3040x2528   = 18,
        FORMAT_960x720     = 19,
        FORMAT_640x480     = 20,
        FORMAT_640x512     = 21,
        FORMAT_3840x2160p30= 22,
        FORMAT_3840x2160p29= 23,
        FORMAT_3840x2160p25= 24,
        FORMAT_2048x1536   = 25,
        FORMAT_2048x1536p30= 26,
        FORMAT_4000x3000   = 27,
        FORMAT_4000x3000p30= 28,
        FORMAT_4096x3072p30= 29,
        FORMAT_3072x3072   = 30,
        FORMAT_2880x2880   = 31,
        FORMAT_2448x2448   = 32,
        FORMAT_2048x2048   = 33,
        FORMAT_1536x1536   = 34,
        FORMAT_2096x1936   = 35,
        FORMAT_1680x1544   = 36,
        FORMAT_4096x2160p30= 37,
        FORMAT_3840x1440p30= 38,
        FORMAT_1936x1472p30= 39,
        FORMAT_1936x1472p60= 40,
        FORMAT_1408x1056p30= 41,
        FORMAT_1408x1056p60= 42,
        FORMAT_1280x1024p30= 43,
        FORMAT_1280x960p30 = 44,
        FORMAT_1280x960p60 = 45,
        FORMAT_2592x1458   = 46,
        /// <summary>
        /// C# allows the trailing comma after the last member, so another entry can be appended
        /// directly below.
        /// </summary>
        FORMAT_1296x972    = 47,
    };
}
