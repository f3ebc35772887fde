/*
 * Tracks metadata recording sessions that follow the video recorder's sessions. Event handlers
 * parse event-bus arguments and drive StartSession, StopSession and CompleteSession, which keep
 * one in-memory current session and save each change to a LiteDB session database in the active
 * archive profile's base path. Completing a session exports its metadata to a compressed file
 * through the metadata recorder, then deletes that time range from the recorder, and marks the
 * session completed only if both steps succeed. On board start and on storage resume, leftover
 * sessions are scanned: invalid ones are deleted and older unfinished ones are completed. Storage
 * callbacks switch archive profiles and close or reopen the database, and a removed video clip
 * deletes every stored session that overlaps it, together with its export file.
 */
namespace Ion.Services.Core.MetadataRecorderSession
{
    using Framework.Database;
    using Framework;
    using Framework.Archiving;
    using Framework.Core;
    using Framework.Logging;
    using Framework.Service;
    using Ion.Services.Media.Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    [DisplayName("Metadata Recorder Session Manager Service")]
    [Description("Metadata Recorder Session Manager Service")]
    [ServiceIdentifier("MetadataRecorderSessionManagerService")]
    [ServiceCategory("12C7EA86-8128-4A6A-8688-472407A0B4C1")]
    [ServiceVersion("1.0")]
    [HealthCheck("MetadataRecorderSessionManagerService", "Metadata Recorder Session Manager Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class MetadataRecorderSessionManagerService : BaseService,
        IEventSubscribers,
        IMetadataRecorderSessionManager,
        IStorageObserver
    {
        private const string METADATA_ARCHIVE_FOLDER = "IonMetadataArchive";
        private const string METADATA_SESSIONS_FOLDER = "Sessions";
        /// <summary>
        /// The database file sits directly in the active profile's base path, while export files go
        /// one level down in the Sessions folder.
        /// </summary>
        private const string METADATA_SESSION_ARCHIVE_NAME = "IonMetadataSessionArchive.db";

        /// <summary>
        /// Built in Initialize; the active profile it holds decides where the database and the
        /// export files are placed.
        /// </summary>
        private ArchiveConfiguration m_ArchiveConfiguration;
        /// <summary>
        /// Stays null until the board-start event resolves it, so any session event handled before
        /// that fails and is logged by the catch block of the method that uses it.
        /// </summary>
        private IMetadataRecorderService2 m_MetadataRecorder;
        private readonly SimpleDatabase m_SessionDb = new SimpleDatabase();
        /// <summary>
        /// Set by InitDatabase and used as the root of export paths, so a session's export file
        /// follows the profile that was active when the session started.
        /// </summary>
        private string m_SessionDatabaseFolder;
        /// <summary>
        /// The single session being recorded. While it is non-null, StartSession refuses a new
        /// session; CompleteSession, SuspendStorage and DeleteIntersectingSessions clear it.
        /// </summary>
        private MetadataRecorderSession m_CurrentSession;
        /// <summary>
        /// Cutoff for CleanupPreviousSessions: only sessions that started before this instant count
        /// as leftovers. ResumeStorage resets it.
        /// </summary>
        private DateTime m_SessionMgrStart;

        public MetadataRecorderSessionManagerService()
            : base("metadatarecordersessionmanager", true)
        {
        }

        public override bool Initialize()
        {
            try
            {
                base.Initialize();

                m_SessionMgrStart = DateTime.UtcNow;

                m_ArchiveConfiguration = new ArchiveConfiguration(RecorderType.Metadata, "auto", METADATA_ARCHIVE_FOLDER);

                // InitDatabase dereferences the active profile, so if none is active the exception
                // lands in the catch, health is set to critical and false is returned.
                InitDatabase();

                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                return true;
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, "Initialization error", exception);
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return false;
            }
        }

        public override void Shutdown()
        {
            CloseDatabase();
            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Board start must arrive before the session events, because its handler resolves the
        /// recorder service that the session methods call.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/RecorderStartOfVideoSession", OnRecorderStartOfSession),
                new EventSubscriberAttribute("System/RecorderEndOfVideoSession", OnRecorderEndOfSession),
                new EventSubscriberAttribute("System/VideoArchiveSessionCompleted", OnVideoArchiveSessionComplete),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated)
            };
            return subscribers.GetEnumerator();
        }

