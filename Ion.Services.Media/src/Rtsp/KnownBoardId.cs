namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Boards the streaming code looks up by position: the VQ4200 encoder is the first board after
    /// the host.
    /// </summary>
    internal enum KnownBoardId
    {
        Vq4200BoardID = 1
    }
}
