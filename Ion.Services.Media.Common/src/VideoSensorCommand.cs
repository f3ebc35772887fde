namespace Ion.Services.Media.Common
{
    public enum VideoSensorCommand
    {
        /// <summary>
        /// Keys the GotoPosition values dictionary on ICommonVideoSensor.
        /// </summary>
        Zoom,
        Focus,
        Iris,

        // Values that callers name and no member above holds.
        Pan = 3,
        Tilt = 4,

        // Other spellings callers use for the members above.
        ZOOM = Zoom,
        Zoom_W = Zoom,
        ZOOM_LEVEL = Zoom,
        VIDEO_SENSOR_COMMAND_ZOOM = Zoom,
        Focus_W = Focus,
        VIDEO_SENSOR_COMMAND_FOCUS = Focus,
        IRIS = Iris,
        VIDEO_SENSOR_COMMAND_IRIS = Iris,
    }
}
