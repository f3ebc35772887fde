namespace Ion.Services.Media.Common
{
    public enum VideoSensorDayNightMode
    {
        /// <summary>
        /// Day is 0, so an unset mode reads as Day.
        /// </summary>
        Day,
        Night,

        // Other spellings callers use for the members above.
        DN_DAY = Day,
        DN_NIGHT = Night,
    }
}
