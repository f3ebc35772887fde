/*
 * Keeps a list of registered asset archives alongside a shared archive index. Asset queries are
 * answered from the index, while deletions, clip removals and storage changes are passed on to
 * each registered archive. The service counts as enabled only while an active storage profile with
 * a drive path exists; while disabled, queries return empty results and handlers return early.
 * Registration and storage transitions run under a storage lock, and the archive list is guarded
 * by its own lock and iterated through snapshot copies. Suspend and rebase suspend the archives
 * before the index, and resume restores the index before the archives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Web;

namespace Ion.Services.AssetArchiver
{
    /// <summary>
    /// The health check starts in the initializing state, and Initialize moves it to healthy or
    /// critical depending on whether base initialization succeeded.
    /// </summary>
    [DisplayName("Asset Archiver Service")]
    [Description("Asset Archiver Service")]
    [ServiceIdentifier("AssetArchiverService")]
    [ServiceCategory("A8E4CFBB-88F2-4C3D-A9E7-3378C0E9F5A3")]
    [ServiceVersion("1.0")]
    [HealthCheck("AssetArchiverService", "Asset Archiver Service", "internalservice", "Internal Services", HealthCheckState.initializing)]
    public class AssetArchiverService : BaseService, IEventSubscribers, IAssetArchiverService, IStorageObserver
    {
        #region Private members

        /// <summary>
        /// Source of storage profiles; it is read on every enabled check, so storage state is
        /// always re-queried rather than cached.
        /// </summary>
        private readonly IStorageManager m_StorageManager;

        /// <summary>
        /// Registered archives, guarded by m_Lock; callers iterate copies from GetArchives, never
        /// this list directly.
        /// </summary>
        private readonly List<IAssetArchive> m_AssetArchives;
        private readonly object m_Lock;
        /// <summary>
        /// Serializes registration, unregistration and storage transitions; wherever both locks are
        /// taken, this one is acquired before m_Lock.
        /// </summary>
        private readonly object m_StorageLock;

        /// <summary>
        /// Enabled flag driving IsServiceDisabled; the constructor sets it, and DataStoreUpdated
        /// changes it under m_StorageLock, though most readers check it without a lock.
        /// </summary>
        private bool m_IsStoragePresent;

        /// <summary>
        /// Created in every case, with a null path when storage is absent, so the rest of the class
        /// never has to null-check it.
        /// </summary>
        private readonly IAssetArchiveIndex m_AssetArchiveIndex;

        private IAssetArchiveIndexHandle ArchiveIndexHandle
        {
            get
            {
                // The index is quite interested in all these things, and we'd rather not formally expose the
                // IAssetArchiveIndex interface itself.  That, plus the fact that it could be risky allowing
                // someone to update its dbpath or load the files in it in an alternate fashion.  So we'll
                // pass a handle to it instead.
                return m_AssetArchiveIndex;
            }
        }

        #endregion

        public AssetArchiverService()
            : base("assetarchiver", true)
        {
            m_Lock = new object();
            m_StorageLock = new object();
            m_AssetArchives = new List<IAssetArchive>();
            m_StorageManager = StorageManager.GetInstance();

            // Storage counts as deactivated when no profile is both active and has a non-empty
            // drive path.
            if (IsStorageDeactivated())
            {
                m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, "AssetArchiverService: No storage profile with valid drive path was found. Asset Archiver Service will be disabled.");
                m_IsStoragePresent = false;
                m_AssetArchiveIndex = new AssetArchiveIndex(null);
            }
            else
            {
                m_IsStoragePresent = true;
                var currentStorage = GetActiveStorageProfileInfo();
                // If we cannot access the archive index database, the archive service is not functional, throwing exceptions in the constructor will prevent the service from loading.
                m_AssetArchiveIndex = new AssetArchiveIndex(currentStorage?.DrivePath);
            }
        }

        public override bool Initialize()
        {
            var result = false;
            try
            {
                // An exception from base initialization is logged and ends the method with false,
                // skipping the health check update; a normal false result instead marks the
                // service critical below.
                result = base.Initialize();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, "AssetArchiverService: Initialization error. {0}", e);
                return result;
            }

            var healthCheckManager = HealthCheckManager.GetInstance();
            if (!result)
            {
                healthCheckManager[Description.Identifier] = HealthCheckState.critical;
                healthCheckManager.AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            }
            else
            {
                healthCheckManager[Description.Identifier] = HealthCheckState.healthy;
            }

            return true; // we return true regardless since it doesn't matter for the AssetArchiveService
        }

        public override bool Validate()
        {
            return true;
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Base shutdown runs first, then each archive from a snapshot is unregistered, so
            // Unregister's locking does not conflict with the iteration.
            var archives = GetArchives();
            foreach (var item in archives)
            {
                Unregister(item);
            }
        }

        IEnumerator<EventSubscriberAttribute> IEventSubscribers.GetEventSubscribers()
        {
            yield return new EventSubscriberAttribute("System/PostOnAgentStarted", OnPostAgentStarted);
            yield return new EventSubscriberAttribute("System/CleanStorage", OnCleanStorage);
            yield return new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated);
        }

        /// <summary>
        /// Only registers the HTTP endpoint under the "assetarchiver" name; it does not check
        /// whether storage is present, so the endpoint exists even while the service is disabled.
        /// </summary>
        private void OnPostAgentStarted(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("PostOnAgentStarted", "AssetArchiverService");

            // Register to HttpServices
            var httpServicesManager = HttpServicesManager.GetInstance();
            httpServicesManager.RegisterHttpService(
                "Ion.Services.AssetArchiver, Ion.Services.AssetArchiver.HttpAssetArchiverService",
                "assetarchiver", true, false);

            ProfilerHelper.Stop("PostOnAgentStarted", "AssetArchiverService");
        }

        private void OnCleanStorage(object sender, string topicName, EventArgs e)
        {
            // Cleanup suspends every archive, but the index is only asked to finish its cleanup
            // when resuming. The finally block ensures archives are resumed, with recovery
            // requested, even if suspension throws.
            if (IsServiceDisabled())
                return;

            lock (m_StorageLock)
            {
                var archives = GetArchives();
                try
                {
                    TrySuspendArchives(archives);
                }
                catch (Exception x)
                {
                    m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, $"AssetArchiverService::OnCleanStorage: failed to process storage cleanup: {x}");
                }
                finally
                {
                    ResumeArchiveStorage(archives, true);
                }
            }
        }

        private void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            try
            {
                // The cast happens before the disabled check, so a non-EventManagerArgs argument
                // throws here and is logged by the outer catch.
                var eventManagerArgs = (EventManagerArgs)e;
                if (IsServiceDisabled())
                    return;

                // Only the "removed" archive action, compared case-insensitively, is handled; any
                // other action or a missing action key falls through with no effect.
                if (eventManagerArgs.Args.ContainsKey(EventArgsNames.ActionArchive) &&
                    string.Equals(eventManagerArgs[EventArgsNames.ActionArchive] as string, "removed", StringComparison.OrdinalIgnoreCase))
                {
                    if (eventManagerArgs.Args.ContainsKey(EventArgsNames.Clip))
                    {
                        // The "as" cast yields null when the clip value is not a string, and that
                        // null is still passed to each archive.
                        var clipName = eventManagerArgs[EventArgsNames.Clip] as string;
                        // If the current archiver can process the request, then it will process it.  We'll broadcast
                        // to everyone and let the individual archivers decide.

                        var archives = GetArchives();
                        foreach (var archive in archives)
                        // This call need to be synchronous otherwise we might delete the span assets
                        // later before span files are archived.
                        {
                            try
                            {
                                // Each archive is isolated with its own try/catch, so one archive
                                // failing to remove the clip does not stop the others from being
                                // notified.
                                archive.ClipRemoved(clipName);
                            }
                            catch (Exception x)
                            {
                                m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, $"AssetArchiverService::OnRecorderClipUpdated: archive {archive.GetType().FullName} failed to remove clip {clipName}: {x}");
                            }
                        }
                        return;
                    }

                    // Lists the keys that were present to show which argument set arrived without
                    // a clip entry.
                    m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, $"AssetArchiverService::OnRecorderClipUpdated: clip argument was not found inside the argument list {string.Join(",", eventManagerArgs.Args.Keys.Select(o => o.ToString()).ToArray())}");
                    return;
                }

                // This is not the scenario we have to process.
            }
            catch (Exception x)
            {
                m_Logger.Log(TraceModule.eSystem, TraceLevel.eError, $"exception occured during the asf file close event handling: {x}");
            }
        }

        /// <summary>
        /// Returns a copy taken under m_Lock so callers can iterate and call into archives without
        /// holding the lock while Register or Unregister run.
        /// </summary>
        private List<IAssetArchive> GetArchives()
        {
            lock (m_Lock)
            {
                return m_AssetArchives.ToList();
            }
        }

        /// <summary>
        /// Per-archive exceptions are logged and swallowed, so every archive gets a suspend
        /// attempt; unlike SuspendArchiveStorage, it never throws for an archive failure.
        /// </summary>
        private void TrySuspendArchives(IEnumerable<IAssetArchive> archives)
        {
            foreach (var archive in archives)
            {
                try
                {
                    archive.SuspendStorage();
                }
                catch (Exception suspendEx)
                {
                    m_Logger.Log(TraceModule.eSystem, TraceLevel.eError,
                        $"AssetArchiverService::TrySuspendArchives: archive {archive.GetType().FullName} failed to suspend storage: {suspendEx}");
                }
            }

        }

        /// <summary>
        /// No per-archive exception handling: if one archive throws, later archives are not
        /// suspended and the exception reaches the caller. The list is returned so the same set can
        /// be resumed later.
        /// </summary>
        private List<IAssetArchive> SuspendArchiveStorage()
        {
            var archives = GetArchives();
            archives.ForEach(archive => archive.SuspendStorage());
            return archives;
        }

        /// <summary>
        /// Resumed counts as true only if the index finishes post-cleanup and is not suspended. Any
        /// archive failing to resume or recover clears it, and the result sets or clears the
        /// storage health error. With two archives where the second throws on ResumeStorage, the
        /// first resumes, the second is logged and skipped via continue, and the health error is
        /// raised.
        /// </summary>
        private void ResumeArchiveStorage(IEnumerable<IAssetArchive> archives, bool requestRecovery = false)
        {
            // PostCleanStorage is called on every resume path, not only after cleanup; if it
            // returns false, the short-circuit skips reading IsStorageSuspended.
            var resumed = m_AssetArchiveIndex.PostCleanStorage() && !m_AssetArchiveIndex.IsStorageSuspended;
            foreach (IAssetArchive archive in archives)
            {
                try
                {
                    archive.ResumeStorage();
                }
                catch (Exception resumeEx)
                {
                    resumed = false;
                    m_Logger.Log(TraceModule.eSystem, TraceLevel.eError,
                        $"AssetArchiverService::ResumeArchiveStorage: archive {archive.GetType().FullName} failed to resume storage: {resumeEx}");
                    // An archive that failed to resume is not asked for recovery.
                    continue;
                }

                if (requestRecovery)
                {
                    try
                    {
                        archive.RequestRecovery();
                    }
                    catch (Exception recoveryEx)
                    {
                        resumed = false;
                        m_Logger.Log(TraceModule.eSystem, TraceLevel.eError,
                            $"AssetArchiverService::ResumeArchiveStorage: archive {archive.GetType().FullName} failed to request recovery: {recoveryEx}");
                    }
                }
            }

            if (resumed)
            {
                ClearStorageHealthError();
            }
            else
            {
                SetStorageHealthError("Asset archive storage could not be fully resumed.");
            }
        }

        /// <summary>
        /// Adds the open_failure code with details. The state is read before the code is added; if
        /// it was critical or degraded, that same state is assigned again afterwards.
        /// </summary>
        private void SetStorageHealthError(string details)
        {
            var healthCheckManager = HealthCheckManager.GetInstance();
            var state = healthCheckManager[Description.Identifier];
            healthCheckManager.AddErrorCode(Description.Identifier, details, HealthCheckErrorCode.open_failure);
            if (state == HealthCheckState.critical || state == HealthCheckState.degraded || state == HealthCheckState.degraded)
            {
                healthCheckManager[Description.Identifier] = state;
            }
        }

        /// <summary>
        /// Does nothing unless open_failure is currently recorded, so repeated successful resumes
        /// leave the health check untouched.
        /// </summary>
        private void ClearStorageHealthError()
        {
            var healthCheckManager = HealthCheckManager.GetInstance();
            var errorCodes = healthCheckManager.GetErrorCodes(Description.Identifier);
            if (errorCodes == null || !errorCodes.Contains(HealthCheckErrorCode.open_failure))
            {
                return;
            }

            // Follows the same state read-and-reassign pattern as SetStorageHealthError around
            // removing the error code.
            var state = healthCheckManager[Description.Identifier];
            healthCheckManager.RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.open_failure);
            if (state == HealthCheckState.critical || state == HealthCheckState.degraded || state == HealthCheckState.degraded)
            {
                healthCheckManager[Description.Identifier] = state;
            }
        }

        /// <summary>
        /// Order is: suspend archives, suspend index, rebase archives, rebase index, then
        /// optionally resume the index before the archives. An archive throwing during suspend or
        /// rebase stops the sequence and propagates to the caller. Recovery is not requested on
        /// this resume.
        /// </summary>
        private void RebaseStorage(string oldRootPath, string newRootPath, bool resumeStorage)
        {
            var archives = SuspendArchiveStorage();
            m_AssetArchiveIndex.SuspendStorage();
            archives.ForEach(archive => archive.StorageRebase(oldRootPath, newRootPath));
            m_AssetArchiveIndex.StorageRebase(oldRootPath, newRootPath);

            if (resumeStorage)
            {
                m_AssetArchiveIndex.ResumeStorage();
                ResumeArchiveStorage(archives);
            }
        }

        private bool IsServiceDisabled()
        {
            return !m_IsStoragePresent;
        }

        private bool IsStorageDeactivated()
        {
            return (GetActiveStorageProfileInfo() == null);
        }

        private StorageProfileInfo GetActiveStorageProfileInfo()
        {
            StorageProfileInfo result = null;
            // Returns the first profile in list order that is active and has a drive path, or null
            // when there are none; Find also returns null on no match, so the Count check only
            // skips the search.
            List<StorageProfileInfo> storageProfileInfoList = m_StorageManager.StorageProfileList();
            if (storageProfileInfoList.Count > 0)
            {
                result = storageProfileInfoList.Find(p => !string.IsNullOrEmpty(p.DrivePath) && p.IsActive);
            }

            return result;
        }

        #region IAssetArchiverService Members

        /// <summary>
        ///     Retrieves the session guid for an asset.
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <returns>The session guid.</returns>
        public Guid GetSpanIdFromAsset(IAssetFile asset)
        {
            // Each query below returns a neutral result while disabled (an empty list, null or
            // Guid.Empty) instead of touching the index.
            if (IsServiceDisabled())
                return Guid.Empty;

            return m_AssetArchiveIndex.GetSpanIdFromAsset(asset);
        }

        /// <summary>
        /// Gets the source Id for the given asset.
        /// </summary>
        /// <param name="assetGuid">Guid of generated TrackId</param>
        /// <returns>Source Id</returns>
        public string GetAssetSourceId(Guid assetGuid)
        {
            if (IsServiceDisabled())
                return null;

            // Null when the asset is unknown, since the null-conditional stops before reading
            // SourceId.
            return m_AssetArchiveIndex.QueryAsset(assetGuid)?.SourceId;
        }

        public List<IAssetFile> QueryAssets(DateTime start, DateTime end)
        {
            if (IsServiceDisabled())
                return new List<IAssetFile>();

            return m_AssetArchiveIndex.QueryAssets(start, end);
        }

        public List<IAssetFile> QueryAssets(AssetType[] types, DateTime start, DateTime end,
                                            bool includeOverlappingSpans = false)
        {
            if (IsServiceDisabled())
                return new List<IAssetFile>();

            return m_AssetArchiveIndex.QueryAssets(types, start, end, includeOverlappingSpans);
        }

        public List<IAssetFile> QueryAssets(Guid sessionGuid)
        {
            if (IsServiceDisabled())
                return new List<IAssetFile>();

            return m_AssetArchiveIndex.QueryAssets(sessionGuid);
        }

        public List<IAssetFile> QueryAssets(AssetType[] types, Guid sessionGuid)
        {
            if (IsServiceDisabled())
                return new List<IAssetFile>();

            return m_AssetArchiveIndex.QueryAssets(types, sessionGuid);
        }

        public IAssetFile QueryAsset(Guid assetGuid)
        {
            if (IsServiceDisabled())
                return null;

            return m_AssetArchiveIndex.QueryAsset(assetGuid);
        }

        public Guid QueryAssetFromSourcePath(string sourcePathName)
        {
            if (IsServiceDisabled())
                return Guid.Empty;

            return m_AssetArchiveIndex.QueryAssetFromSourcePath(sourcePathName);
        }

        public List<ISpanAssets> QuerySpanAssets(DateTime start, DateTime end)
        {
            if (IsServiceDisabled())
                return new List<ISpanAssets>();

            return m_AssetArchiveIndex.QuerySpanAssets(start, end);
        }

        public List<Guid> ListAllGuid()
        {
            if (IsServiceDisabled())
                return new List<Guid>();

            return m_AssetArchiveIndex.ListAllGuid();
        }

        public List<ISpanAssets> ListAllSessionsAssets()
        {
            if (IsServiceDisabled())
                return new List<ISpanAssets>();

            return m_AssetArchiveIndex.ListAllSessionsAssets();
        }

        public void DeleteSpanAsset(Guid sessionGuid)
        {
            if (IsServiceDisabled())
                return;

            // Delegate down to all of the archives, so that they can perform whatever physical
            // and logical operations are necessary.  They in turn will call back into us to
            // do the database cleanup.
            var archives = GetArchives();
            // No per-archive exception handling here: an exception from one archive stops the loop
            // and reaches the caller, leaving later archives unvisited.
            foreach (var archive in archives)
            {
                archive.DeleteSpanAsset(sessionGuid);
            }
        }

        public void DeleteAsset(Guid assetGuid, Guid sessionGuid)
        {
            if (IsServiceDisabled())
                return;

            // Delegate down to all of the archives, so that they can perform whatever physical
            // and logical operations are necessary.  They in turn will call back into us to
            // do the database cleanup.
            var archives = GetArchives();
            // Same fan-out as DeleteSpanAsset: each archive decides whether the asset is its own,
            // and an exception ends the loop.
            foreach (var archive in archives)
            {
                archive.DeleteAsset(assetGuid, sessionGuid);
            }
        }

        /// <summary>
        /// Registers an asset archive with the asset archive service and initializes it if it hasn't been already.
        /// </summary>
        /// <param name="assetArchive">the asset archive to register</param>
        public void Register(IAssetArchive assetArchive)
        {
            if (assetArchive == null)
                throw new ArgumentNullException("assetArchive");

            // Storage lock, in case we register while storage changes..
            lock (m_StorageLock)
            {
                // Initial check, to avoid extra work.
                lock (m_Lock)
                {
                    // Duplicate check before initialization, so an already-registered archive is
                    // rejected without being initialized again.
                    if (m_AssetArchives.Contains(assetArchive))
                        throw new InvalidOperationException("Archive " + assetArchive.GetType().FullName + " is already registered.");
                }

                // The archive receives the current drive path, or null when no storage is active,
                // so archives registered while disabled start with no root.
                var oldRootPath = IsStorageDeactivated() ? null : GetActiveStorageProfileInfo()?.DrivePath;
                // Initialization runs outside m_Lock, but still under m_StorageLock so storage
                // transitions cannot interleave; if it throws, the archive is never added.
                assetArchive.Initialize(ArchiveIndexHandle, oldRootPath);

                // Check again, to make sure nobody registered concurrently.
                lock (m_Lock)
                {
                    // Second check inside the lock keeps the list free of duplicates, because the
                    // first check and the add are separated by Initialize.
                    if (m_AssetArchives.Contains(assetArchive))
                        throw new InvalidOperationException("Archive " + assetArchive.GetType().FullName + " is already registered.");
                    m_AssetArchives.Add(assetArchive);
                }
            }
        }

        /// <summary>
        /// Unregisters an asset archive with the asset archive service.
        /// </summary>
        /// <param name="assetArchive">the asset archive to unregister</param>
        public void Unregister(IAssetArchive assetArchive)
        {
            // Storage lock, in case we unregister while storage changes..
            lock (m_StorageLock)
            {
                lock (m_Lock)
                {
                    // Removing an archive that is not registered leaves the list unchanged, and no
                    // storage shutdown is done for the removed archive.
                    m_AssetArchives.Remove(assetArchive);
                }
            }
        }

        /// <summary>
        /// The index path comes first, followed by each archive's paths in registration order;
        /// duplicates across archives are kept.
        /// </summary>
        public IEnumerable<string> StoragePaths
        {
            get
            {
                if (IsServiceDisabled())
                    return new List<string>();

                var result = new List<string>();
                result.Add(m_AssetArchiveIndex.StoragePath);
                result.AddRange(GetArchives().SelectMany(archiver => archiver.StoragePaths));
                return result;
            }
        }

        public void DataStoreUpdated()
        {
            // Handles only the two transitions between enabled and disabled; if the state is
            // unchanged, nothing happens.
            if (m_IsStoragePresent && IsStorageDeactivated())
            {
                m_Logger.Log(TraceModule.eSystem, TraceLevel.eWarn, "AssetArchiverService: No storage profile with valid drive path was found. Asset Archiver Service will be disabled.");
                lock (m_StorageLock)
                {
                    m_IsStoragePresent = false;
                    // Archives are suspended before the index. The flag is cleared first, so the
                    // service reports disabled even if an archive throws during suspension.
                    SuspendArchiveStorage();
                    m_AssetArchiveIndex.SuspendStorage();
                }
            }
            else if (!m_IsStoragePresent && !IsStorageDeactivated())
            {
                var currentStorageProfileInfo = GetActiveStorageProfileInfo();
                m_Logger.Log(TraceModule.eSystem, TraceLevel.eInfo,
                    $"AssetArchiverService: A valid storage profile was found: {currentStorageProfileInfo}. Asset Archiver Service will be enabled.");
                lock (m_StorageLock)
                {
                    // Rebasing from a null root to the new drive path and resuming brings the
                    // index and archives onto the newly found storage; the flag is set only after
                    // that succeeds.
                    RebaseStorage(null, currentStorageProfileInfo?.DrivePath, true);
                    m_IsStoragePresent = true;
                }
            }
        }

        #endregion

        #region IStorageObserver Members

        /// <summary>
        /// Public suspend follows the same order as internal transitions, archives before the
        /// index.
        /// </summary>
        public void SuspendStorage()
        {
            if (IsServiceDisabled())
                return;

            lock (m_StorageLock)
            {
                SuspendArchiveStorage();
                m_AssetArchiveIndex.SuspendStorage();
            }
        }

        public void ResumeStorage()
        {
            if (IsServiceDisabled())
                return;

            lock (m_StorageLock)
            {
                // The index is resumed before the archives, and the outcome then sets or clears
                // the storage health error without requesting recovery.
                m_AssetArchiveIndex.ResumeStorage();
                ResumeArchiveStorage(GetArchives());
            }
        }

        public void StorageRebase(string oldRootPath, string newRootPath)
        {
            if (IsServiceDisabled())
                return;

            lock (m_StorageLock)
            {
                // Resumes after rebasing only if the index was running beforehand, so storage that
                // was already suspended stays suspended after the paths move.
                var resume = !m_AssetArchiveIndex.IsStorageSuspended;
                RebaseStorage(oldRootPath, newRootPath, resume);
            }
        }

        #endregion
    }
}
