/*
 * Output configuration keys numbered by declaration order from ADD at 0, so inserting or
 * reordering a member shifts every later value.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcOutputConfig
    {
        ADD = 0,
        START,
        STOP,

        CONTRAST,
        SATURATION,
        HUE,
        BRIGHTNESS,

        DISPLAY_FORMAT,
        BACKGROUND_COLOR,
        LAYOUT,

        SEQUENCE,
        SEQUENCE_SWITCH_TIME,
    }
}
