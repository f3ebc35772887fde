namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Values are explicit, so a new mode needs the next free number, 13.
    /// </summary>
    public enum ExposureMode
    {
        auto = 0,
        shutter = 1,
        iris = 2,
        manual = 3,
        bright = 4,
        gain = 5,
        autoir1 = 6,
        autoir2 = 7,
        autoplus = 8,
        autoplusir1 = 9,
        autoplusir2 = 10,
        autoplusir3 = 11,
        exposure = 12
    }
}
