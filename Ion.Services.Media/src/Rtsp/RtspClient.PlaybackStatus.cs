
/*
 * Without explicit values, PLAY, STOP and PAUSE take zero, one and two.
 */
namespace Ion.Services.Media.Rtsp
{
    #region Enums
    internal enum PlaybackStatus
    {
        PLAY,
        STOP,
        PAUSE
    }
    #endregion
}
