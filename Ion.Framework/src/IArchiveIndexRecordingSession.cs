/*
 * Reads video archive recording sessions, either all of them or one looked up by its Guid.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.VideoArchive;

namespace Ion.Framework;

public interface IArchiveIndexRecordingSession
{
    IEnumerable<VideoArchiveRecordingSession> GetAllRecordingSessions();
    VideoArchiveRecordingSession GetRecordingSession(Guid sessionId);
}
