namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    /// <summary>
    /// A WebRTC session that plays recorded video back; the host video server creates it.
    /// </summary>
    public interface IPlaybackRtcSession : IPlaybackStreamSession, IRtcSession
    {
    }
}
