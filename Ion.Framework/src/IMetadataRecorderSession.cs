/*
 * One metadata recording session: its id, completion flag, start and end times, and file path.
 */
using System;

namespace Ion.Framework
{
    public interface IMetadataRecorderSession
    {
        Guid SessionId { get; }

        bool IsCompleted { get; }

        DateTime Start { get; }

        DateTime End { get; }

        string MetadataFilePath { get; }
    }
}
