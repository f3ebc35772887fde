/*
 * Session control for audio outputs. Each Start overload returns an int, and Stop takes an int
 * sessionId. The second overload adds a codec name.
 */
using System;

namespace Ion.Services.Media
{
    public interface IAudioOutputManager
    {
        IAudioOutput GetAudioOutput(string name);
        int Start(string identifier, string ip, int port);
        int Start(string identifier, string ip, int port, string codec);
        Boolean Stop(int sessionId);
    }
}
