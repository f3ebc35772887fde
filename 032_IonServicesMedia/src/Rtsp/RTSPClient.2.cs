using Ion.Framework.Api;

namespace Ion.Services.Media.Rtsp
{
    #region Enums
    /// <summary>
    /// No values are set, so the order gives PLAY 0, STOP 1 and PAUSE 2.
    /// </summary>
    internal enum PlaybackStatus
    {
        PLAY,
        STOP,
        PAUSE
    }
    #endregion

    #region Public delegates
    /// <summary>
    /// A delegate to request start or stop of all the streams
    /// .
    /// </summary>
    public delegate bool RequestStreamDelegate(MediaSubsession SubSession, bool Start);
    #endregion
}
