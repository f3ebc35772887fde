/*
 * Paged sequence search. SequenceSearch starts a query and hands back a session through an out
 * parameter, and NextResults continues by session id. Each call is capped by maxResults.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.VideoArchive;

namespace Ion.Services.Media
{
    public interface IVideoArchiveManagerService
    {
        List<VideoTimeRange> SequenceSearch(string unit, string[] inputs, DateTime start,
            DateTime end, uint maxResults, out ISequenceSearchSession session);
        List<VideoTimeRange> NextResults(uint sessionId, uint maxResults, out ISequenceSearchSession session);
    }
}
