/*
 * Keeps a LiteDB file of asset metadata: one record per asset, optionally tagged with a session
 * GUID, plus one record per session holding its display name. Every database operation takes the
 * same lock, checks the suspension flag, opens a fresh LiteDatabase through GetDatabase, and
 * disposes it before returning, so no connection stays open between calls. Writes run in a
 * transaction. Asset-indexed or asset-unindexed events are fired only after a successful commit,
 * and only for assets that actually changed. The storage location is fixed at construction or
 * changed by StorageRebase, and PostCleanStorage recreates and re-indexes the file when it is
 * missing. Most read failures are logged and return an empty or default value. HasAssets and
 * ContainsSpanAssets throw instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;
using LiteDB;

namespace Ion.Services.AssetArchiver
{
    /// <summary>
    /// Provides LiteDB-backed storage and lookup operations for asset archive metadata.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class stores two logical collections:
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// <c>assets</c> - individual asset records, each optionally linked to a session.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <c>spans</c> - session-scoped records holding the display name of a group of assets
    /// recorded together.
    /// </description>
    /// </item>
    /// </list>
    /// <para>
    /// Typical usage includes:
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// Opening an index at a storage root where a database directory and database file are created as needed.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Persisting spans and assets.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Querying metadata by date range, asset type, session, or file path.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Removing indexed data for sessions or single assets.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Suspending and resuming database access, and moving the database to a new storage root.
    /// </description>
    /// </item>
    /// </list>
    /// </remarks>
    public sealed class AssetArchiveIndex : IAssetArchiveIndex
    {
        /// <summary>
        /// Collection names are shared by the typed AssetRecord/SpanAssetRecord views and the raw
        /// BsonDocument view in UpsertAssets, so both views read and write the same stored
        /// documents.
        /// </summary>
        private const string ASSETS_COLLECTION_NAME = "assets";
        private const string SPANS_COLLECTION_NAME = "spans";
        /// <summary>
        /// The database lives in a subdirectory of the storage root. For root R the file is
        /// R/Asset/AssetArchiveIndex.db, and StoragePath reports R/Asset rather than R.
        /// </summary>
        private const string DATABASE_DIRECTORY_NAME = "Asset";
        private const string DATABASE_FILE_NAME = "AssetArchiveIndex.db";

        private readonly ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Single lock that serializes every database open, read and write in this instance, as
        /// well as reads and writes of the suspension flag. InitializeDatabase and PostCleanStorage
        /// re-enter it, which C# lock allows on the same thread.
        /// </summary>
        private readonly object m_Lock = new object();

        /// <summary>
        /// Full path of the database file. Each GetConnectionString call rebuilds its connection
        /// from this field, so a change made by StorageRebase applies from the next operation on.
        /// </summary>
        private string m_DatabasePath;
        private string m_StoragePath;
        /// <summary>
        /// When true, reads return empty or default results, writes return false or do nothing, and
        /// HasAssets and ContainsSpanAssets throw.
        /// </summary>
        private bool m_IsStorageSuspended;

        /// <summary>
        /// A null or empty path leaves both paths unset and the index suspended. ResumeStorage then
        /// refuses to resume until StorageRebase supplies a location.
        /// </summary>
        public AssetArchiveIndex(string storagePath)
        {
            if (!string.IsNullOrEmpty(storagePath))
            {
                m_IsStorageSuspended = false;
                // The directory must be created and the paths recorded before InitializeDatabase,
                // because the connection string is read from m_DatabasePath.
                InitializeDatabaseDirectory(storagePath);
                // Opening the database here creates the file if needed and ensures all indexes
                // before any query runs.
                InitializeDatabase();
            }
            else
            {
                m_IsStorageSuspended = true;
            }
        }

        #region [ Storage Operations ]
        public string StoragePath
        {
            get
            {
                // Read without taking the lock, unlike IsStorageSuspended.
                return m_StoragePath;
            }
        }

        public bool IsStorageSuspended
        {
            get
            {
                lock (m_Lock)
                {
                    return m_IsStorageSuspended;
                }
            }
        }

        /// <summary>
        /// Only sets the flag. It closes nothing, because no database handle is kept between calls.
        /// </summary>
        public void SuspendStorage()
        {
            lock (m_Lock)
            {
                m_IsStorageSuspended = true;
            }
        }

        public void ResumeStorage()
        {
            lock (m_Lock)
            {
                // Resuming is allowed only once a location is known, either from the constructor
                // or from StorageRebase. Otherwise the flag stays true.
                if (string.IsNullOrEmpty(m_StoragePath))
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, "AssetArchiveIndex::ResumeStorage: Cannot resume storage because storage path is not set.");
                    return;
                }

                m_IsStorageSuspended = false;
            }
        }

        /// <summary>
        /// Points the index at newRootPath/Asset/AssetArchiveIndex.db and opens or creates that
        /// file. The suspension flag is left unchanged. The steps shown here copy no records, so
        /// queries after a rebase see whatever the database at the new location already holds.
        /// </summary>
        public void StorageRebase(string oldRootPath, string newRootPath)
        {
            lock (m_Lock)
            {
                InitializeDatabaseDirectory(newRootPath);
                // PostCleanStorage logs and swallows its own exceptions and returns false. That
                // result is turned back into an IOException here so the caller learns the rebase
                // failed.
                if (!PostCleanStorage())
                {
                    throw new IOException("Failed to initialize asset archive index at '" + m_DatabasePath + "'.");
                }
            }
        }
        #endregion

        #region [ Asset Operations ]
        /// <summary>
        /// Looks up the asset by AssetGuid only and returns the session it is stored under.
        /// Guid.Empty means the asset is not indexed, has no session, storage is suspended, or the
        /// lookup failed.
        /// </summary>
        public Guid GetSpanIdFromAsset(IAssetFile asset)
        {
            if (asset is null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::GetSpanIdFromAsset: Storage is currently suspended. Returning Guid.Empty.");
                    return Guid.Empty;
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    AssetRecord asssetRecord = assetsCollection.FindOne(x => x.AssetGuid == asset.AssetGuid);
                    return asssetRecord?.SessionGuid ?? Guid.Empty;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::GetSpanIdFromAsset: Failed to get span ID for asset '{asset.AssetGuid}'. Exception: {e}");
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Returns only assets that lie wholly inside the inclusive window. With a window of
        /// 10:00–11:00, an asset from 10:30 to 10:45 is returned, but one from 10:30 to 11:30 is
        /// not. Results are not sorted.
        /// </summary>
        public List<IAssetFile> QueryAssets(DateTime start, DateTime end)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAssets: Storage is currently suspended. Returning empty result.");
                    return new List<IAssetFile>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    // ToList runs inside the using scope, so the query is fully read before the
                    // database is disposed.
                    return collection
                        .Find(x => x.StartDateUtc >= start && x.EndDateUtc <= end)
                        .Select(r => r.ToAssetInfo())
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAssets: Failed to query assets for range [{start:o}, {end:o}]. Exception: {e}");
                    return new List<IAssetFile>();
                }
            }
        }

        /// <summary>
        /// Same containment rule as the overload without types. A null or empty types array means
        /// no type filter. Results are ordered by start time. When includeOverlappingSpans is set,
        /// the rest of the first and last sessions is also pulled in, whatever the time of those
        /// assets.
        /// </summary>
        public List<IAssetFile> QueryAssets(AssetType[] types, DateTime start, DateTime end, bool includeOverlappingSpans = false)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAssets: Storage is currently suspended. Returning empty result.");
                    return new List<IAssetFile>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    // Captured by the query lambda so a null array is never dereferenced: when
                    // hasTypeFilter is false, types.Contains is short-circuited away.
                    bool hasTypeFilter = types != null && types.Length > 0;

                    List<AssetRecord> results = collection
                        .Find(x =>
                            x.StartDateUtc >= start &&
                            x.EndDateUtc <= end &&
                            (!hasTypeFilter || types.Contains(x.Type)))
                        .OrderBy(x => x.StartDateUtc)
                        .ToList();

                    if (includeOverlappingSpans && results.Count > 0)
                    {
                        // Extend the result set with assets from the boundary sessions (first and last matched session)
                        // that fall outside the requested date range. This covers the case where the first or last session
                        // is only partially overlapping the search window.
                        Guid firstSessionId = results[0].SessionGuid;
                        // The first and last records by start time pick the boundary sessions.
                        // Sessions that start in between are not widened. If both ends belong to
                        // one session, only that session is added.
                        Guid lastSessionId = results[results.Count - 1].SessionGuid;

                        // Lazy sequence, consumed by AddRange below while the database is still
                        // open. Records without a session are excluded, so a boundary record with
                        // Guid.Empty adds nothing.
                        IEnumerable<AssetRecord> overlapping = collection
                            .Find(x =>
                                x.SessionGuid != Guid.Empty &&
                                (x.SessionGuid == firstSessionId || x.SessionGuid == lastSessionId) &&
                                (!hasTypeFilter || types.Contains(x.Type)));

                        var seenAssetGuids = new HashSet<Guid>(results.Select(x => x.AssetGuid));
                        // HashSet.Add returns false for a GUID already present, so assets already
                        // in the window are not added twice.
                        results.AddRange(overlapping.Where(overlapRecord => seenAssetGuids.Add(overlapRecord.AssetGuid)));
                        // Re-sorted because the appended assets can start before the first match
                        // or after the last one.
                        results = results.OrderBy(x => x.StartDateUtc).ToList();
                    }

                    return results.Select(r => r.ToAssetInfo()).ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAssets: Failed to query assets for provided types in range [{start:o}, {end:o}]. Exception: {e}");
                    return new List<IAssetFile>();
                }
            }
        }

        /// <summary>
        /// Unlike the query methods, this throws when suspended, and database exceptions are not
        /// caught. A null or empty types array matches any type. Passing Guid.Empty checks for
        /// assets stored without a session.
        /// </summary>
        public bool HasAssets(AssetType[] types, Guid sessionGuid)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    throw new InvalidOperationException("Asset storage is suspended.");
                }

                using LiteDatabase db = GetDatabase();
                ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                bool hasTypeFilter = types != null && types.Length > 0;
                return collection.Exists(asset => asset.SessionGuid == sessionGuid && (!hasTypeFilter || types.Contains(asset.Type)));
            }
        }

        /// <summary>
        /// Returns every asset stored under the session, in no particular order. Guid.Empty returns
        /// the assets stored without a session.
        /// </summary>
        public List<IAssetFile> QueryAssets(Guid sessionGuid)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAssets: Storage is currently suspended. Returning empty result.");
                    return new List<IAssetFile>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    return collection
                        .Find(x => x.SessionGuid == sessionGuid)
                        .Select(r => r.ToAssetInfo())
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAssets: Failed to query assets for sessionGuid '{sessionGuid}'. Exception: {e}");
                    return new List<IAssetFile>();
                }
            }
        }

        /// <summary>
        /// Same as the session overload, narrowed to the given types when the array is non-empty.
        /// </summary>
        public List<IAssetFile> QueryAssets(AssetType[] types, Guid sessionGuid)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAssets: Storage is currently suspended. Returning empty result.");
                    return new List<IAssetFile>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    bool hasTypeFilter = types != null && types.Length > 0;
                    return collection
                        .Find(x => x.SessionGuid == sessionGuid && (!hasTypeFilter || types.Contains(x.Type)))
                        .Select(r => r.ToAssetInfo())
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAssets: Failed to query assets for sessionGuid '{sessionGuid}' with provided types. Exception: {e}");
                    return new List<IAssetFile>();
                }
            }
        }

        /// <summary>
        /// Returns null when the asset is absent, storage is suspended, or the lookup fails, so
        /// callers cannot tell these cases apart.
        /// </summary>
        public IAssetFile QueryAsset(Guid assetGuid)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAsset: Storage is currently suspended. Returning null.");
                    return null;
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    return collection.FindOne(x => x.AssetGuid == assetGuid)?.ToAssetInfo();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAsset: Failed to query asset for assetGuid '{assetGuid}'. Exception: {e}");
                    return null;
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive string match on the stored Path. If several records share a path,
        /// only the first one found is returned.
        /// </summary>
        public Guid QueryAssetFromSourcePath(string sourcePathName)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QueryAssetFromSourcePath: Storage is currently suspended. Returning Guid.Empty.");
                    return Guid.Empty;
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    return collection.FindOne(x => x.Path == sourcePathName)?.AssetGuid ?? Guid.Empty;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QueryAssetFromSourcePath: Failed to query asset for sourcePathName '{sourcePathName}'. Exception: {e}");
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Finds sessions with at least one asset whose inclusive [start, end] range contains the
        /// timestamp.
        /// </summary>
        public List<Guid> QuerySpanGuidsContaining(DateTime timestampUtc)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QuerySpanGuidsContaining: Storage is currently suspended. Returning an empty result.");
                    return new List<Guid>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    return assetsCollection
                        .Find(x => x.SessionGuid != Guid.Empty && x.StartDateUtc <= timestampUtc && timestampUtc <= x.EndDateUtc)
                        .OrderByDescending(asset => asset.StartDateUtc)
                        .Select(asset => asset.SessionGuid)
                        .Distinct()
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QuerySpanGuidsContaining: Failed to query spans at '{timestampUtc:o}'. Exception: {e}");
                    return new List<Guid>();
                }
            }
        }

        /// <summary>
        /// Unlike QueryAssets, this is an overlap test at session level. A session is returned only
        /// if every one of its assets touches the inclusive window. All session-tagged assets are
        /// loaded and grouped in memory to evaluate this.
        /// </summary>
        public List<ISpanAssets> QuerySpanAssets(DateTime start, DateTime end)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::QuerySpanAssets: Storage is currently suspended. Returning empty list.");
                    return new List<ISpanAssets>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);

                    IEnumerable<IGrouping<Guid, AssetRecord>> spanGroups = assetsCollection
                        .Find(x => x.SessionGuid != Guid.Empty)
                        .GroupBy(r => r.SessionGuid);

                    var result = new List<ISpanAssets>();
                    foreach (IGrouping<Guid, AssetRecord> spanGroup in spanGroups)
                    {
                        // An asset passes if it starts in the window, ends in the window, or
                        // covers the whole window. With a window of 10:00–11:00, assets from 09:30
                        // to 10:15 and from 10:20 to 10:40 both pass. Adding one from 12:00 to
                        // 12:30 to the same session excludes the whole session.
                        bool assetsMatchSearchCriteria = spanGroup.All(asset =>
                            (asset.StartDateUtc >= start && asset.StartDateUtc <= end) ||
                            (asset.EndDateUtc >= start && asset.EndDateUtc <= end) ||
                            (asset.StartDateUtc <= start && asset.EndDateUtc >= end));

                        if (assetsMatchSearchCriteria)
                        {
                            // The display name comes from the spans collection and is an empty
                            // string when the session has no span record.
                            var spanAssetInfo = new SpanAssetInfo(
                                spanGroup.Key,
                                GetSpanDisplayName(db, spanGroup.Key),
                                spanGroup.Select(r => r.ToAssetInfo()).Cast<IAsset>().ToList());
                            result.Add(spanAssetInfo);
                        }
                    }

                    return result;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::QuerySpanAssets: Failed to query span assets for range [{start:o}, {end:o}]. Exception: {e}");
                    return new List<ISpanAssets>();
                }
            }
        }

        /// <summary>
        /// Projects only SessionGuid in the database query. Dropping Guid.Empty and removing
        /// duplicates happen in memory afterwards.
        /// </summary>
        public List<Guid> ListAllGuid()
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::ListAllGuid: Storage is currently suspended. Returning empty list.");
                    return new List<Guid>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    return collection
                        .Query()
                        .Select(record => record.SessionGuid)
                        .ToEnumerable()
                        .Where(g => g != Guid.Empty)
                        .Distinct()
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::ListAllGuid: Failed to list all session GUIDs. Exception: {e}");
                    return new List<Guid>();
                }
            }
        }

        /// <summary>
        /// Groups every session-tagged asset by session with no time filter. Assets without a
        /// session are left out.
        /// </summary>
        public List<ISpanAssets> ListAllSessionsAssets()
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::ListAllSessionsAssets: Storage is currently suspended. Returning empty list.");
                    return new List<ISpanAssets>();
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    ILiteCollection<AssetRecord> collection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);

                    // The Select that calls GetSpanDisplayName is deferred, but the trailing
                    // ToList runs it before the using scope disposes db.
                    return collection
                        .Find(x => x.SessionGuid != Guid.Empty)
                        .GroupBy(r => r.SessionGuid)
                        .Select(g => new SpanAssetInfo(
                            g.Key,
                            GetSpanDisplayName(db, g.Key),
                            g.Select(r => r.ToAssetInfo()).Cast<IAsset>().ToList()))
                        .Cast<ISpanAssets>()
                        .ToList();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::ListAllSessionsAssets: Failed to list all sessions assets. Exception: {e}");
                    return new List<ISpanAssets>();
                }
            }
        }

        /// <summary>
        /// Does not check the suspension flag, so it can rebuild storage while suspended. If the
        /// file is missing, its directory is created first. InitializeDatabase then creates the
        /// file and its indexes, or just re-ensures the indexes on an existing file.
        /// </summary>
        public bool PostCleanStorage()
        {
            try
            {
                lock (m_Lock)
                {
                    bool databaseFileExisted = File.Exists(m_DatabasePath);
                    if (!databaseFileExisted)
                    {
                        m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Info, $"AssetArchiveIndex::PostCleanStorage: Database file not found at '{m_DatabasePath}'. Recreating database.");
                        string directoryPath = Path.GetDirectoryName(m_DatabasePath);
                        if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                            m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Info, $"AssetArchiveIndex::PostCleanStorage: Created directory '{directoryPath}'.");
                        }
                    }

                    // Runs in both branches. On an existing file, EnsureIndex on an index that
                    // already exists has no effect, so this works as a check that the file opens.
                    InitializeDatabase();

                    m_Logger.Log(TraceModule.IONLOGGER, databaseFileExisted ? TraceLevel.Verbose : TraceLevel.Info, databaseFileExisted ? "AssetArchiveIndex::PostCleanStorage: Database successfully verified." : "AssetArchiveIndex::PostCleanStorage: Database successfully recreated.");
                    return true;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::PostCleanStorage: failed to initialize database: {e}");
                return false;
            }
        }

        /// <summary>
        /// Writes the session's span record and its assets in one transaction. Returns false when
        /// suspended or when the write fails. Only assets that actually changed are announced.
        /// </summary>
        public bool IndexSpanAssets(ISpanAssets spanAssets)
        {
            if (spanAssets is null)
            {
                throw new ArgumentNullException(nameof(spanAssets));
            }

            // AllAssets is copied before taking the lock, so enumerating the caller's collection
            // does not happen while holding the lock.
            List<IAsset> newAssets = spanAssets.AllAssets.ToList();
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::IndexSpanAssets: Storage is currently suspended. Assets will not be indexed.");
                    return false;
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    db.BeginTrans();
                    ILiteCollection<SpanAssetRecord> spansCollection = db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME);
                    // Stores or replaces the session's display name, so a later call with a new
                    // DisplayName overwrites the previous one.
                    spansCollection.Upsert(new SpanAssetRecord { SessionGuid = spanAssets.SessionGuid, DisplayName = spanAssets.DisplayName });
                    // The list is replaced by the changed subset, so both the event and the logged
                    // count cover only new or modified assets. Assets that are not IAssetFile are
                    // filtered out inside UpsertAssets.
                    newAssets = UpsertAssets(db, spanAssets.SessionGuid, newAssets);
                    db.Commit();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::IndexSpanAssets: Failed to index span {spanAssets.SessionGuid}. Exception: {e}");
                    return false;
                }

                // Fired after the using block has disposed the database and after Commit, so
                // listeners never hear about writes that were not committed.
                PublishAssetsIndexed(newAssets);
                m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::IndexSpanAssets: Indexed {newAssets.Count} assets for spanGuid: {spanAssets.SessionGuid}");
                return true;
            }
        }

        /// <summary>
        /// Same flow as IndexSpanAssets, but no span record is written. Assets indexed this way
        /// under a session have no display name unless a span record already exists.
        /// </summary>
        public bool IndexAssets(Guid sessionGuid, IEnumerable<IAssetFile> assets)
        {
            if (assets is null)
            {
                throw new ArgumentNullException(ASSETS_COLLECTION_NAME);
            }

            List<IAsset> newAssets = assets.Cast<IAsset>().ToList();
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::IndexAssets: Storage is currently suspended. Assets will not be indexed.");
                    return false;
                }

                try
                {
                    using LiteDatabase db = GetDatabase();
                    db.BeginTrans();
                    newAssets = UpsertAssets(db, sessionGuid, newAssets);
                    db.Commit();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::IndexAssets: Failed to index assets for sessionGuid: {sessionGuid}. Exception: {e}");
                    return false;
                }

                PublishAssetsIndexed(newAssets);
                m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::IndexAssets: Indexed {newAssets.Count} assets for sessionGuid: {sessionGuid}");
                return true;
            }
        }

        /// <summary>
        /// Upserts <paramref name="assets"/> into the asset collection, returning the subset of assets that were
        /// actually new or changed (i.e. not a no-op upsert of an identical stored record).
        /// </summary>
        private static List<IAsset> UpsertAssets(LiteDatabase db, Guid sessionGuid, IEnumerable<IAsset> assets)
        {
            var changedAssets = new List<IAsset>();
            // Uses the untyped BsonDocument view so stored and new documents can be compared field
            // by field.
            ILiteCollection<BsonDocument> col = db.GetCollection(ASSETS_COLLECTION_NAME);
            foreach (IAssetFile asset in assets.OfType<IAssetFile>())
            {
                // Serialized with the same per-call mapper used for storage, so dates become Int64
                // ticks here just as on disk, and the comparison below is like-for-like.
                BsonDocument newDoc = db.Mapper.ToDocument(AssetRecord.FromIAssets(asset, sessionGuid));
                // Matching is by AssetGuid only. Re-indexing an asset under a different session
                // updates its SessionGuid instead of creating a second record.
                BsonDocument existingDoc = col.FindOne(Query.EQ("AssetGuid", asset.AssetGuid));
                if (existingDoc != null)
                {
                    // Copying the stored _id serves two purposes. It stops the generated id from
                    // making the documents unequal, and it makes the Upsert below replace the
                    // existing document rather than insert a duplicate.
                    newDoc["_id"] = existingDoc["_id"];
                    // An identical document means nothing would change, so the asset is skipped
                    // and not reported as indexed.
                    if (existingDoc.Equals(newDoc))
                    {
                        continue;
                    }
                }

                col.Upsert(newDoc);
                changedAssets.Add(asset);
            }

            return changedAssets;
        }

        /// <summary>
        /// An empty list produces no event, so callers can pass the result of UpsertAssets
        /// unchecked. The list object itself is handed to listeners through the event args.
        /// </summary>
        private void PublishAssetsIndexed(List<IAsset> assets)
        {
            if (assets.Count == 0)
            {
                return;
            }

            var eventArgs = new EventManagerArgs("AssetArchiverService");
            eventArgs[EventArgsNames.Assets] = assets;
            EventManager.GetInstance().FireAsync("AssetArchiverService", "AssetArchiver/AssetIndexed", eventArgs);
        }

        private void PublishAssetsUnindexed(List<IAsset> assets)
        {
            if (assets.Count == 0)
            {
                return;
            }

            var eventArgs = new EventManagerArgs("AssetArchiverService");
            eventArgs[EventArgsNames.Assets] = assets;
            EventManager.GetInstance().FireAsync("AssetArchiverService", "AssetArchiver/AssetUnindexed", eventArgs);
        }

        /// <summary>
        /// Removes the session's span record and all its assets in one transaction, then announces
        /// the removed assets. Guid.Empty is rejected up front so assets stored without a session
        /// cannot be bulk-deleted this way.
        /// </summary>
        public void UnindexSpanAssets(Guid sessionGuid)
        {
            if (sessionGuid == Guid.Empty)
            {
                throw new ArgumentException("Session GUID cannot be empty.", nameof(sessionGuid));
            }

            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::UnindexSpanAssets: Storage is currently suspended. Assets will not be unindexed.");
                    return;
                }

                List<IAsset> removedAssets;
                try
                {
                    using LiteDatabase db = GetDatabase();
                    db.BeginTrans();
                    ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    ILiteCollection<SpanAssetRecord> spansCollection = db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME);
                    // The records are read and converted before deletion, because the event after
                    // the commit needs their details.
                    removedAssets = assetsCollection
                        .Find(x => x.SessionGuid == sessionGuid)
                        .Select(x => x.ToAssetInfo())
                        .Cast<IAsset>()
                        .ToList();

                    // A session may have assets without a span record (for example when indexed
                    // through IndexAssets), so the delete is conditional.
                    SpanAssetRecord sessionRecord = spansCollection.FindOne(span => span.SessionGuid == sessionGuid);
                    if (sessionRecord != null)
                    {
                        spansCollection.Delete(sessionRecord.SessionGuid);
                    }

                    int deleteCount = assetsCollection.DeleteMany(x => x.SessionGuid == sessionGuid);
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::UnindexSpanAssets: Deleted {deleteCount} asset(s) with sessionGuid: {sessionGuid}");
                    db.Commit();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::UnindexSpanAssets: Failed to unindex span assets with sessionGuid: {sessionGuid}. Exception: {e}");
                    return;
                }

                PublishAssetsUnindexed(removedAssets);
            }
        }

        /// <summary>
        /// Deletes only a record matching both GUIDs. If the asset is stored under another session,
        /// nothing is deleted and, with an empty list, no event fires.
        /// </summary>
        public void UnindexAsset(Guid assetGuid, Guid sessionGuid)
        {
            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Warning, $"AssetArchiveIndex::UnindexAsset: Storage is currently suspended. Assets will not be unindexed.");
                    return;
                }

                List<IAsset> removedAssets;
                try
                {
                    using LiteDatabase db = GetDatabase();
                    db.BeginTrans();
                    ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                    removedAssets = assetsCollection
                        .Find(x => x.AssetGuid == assetGuid && x.SessionGuid == sessionGuid)
                        .Select(x => x.ToAssetInfo())
                        .Cast<IAsset>()
                        .ToList();
                    int deleteCount = assetsCollection.DeleteMany(x => x.AssetGuid == assetGuid && x.SessionGuid == sessionGuid);
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::UnindexAsset: Deleted asset {assetGuid} with sessionGuid: {sessionGuid} - Count: {deleteCount}");

                    // Assets without a session have no span record, so cleanup applies only to
                    // real sessions.
                    if (sessionGuid != Guid.Empty)
                    {
                        // Check if there are any remaining assets for this span
                        bool hasRemainingAssetsForSession = assetsCollection.Exists(x => x.SessionGuid == sessionGuid);
                        // Removing the last asset of a session also removes its span record.
                        // Afterwards ContainsSpanAssets returns false and QuerySpanAssets cannot
                        // list a nameless empty session.
                        if (!hasRemainingAssetsForSession)
                        {
                            m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::UnindexAsset: No more asset for sessionGuid: {sessionGuid}, delete span record.");
                            // No more assets for this span, delete the span record as well
                            ILiteCollection<SpanAssetRecord> spansCollection = db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME);
                            SpanAssetRecord spanRecord = spansCollection.FindOne(x => x.SessionGuid == sessionGuid);
                            if (spanRecord != null)
                            {
                                spansCollection.Delete(spanRecord.SessionGuid);
                                m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Debug, $"AssetArchiveIndex::UnindexAsset: Deleted span record for sessionGuid: {sessionGuid}");
                            }
                        }
                    }

                    db.Commit();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.IONLOGGER, TraceLevel.Error, $"AssetArchiveIndex::UnindexAsset: Failed to unindex asset: {assetGuid} with sessionGuid: {sessionGuid}. Exception: {e}");
                    return;
                }

                PublishAssetsUnindexed(removedAssets);
            }
        }

        /// <summary>
        /// Checks the spans collection, not the assets. A session indexed by IndexSpanAssets with
        /// no assets still returns true, and one indexed only through IndexAssets returns false.
        /// Throws instead of returning false when suspended.
        /// </summary>
        public bool ContainsSpanAssets(Guid sessionGuid)
        {
            if (sessionGuid == Guid.Empty)
            {
                throw new ArgumentException("Session GUID cannot be empty.", nameof(sessionGuid));
            }

            lock (m_Lock)
            {
                if (m_IsStorageSuspended)
                {
                    throw new InvalidOperationException("The asset index cannot be queried while storage is suspended.");
                }

                using LiteDatabase db = GetDatabase();
                return db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME).Exists(record => record.SessionGuid == sessionGuid);
            }
        }
        #endregion

        #region [ Database Operations ]
        /// <summary>
        /// Creates rootPath/Asset if it is absent and records both paths. The caller must hold the
        /// lock or be the constructor, since this method takes none itself.
        /// </summary>
        private void InitializeDatabaseDirectory(string rootPath)
        {
            var databaseDirectoryPath = Path.Combine(rootPath, DATABASE_DIRECTORY_NAME);
            if (!Directory.Exists(databaseDirectoryPath))
            {
                Directory.CreateDirectory(databaseDirectoryPath);
            }

            var newDatabasePath = Path.Combine(databaseDirectoryPath, DATABASE_FILE_NAME);
            m_StoragePath = databaseDirectoryPath;
            m_DatabasePath = newDatabasePath;
        }

        /// <summary>
        /// Uses the default mapper rather than GetDatabase's, because it only creates the file and
        /// ensures indexes and does not read or write records.
        /// </summary>
        private void InitializeDatabase()
        {
            lock (m_Lock)
            {
                using var db = new LiteDatabase(GetConnectionString());
                ILiteCollection<AssetRecord> assetsCollection = db.GetCollection<AssetRecord>(ASSETS_COLLECTION_NAME);
                // The indexes cover the fields used in the Find and Exists filters above: GUID
                // lookups, date ranges, type and path.
                assetsCollection.EnsureIndex(x => x.AssetGuid);
                assetsCollection.EnsureIndex(x => x.SessionGuid);
                assetsCollection.EnsureIndex(x => x.StartDateUtc);
                assetsCollection.EnsureIndex(x => x.EndDateUtc);
                assetsCollection.EnsureIndex(x => x.Type);
                assetsCollection.EnsureIndex(x => x.Format);
                assetsCollection.EnsureIndex(x => x.SourceId);
                assetsCollection.EnsureIndex(x => x.Path);

                ILiteCollection<SpanAssetRecord> spansCollection = db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME);
                // Unique index, so inserting a second span record with an already stored
                // SessionGuid fails instead of duplicating the session.
                spansCollection.EnsureIndex(x => x.SessionGuid, true);
            }
        }

        /// <summary>
        /// Takes an already open database, so it can be called inside the grouping loops without
        /// opening another connection.
        /// </summary>
        private static string GetSpanDisplayName(LiteDatabase db, Guid sessionGuid)
        {
            ILiteCollection<SpanAssetRecord> spansCollection = db.GetCollection<SpanAssetRecord>(SPANS_COLLECTION_NAME);
            return spansCollection.FindOne(x => x.SessionGuid == sessionGuid)?.DisplayName ?? string.Empty;
        }

        private ConnectionString GetConnectionString()
        {
            return new ConnectionString(m_DatabasePath);
        }

        /// <summary>
        /// Each call builds a fresh mapper and database. Callers must dispose the result, which all
        /// of them do with using.
        /// </summary>
        private LiteDatabase GetDatabase(bool forceUTC = true)
        {
            // Null properties are left out of stored documents, which also affects the document
            // equality check in UpsertAssets.
            BsonMapper mapper = new BsonMapper
            {
                SerializeNullValues = false,
            };

            // DateTime values are written as Int64 ticks, without their Kind. On read, a native
            // BSON date is returned as-is, and a tick count comes back as a DateTime with the same
            // ticks marked Utc. For example, 600000000 ticks read back as 600000000 ticks with
            // Kind Utc, whatever Kind was written.
            mapper.RegisterType(
                timestamp => new BsonValue(timestamp.Ticks),
                value => value.Type == BsonType.DateTime
                    ? value.AsDateTime
                    : new DateTime(value.AsInt64, DateTimeKind.Utc)
            );

            var db = new LiteDatabase(GetConnectionString(), mapper);

            if (forceUTC)
            {
                // Makes any native BSON dates read back in UTC rather than converted to local
                // time. Every caller uses the default true.
                db.Pragma("UTC_DATE", true);
            }

            return db;
        }
        #endregion

        /// <summary>
        /// Nothing to release, because each operation opens and disposes its own LiteDatabase.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
