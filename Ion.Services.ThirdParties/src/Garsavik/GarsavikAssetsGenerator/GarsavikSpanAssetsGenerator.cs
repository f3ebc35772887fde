/*
 * Turns archived recording clips into committed span assets, one span per recording session, and
 * recovers spans that an earlier run left uncommitted. Clip-updated events queue work on a single
 * long-running worker. That worker maps each clip to a segment name, converts the clip into the
 * session workspace and records it in a per-session context, while the session-completed event
 * marks that context as ended. Once the end is known and every segment in the session's layout
 * from the video archive index is handled, the segments are chained in layout order and the span
 * is finalized and committed through the archiver handle. The context is then dropped, and later
 * clip events for that session are ignored. After archive storage initializes, a repair task waits
 * for the index, rebuilds or discards each pending workspace and then recovers committed spans.
 */
using Ion.Clearance.Common;
using Ion.Framework;
using Action = System.Action;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Core.Common.AssetGenerator;
using Mp4Protection.Core;
using Mp4Protection.Core.Models;
using Mp4Protection.Validation;
using Mp4Protection.Validation.Models;
using Mp4Protection.Validation.XmlSidecar;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    /// <summary>
    /// Keeps one context per active session under m_EventLock and guards each context's own state
    /// with its SyncRoot; where both locks are held, m_EventLock is taken inside a SyncRoot and
    /// never the other way round.
    /// </summary>
    internal sealed class GarsavikSpanAssetsGenerator : IEventSubscribers, ISpanAssetsGenerator, IDisposable
    {
        /// <summary>
        /// Per-session state shared by the conversion worker, the session-end handler and the
        /// clip-removed handler; after construction, every member except SessionId and SyncRoot is
        /// read or written under SyncRoot.
        /// </summary>
        private sealed class GarsavikSpanSessionContext
        {
            /// <summary>
            /// endReceived is true when the session-completed event arrived before the first clip,
            /// so a context created late still knows the session is over.
            /// </summary>
            public GarsavikSpanSessionContext(Guid sessionId, bool endReceived)
            {
                SessionId = sessionId;
                SpanAssets = new GarsavikSpanAssets();
                SpanAssets.SetSessionGuid(sessionId);
                EndReceived = endReceived;
            }

            public Guid SessionId { get; }
            public GarsavikSpanAssets SpanAssets { get; }
            /// <summary>
            /// Keys are segment names compared case-insensitively. A value is null when conversion
            /// failed; that still counts as handled so finalization is not held up, and
            /// FinalizeSegments then skips it.
            /// </summary>
            public Dictionary<string, GarsavikVideoSegment> HandledSegments { get; } =
                new Dictionary<string, GarsavikVideoSegment>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Names being converted outside the lock, so a repeated clip event for the same name
            /// does not start a second conversion.
            /// </summary>
            public HashSet<string> ConvertingSegments { get; } =
                new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public object SyncRoot { get; } = new object();
            /// <summary>
            /// Set once finalization begins, so a later clip or end event cannot commit the span a
            /// second time.
            /// </summary>
            public bool FinalizationStarted { get; set; }
            /// <summary>
            /// Set when a source clip of the session is removed; an abandoned session never
            /// commits, and a conversion finishing afterwards discards its output.
            /// </summary>
            public bool Abandoned { get; set; }
            public bool EndReceived { get; set; }
        }

        private readonly GarsavikSpanAssetsGeneratorServices m_Services;
        /// <summary>
        /// Contexts created on the first clip of a session and removed only by
        /// RemoveSessionContext.
        /// </summary>
        private readonly Dictionary<Guid, GarsavikSpanSessionContext> m_Sessions =
            new Dictionary<Guid, GarsavikSpanSessionContext>();
        /// <summary>
        /// Ids whose session-completed event has arrived; read when a context is first created and
        /// cleared by RemoveSessionContext.
        /// </summary>
        private readonly HashSet<Guid> m_EndedSessionIds = new HashSet<Guid>();
        /// <summary>
        /// Sessions whose context was finalized or dropped, so later clip events for them are ignored.
        /// </summary>
        private readonly HashSet<Guid> m_RemovedSessionIds = new HashSet<Guid>();
        /// <summary>
        /// Guards m_Sessions, m_EndedSessionIds, m_RemovedSessionIds and m_UserMetadata.
        /// </summary>
        private readonly object m_EventLock = new object();
        /// <summary>
        /// Serializes starting the repair task and repairing each individual workspace.
        /// </summary>
        private readonly object m_RepairLock = new object();
        private readonly CancellationTokenSource m_RepairCancellationTokenSource =
            new CancellationTokenSource();
        private readonly CancellationTokenSource m_ConversionCancellationTokenSource =
            new CancellationTokenSource();
        /// <summary>
        /// Actions consumed by one worker only, so archived clips are processed one at a time in
        /// the order they were queued.
        /// </summary>
        private readonly BlockingCollection<Action> m_ConversionQueue = new BlockingCollection<Action>();
        private readonly Task m_ConversionWorkerTask;
        /// <summary>
        /// Latest user metadata from the metadata event; readers take a clone under m_EventLock
        /// rather than using this instance directly.
        /// </summary>
        private IUserMetadata m_UserMetadata;
        /// <summary>
        /// Null until the first storage-initialized call; replaced only after the previous run has
        /// completed.
        /// </summary>
        private Task<bool> m_RepairWorkerTask;

        public GarsavikSpanAssetsGenerator(GarsavikSpanAssetsGeneratorServices services)
        {
            m_Services = services;
            m_UserMetadata = new GarsavikUserMetadata();
            // The worker starts here and runs until Dispose cancels it or the queue is completed.
            m_ConversionWorkerTask = Task.Factory.StartNew(
                ProcessConversionQueue,
                CancellationToken.None,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
            // Register(object) takes only the [EventSubscriber] methods: the topics listed below
            // (the session's end among them) are registered one by one.
            IEnumerator<EventSubscriberAttribute> subscribers = GetEventSubscribers();
            while (subscribers.MoveNext())
            {
                services.EventManager.Register(this, subscribers.Current);
            }
        }

        // ISpanAssetsGenerator
        public Task<bool> OnArchiveStorageInitialized()
        {
            m_Services.Logger.Log(
                TraceModule.SrvcManager,
                TraceLevel.Info,
                "GarsavikAssetsGenerator::OnArchiveStorageInitialized: " +
                "starting GARSAVIK startup recovery");
            // Returns the repair task itself, so the caller can see whether recovery completed
            // (true) or was cancelled (false).
            return StartRepairWorker();
        }

        public void Dispose()
        {
            // Cancellation is requested before CompleteAdding, so the worker leaves its consuming
            // loop through OperationCanceledException, and actions still waiting in the queue may
            // be dropped rather than run.
            m_ConversionCancellationTokenSource.Cancel();
            m_ConversionQueue.CompleteAdding();
            // The token source and the queue are disposed only if the worker stopped within five
            // seconds, so a worker still running an action does not meet disposed objects.
            if (m_ConversionWorkerTask.Wait(5000))
            {
                m_ConversionCancellationTokenSource.Dispose();
                m_ConversionQueue.Dispose();
            }

            m_RepairCancellationTokenSource.Cancel();
            // Null-conditional because the repair task exists only after
            // OnArchiveStorageInitialized was called; the wait gives it up to five seconds to
            // observe cancellation.
            m_RepairWorkerTask?.Wait(5000);
            m_RepairCancellationTokenSource.Dispose();
        }

        // IEventSubscribers
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Only these two topics are returned; the clip update and clip removal follow-ups are
            // public methods and are not part of this list.
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute(
                    "System/NewGarsavikMetadata",
                    OnBodyCamClearanceMetadata),
                new EventSubscriberAttribute(
                    "System/VideoArchiveSessionCompleted",
                    OnSessionEnd)
            }.GetEnumerator();
        }

        /// <summary>
        /// Checks the clip event on the caller's thread, throwing when no VideoTimeRange is
        /// present, and leaves all session work to the conversion worker.
        /// </summary>
        public void OnRecorderClipUpdatedEventFollowUp(EventManagerArgs args)
        {
            VideoTimeRange videoTimeRange = args[EventArgsNames.VideoTimeRange] as VideoTimeRange;
            if (videoTimeRange == null)
            {
                throw new InvalidOperationException(
                    "Archived clip event does not contain a VideoTimeRange.");
            }

            // The closure captures this clip's range, and ProcessArchivedClip runs later on the
            // worker thread.
            m_ConversionQueue.Add(() => ProcessArchivedClip(videoTimeRange));
        }
        /// <summary>
        /// Abandons a tracked session when one of its source clips is removed; events for sessions
        /// without a context, including sessions already finalized, are ignored.
        /// </summary>
        public void OnRecorderClipRemovedEventFollowUp(EventManagerArgs args)
        {
            Guid sessionId;
            GarsavikSpanSessionContext session;
            if (!args.Args.ContainsKey(EventArgsNames.SessionId) ||
                !(args[EventArgsNames.SessionId] is Guid))
            {
                throw new InvalidOperationException(
                    "Removed clip event does not contain a valid sessionid.");
            }

            sessionId = (Guid)args[EventArgsNames.SessionId];
            if (!TryGetSession(sessionId, out session))
            {
                return;
            }

            string clipPath = args[EventArgsNames.Clip] as string;
            lock (session.SyncRoot)
            {
                // Repeated removals for the same session do nothing once it is abandoned.
                if (session.Abandoned)
                {
                    return;
                }

                // Clearing both sets leaves no handled segments. A conversion still in flight
                // finds Abandoned set when it reacquires the lock, and TryFinalizeSession refuses
                // abandoned sessions, so nothing is committed.
                session.Abandoned = true;
                session.HandledSegments.Clear();
                session.ConvertingSegments.Clear();
                // The discard runs while SyncRoot is held, so no finalization of this session can
                // interleave with it; the context itself is removed later by OnSessionEnd.
                m_Services.GarsavikArchiverHandle.DiscardWorkspace(sessionId);
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::OnRecorderClipRemovedEventFollowUp: source clip " +
                    clipPath + " of the ongoing session " + sessionId +
                    " was removed, its workspace was discarded and no span will be committed");
            }
        }

        /// <summary>
        /// Body of the single conversion worker; it ends when Dispose cancels the token or the
        /// queue is completed and empty.
        /// </summary>
        private void ProcessConversionQueue()
        {
            try
            {
                foreach (Action conversionAction in m_ConversionQueue.GetConsumingEnumerable(
                    m_ConversionCancellationTokenSource.Token))
                {
                    try
                    {
                        // Each action runs in its own try, so a failing clip is logged and the
                        // worker moves on to the next one.
                        conversionAction();
                    }
                    catch (Exception e)
                    {
                        m_Services.Logger.Log(
                            TraceModule.SrvcManager,
                            TraceLevel.Error,
                            "GarsavikAssetsGenerator::ProcessConversionQueue: conversion failed: " + e);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Reached when Dispose cancels the token.
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Debug,
                    "GarsavikAssetsGenerator::ProcessConversionQueue: worker stopped");
            }
            catch (Exception e)
            {
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Error,
                    "GarsavikAssetsGenerator::ProcessConversionQueue: worker stopped unexpectedly: " + e);
            }
        }

        /// <summary>
        /// Runs on the conversion worker for each archived clip. It claims the clip's segment name,
        /// converts the clip outside the session lock, stores the result and then tries to finalize
        /// the session.
        /// </summary>
        private void ProcessArchivedClip(VideoTimeRange videoTimeRange)
        {
            // The clip's file name without its extension names the segment, e.g. a File of
            // seg1.asf gives seg1; a path ending in a separator gives an empty name, and that clip
            // is skipped.
            string directoryName = Path.GetFileNameWithoutExtension(videoTimeRange.File);
            if (string.IsNullOrEmpty(directoryName))
            {
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::ProcessArchivedClip: the archived clip " +
                    videoTimeRange.FullPath + " has no stable directory name, " +
                    "no asset can be generated for it");
                return;
            }

            // Null means the session was already finalized or dropped, so the clip is ignored.
            GarsavikSpanSessionContext session = GetOrCreateSession(videoTimeRange.RecordingSessionId);
            if (session == null)
            {
                return;
            }

            // Snapshot of the user metadata, taken outside the session lock; it is the metadata
            // used if this clip triggers finalization.
            IUserMetadata userMetadata = CloneUserMetadata();
            bool convertSegment = false;
            lock (session.SyncRoot)
            {
                if (session.Abandoned)
                {
                    return;
                }

                // A name is converted only when it is in neither set, so duplicate events for one
                // clip produce a single conversion.
                if (!session.HandledSegments.ContainsKey(directoryName) &&
                    session.ConvertingSegments.Add(directoryName))
                {
                    convertSegment = true;
                }
                else
                {
                    // A repeated event for a known segment converts nothing but still retries
                    // finalization, e.g. after the session end has been recorded in the meantime.
                    TryFinalizeSession(session, userMetadata);
                }
            }

            if (convertSegment)
            {
                // Conversion runs without SyncRoot, so the session-end and clip-removed handlers
                // are not blocked while it works.
                GarsavikVideoSegment segment = ConvertSegment(
                    session,
                    videoTimeRange.FullPath,
                    directoryName);
                lock (session.SyncRoot)
                {
                    // Released before the Abandoned check, so the name leaves the set on both
                    // paths.
                    session.ConvertingSegments.Remove(directoryName);
                    if (session.Abandoned)
                    {
                        // Discarding again here covers anything this conversion wrote after the
                        // clip-removed handler's own discard.
                        m_Services.GarsavikArchiverHandle.DiscardWorkspace(session.SessionId);
                        m_Services.Logger.Log(
                            TraceModule.SrvcManager,
                            TraceLevel.Debug,
                            "GarsavikAssetsGenerator::ProcessArchivedClip: segment " + directoryName +
                            " finished converting after session " + session.SessionId +
                            " was abandoned, its output was discarded");
                        return;
                    }

                    // Stored even when null, so this segment no longer blocks the all-handled
                    // check in TryFinalizeSession.
                    session.HandledSegments[directoryName] = segment;
                    TryFinalizeSession(session, userMetadata);
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the session is abandoned, when no segment
        /// workspace is available or when conversion throws; the caller stores that null as a
        /// handled but unusable segment.
        /// </summary>
        private GarsavikVideoSegment ConvertSegment(
            GarsavikSpanSessionContext session,
            string asfFilePath,
            string directoryName)
        {
            try
            {
                // Checking under the lock first avoids converting for a session that was abandoned
                // while the clip waited in the queue.
                lock (session.SyncRoot)
                {
                    if (session.Abandoned)
                    {
                        return null;
                    }
                }

                string workDirectory = m_Services.GarsavikArchiverHandle.GetSegmentDirectory(
                    session.SessionId,
                    directoryName);
                if (string.IsNullOrEmpty(workDirectory))
                {
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Warning,
                        "GarsavikAssetsGenerator::ConvertSegment: the archiver could not provide " +
                        "a workspace for segment " + directoryName);
                    return null;
                }

                // Built from the source clip path and the segment workspace; the repair path uses
                // this constructor with false as the last argument instead.
                return new GarsavikVideoSegment(asfFilePath, directoryName, workDirectory, true);
            }
            catch (Exception e)
            {
                // A failed conversion deletes only this segment's directory and leaves the rest of
                // the session workspace in place.
                m_Services.GarsavikArchiverHandle.DeleteSegmentDirectory(
                    session.SessionId,
                    directoryName);
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::ConvertSegment: segment " + directoryName +
                    " of session " + session.SessionId + " could not be converted " +
                    "and was discarded: " + e);
                return null;
            }
        }

        /// <summary>
        /// Builds a segment's metadata linked to the previous segment by that segment's metadata
        /// file name and hash key, adds both to the span, and returns the metadata so the caller
        /// can pass its MetaHashKey on to the next segment.
        /// </summary>
        private GarsavikMetadata AddSegmentAssets(
            GarsavikSpanAssets spanAssets,
            GarsavikVideoSegment segment,
            GarsavikSegmentLayout segmentLayout,
            string segmentPath,
            IUserMetadata userMetadata,
            string previousMetaFileName,
            string previousMetaHashKey)
        {
            GarsavikMetadata metadata = new GarsavikMetadata(
                m_Services,
                segment,
                segmentLayout,
                userMetadata.ToDictionary(),
                segmentPath,
                segment.SignedFileHash,
                previousMetaFileName,
                previousMetaHashKey);
            // A segment without a signed file hash still joins the span, but its metadata is
            // marked unreliable.
            if (segment.SignedFileHash == null)
            {
                metadata.MarkAsUnreliable();
            }

            spanAssets.AddSegment(segment, metadata, segmentLayout);
            return metadata;
        }

        /// <summary>
        /// Must be called with session.SyncRoot held. It does nothing until the end has been
        /// received and acts at most once per context: after any path that removes the context or
        /// sets FinalizationStarted, later calls return at once.
        /// </summary>
        private void TryFinalizeSession(GarsavikSpanSessionContext session, IUserMetadata userMetadata)
        {
            if (!session.EndReceived || session.FinalizationStarted || session.Abandoned)
            {
                return;
            }

            // The layout is read from the archive index on every attempt, so each attempt sees the
            // index as it is at that moment.
            GarsavikSpanLayout layout = GetLayout(session.SessionId);
            if (layout == null)
            {
                m_Services.GarsavikArchiverHandle.DiscardWorkspace(session.SessionId);
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::TryFinalizeSession: session " + session.SessionId +
                    " is no longer described by the video archive index, its workspace was discarded");
                // Removing the context also records the id in m_RemovedSessionIds, so later clips
                // for this session are ignored instead of starting a new context.
                RemoveSessionContext(session.SessionId);
                return;
            }

            // A deleted source for any segment in the layout ends the session without a commit.
            if (layout.Segments.Any(
                segment => !File.Exists(segment.Range.FullPath)))
            {
                m_Services.GarsavikArchiverHandle.DiscardWorkspace(session.SessionId);
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::TryFinalizeSession: session " + session.SessionId +
                    " is missing an ASF source, its workspace was discarded");
                RemoveSessionContext(session.SessionId);
                return;
            }

            // Waits for more clips: e.g. a layout of three segments with two handled returns here,
            // and the third clip's conversion calls this method again.
            if (layout.Segments.Any(
                segment => !session.HandledSegments.ContainsKey(segment.DirectoryName)))
            {
                return;
            }

            // Set before the work starts, so the flag holds even if FinalizeSegments throws.
            session.FinalizationStarted = true;
            try
            {
                FinalizeSegments(session, layout, userMetadata);
                // When no segment was added to the span, the workspace is discarded instead of
                // committed.
                if (session.SpanAssets.VideoSegmentCount == 0)
                {
                    m_Services.GarsavikArchiverHandle.DiscardWorkspace(session.SessionId);
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Warning,
                        "GarsavikAssetsGenerator::TryFinalizeSession: session " + session.SessionId +
                        " produced no committable span, its workspace was discarded");
                }
                else if (!FinalizeAndCommit(layout, session.SpanAssets, userMetadata, false))
                {
                    // A failed commit leaves the workspace in place for RepairPendingWorkspaces on
                    // the next start instead of discarding it.
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Warning,
                        "GarsavikAssetsGenerator::TryFinalizeSession: span " + session.SessionId +
                        " could not be committed and remains in progress for repair after a restart");
                }
            }
            catch (Exception e)
            {
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Error,
                    "GarsavikAssetsGenerator::TryFinalizeSession: failed to commit span " +
                    session.SessionId + ", its workspace remains in progress for repair " +
                    "after a restart: " + e);
            }

            // The context is removed after every attempt that got this far, committed or not; an
            // uncommitted workspace is left to the startup repair.
            RemoveSessionContext(session.SessionId);
        }

        /// <summary>
        /// Walks the layout in order and chains each non-null segment to the last segment added
        /// before it. A null segment is skipped without breaking the chain, e.g. with A, null, C
        /// the metadata of C links to A's metadata file name and hash key.
        /// </summary>
        private void FinalizeSegments(
            GarsavikSpanSessionContext session,
            GarsavikSpanLayout layout,
            IUserMetadata userMetadata)
        {
            string previousMetaFileName = null;
            string previousMetaHashKey = null;
            foreach (GarsavikSegmentLayout segmentLayout in layout.Segments)
            {
                // The lookup cannot miss here, because TryFinalizeSession checked that every
                // layout name is a key of HandledSegments.
                GarsavikVideoSegment segment = session.HandledSegments[segmentLayout.DirectoryName];
                if (segment != null)
                {
                    string segmentPath = m_Services.GarsavikArchiverHandle.GetSegmentDirectory(
                        session.SessionId,
                        segmentLayout.DirectoryName);
                    // The segment takes the layout's name before its metadata is built.
                    segment.FinalizeName(segmentLayout);
                    GarsavikMetadata metadata = AddSegmentAssets(
                        session.SpanAssets,
                        segment,
                        segmentLayout,
                        segmentPath,
                        userMetadata,
                        previousMetaFileName,
                        previousMetaHashKey);
                    previousMetaFileName = segmentLayout.MetadataFileName;
                    previousMetaHashKey = metadata.MetaHashKey;
                }
            }
        }

        /// <summary>
        /// Shared by the live path (isRepair false) and repair (isRepair true). Returns false
        /// without committing when the archiver has no workspace path for the session; otherwise
        /// returns the archiver's commit result.
        /// </summary>
        private bool FinalizeAndCommit(
            GarsavikSpanLayout layout,
            GarsavikSpanAssets spanAssets,
            IUserMetadata userMetadata,
            bool isRepair)
        {
            string workspacePath = m_Services.GarsavikArchiverHandle.GetWorkspacePath(layout.SessionId);
            if (string.IsNullOrEmpty(workspacePath))
            {
                return false;
            }

            // The final argument is true only on the live path.
            GarsavikSpanMetadata spanMetadata = new GarsavikSpanMetadata(
                m_Services,
                spanAssets.Metadata,
                spanAssets.VideoSegments,
                userMetadata.ToDictionary(),
                layout,
                workspacePath,
                spanAssets.StartTimeUtc,
                spanAssets.EndTimeUtc,
                !isRepair);
            spanAssets.FinalizeSpanAssets(spanMetadata);
            // The span is marked unreliable when its segment count differs from the layout's, e.g.
            // 2 of 3, or when general signing was skipped; it is committed either way.
            if (spanAssets.VideoSegmentCount != layout.Segments.Count ||
                spanMetadata.GeneralSigningSkipped)
            {
                spanAssets.MarkSpanAsUnreliable();
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::FinalizeAndCommit: span " + layout.SessionId +
                    " is unreliable, it holds " + spanAssets.VideoSegmentCount + " of " +
                    layout.Segments.Count + " segment(s)");
            }

            return m_Services.GarsavikArchiverHandle.CommitSpan(
                layout,
                spanAssets);
        }

        /// <summary>
        /// Returns null for a session already finalized or dropped. Otherwise it returns the
        /// existing context or creates one whose EndReceived reflects an end event that arrived
        /// first.
        /// </summary>
        private GarsavikSpanSessionContext GetOrCreateSession(Guid sessionId)
        {
            lock (m_EventLock)
            {
                if (m_RemovedSessionIds.Contains(sessionId))
                {
                    return null;
                }

                if (!m_Sessions.TryGetValue(sessionId, out GarsavikSpanSessionContext session))
                {
                    session = new GarsavikSpanSessionContext(
                        sessionId,
                        m_EndedSessionIds.Contains(sessionId));
                    m_Sessions.Add(sessionId, session);
                }

                return session;
            }
        }

        /// <summary>
        /// Unlike GetOrCreateSession, never creates a context.
        /// </summary>
        private bool TryGetSession(Guid sessionId, out GarsavikSpanSessionContext session)
        {
            lock (m_EventLock)
            {
                return m_Sessions.TryGetValue(sessionId, out session);
            }
        }

        /// <summary>
        /// Called from TryFinalizeSession and OnSessionEnd while session.SyncRoot is held, which
        /// nests m_EventLock inside it.
        /// </summary>
        private void RemoveSessionContext(Guid sessionId)
        {
            lock (m_EventLock)
            {
                m_Sessions.Remove(sessionId);
                m_EndedSessionIds.Remove(sessionId);
                m_RemovedSessionIds.Add(sessionId);
            }
        }

        /// <summary>
        /// Passes null as the recording session when the archive index doesn't implement
        /// IArchiveIndexRecordingSession.
        /// </summary>
        private GarsavikSpanLayout GetLayout(Guid sessionId)
        {
            return GarsavikSpanLayout.Create(
                (m_Services.ArchiveIndex as IArchiveIndexRecordingSession)?.GetRecordingSession(sessionId),
                m_Services.SystemService.SerialNum);
        }

        /// <summary>
        /// Each caller gets its own copy, so a metadata event that arrives later does not change a
        /// span already being finalized.
        /// </summary>
        private IUserMetadata CloneUserMetadata()
        {
            lock (m_EventLock)
            {
                return m_UserMetadata.Clone() as IUserMetadata;
            }
        }

        /// <summary>
        /// Returns the running repair task if there is one and starts a new one otherwise;
        /// m_RepairLock is also held while a workspace is repaired, so this call can wait for that
        /// repair to finish.
        /// </summary>
        private Task<bool> StartRepairWorker()
        {
            lock (m_RepairLock)
            {
                if (m_RepairWorkerTask == null || m_RepairWorkerTask.IsCompleted)
                {
                    m_RepairWorkerTask = Task.Run(
                        () => RepairPendingWorkspaces(m_RepairCancellationTokenSource.Token));
                }

                return m_RepairWorkerTask;
            }
        }

        /// <summary>
        /// Retries until recovery completes or the token is cancelled; returns true only after
        /// every pending workspace was processed and committed spans were recovered.
        /// </summary>
        private bool RepairPendingWorkspaces(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                if (!m_Services.ArchiveIndex.IndexReady)
                {
                    m_Services.Logger.LogOnce(
                        TraceModule.SrvcManager,
                        TraceLevel.Warning,
                        TimeSpan.FromMinutes(1),
                        "GarsavikAssetsGenerator::RepairPendingWorkspaces: " +
                        "waiting for the video archive index before recovering GARSAVIK workspaces");
                    // Waiting on the token's wait handle lets cancellation end the one-second
                    // pause early.
                    token.WaitHandle.WaitOne(TimeSpan.FromSeconds(1));
                    continue;
                }

                try
                {
                    // Pending workspaces are repaired one after another on this task.
                    foreach (Guid sessionId in m_Services.GarsavikArchiverHandle.GetPendingWorkspaces())
                    {
                        if (token.IsCancellationRequested)
                        {
                            // Cancellation between workspaces stops before RecoverCommittedSpans
                            // runs, and the task result is false.
                            return false;
                        }

                        RepairWorkspace(sessionId);
                    }

                    if (!token.IsCancellationRequested)
                    {
                        // Runs only after every pending workspace in the list was repaired or
                        // discarded.
                        m_Services.GarsavikArchiverHandle.RecoverCommittedSpans();
                        m_Services.Logger.Log(
                            TraceModule.SrvcManager,
                            TraceLevel.Info,
                            "GarsavikAssetsGenerator::RepairPendingWorkspaces: " +
                            "GARSAVIK startup recovery completed");
                        return true;
                    }
                }
                catch (Exception e)
                {
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Error,
                        "GarsavikAssetsGenerator::RepairPendingWorkspaces: " +
                        "GARSAVIK startup recovery failed and will be retried: " + e);
                    // Any exception restarts the whole pass after five seconds, index check
                    // included, and the pending list is fetched again.
                    token.WaitHandle.WaitOne(TimeSpan.FromSeconds(5));
                }
            }

            return false;
        }

        /// <summary>
        /// Under m_RepairLock, rebuilds and commits one interrupted span from its workspace. The
        /// workspace is discarded whenever the outcome is not a successful commit, including an
        /// exception, a missing workspace path or a failed commit.
        /// </summary>
        private void RepairWorkspace(Guid sessionId)
        {
            lock (m_RepairLock)
            {
                bool repaired = false;
                try
                {
                    GarsavikSpanLayout layout = GetLayout(sessionId);
                    // A layout that is missing, empty or has a deleted source clip cannot be
                    // repaired; repaired stays false and the workspace is discarded below.
                    if (layout == null ||
                        layout.Segments.Count == 0 ||
                        layout.Segments.Any(
                            segment => !File.Exists(segment.Range.FullPath)))
                    {
                        m_Services.Logger.Log(
                            TraceModule.SrvcManager,
                            TraceLevel.Warning,
                            "GarsavikAssetsGenerator::RepairWorkspace: session " + sessionId +
                            " is no longer fully available in the video archive, " +
                            "discarding its workspace");
                    }
                    else
                    {
                        string workspacePath = m_Services.GarsavikArchiverHandle.GetWorkspacePath(sessionId);
                        if (!string.IsNullOrEmpty(workspacePath))
                        {
                            GarsavikSpanAssets spanAssets = new GarsavikSpanAssets();
                            spanAssets.SetSessionGuid(layout.SessionId);
                            IUserMetadata userMetadata = CloneUserMetadata();
                            string previousMetaFileName = null;
                            string previousMetaHashKey = null;
                            // The chain moves forward for every layout segment. After a failed
                            // segment, the next one sees a file name with a null hash key and is
                            // rebuilt rather than reused.
                            foreach (GarsavikSegmentLayout segmentLayout in layout.Segments)
                            {
                                GarsavikMetadata metadata = RepairSegment(
                                    sessionId,
                                    spanAssets,
                                    segmentLayout,
                                    workspacePath,
                                    userMetadata,
                                    previousMetaFileName,
                                    previousMetaHashKey);
                                previousMetaFileName = segmentLayout.MetadataFileName;
                                previousMetaHashKey = metadata?.MetaHashKey;
                            }

                            // A span is committed only if at least one segment was added; unlike
                            // the live path, a failed commit here leads to the workspace being
                            // discarded.
                            repaired = spanAssets.VideoSegmentCount > 0 &&
                                       FinalizeAndCommit(
                                           layout,
                                           spanAssets,
                                           userMetadata,
                                           true);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Error,
                        "GarsavikAssetsGenerator::RepairWorkspace: failed to repair " +
                        "workspace of session " + sessionId + ": " + e);
                }

                if (repaired)
                {
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Info,
                        "GarsavikAssetsGenerator::RepairWorkspace: repaired and committed " +
                        "interrupted span " + sessionId);
                }
                else
                {
                    m_Services.GarsavikArchiverHandle.DiscardWorkspace(sessionId);
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Warning,
                        "GarsavikAssetsGenerator::RepairWorkspace: discarded workspace of session " +
                        sessionId + " because it could not be repaired");
                }
            }
        }

        /// <summary>
        /// Reuses a segment's video and signed metadata sidecar from the workspace when they
        /// validate, and otherwise converts the source clip again; if that fails, the segment
        /// directory is deleted and null is returned.
        /// </summary>
        private GarsavikMetadata RepairSegment(
            Guid sessionId,
            GarsavikSpanAssets spanAssets,
            GarsavikSegmentLayout segmentLayout,
            string workspacePath,
            IUserMetadata userMetadata,
            string previousMetaFileName,
            string previousMetaHashKey)
        {
            try
            {
                string segmentPath = Path.Combine(workspacePath, segmentLayout.DirectoryName);
                string workVideoPath = Path.Combine(
                    segmentPath,
                    segmentLayout.VideoFileName);
                string committedVideoPath = Path.Combine(
                    segmentPath,
                    segmentLayout.DirectoryName + ".mp4");
                // Prefers the in-progress video name from the layout and falls back to the
                // committed name built from the segment name, e.g. seg1 gives seg1.mp4.
                string videoPath = File.Exists(workVideoPath)
                    ? workVideoPath
                    : committedVideoPath;
                GarsavikVideoSegment segment = File.Exists(videoPath)
                    ? new GarsavikVideoSegment(videoPath, segmentLayout)
                    : null;
                // No video, or a video without a validation report, cannot be reused, so the
                // directory is recreated and the source clip is converted again.
                if (segment?.ValidationReport == null)
                {
                    m_Services.GarsavikArchiverHandle.DeleteSegmentDirectory(
                        sessionId,
                        segmentLayout.DirectoryName);
                    segmentPath = m_Services.GarsavikArchiverHandle.GetSegmentDirectory(
                        sessionId,
                        segmentLayout.DirectoryName);
                    if (string.IsNullOrEmpty(segmentPath))
                    {
                        m_Services.Logger.Log(
                            TraceModule.SrvcManager,
                            TraceLevel.Warning,
                            "GarsavikAssetsGenerator::RepairSegment: the archiver could not provide " +
                            "a workspace for segment " + segmentLayout.DirectoryName);
                        return null;
                    }

                    segment = new GarsavikVideoSegment(
                        segmentLayout.Range.FullPath,
                        segmentLayout.DirectoryName,
                        segmentPath,
                        false);
                    segment.FinalizeName(segmentLayout);
                }

                string signingError;
                // The sidecar is checked against the video file name and the segment's validation
                // report; a non-null hash lets it be reused as committed metadata.
                SignedFileHash metadataHash = GarsavikAssetsValidator.ValidateMetaSidecar(
                    Path.Combine(segmentPath, segmentLayout.MetadataFileName),
                    segmentLayout.VideoFileName,
                    segment.ValidationReport,
                    out signingError);
                // The committed sidecar is kept only while the chain is intact: this is the first
                // segment, or the previous segment's hash key is known. E.g. if segment 1 was
                // dropped, segment 2 gets new metadata even when its sidecar validates.
                if (!(previousMetaFileName != null && previousMetaHashKey == null) &&
                    metadataHash != null)
                {
                    GarsavikMetadata committedMetadata = new GarsavikMetadata(
                        segmentLayout,
                        workspacePath,
                        metadataHash,
                        signingError);
                    spanAssets.AddSegment(segment, committedMetadata, segmentLayout);
                    return committedMetadata;
                }

                // Otherwise new metadata is generated and chained to the previous segment, as on
                // the live path.
                return AddSegmentAssets(
                    spanAssets,
                    segment,
                    segmentLayout,
                    segmentPath,
                    userMetadata,
                    previousMetaFileName,
                    previousMetaHashKey);
            }
            catch (Exception e)
            {
                // A failed segment deletes only its own directory; the span can still commit with
                // the remaining segments, marked unreliable by FinalizeAndCommit.
                m_Services.GarsavikArchiverHandle.DeleteSegmentDirectory(
                    sessionId,
                    segmentLayout.DirectoryName);
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Warning,
                    "GarsavikAssetsGenerator::RepairSegment: segment " + segmentLayout.DirectoryName +
                    " of session " + sessionId + " could not be repaired " +
                    "and was discarded: " + e);
                return null;
            }
        }

        /// <summary>
        /// Replaces the user metadata used by later clones; missing or null data is logged and
        /// leaves the current metadata unchanged.
        /// </summary>
        private void OnBodyCamClearanceMetadata(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eventManagerArgs = (EventManagerArgs)e;
                if (!eventManagerArgs.Args.ContainsKey("data"))
                {
                    m_Services.Logger.Log(TraceModule.SrvcManager, TraceLevel.Error,
                        "GarsavikAssetsGenerator::OnBodyCamClearanceMetadata: the data argument wasn't found inside the argument list " + string.Join(",", eventManagerArgs.Args.Keys.Select(o => o.ToString()).ToArray()));
                    return;
                }

                if (eventManagerArgs["data"] == null)
                {
                    m_Services.Logger.Log(TraceModule.SrvcManager, TraceLevel.Error,
                        "GarsavikAssetsGenerator::OnBodyCamClearanceMetadata: the data argument was null");
                    return;
                }

                lock (m_EventLock)
                {
                    // Spans that already hold a clone keep the metadata they took.
                    m_UserMetadata = eventManagerArgs["data"] as IUserMetadata;
                }
            }
            catch (Exception ex)
            {
                m_Services.Logger.Log(
                    TraceModule.SrvcManager,
                    TraceLevel.Error,
                    "exception occured during the garsavik metadata event handling: " + ex);
            }
        }

        /// <summary>
        /// Records the end of a session and, if a context exists, tries to finalize it; the context
        /// of an abandoned session is dropped instead.
        /// </summary>
        private void OnSessionEnd(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs eventManagerArgs = (EventManagerArgs)e;
                if (!eventManagerArgs.Args.ContainsKey(EventArgsNames.SessionId) ||
                    !(eventManagerArgs[EventArgsNames.SessionId] is Guid))
                {
                    m_Services.Logger.Log(
                        TraceModule.SrvcManager,
                        TraceLevel.Error,
                        "GarsavikAssetsGenerator::OnSessionEnd: a valid sessionid argument was not found " +
                        "inside the argument list " +
                        string.Join(
                            ",",
                            eventManagerArgs.Args.Keys.Select(o => o.ToString()).ToArray()));
                    return;
                }

                Guid sessionId = (Guid)eventManagerArgs[EventArgsNames.SessionId];
                GarsavikSpanSessionContext session;
                IUserMetadata userMetadata;
                lock (m_EventLock)
                {
                    // Recorded even without a context, so a clip processed later creates its
                    // context with EndReceived already set.
                    m_EndedSessionIds.Add(sessionId);
                    m_Sessions.TryGetValue(sessionId, out session);
                    // The metadata clone is taken under the same lock as the context lookup.
                    userMetadata = m_UserMetadata.Clone() as IUserMetadata;
                }

                if (session == null)
                {
                    // With no context yet, finalization is left to the clip path once clips
                    // arrive.
                    return;
                }

                lock (session.SyncRoot)
                {
                    session.EndReceived = true;
                    if (session.Abandoned)
                    {
                        // An abandoned session ends here: its context is removed, so later clip
                        // events for it are ignored.
                        RemoveSessionContext(sessionId);
                    }
                    else
                    {
                        TryFinalizeSession(session, userMetadata);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Services.Logger.Log(
                    TraceModule.SrvcManager, TraceLevel.Error,
                    "exception occured during the session end event handling: " + ex);
            }
        }
    }
}
