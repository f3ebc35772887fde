/*
 * Bit flags for camera and lens feature bytes; CameraActivation and CameraPower share bit 7, as do
 * LenActivation and AutoIris.
 */
namespace Ion.Services.Core
{
    enum CameraFeatures: byte
    {
        CameraActivation        = 1 << 7,
        CameraPower             = 1 << 7,
        HeaterPower             = 1 << 6,
        Wiper                   = 1 << 5,
        Washer                  = 1 << 4,
        Blower                  = 1 << 3
    }

    enum LenFeatures: byte
    {
        LenActivation   = 1 << 7,
        AutoIris        = 1 << 7,
        AutoFocus       = 1 << 6
    }
}
