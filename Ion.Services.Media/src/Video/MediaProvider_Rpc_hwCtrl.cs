/*
 * Defines hardware control protocols, I2C and serial, and signal level choices.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcHwCtrlProtocol
    {
        I2C = 0,
        SERIAL = 1
    }

    public enum MediaProviderRpcHwCtrlLevel
    {
        LEVEL_OPEN = 0,
        LEVEL_1_8V = 1,
        LEVEL_3_3V = 2,
        LEVEL_5V = 3
    }
}
