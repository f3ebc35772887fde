/*
 * Controls a media stream: start, stop, request an I-frame and report the video codec.
 */
namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    public interface IStreamSession
    {
        void Start();

        void Stop();

        void RequestIframe();

        string GetVideoCodec();
    }
}
