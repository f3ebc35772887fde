/*
 * Three zoom modes numbered from 1, so the default value 0 names none of them.
 */
namespace Ion.Services.Media.Common
{
    public enum VideoSensorZoomMode
    {
        Analog = 1,
        Mixed = 2,
        Digital = 3
    }
}
