/*
 * Queries archive entries by two filters, either within a date range or for the oldest entries,
 * with options for locked entries, file paths and audio.
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework;

public interface IArchiveIndexSearch
{
    List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includeFilePath = false);
    List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includeFilePath, bool mustIncludeAudio = false);
}
