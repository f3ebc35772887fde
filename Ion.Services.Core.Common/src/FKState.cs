/*
 * Three FKState values; notpressed is 0 and so the default.
 */
namespace Ion.Services.Core.Common
{
    public enum FKState
    {
        notpressed,
        pressed,
        beenpressed
    }
}