        /// <summary>
        /// Exposes the base path of every archive profile, so storage changes under those paths can
        /// be reported back to this observer.
        /// </summary>
        public IEnumerable<string> StoragePaths => m_ArchiveConfiguration.ArchiveProfiles.Select(ap => ap.ArchiveBasePath);

        /// <summary>
        /// Blocks on the asynchronous lookup; DeleteSession treats a null result as an unknown id.
        /// </summary>
        public IMetadataRecorderSession GetSession(Guid sessionId)
        {
            return m_SessionDb.FindByIdAsync<MetadataRecorderSession>(sessionId).Result;
        }

        public IEnumerable<IMetadataRecorderSession> GetAllSessions()
        {
            return m_SessionDb.FindAllAsync<MetadataRecorderSession>().Result;
        }

        /// <summary>
        /// Deletes the export file before the record, so if File.Delete throws, the record remains.
        /// An unknown id returns true, so deleting twice is harmless.
        /// </summary>
        public bool DeleteSession(Guid sessionId)
        {
            IMetadataRecorderSession session = GetSession(sessionId);
            if (session != null)
            {
                if (!string.IsNullOrEmpty(session.MetadataFilePath) && File.Exists(session.MetadataFilePath))
                {
                    File.Delete(session.MetadataFilePath);
                }
                return m_SessionDb.DeleteAsync<MetadataRecorderSession>(sessionId).Result;
            }
            return true;
        }

        /// <summary>
        /// Keeps the active profile while it is still available, otherwise moves to the next
        /// profile, or clears it when no archive is available; a null profile then suspends storage
        /// and any other profile resumes it.
        /// </summary>
        public void DataStoreUpdated()
        {
            m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "*** DataStoreUpdated", Array.Empty<object>());
            if (m_ArchiveConfiguration.IsArchiveAvailable)
            {
                if (!m_ArchiveConfiguration.IsActiveArchiveAvailable)
                {
                    m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.NextArchiveProfile;
                }
            }
            else
            {
                m_ArchiveConfiguration.ActiveArchiveProfile = null;
            }

