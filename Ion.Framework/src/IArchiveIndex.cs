/*
 * Extends archive search with index upkeep: size totals, path lookups, removal of entries singly
 * or by wildcard, and saving.
 */
using System.Collections.Generic;

namespace Ion.Framework;

public interface IArchiveIndex : IArchiveIndexSearch
{
    bool IndexReady { get; }

    long GetTotalArchiveSize();
    long GetArchiveSizeFromPath(string path);

    string GetEntryFullPath(IArchiveEntry archiveEntry);

    string ArchiveFileExist(string path);

    List<string> ArchiveBasePathList { get; }

    /// <summary>
    /// Takes wildcard patterns for unit and input instead of a single entry.
    /// </summary>
    void RemoveArchiveEntries(string unitWildcard, string inputWildcard);

    bool RemoveArchiveEntry(IArchiveEntry entry);
    bool RemoveArchiveEntry(string filePath);

    void Save();
}
