/*
 * Per-provider index of recorded metadata that extends archive indexing and search. Entries are
 * added or updated by time and status, queried by date range as XML elements or database file
 * names, and saved to the default location or a given path.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    public interface IMetadataRecorderIndex
        : IArchiveIndex, IArchiveIndexSearch
    {
        void AddOrUpdateIndex(MetadataProvider provider, DateTime dateTime, MetadataSourceStatus status);

        MetaTimeRange GetMetaTimeRange(MetadataProvider provider);

        List<string> GetDatabaseFiles(MetadataProvider provider, DateTime startDate, DateTime endDate);

        List<XElement> QueryIndex(MetadataProvider provider, DateTime startDate, DateTime endDate);

        List<XElement> QueryIndexForOldest(MetadataProvider provider);

        void SaveIndex();

        void SaveSpecificIndex(string path);
    }
}
