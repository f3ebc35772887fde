/*
 * Keeps an XML index of metadata recording intervals for each archive profile, at <base
 * path>/<lowercased board serial>/MetadataRecorderIndex.xml, shaped as index > metadata[type] >
 * entries[date, ticks] > entry[start, end, status]. Registering a recording storage loads every
 * profile's index into a dictionary keyed by full file path and picks the active profile's
 * document as the current one, which AddOrUpdateIndex writes into. Configuration events reload
 * indexes and reselect the current document. The queries scan all loaded indexes for entries that
 * overlap a tick range and turn each matching day into a GpsRecorderData.<date>.xml path in the
 * same folder, and grooming removes a day from the index and deletes its file. One static lock
 * guards the singleton and all state; since C# locks are re-entrant, locked methods can call each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Transactions;
using System.IO;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Framework.Archiving;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    /// <summary>
    /// Process-wide singleton that serves as the metadata recorder index, the archive index used
    /// for grooming and searching, and the handler told when recording storage comes and goes.
    /// </summary>
    public class MetadataRecorderIndex : IMetadataRecorderIndex, IArchiveIndex, IArchiveIndexSearch, IRecordingStorageHandler
    {
        #region Internal Variables

        private readonly ILogger m_Logger;

        /// <summary>
        /// Shared by GetInstance and every instance method that touches the index state, so
        /// creation, queries and updates all run one at a time.
        /// </summary>
        private static readonly object s_LockObject = new object();
        private static MetadataRecorderIndex s_RecorderIndex = null;
        /// <summary>
        /// Keys are full index file paths as built in LoadIndexFile. RemoveArchiveEntry and the
        /// CurrentIndexPath setter look documents up by rebuilding the same path, so the key format
        /// must stay the same everywhere.
        /// </summary>
        private readonly Dictionary<string, XDocument> m_Indexes = new Dictionary<string, XDocument>();
        private IRecordingStorage m_RecordingStorage;
        /// <summary>
        /// Lowercased board serial, used as the subfolder name under every archive base path.
        /// </summary>
        private string m_DeviceSerial;
        private string m_CurrentIndexPath;
        /// <summary>
        /// This is the same XDocument instance held in m_Indexes under m_CurrentIndexPath. Edits
        /// made by AddOrUpdateIndex are therefore seen by the queries and written by
        /// SaveSpecificIndex and Save.
        /// </summary>
        private XDocument m_CurrentRecorderIndex;
        private const string c_IndexFileName = "MetadataRecorderIndex.xml";
        #endregion

        #region Constructors
        private MetadataRecorderIndex()
        {
            m_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// The null check, the construction and the serial assignment all run inside one lock, so a
        /// second caller only reaches the instance after m_DeviceSerial has been set.
        /// </summary>
        public static IMetadataRecorderIndex GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_RecorderIndex == null)
                {
                    s_RecorderIndex = new MetadataRecorderIndex();
                    BoardInfoString serialNum = new BoardInfoString();
                    // Fills serialNum through the ref parameter. Its lowercased text later names
                    // each per-device index folder.
                    BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.DefaultBoard, ref serialNum);
                    s_RecorderIndex.m_DeviceSerial = serialNum.ToString().ToLower();
                }
            }
            return s_RecorderIndex;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Records one status sample for a provider in the current index, and does nothing when no
        /// current index is selected. Samples are folded into runs. For example, Recording at 10:00
        /// creates entry 10:00–10:00. Recording at 10:05 moves its end to 10:05. Stopped at 10:06
        /// closes that run at 10:06 and opens entry 10:06–10:06 Stopped. Nothing is saved here;
        /// SaveIndex or Save must be called to write the file.
        /// </summary>
        public void AddOrUpdateIndex(MetadataProvider provider, DateTime dateTime, MetadataSourceStatus status)
        {
            lock (s_LockObject)
            {
                // Lowercased so it matches the type attributes written here and compared by the
                // queries.
                string prov = provider.ToString().ToLower();

                if (null != m_CurrentRecorderIndex)
                {
                    // SingleOrDefault throws when two metadata elements share a type. This method
                    // only adds one when none is found, so documents it writes keep one element
                    // per provider.
                    var p = m_CurrentRecorderIndex.Element("index").Elements("metadata")
                        .SingleOrDefault(x => (string)x.Attribute("type") == prov);

                        if (null == p)
                        {
                            m_CurrentRecorderIndex.Element("index").Add(new XElement("metadata", new XAttribute("type", prov)));
                            // Fetches the element that was just appended so the rest of the method
                            // works on it.
                            p = m_CurrentRecorderIndex.Element("index").Elements("metadata")
                                .SingleOrDefault(x => (string)x.Attribute("type") == prov);
                        }

                    // The yyyy.MM.dd string is the day key. It is matched by RemoveArchiveEntry
                    // and embedded in the GpsRecorderData.<date>.xml file names.
                    string date = dateTime.ToString("yyyy.MM.dd");
                    var e = p.Elements("entries").SingleOrDefault(x => (string)x.Attribute("date") == date);

                    if (null == e)
                    {
                        // The ticks attribute holds midnight of that day, and the oldest-entry
                        // queries compare days by it. New days are appended after existing ones,
                        // so the first child of a metadata element is the earliest day this method
                        // added.
                        DateTime day = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                        p.Add(new XElement("entries",
                                new XAttribute("date", date),
                                new XAttribute("ticks", day.Ticks)));
                        e = p.Elements("entries").SingleOrDefault(x => (string)x.Attribute("date") == date);
                    }
                    // Only the day's last run is compared, so a status that differs from the
                    // previous sample always starts a new run, even if it matches an older one.
                    var lastEntry = e.Elements("entry").LastOrDefault();

                    if (null == lastEntry)
                    {
                        e.Add(new XElement("entry",
                                new XAttribute("start", dateTime.Ticks),
                                new XAttribute("end", dateTime.Ticks),
                                new XAttribute("status", status.ToString())));
                        lastEntry = e.Elements("entry").LastOrDefault();
                    }
                    else if (lastEntry.Attribute("status").Value != status.ToString())
                    {
                        // Closes the previous run at this sample's tick, so consecutive runs share
                        // a boundary tick.
                        lastEntry.Attribute("end").Value = dateTime.Ticks.ToString();

                        e.Add(new XElement("entry",
                                new XAttribute("start", dateTime.Ticks),
                                new XAttribute("end", dateTime.Ticks),
                                new XAttribute("status", status.ToString())));
                        lastEntry = e.Elements("entry").LastOrDefault();
                    }
                    // Runs on every path. For a run just created it changes nothing, and for an
                    // unchanged status it stretches the run to this sample.
                    lastEntry.Attribute("end").Value = dateTime.Ticks.ToString();
                }
            }
        }

        /// <summary>
        /// Returns the earliest start and latest end of all runs for the provider across every
        /// loaded index, not just the current one. When there are no runs, both Start and End stay
        /// DateTime.MaxValue, which callers can test for.
        /// </summary>
        public MetaTimeRange GetMetaTimeRange(MetadataProvider provider)
        {
            MetaTimeRange range = new MetaTimeRange() { Start = DateTime.MaxValue, End = DateTime.MaxValue };
            lock (s_LockObject)
            {
                string prov = provider.ToString().ToLower();
                var entries = from i in m_Indexes.Values
                              from e in i.Descendants("entry")
                              where e.Parent.Parent.Attribute("type").Value == prov
                              select e;
                if (entries.Any())
                {
                    // Tick attributes are parsed with Convert.ToInt64, so a malformed value throws
                    // out of the method.
                    long start = entries.Min(e => Convert.ToInt64(e.Attribute("start").Value));
                    long end = entries.Max(e => Convert.ToInt64(e.Attribute("end").Value));
                    range.Start = new DateTime(start);
                    range.End = new DateTime(end);
                }
            }
            return range;
        }

        /// <summary>
        /// For each loaded index, finds the provider's runs that overlap the query and adds one
        /// data file path per distinct day, placed in that index's folder. The paths are built from
        /// the index alone and are not checked against the disk, so callers must handle files that
        /// are missing.
        /// </summary>
        public List<string> GetDatabaseFiles(MetadataProvider provider, DateTime startDate, DateTime endDate)
        {
            List<string> files = new List<string>();
            string prov = provider.ToString().ToLower();
            lock (s_LockObject)
            {
                foreach (var index in m_Indexes.Keys)
                {
                    FileInfo dbFile = new FileInfo(index);
                    // When startDate <= endDate, the five clauses together accept exactly the runs
                    // whose [start, end] shares at least one tick with the query. Touching counts
                    // too. For example, run 10:00–10:30 with query 10:20–11:00 matches the fourth
                    // clause. A query ending exactly at 10:00 matches the first clause.
                    var entryDates = from e in m_Indexes[index].Descendants("entry").Select(e => new { e, start = Convert.ToInt64(e.Attribute("start").Value) })
                                     let b = new { b = e, end = Convert.ToInt64(e.e.Attribute("end").Value) }
                                     where b.b.e.Parent.Parent.Attribute("type").Value == prov
                                     && (
                                     (startDate.Ticks <= b.b.start && endDate.Ticks >= b.b.start && endDate.Ticks <= b.end) || //Start Date is within range intersect on end
                                     (startDate.Ticks >= b.b.start && endDate.Ticks >= b.b.start && endDate.Ticks <= b.end) || //both dates are within the range and not intersect

                                     (endDate.Ticks <= b.end && startDate.Ticks >= b.b.start && startDate.Ticks <= b.end) || //end date is within range intersects on start
                                     (endDate.Ticks >= b.end && startDate.Ticks >= b.b.start && startDate.Ticks <= b.end) || //both dates are within the range and not intersect

                                     (startDate.Ticks <= b.b.start && endDate.Ticks >= b.end) ////start date is less than the range and end date is more than the range

                                     )
                                     select b.b.e.Parent.Attribute("date").Value;
                    // A day with several status runs would otherwise give its date once per
                    // matching run.
                    foreach (var entry in entryDates.Distinct())
                    {
                        files.Add(Path.Combine(dbFile.DirectoryName, string.Format("GpsRecorderData.{0}.xml", entry)));
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Returns one trkseg element per matching run from every loaded index, using the same
        /// overlap test as GetDatabaseFiles. Each carries raw ticks, formatted local-style
        /// timestamps without an offset, and the status. Results are grouped by index in dictionary
        /// order and follow document order within each index.
        /// </summary>
        public List<XElement> QueryIndex(MetadataProvider provider, DateTime startDate, DateTime endDate)
        {
            List<XElement> results = new List<XElement>();
            string prov = provider.ToString().ToLower();

            lock (s_LockObject)
            {
                foreach (var index in m_Indexes.Values)
                {

                    var entryDates = from e in index.Descendants("entry").Select(e => new { e, start = Convert.ToInt64(e.Attribute("start").Value) })
                                     let b = new { b = e, end = Convert.ToInt64(e.e.Attribute("end").Value) }
                                     where b.b.e.Parent.Parent.Attribute("type").Value == prov
                                     && (
                                     (startDate.Ticks <= b.b.start && endDate.Ticks >= b.b.start && endDate.Ticks <= b.end) || //Start Date is within range intersect on end
                                     (startDate.Ticks >= b.b.start && endDate.Ticks >= b.b.start && endDate.Ticks <= b.end) || //both dates are within the range and not intersect

                                     (endDate.Ticks <= b.end && startDate.Ticks >= b.b.start && startDate.Ticks <= b.end) || //end date is within range intersects on start
                                     (endDate.Ticks >= b.end && startDate.Ticks >= b.b.start && startDate.Ticks <= b.end) || //both dates are within the range and not intersect

                                     (startDate.Ticks <= b.b.start && endDate.Ticks >= b.end) ////start date is less than the range and end date is more than the range

                                     )
                                     select new XElement("trkseg",
                                         new XElement("extension",
                                                new XElement("start.ticks", b.b.e.Attribute("start").Value),
                                                new XElement("start.date", new DateTime(Convert.ToInt64(b.b.e.Attribute("start").Value)).ToString("yyyy-MM-ddTHH:mm:ss")),
                                                new XElement("end.ticks", b.b.e.Attribute("end").Value),
                                                new XElement("end.date", new DateTime(Convert.ToInt64(b.b.e.Attribute("end").Value)).ToString("yyyy-MM-ddTHH:mm:ss")),
                                                new XElement("status", b.b.e.Attribute("status").Value)
                                         ));


                    // Materialized inside the lock so the runs are read while no other thread can
                    // change the documents.
                    var entries = entryDates.ToList();
                    if (null != entries && entries.Count > 0)
                        results.AddRange(entries);
                }
            }

            return results;
        }

        /// <summary>
        /// For each provider, or every provider when All is passed, takes the first child of its
        /// metadata element in each index and keeps the one with the smallest day ticks. The
        /// returned elements are live entries elements from the index documents, not copies.
        /// </summary>
        public List<XElement> QueryIndexForOldest(MetadataProvider provider)
        {
            Dictionary<MetadataProvider, XElement> entries = new Dictionary<MetadataProvider, XElement>();
            lock (s_LockObject)
            {

                foreach (var index in m_Indexes.Keys)
                {
                    var metadatas = m_Indexes[index].Descendants("metadata");
                    foreach (var m in metadatas)
                    {
                        // The type attribute must parse as a MetadataProvider name, ignoring case;
                        // otherwise Enum.Parse throws.
                        MetadataProvider t = (MetadataProvider)Enum.Parse(typeof(MetadataProvider), m.Attribute("type").Value, true);

                        if (provider == MetadataProvider.All || t == provider)
                        {
                            XElement p = m.Elements().FirstOrDefault();
                            if (null != p)
                            {
                                if (!entries.ContainsKey(t))
                                {
                                    entries[t] = p;
                                }
                                else
                                {
                                    // Strictly less, so when days tie, the index enumerated first
                                    // wins.
                                    if (Convert.ToInt64(p.Attribute("ticks").Value) < Convert.ToInt64(entries[t].Attribute("ticks").Value))
                                    {
                                        entries[t] = p;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new List<XElement>(entries.Values.ToArray());

        }

        /// <summary>
        /// Writes the current index, and does nothing when none is selected. CreateAlways replaces
        /// the whole file. scope.Complete is reached only after the writer and stream are disposed
        /// without an exception; if anything throws, the scope is disposed uncompleted.
        /// </summary>
        public void SaveIndex()
        {
            lock (s_LockObject)
            {
                if (null != m_CurrentRecorderIndex)
                {
                    using (TransactionScope scope = new TransactionScope())
                    {
                        using (FileStream stream = TransactedFile.CreateFileStream(CurrentIndexPath, TransactedFile.CreationOption.CreateAlways))
                        {
                            var settings = new XmlWriterSettings { Indent = true };
                            using (var writer = XmlWriter.Create(stream, settings))
                            {
                                m_CurrentRecorderIndex.WriteTo(writer);
                            }
                            stream.Close();
                        }
                        scope.Complete();
                    }
                }
            }
        }
        /// <summary>
        /// The path must be a key of m_Indexes, otherwise the indexer throws KeyNotFoundException.
        /// Used by Save for every index and by RemoveArchiveEntry after removing a day.
        /// </summary>
        public void SaveSpecificIndex(string path)
        {
            lock (s_LockObject)
            {

                var xDoc = m_Indexes[path];
                using (TransactionScope scope = new TransactionScope())
                {
                    using (FileStream stream = TransactedFile.CreateFileStream(path, TransactedFile.CreationOption.CreateAlways))
                    {
                        var settings = new XmlWriterSettings { Indent = true };
                        using (var writer = XmlWriter.Create(stream, settings))
                        {
                            xDoc.WriteTo(writer);
                        }
                        stream.Close();
                    }
                    scope.Complete();
                }
            }
        }
        /// <summary>
        /// True once a current index is selected, which is when AddOrUpdateIndex records anything.
        /// Read without taking the lock.
        /// </summary>
        public bool IndexReady
        {
            get
            {
                return (null != m_CurrentRecorderIndex);
            }
        }
        /// <summary>
        /// Sums every .xml file under each profile's base path, subfolders included, which counts
        /// index files as well as data files. Returns 0 when no storage or profile list is
        /// available.
        /// </summary>
        public long GetTotalArchiveSize()
        {
            long size = 0;
            lock (s_LockObject)
            {
                var profiles = m_RecordingStorage?.ArchiveConfiguration?.ArchiveProfiles;
                if (null != profiles)
                {
                    foreach (var profile in profiles)
                    {
                        var directoryInfo = new DirectoryInfo(profile.ArchiveBasePath);
                        size += directoryInfo.GetFiles("*.xml", System.IO.SearchOption.AllDirectories).Sum(file => file.Length);
                    }
                }
            }
            return size;
        }
        /// <summary>
        /// Resolves the profile through GetArchiveProfile and measures its whole base path the same
        /// way, returning 0 when no profile matches.
        /// </summary>
        public long GetArchiveSizeFromPath(string path)
        {
            long size = 0;
            lock (s_LockObject)
            {
                var profile = m_RecordingStorage?.ArchiveConfiguration?.GetArchiveProfile(path);
                if (null != profile)
                {
                    var directoryInfo = new DirectoryInfo(profile.ArchiveBasePath);
                    size = directoryInfo.GetFiles("*.xml", System.IO.SearchOption.AllDirectories).Sum(file => file.Length);
                }
            }
            return size;
        }

		/// <summary>
		/// Finds the oldest indexed day per provider across all indexes and describes its data
		/// file, with Start and End both set to that day's midnight. A day is only used when its
		/// file exists on disk. If an index's oldest file is missing, that index gives nothing for
		/// the provider, and a candidate from another index may stand.
		/// </summary>
		public List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includeFilePath, bool mustIncludeAudio=false)
        {
            // filter1 must name a MetadataProvider, ignoring case, or Enum.Parse throws before the
            // lock is taken.
            MetadataProvider unit = (MetadataProvider)Enum.Parse(typeof(MetadataProvider), filter1, true);

            Dictionary<MetadataProvider, IArchiveEntry> entries = new Dictionary<MetadataProvider, IArchiveEntry>();
            lock (s_LockObject)
            {

                foreach (var index in m_Indexes.Keys)
                {
                    var metadatas = m_Indexes[index].Descendants("metadata");
                    foreach (var m in metadatas)
                    {
                        MetadataProvider t = (MetadataProvider)Enum.Parse(typeof(MetadataProvider), m.Attribute("type").Value, true);

                        if (unit == MetadataProvider.All || t == unit)
                        {
                            XElement p = m.Elements().FirstOrDefault();
                            if (null != p)
                            {
                                if (entries.ContainsKey(t))
                                {
                                    // Drops this index's day when a stored candidate is earlier.
                                    // Equal ticks fall through and replace the stored candidate.
                                    if (Convert.ToInt64(p.Attribute("ticks").Value) > entries[t].Start.Ticks)
                                    {
                                        p = null;
                                    }
                                }
                                if (null != p)
                                {
                                    DateTime ticks = new DateTime(Convert.ToInt64(p.Attribute("ticks").Value));
                                    var dirPath = Path.GetDirectoryName(index);
                                    // The data file sits next to the index and is named from the
                                    // entries element's date key.
                                    string fileName = Path.Combine(dirPath, string.Format("GpsRecorderData.{0}.xml", p.Attribute("date").Value));
                                    if (File.Exists(fileName))
                                    {
                                        FileInfo file = new FileInfo(fileName);
                                        entries[t] = new MetaArchiveEntry()
                                        {
                                            Start = ticks,
                                            End = ticks,
                                            Source = p.Parent.Attribute("type").Value.ToLower(),
                                            DirectoryPath = dirPath,
                                            FullPath = file.FullName,
                                            FileSize = file.Length
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new List<IArchiveEntry>(entries.Values);
        }

        public List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includeFilePath)
        {
            //filter2 is not used.
            MetadataProvider unit = (MetadataProvider)Enum.Parse(typeof(MetadataProvider), filter1, true);
            // Builds one list per provider so that results come out grouped by provider.
            Dictionary<MetadataProvider, List<IArchiveEntry>> entries = new Dictionary<MetadataProvider, List<IArchiveEntry>>();
            lock (s_LockObject)
            {
                List<MetadataProvider> providers = new List<MetadataProvider>();
                if (unit == MetadataProvider.All)
                {
                    // All expands into every value of the enum, and each value is searched
                    // separately.
                    providers.AddRange((MetadataProvider[])Enum.GetValues(typeof(MetadataProvider)));
                }
                else
                {
                    providers.Add(unit);
                }

                foreach (var t in providers)
                {
                    {
                        // Calls back into a locked method. The lock is re-entrant, so this does
                        // not block.
                        var files = GetDatabaseFiles(t, startDate, endDate);
                        foreach (var f in files)
                        {
                            FileInfo file = new FileInfo(f);
                            // A name of the form GpsRecorderData.yyyy.MM.dd.xml splits into five
                            // parts, and parts 1 to 3 are year, month and day. The day is rebuilt
                            // from the file name, not from the index.
                            var period = file.Name.Split('.');
                            if (!entries.ContainsKey(t))
                            {
                                entries[t] = new List<IArchiveEntry>();
                            }
                            entries[t].Add(new MetaArchiveEntry()
                            {
                                Start = new DateTime(Convert.ToInt32(period[1]), Convert.ToInt32(period[2]), Convert.ToInt32(period[3])),
                                End = new DateTime(Convert.ToInt32(period[1]), Convert.ToInt32(period[2]), Convert.ToInt32(period[3])),
                                Source = t.ToString().ToLower(),
                                DirectoryPath = file.DirectoryName,
                                FullPath = file.FullName,
                                FileSize = (file.Exists) ? file.Length : 0
                            });

                        }
                    }
                }
            }
            // Flattens the per-provider lists in dictionary order.
            return entries.Values.SelectMany(x => x).ToList();
        }

        /// <summary>
        /// Removes the indexed day that matches the entry's source and start date from the index in
        /// the entry's folder, saves that index, and then deletes the data file. Any exception
        /// while the lock is held, including an index that is not loaded, returns false and leaves
        /// the file in place.
        /// </summary>
        public bool RemoveArchiveEntry(IArchiveEntry entry)
        {
            lock (s_LockObject)
            {
                try
                {
                    // DirectoryPath of entries built by the queries is the serial folder, so this
                    // rebuilds the exact dictionary key.
                    string path = Path.Combine(entry.DirectoryPath, c_IndexFileName);
                    var metaIndex = m_Indexes[path];
                    if (null != metaIndex)
                    {
                        var p = metaIndex.Descendants("entries")
                            .Where(e => e.Parent.Attribute("type").Value == entry.Source.ToLower() &&
                            e.Attribute("date").Value == entry.Start.ToString("yyyy.MM.dd"));
                        if (null != p && p.Any())
                        {
                            // Only the first match is removed, and that is the single one for
                            // documents written by AddOrUpdateIndex.
                            p.First().Remove();
                        }

                        // Saved whether or not a day was removed.
                        SaveSpecificIndex(path);
                    }
                }
                catch
                {
                    return false;
                }
            }
            // Runs after the lock is released. RemoveGroomedFile logs any delete failure and the
            // method still returns true.
            RemoveGroomedFile(entry.FullPath);
            return true;
        }

        public bool RemoveArchiveEntry(string filePath)
        {
            return false;
        }
        /// <summary>
        /// Iterates while holding the lock. Each SaveSpecificIndex call re-enters it.
        /// </summary>
        public void Save()
        {
            lock (s_LockObject)
            {
                // Writes every loaded index, not only the current one, each in its own
                // transaction. An exception from one save stops the loop and propagates.
                foreach (var index in m_Indexes.Keys)
                {
                    SaveSpecificIndex(index);
                }
            }
        }

        public string ArchiveFileExist(string path)
        {
            return string.Empty;
        }

        public List<string> ArchiveBasePathList
        {
            get
            {
                // Holds the current index file path, which is null when no index is selected.
                return new List<string>() { m_CurrentIndexPath };

            }
        }

        public string GetEntryFullPath(IArchiveEntry archiveEntry)
        {
            return null;
        }

        #region IRecordingStorageHandler
		/// <summary>
		/// The first storage registered is kept and its events are hooked once. Later calls reload
		/// all indexes from that kept storage without replacing it. The current index is selected
		/// only when both archive flags are true, and the setter looks the path up in m_Indexes, so
		/// the active profile's index must have loaded.
		/// </summary>
		public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (s_LockObject)
            {
                if (m_RecordingStorage == null)
                {
                    m_RecordingStorage = recordingStorage;
                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged += ArchiveConfiguration_OnArchiveConfigurationChanged;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;
                }

                LoadIndexesFromArchives();

                if (m_RecordingStorage.ArchiveConfiguration.IsArchiveAvailable &&
                    m_RecordingStorage.ArchiveConfiguration.IsActiveArchiveAvailable)
                {
                    string path = Path.Combine(m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, m_DeviceSerial);
                    path = Path.Combine(path, c_IndexFileName);
                    CurrentIndexPath = path;
                }
            }
        }

		/// <summary>
		/// Acts only for the storage that is registered. It clears the current index before
		/// unhooking events. Loaded indexes stay in m_Indexes, so queries still see them.
		/// </summary>
		public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (s_LockObject)
            {
                if (m_RecordingStorage == recordingStorage)
                {
                    CurrentIndexPath = null;

                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged -= ArchiveConfiguration_OnArchiveConfigurationChanged;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged -= ArchiveConfiguration_OnActiveArchiveChanged;

                    m_RecordingStorage = null;
                }
            }
        }

		/// <summary>
		/// Loads the active profile's index from disk, creating it if absent. This replaces any
		/// document held for that path, so in-memory changes not yet saved are dropped. It then
		/// makes that index current, or clears the current index when there is no active profile.
		/// Logging happens after the lock is released.
		/// </summary>
		private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            lock (s_LockObject)
            {
                if (m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile != null)
                {
                    LoadIndexFile(m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath);

                    string path = Path.Combine(m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, m_DeviceSerial);
                    path = Path.Combine(path, c_IndexFileName);
                    CurrentIndexPath = path;
                }
                else
                {
                    CurrentIndexPath = null;
                }
            }
            m_Logger.Log(TraceModule.CONFIG, TraceLevel.INFO, "MetadataRecorderIndex: Set the current archive path to {0}", string.IsNullOrEmpty(CurrentIndexPath) ? "null" : CurrentIndexPath);
            Console.WriteLine("MetadataRecorderIndex: Set the current archive path to {0}", string.IsNullOrEmpty(CurrentIndexPath) ? "null" : CurrentIndexPath);
        }

        /// <summary>
        /// Reloads every profile's index from disk. It keeps the current path only if it is still
        /// loaded, which also points the current document at the freshly loaded instance. Otherwise
        /// recording stops until the active archive changes.
        /// </summary>
        private void ArchiveConfiguration_OnArchiveConfigurationChanged(RecorderType recorderType)
        {
            lock (s_LockObject)
            {
                LoadIndexesFromArchives();

                if (!string.IsNullOrEmpty(m_CurrentIndexPath))
                {
                    CurrentIndexPath = m_Indexes.ContainsKey(m_CurrentIndexPath) ? m_CurrentIndexPath : null;
                }
            }
        }

        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// The setter keeps the path and the document in step: null or empty clears both, and any
        /// other value must already be a key in m_Indexes.
        /// </summary>
        private string CurrentIndexPath
        {
            get
            {
                return m_CurrentIndexPath;
            }
            set
            {
                lock (s_LockObject)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        m_CurrentRecorderIndex = null;
                    }
                    else
                    {
                        m_CurrentRecorderIndex = m_Indexes[value];
                    }
                    m_CurrentIndexPath = value;
                }
                Console.WriteLine("MetaRecorderIndex: Change the index path to: {0}", m_CurrentIndexPath ?? "null");
            }
        }


        /// <summary>
        /// Callers hold the lock and have a registered storage. Clearing first means only the
        /// indexes that load without error remain, and unsaved edits are replaced by the file
        /// contents.
        /// </summary>
        private void LoadIndexesFromArchives()
        {
            //Clear the Dictionary
            m_Indexes.Clear();

            //Re-Populate from every archive profile
            foreach (ArchiveProfile archiveProfile in m_RecordingStorage.ArchiveConfiguration.ArchiveProfiles)
            {
                LoadIndexFile(archiveProfile.ArchiveBasePath);
            }
        }

        /// <summary>
        /// Takes an archive base path and builds
        /// &lt;base&gt;/&lt;serial&gt;/MetadataRecorderIndex.xml. When the file is missing, it
        /// creates the folder and writes an index root carrying device name and serial attributes,
        /// then loads the file into m_Indexes. Exceptions are logged and swallowed, leaving no
        /// entry for that path.
        /// </summary>
        private void LoadIndexFile(string path)
        {
            FileStream fileStream = null;

            try
            {
                path = Path.Combine(path, m_DeviceSerial);
                path = Path.Combine(path, c_IndexFileName);
                if (TransactedFile.Exists(path) == false)
                {
                    FileInfo fi = new FileInfo(path);
                    if (!fi.Directory.Exists)
                    {
                        fi.Directory.Create();
                    }
                    using (TransactionScope scope = new TransactionScope())
                    {
                        using (FileStream stream = TransactedFile.CreateFileStream(path, TransactedFile.CreationOption.CreateAlways))
                        {
                            var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = false };

                            //Read the necessary parameters
                            string deviceName = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.devicename").Value);
                            string serialNumber = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.serialnum").Value);

                            using (var writer = XmlWriter.Create(stream, settings))
                            {
                                writer.WriteStartDocument();
                                writer.WriteStartElement("index");
                                writer.WriteAttributeString("device.name", deviceName);
                                writer.WriteAttributeString("serial", serialNumber);
                                // The root starts with no metadata children; AddOrUpdateIndex adds
                                // one per provider on first use.
                                writer.WriteEndElement();
                                writer.WriteEndDocument();
                            }
                            stream.Close();
                        }
                        scope.Complete();
                    }
                }

                // Stored under the full combined path, the key format the rest of the class
                // depends on.
                m_Indexes[path] = XDocument.Load(path);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.RECORDER, TraceLevel.ERROR, string.Format("LoadIndexFile got exception: {0}", ex));
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }
        /// <summary>
        /// Deletes a groomed data file, then tries a non-recursive delete of its folder. That
        /// delete only succeeds once the folder is empty, and it still holds the index file in the
        /// layout LoadIndexFile creates. Failure to remove the folder is ignored.
        /// </summary>
        private void RemoveGroomedFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(filePath));
                    dir.Delete(false);
                }
                catch
                { }
            }
            catch
            {
                // Logged only when deleting the file itself throws.
                m_Logger.Log(TraceModule.RECORDER, TraceLevel.ERROR, "Unable to delete groomed file: {0}", filePath);
            }
        }

        /// <summary>
        /// Deletes every indexed day file for the named provider, or for each provider when All is
        /// given. The index documents are neither changed nor saved. unitWildcard must parse as a
        /// MetadataProvider name, ignoring case.
        /// </summary>
        public void RemoveArchiveEntries(string unitWildcard, string inputWildcard)
        {
            MetadataProvider unit = (MetadataProvider)Enum.Parse(typeof(MetadataProvider), unitWildcard, true);
            lock (s_LockObject)
            {
                List<MetadataProvider> providers = new List<MetadataProvider>();
                if (unit == MetadataProvider.All)
                {
                    providers.AddRange((MetadataProvider[])Enum.GetValues(typeof(MetadataProvider)));
                }
                else
                {
                    providers.Add(unit);
                }

                foreach (var t in providers)
                {
                    // MinValue to MaxValue covers every possible tick, so every run of the
                    // provider matches.
                    var files = GetDatabaseFiles(t, DateTime.MinValue, DateTime.MaxValue);
                    foreach (var f in files)
                    {
                        File.Delete(f);
                    }
                }
            }
        }

        #endregion
    }
}
