
/*
 * Output status keys, where the single member CONNECTED gets 0.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcOutputStatus
    {
        CONNECTED,
    }
}
