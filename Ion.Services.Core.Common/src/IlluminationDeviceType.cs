/*
 * Explicit values 0 to 3 keep each illumination kind's number fixed under reordering.
 */
namespace Ion.Services.Core.Common
{
    public enum IlluminationDeviceType
    {
        Zenvonia = 0,
        Flir = 1,
        Flashlight = 2,
        AimFlir = 3
    }
}
