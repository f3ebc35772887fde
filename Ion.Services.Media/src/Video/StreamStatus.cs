/*
 * Stream connection states numbered by declaration order, from STREAMSTATUS_NOTCONNECTED at 0 to
 * STREAMSTATUS_DISCONNECTED at 5.
 */
namespace Ion.Services.Media.Video
{
    public enum StreamStatus
    {
        STREAMSTATUS_NOTCONNECTED = 0,
        STREAMSTATUS_CONNECTED,
        STREAMSTATUS_CONNLOST,
        STREAMSTATUS_VIDEOLOST,
        STREAMSTATUS_CONNECTING,
        STREAMSTATUS_DISCONNECTED
    }


}
