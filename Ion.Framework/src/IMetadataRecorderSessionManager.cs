/*
 * Finds metadata recorder sessions by Guid, lists them all, and deletes one, returning a bool.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public interface IMetadataRecorderSessionManager
    {
        IMetadataRecorderSession GetSession(System.Guid sessionId);
        IEnumerable<IMetadataRecorderSession> GetAllSessions();

        bool DeleteSession(System.Guid sessionId);
    }
}
