/*
 * Two input lock states; UNLOCK is declared first, so its value is 0.
 */
namespace Ion.Services.Media.Video
{
    public enum InputLockStateEnum
    {
        UNLOCK,
        LOCK
    }
}
