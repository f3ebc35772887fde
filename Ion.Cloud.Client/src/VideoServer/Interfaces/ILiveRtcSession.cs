namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    /// <summary>
    /// A WebRTC session that streams one live video profile; the host video server creates it.
    /// </summary>
    public interface ILiveRtcSession : IStreamSession, IRtcSession
    {
    }
}
