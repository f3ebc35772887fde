/*
 * Declares a registry contract for video playback. Inputs, described by board, unit, input name
 * and URI, are registered for a string id and later unregistered by that id. A source is requested
 * for an input and handed back through ReleasePlaybackSource, or looked up by board and stream id.
 */
using System;
using System.Collections.Generic;

namespace Ion.Services.Media
{
    /// <summary>
    /// An input is IDisposable, so whoever holds one should dispose of it when done.
    /// </summary>
    public interface IVideoPlaybackInput : IDisposable
    {
        int BoardId { get; }
        string Unit { get; }
        string Input { get; }
        string Uri { get; }
    }

    public interface IVideoPlaybackService
    {
        IVideoPlaybackInput GetVideoPlaybackInput(string name);
        IEnumerable<IVideoPlaybackInput> GetVideoPlaybackInputs(int boardId);
        IVideoPlaybackSource GetVideoPlaybackSource(int boardId, uint videoStreamId);
        IVideoPlaybackSource RequestVideoPlaybackSource(IVideoPlaybackInput input);
        void ReleasePlaybackSource(IVideoPlaybackSource source);
        string RegisterVideoPlaybackInput(IVideoPlaybackInput input);
        void UnregisterVideoPlaybackInput(string inputId);
        void UnregisterVideoPlaybackSources(int boardId);
        void AddVideoPlaybackSource(IVideoPlaybackSource source);
        void AddVideoPlaybackSource(int boardId, IVideoPlaybackSource source);
        uint MaxConcurrentConnections { get; } 
    }
}
