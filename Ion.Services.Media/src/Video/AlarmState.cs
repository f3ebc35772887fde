
/*
 * Undefined is zero, the default of any unassigned AlarmState field.
 */
namespace Ion.Services.Media.Video
{
    internal enum AlarmState
    {
        Undefined = 0,
        On = 1,
        Off = 2
    }
}