            if (m_ArchiveConfiguration.ActiveArchiveProfile == null)
            {
                SuspendStorage();
            }
            else
            {
                ResumeStorage();
            }
        }

        public void SuspendStorage()
        {
            m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "*** SuspendStorage", Array.Empty<object>());
            // The open session is stopped with the current time as its end and then dropped. Its
            // stored record stays not completed, so the cleanup run by ResumeStorage finishes it
            // later, because its start precedes the reset cutoff.
            if (m_CurrentSession != null)
            {
                StopSession(m_CurrentSession.SessionId, DateTime.UtcNow).Wait();
                m_CurrentSession = null;
            }
            CloseDatabase();
        }

        public void ResumeStorage()
        {
            m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "*** ResumeStorage", Array.Empty<object>());
            // Resetting the cutoff before cleanup makes every session started before the resume
            // eligible for completion.
            m_SessionMgrStart = DateTime.UtcNow;
            InitDatabase();
            CleanupPreviousSessions();
        }

        public void StorageRebase(string oldRootPath, string newRootPath)
        {
            m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "Storage rebase requested. Not supported.", Array.Empty<object>());
            throw new NotSupportedException();
        }

        #region Database connection helpers

        /// <summary>
        /// Requires an active profile. Creates the folder if needed, opens the database file, then
        /// ensures the session collection exists with a unique index on SessionId.
        /// </summary>
        private void InitDatabase()
        {
            m_SessionDatabaseFolder = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
            string databaseFilePath = Path.Combine(m_SessionDatabaseFolder, METADATA_SESSION_ARCHIVE_NAME);

            Directory.CreateDirectory(m_SessionDatabaseFolder);

            m_SessionDb.Connect(databaseFilePath);
            m_SessionDb.Checkpoint();
            m_SessionDb.CreateCollection<MetadataRecorderSession>();
            m_SessionDb.CreateCollectionIndex<MetadataRecorderSession, Guid>(x => x.SessionId, true);
        }

        private void CloseDatabase()
        {
            m_SessionDb.Disconnect();
        }

        #endregion

        #region Event subscribers

        /// <summary>
        /// Resolves the recorder service first, because CleanupPreviousSessions exports and deletes
        /// through it.
        /// </summary>
        private void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            m_MetadataRecorder = ServiceManager.GetInstance().GetService<IMetadataRecorderService2>();
            CleanupPreviousSessions();
        }

        private async void OnRecorderStartOfSession(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            try
            {
                // The start event carries the id as a Guid, while the end event carries it as a
                // byte array. A time string without a zone is read as UTC with invariant culture.
                Guid sessionId = (Guid)args[EventArgsNames.SessionId];
                DateTime startTime = DateTime.Parse(args[EventArgsNames.SessionStartDateTime] as string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();

                await StartSession(sessionId, startTime);
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, string.Format("OnRecorderStartOfSession: Unable to process session start event: {0}", exception), Array.Empty<object>());
            }
        }

        private async void OnRecorderEndOfSession(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            try
            {
                // A missing or non-byte-array id makes the Guid constructor throw, and the catch
                // below logs it.
                Guid sessionId = new Guid(args[EventArgsNames.SessionId] as byte[]);
                DateTime tempTime = DateTime.Parse(args[EventArgsNames.LastVideoCreationTime] as string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                tempTime = tempTime.ToUniversalTime();
                // The end is the last video's creation time plus its duration in ticks: created at
                // 10:00:00Z with 600,000,000 ticks (60 s) gives 10:01:00Z.
                DateTime endTime = tempTime.AddTicks(Convert.ToInt64(args[EventArgsNames.LastVideoDuration]));

                await StopSession(sessionId, endTime);
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, string.Format("OnRecorderEndOfSession: Unable to process session end event: {0}", exception), Array.Empty<object>());
            }
        }

        private async void OnVideoArchiveSessionComplete(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            try
            {
                Guid sessionId = (Guid)args[EventArgsNames.SessionId];
                // The end time arrives as a DateTime and is used as given, with no UTC conversion.
                DateTime endTime = (DateTime)args[EventArgsNames.EndTime];

                await CompleteSession(sessionId, endTime);
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, string.Format("OnVideoArchiveSessionComplete: Unable to process archive session event: {0}", exception), Array.Empty<object>());
            }
        }

        private void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            try
            {
                // Only clips whose archive action is "removed" matter; every other update is
                // ignored.
                if ((args[EventArgsNames.ActionArchive] as string) == "removed")                // If clip is removed
                {
                    long duration = Convert.ToInt64(args[EventArgsNames.Duration]);             // long in Ticks
                    DateTime startTime = (DateTime.Parse(args[EventArgsNames.CreationTime] as string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal)).ToUniversalTime();
                    // The clip span, from creation time to creation plus duration, is matched
                    // against stored sessions.
                    DateTime endTime = startTime.AddTicks(duration);

                    DeleteIntersectingSessions(startTime, endTime);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, string.Format("Unable to parse malformed recorder clip update event: {0}", exception), Array.Empty<object>());
            }
        }

        #endregion Event subscribers

        #region Helper functions

        /// <summary>
        /// Builds the export path from the session id, for example
        /// Sessions/metadata_&lt;id&gt;.json.gz under the database folder, joined with '/'
        /// separators.
        /// </summary>
        private string GetExportFilePath(Guid sessionId) => $"{m_SessionDatabaseFolder}/{METADATA_SESSIONS_FOLDER}/metadata_{sessionId}.json.gz";

        private async Task StartSession(Guid sessionId, DateTime startTime)
        {
            // This throw sits outside the try, so it reaches the event handler's catch and is
            // logged there.
            if (m_CurrentSession != null)
            {
                throw new IonException("Cannot start concurrent metadata session.");
            }

            try
            {
                m_CurrentSession = new MetadataRecorderSession()
                {
                    SessionId = sessionId,
                    MetadataFilePath = GetExportFilePath(sessionId),
                    IsCompleted = false,
                    Start = startTime,
                };

                // The record is inserted and committed before recording starts. If the process
                // dies mid-session, an incomplete record remains for cleanup, with End still at
                // MinValue.
                await m_SessionDb.InsertAsync(m_CurrentSession);
                await m_SessionDb.CommitAsync();

                m_MetadataRecorder.StartRecording();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"OnRecorderStartOfSession: Unexpected exception: {ex}");
            }
        }

        /// <summary>
        /// Ignores a missing or mismatched id. The current session is kept after stopping so that
        /// the archive-completion event can still finish it.
        /// </summary>
        private async Task StopSession(Guid sessionId, DateTime endTime)
        {
            if (m_CurrentSession == null)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"StopSession: No active session found.");
                return;
            }

            if (sessionId != m_CurrentSession.SessionId)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"StopSession: Session ID mismatch. Expected {m_CurrentSession.SessionId}, got {sessionId}.");
                return;
            }

            try
            {
                // The end is set before recording stops, so the saved record carries the stop
                // time.
                m_CurrentSession.End = endTime;

                m_MetadataRecorder.StopRecording();

                await m_SessionDb.UpdateAsync(m_CurrentSession);
                await m_SessionDb.CommitAsync();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"StopSession: Unexpected exception: {ex}");
            }
        }

        private async Task CompleteSession(Guid sessionId, DateTime endTime)
        {
            if (m_CurrentSession == null)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"CompleteSession: No active session found.");
                return;
            }

            if (sessionId != m_CurrentSession.SessionId)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"CompleteSession: Session ID mismatch. Expected {m_CurrentSession.SessionId}, got {sessionId}.");
                return;
            }

            try
            {
                // The archive's end time replaces any end time recorded by StopSession.
                m_CurrentSession.End = endTime;

                bool complete = ProcessSession(m_CurrentSession);

                // A failed export is saved as not completed, so a later cleanup retries it.
                m_CurrentSession.IsCompleted = complete;

                await m_SessionDb.UpdateAsync(m_CurrentSession);
                await m_SessionDb.CommitAsync();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, $"OnVideoArchiveSessionComplete: Unexpected exception: {ex}");
            }
            finally
            {
                // Cleared even on failure, so the next StartSession is not blocked by a session
                // that could not be completed.
                m_CurrentSession = null;
            }
        }

        /// <summary>
        /// Extracts the metadata of the session into a file, and then deletes the metadata from the database.
        /// The metadata isn't removed from the database if export fails.
        /// Return true only if export and delete are both successful.
        /// </summary>
        /// <param name="session"></param>
        /// <returns>True if the session is processed completely.</returns>
        private bool ProcessSession(MetadataRecorderSession session)
        {
            bool complete = false;
            try
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Debug, "Exporting metadata session to " + session.MetadataFilePath + "...");
                m_MetadataRecorder.ExportMetadata(session.SessionId, MetadataProvider.All, session.Start, session.End, session.MetadataFilePath, true);

                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Debug, $"Deleting metadata for session {session.SessionId}...");
                // Deletion runs only after a successful export. If Delete throws, the result stays
                // false even though the export file was already written.
                m_MetadataRecorder.Delete(session.Start, session.End);

                complete = true;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "Failed to export metadata session to file " + Path.GetFileName(session.MetadataFilePath) + ". " +
                    $"Metadata will not be deleted from the database.  Error: {ex}");
            }
            return complete;
        }

        private void CleanupPreviousSessions()
        {
            IEnumerable<IMetadataRecorderSession> lastSessions = GetAllSessions();

            foreach (IMetadataRecorderSession session in lastSessions)
            {
                //Remove invalid sessions which might have been created prematurely.
                if (session.SessionId == Guid.Empty || session.Start == DateTime.MinValue)
                {
                    try
                    {
                        m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Info, $"Deleting invalid session. SessionId: {session.SessionId}, Start: {session.Start}.");
                        DeleteSession(session.SessionId);
                        continue;
                    }
                    catch
                    {
                        continue;
                    }
                }

                // Complete any existing session that wasn't already archived.  This could be from a crash or power cycle.
                // START times must be different, END times can be the same.
                if ((session.IsCompleted == false) && (session.Start < m_SessionMgrStart) &&
                    (m_CurrentSession == null || session.SessionId != m_CurrentSession.SessionId))
                {
                    try
                    {
                        m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Info, $"Completing incomplete session. SessionId: {session.SessionId}, Start: {session.Start}.");
                        var tempSession = new MetadataRecorderSession()
                        {
                            SessionId = session.SessionId,
                            MetadataFilePath = GetExportFilePath(session.SessionId),
                            Start = session.Start,
                            End = (session.End != DateTime.MinValue) ? session.End : m_SessionMgrStart,
                        };

                        // Saving a new object replaces the stored record and carries the
                        // completion flag. A session left incomplete is tried again on the next
                        // cleanup.
                        tempSession.IsCompleted = ProcessSession(tempSession);
                        m_SessionDb.UpdateAsync(tempSession).Wait();
                        m_SessionDb.CommitAsync().Wait();
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void DeleteIntersectingSessions(DateTime clipStart, DateTime clipEnd)
        {
            try
            {
                // Only sessions with an id, a start and an end are considered, so a session still
                // recording (End at MinValue) is never deleted here. ToList takes a snapshot
                // before the deletes begin.
                IEnumerable<IMetadataRecorderSession> intersectingSessions = GetAllSessions()
                    .Where(session => session.SessionId != Guid.Empty &&
                    session.Start != DateTime.MinValue &&
                    session.End != DateTime.MinValue &&
                    DoTimeRangesIntersect(session.Start, session.End, clipStart, clipEnd))
                    .ToList();

                foreach (IMetadataRecorderSession intersectingSession in intersectingSessions)
                {
                    m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Debug, $"Delete metadata session {intersectingSession.SessionId} matching removed video clip. " +
                        $"Session=[{intersectingSession.Start:o} - {intersectingSession.End:o}], Clip=[{clipStart:o} - {clipEnd:o}]");

                    //If the intersecting session is the CurrentSession being updated by async operations,
                    //ensure that the currentSession object doesnt appear deleted due to a race condition.
                    if ((m_CurrentSession != null) &&
                        (m_CurrentSession.SessionId == intersectingSession.SessionId) &&
                        (m_CurrentSession.End != DateTime.MinValue))
                    {
                        m_CurrentSession = null;
                    }

                    DeleteSession(intersectingSession.SessionId);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MetadataRecorderSessionManager, TraceLevel.Verbose, "Failed to delete metadata session matching removed video clip. " +
                    $"Clip=[{clipStart:o} - {clipEnd:o}]. Error: {ex}");
            }
        }

        /// <summary>
        /// Half-open overlap: ranges that only touch do not intersect. Session 10:00–10:05 and clip
        /// 10:05–10:10 give 10:05 &lt; 10:05, which is false.
        /// </summary>
        private static bool DoTimeRangesIntersect(DateTime range1Start, DateTime range1End, DateTime range2Start, DateTime range2End)
        {
            return (range1Start < range2End) && (range2Start < range1End);
        }

        #endregion Helper functions
    }
}
