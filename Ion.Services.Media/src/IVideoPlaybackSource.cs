/*
 * Declares a disposable playback source that exposes separate video and audio stream ids, the
 * current input, streaming state and suspend support. It offers bool-returning transport commands
 * and stream info queries that return their data through out parameters.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.VideoArchive;
using Ion.Services.Media.Common;
using System;

namespace Ion.Services.Media
{
    public interface IVideoPlaybackSource : IDisposable
    {
        string FullName { get; }

        string Uri { get; }

        uint VideoStreamManagerStreamId { get; }

        uint AudioStreamManagerStreamId { get; }

        IVideoPlaybackInput CurrentInput { get; set; }

        StreamingState StreamingState { get; set; }

        bool IsSuspendResumeSupported { get; }

        TimeSpan SuspendedDuration { get; }

        bool QueryVideoInfo(out AsfStreamInfo videoInfo);
        bool QueryAudioInfo(out Ion.Framework.AsfFileParser.AsfAudioSpecificData audioInfo);

        /// <summary>
        /// startTime is passed by ref, so an implementation can read the caller's value and hand
        /// back an adjusted one.
        /// </summary>
        bool SetPlaybackParameters(TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime);
        bool ActivateStream();
        bool Play();
        bool Pause();
        bool Stop();

        bool Close();
        void UpdatePassword(string password);

        void EnableSeamless();
    }
}
