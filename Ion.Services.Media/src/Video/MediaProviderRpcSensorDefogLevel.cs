/*
 * Defog levels: OFF is 0, DEFOG_1 to DEFOG_3 take 1 to 3, then AUTO is 4 and ON is 5.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcSensorDefogLevel
    {
        OFF                 = 0,
        DEFOG_1             = 1,
        DEFOG_2             = 2,
        DEFOG_3             = 3,
        AUTO                = 4,
        ON                  = 5
    };
}
