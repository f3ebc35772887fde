namespace Ion.Services.Media.Video
{
    /** @brief Camera day/night control modes.  */
    public enum MediaProviderRpcSensorDayNightMode
    {
        /// <summary>
        /// DAY is 0 and NIGHT is 1.
        /// </summary>
        DAY = 0,
        NIGHT
    };
}
