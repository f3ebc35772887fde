/*
 * Master clock options where MASTER_NONE is 0 and each MASTER_n has the value n plus 1, so
 * MASTER_3 is 4.
 */
namespace Ion.Services.Media.Video
{
    /** @brief Master clock options.  */
    public enum MediaProviderRpcSensorMaster
    {
        MASTER_NONE     = 0,
        MASTER_0        = 1,
        MASTER_1        = 2,
        MASTER_2        = 3,
        MASTER_3        = 4,
        MASTER_4        = 5,
        MASTER_5        = 6,
        MASTER_6        = 7,
        MASTER_7        = 8,
        MASTER_8        = 9,
        MASTER_9        = 10
    }
}
