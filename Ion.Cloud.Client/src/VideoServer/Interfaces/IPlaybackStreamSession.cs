/*
 * Stream session for playback that adds play, pause and seeking to a UTC time.
 */
using System;

namespace Ion.Cloud.Client.VideoServer.Interfaces
{
    public interface IPlaybackStreamSession : IStreamSession
    {
        void Play(double speed = 0);

        void Pause();

        void Seek(DateTime seekTimeUtc);
    }
}
