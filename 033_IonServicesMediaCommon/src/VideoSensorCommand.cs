namespace Ion.Services.Media.Common
{
    public enum VideoSensorCommand
    {
        /// <summary>
        /// Keys the GotoPosition values dictionary on ICommonVideoSensor.
        /// </summary>
        Zoom,
        Focus,
        Iris
    }
}
