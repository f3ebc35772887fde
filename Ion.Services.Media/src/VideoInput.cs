/*
 * Defines video input modes and the UNLOCK/LOCK input lock states.
 */
namespace Ion.Services.Media
{
    public enum VideoInputModeEnum
    {
        Normal = 0,
        SideBySideCamera = 1,
        InCameraDewarping = 2
    }

    public enum InputLockStateEnum
    {
        UNLOCK = 0,
        LOCK = 1
    }
}
