/*
 * Turns recorder and archive-storage events and blocking commands into work items and runs them
 * one at a time on a single long-running worker thread, together with reconciliation passes. Event
 * handlers parse EventManagerArgs and queue items without waiting, while commands go through
 * Submit, which blocks the caller until the worker finishes the item's Completion. The worker
 * gives a pending recovery request priority over queued items and chooses which queued items it
 * may take based on storage availability and the recovery phase. The phase moves from
 * WaitingForArchiveIndexes to Recovering to Replaying to Live, and can fall back after a pass that
 * did not start. Start registers for events and launches the worker, and Dispose cancels it and
 * fails any items still queued.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.AltetixAssetsArchiver;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Core.Common;
using Ion.Services.Media.SnapshotRecorder;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
    /// <summary>
    /// Reconciliation runs on the same FIFO worker as recorder events.
    /// </summary>
    internal sealed class AltetixAssetWorkflow : IEventSubscribers, IDisposable
    {
        /// <summary>
        /// WaitingForArchiveIndexes lasts until the first pass is taken, Recovering covers a
        /// running pass, Replaying lets the queue drain after a pass, and Live begins once the
        /// queue is empty after replay.
        /// </summary>
        private enum RecoveryPhase
        {
            WaitingForArchiveIndexes,
            Recovering,
            Replaying,
            Live
        }

        private readonly ILogger m_Logger;
        private readonly IEventManager m_EventManager;
        private readonly IAssetArchiveIndex m_AssetIndex;
        private readonly IArchiveIndex m_VideoArchiveIndex;
        private readonly ISnapshotIndex m_SnapshotIndex;
        private readonly AltetixAssetStore m_Store;
        /// <summary>
        /// Shared by event threads, Submit callers and the worker, and always accessed under
        /// m_StateLock.
        /// </summary>
        private readonly Queue<AltetixAssetWorkItem> m_WorkItems = new Queue<AltetixAssetWorkItem>();
        /// <summary>
        /// Auto-reset, so a Set that happens while the worker is busy stays set and makes the
        /// worker's next wait return at once.
        /// </summary>
        private readonly AutoResetEvent m_WorkSignal = new AutoResetEvent(false);
        private readonly CancellationTokenSource m_Cancellation = new CancellationTokenSource();
        /// <summary>
        /// m_StateLock guards the queue, the phase and the request flags, while m_LifecycleLock
        /// only keeps Start and Dispose from interleaving.
        /// </summary>
        private readonly object m_StateLock = new object();
        private readonly object m_LifecycleLock = new object();
        private readonly AltetixAssetOperations m_Operations;
        private readonly AltetixAssetRecovery m_Recovery;
        /// <summary>
        /// Invoked with true when a recovery pass ended with any result other than Succeeded.
        /// </summary>
        private readonly Action<bool> m_RecoveryStateChanged;
        private Task? m_Worker;
        private bool m_RecoveryRequested;
        /// <summary>
        /// Set when SuspendStorage is submitted and cleared once that item finishes or fails; while
        /// it is set, CanContinueRecovery is false.
        /// </summary>
        private bool m_SuspensionRequested;
        private volatile bool m_Disposed;
        private RecoveryPhase m_RecoveryPhase = RecoveryPhase.WaitingForArchiveIndexes;
        /// <summary>
        /// Zero whenever the worker is not running; Submit compares it with the calling thread.
        /// </summary>
        private int m_WorkerThreadId;

        public AltetixAssetWorkflow(
            ILogger logger,
            IEventManager eventManager,
            IAssetArchiveIndex assetIndex,
            IArchiveIndex videoArchiveIndex,
            ISnapshotIndex snapshotIndex,
            AltetixAssetStore store,
            IServiceManager serviceManager,
            ISystemService systemService,
            IGpsManager gpsManager,
            IVideoInputManager videoInputManager,
            Action<bool> recoveryStateChanged)
        {
            m_Logger = logger;
            m_EventManager = eventManager;
            m_AssetIndex = assetIndex;
            m_VideoArchiveIndex = videoArchiveIndex;
            m_SnapshotIndex = snapshotIndex;
            m_Store = store;
            // Recovery is built on the same operations instance, so both reach the indexes and
            // store through one object.
            m_Operations = new AltetixAssetOperations(
                logger,
                assetIndex,
                videoArchiveIndex,
                snapshotIndex,
                store,
                serviceManager,
                systemService,
                gpsManager,
                videoInputManager);
            m_Recovery = new AltetixAssetRecovery(
                logger,
                assetIndex,
                videoArchiveIndex,
                snapshotIndex,
                store,
                m_Operations);
            m_RecoveryStateChanged = recoveryStateChanged;
        }

        internal void Start()
        {
            try
            {
                // Holding the lifecycle lock prevents Dispose from running halfway through
                // startup.
                lock (m_LifecycleLock)
                {
                    if (m_Disposed)
                        throw new ObjectDisposedException(nameof(AltetixAssetWorkflow));
                    // A second Start call is a no-op.
                    if (m_Worker != null)
                        return;

                    // Registration happens before the worker starts, so events raised from this
                    // point on are queued.
                    m_EventManager.Register(this);
                    m_Worker = Task.Factory.StartNew(
                        ProcessWork,
                        CancellationToken.None,
                        TaskCreationOptions.LongRunning,
                        TaskScheduler.Default);
                    // Covers indexes that were already ready before registration, when no
                    // initialization event may follow.
                    CheckArchiveReady();
                }
            }
            catch
            {
                // Any failure unregisters, cancels and releases resources before the exception is
                // rethrown; the lock is re-entrant, so Dispose can take it here.
                Dispose();
                throw;
            }
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Both storage-initialized topics go to the same readiness check.
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/RecorderStartOfVideoSession", OnVideoSessionStart),
                new EventSubscriberAttribute("System/RecorderEndOfVideoSession", OnVideoSessionEnd),
                new EventSubscriberAttribute("System/VideoArchiveSessionCompleted", OnVideoArchiveSessionCompleted),
                new EventSubscriberAttribute("System/RecorderStartOfSnapshotSession", OnSnapshotSessionStart),
                new EventSubscriberAttribute("System/RecorderEndOfSnapshotSession", OnSnapshotSessionEnd),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated),
                new EventSubscriberAttribute("System/RecorderSnapshotUpdated", OnSnapshotUpdated),
                new EventSubscriberAttribute("System/ArchiveStorageInitialized", OnArchiveIndexReady),
                new EventSubscriberAttribute("System/SnapshotArchiveStorageInitialized", OnArchiveIndexReady)
            }.GetEnumerator();
        }

        private void OnArchiveIndexReady(object sender, string topicName, EventArgs e)
        {
            CheckArchiveReady();
        }

        internal void CheckArchiveReady()
        {
            // A null index counts as not ready, and both indexes must be ready before anything is
            // scheduled.
            if (m_VideoArchiveIndex?.IndexReady != true || m_SnapshotIndex?.IndexReady != true)
                return;
            ScheduleRecovery(startupOnly: true);
        }

        public void RequestRecovery()
        {
            ScheduleRecovery(startupOnly: false);
        }

        private void ScheduleRecovery(bool startupOnly)
        {
            lock (m_StateLock)
            {
                if (m_Disposed)
                    return;
                // A startup request is accepted only while still waiting for the indexes, or when
                // a request is already pending, so later initialization events do not trigger more
                // passes.
                if (startupOnly && m_RecoveryPhase != RecoveryPhase.WaitingForArchiveIndexes && !m_RecoveryRequested)
                    return;
                m_RecoveryRequested = true;
                m_WorkSignal.Set();
            }
        }

        /// <summary>
        /// Fire-and-forget, unlike the Submit-based commands below, which block until the worker
        /// has run them.
        /// </summary>
        internal void NotifyClipRemoved(string sourcePath)
        {
            Enqueue(AltetixAssetWorkItem.ClipRemoved(sourcePath));
        }

        internal void DeleteSpanAsset(Guid sessionId)
        {
            Submit(AltetixAssetWorkItem.DeleteSpanAsset(sessionId));
        }

        internal void DeleteAsset(Guid assetId, Guid sessionId)
        {
            Submit(AltetixAssetWorkItem.DeleteAsset(assetId, sessionId));
        }

        internal void RebuildArchiveIndex()
        {
            Submit(AltetixAssetWorkItem.RebuildArchiveIndex());
        }

        internal void SuspendStorage()
        {
            Submit(AltetixAssetWorkItem.SuspendStorage(), requestSuspension: true);
        }

        internal void ResumeStorage()
        {
            Submit(AltetixAssetWorkItem.ResumeStorage());
        }

        internal void StorageRebase(string newRootPath)
        {
            Submit(AltetixAssetWorkItem.StorageRebase(newRootPath));
        }

        private void OnVideoSessionStart(object sender, string topicName, EventArgs e)
        {
            EnqueueSessionEvent(e, AltetixAssetWorkKind.VideoSessionStarted);
        }

        private void OnVideoSessionEnd(object sender, string topicName, EventArgs e)
        {
            EnqueueSessionEvent(e, AltetixAssetWorkKind.VideoSessionEnded);
        }

        private void OnVideoArchiveSessionCompleted(object sender, string topicName, EventArgs e)
        {
            EnqueueSessionEvent(e, AltetixAssetWorkKind.SessionCompleted);
        }

        private void OnSnapshotSessionStart(object sender, string topicName, EventArgs e)
        {
            EnqueueSessionEvent(e, AltetixAssetWorkKind.SnapshotSessionStarted);
        }

        private void OnSnapshotSessionEnd(object sender, string topicName, EventArgs e)
        {
            EnqueueSessionEvent(e, AltetixAssetWorkKind.SnapshotSessionEnded);
        }

        /// <summary>
        /// Session events whose id cannot be read are dropped silently.
        /// </summary>
        private void EnqueueSessionEvent(EventArgs eventArgs, AltetixAssetWorkKind kind)
        {
            if (TryGetSessionId(eventArgs, out var sessionId))
                Enqueue(AltetixAssetWorkItem.SessionEvent(kind, sessionId));
        }

        private void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            // Handled only for an "archived" action in which the session id, input, clip, creation
            // time and duration are all present and parse. Any other event is ignored.
            if (!(e is EventManagerArgs args)
                || !string.Equals(args[EventArgsNames.ActionArchive] as string, "archived", StringComparison.OrdinalIgnoreCase)
                || !TryGetSessionId(e, out var sessionId)
                || !(args[EventArgsNames.Input] is string input)
                || !(args[EventArgsNames.Clip] is string clip)
                || !DateTime.TryParse(
                    args[EventArgsNames.CreationTime] as string,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                    out var creationTime)
                || !TryGetDuration(args, out var duration))
            {
                // The creation time is read with the invariant culture, treated as UTC when it has
                // no zone, and converted to UTC.
                return;
            }

            // The end time is creation plus duration, so 12:00:00 with 600,000,000 ticks gives
            // 12:01:00.
            Enqueue(AltetixAssetWorkItem.ClipArchived(sessionId, input, clip, creationTime, creationTime.Add(duration)));
        }

        private void OnSnapshotUpdated(object sender, string topicName, EventArgs e)
        {
            if (!(e is EventManagerArgs args))
                return;

            var action = args[EventArgsNames.ActionArchive] as string;
            // For a removal, FullPath is tried first and File is used as the fallback.
            if (string.Equals(action, "removed", StringComparison.OrdinalIgnoreCase))
            {
                var removedPath = args[EventArgsNames.FullPath] as string ?? args[EventArgsNames.File] as string;
                Enqueue(AltetixAssetWorkItem.SnapshotRemoved(removedPath));
                return;
            }

            if (!string.Equals(action, "archived", StringComparison.OrdinalIgnoreCase)
                || !(args[EventArgsNames.FullPath] is string snapshotPath)
                || !(args[EventArgsNames.Input] is string input)
                || !DateTime.TryParse(
                    args[EventArgsNames.CreationTime] as string,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                    out var creationTime))
            {
                return;
            }

            // Only a boxed bool true marks the end of a span; a value of any other type counts as
            // false.
            bool isSpanEnd = args[EventArgsNames.EndOfSession] is bool span && span;
            Enqueue(AltetixAssetWorkItem.SnapshotArchived(input, snapshotPath, creationTime, isSpanEnd));
        }

        private void ProcessWork()
        {
            // Index 0 is the work signal and index 1 is cancellation, so WaitAny returning 1 ends
            // the loop.
            var waitHandles = new WaitHandle[] { m_WorkSignal, m_Cancellation.Token.WaitHandle };
            // Recorded so that Submit can reject calls made from this thread.
            m_WorkerThreadId = Thread.CurrentThread.ManagedThreadId;

            try
            {
                while (!m_Cancellation.IsCancellationRequested)
                {
                    AltetixAssetWorkItem? workItem = null;
                    try
                    {
                        // A pending recovery is checked before the queue on every iteration, and
                        // continue re-runs the whole check.
                        if (TryTakeRecovery(out var recoveryIsStartup))
                        {
                            AttemptRecovery(recoveryIsStartup);
                            continue;
                        }

                        if (TryTakeWorkItem(out workItem))
                        {
                            ProcessWorkItem(workItem!);
                            continue;
                        }

                        // Blocks only when there is neither a recovery nor a takeable item.
                        if (WaitHandle.WaitAny(waitHandles) == 1)
                            break;
                    }
                    catch (Exception workError)
                    {
                        // Releases the taken item's waiting caller, if there is one, with the
                        // error, then keeps looping.
                        workItem?.Completion?.TrySetException(workError);
                        m_Logger.Log(
                            TraceModule.AssetArchiver,
                            TraceLevel.Error,
                            $"AltetixAssetWorkflow::ProcessWork: worker iteration failed: {workError}");
                    }
                }
            }
            catch (Exception error)
            {
                m_Logger.Log(
                    TraceModule.AssetArchiver,
                    TraceLevel.Error,
                    $"AltetixAssetWorkflow::ProcessWork: worker stopped unexpectedly: {error}");
            }
            finally
            {
                // However the loop ends, the workflow is marked disposed under the lock so Enqueue
                // and Submit stop accepting work. Items still queued are then failed so blocked
                // Submit callers return.
                m_WorkerThreadId = 0;
                lock (m_StateLock)
                    m_Disposed = true;
                FailPendingWorkItems(new ObjectDisposedException(nameof(AltetixAssetWorkflow)));
            }
        }

        /// <summary>
        /// Declines while Replaying or while CanContinueRecovery is false, and leaves the request
        /// pending in that case. The startup flag is true only for the pass taken from
        /// WaitingForArchiveIndexes.
        /// </summary>
        private bool TryTakeRecovery(out bool startup)
        {
            startup = false;
            lock (m_StateLock)
            {
                if (m_Disposed || !m_RecoveryRequested || m_RecoveryPhase == RecoveryPhase.Replaying || !CanContinueRecovery)
                    return false;
                m_RecoveryRequested = false;
                startup = m_RecoveryPhase == RecoveryPhase.WaitingForArchiveIndexes;
                m_RecoveryPhase = RecoveryPhase.Recovering;
                return true;
            }
        }

        /// <summary>
        /// Queues a command and blocks until the worker completes it; a failure in the command is
        /// rethrown to the caller.
        /// </summary>
        private void Submit(AltetixAssetWorkItem command, bool requestSuspension = false)
        {
            // If the worker waited on an item that only it can run, it would never return.
            if (Thread.CurrentThread.ManagedThreadId == m_WorkerThreadId)
                throw new InvalidOperationException("The Altetix workflow cannot synchronously submit work to itself.");

            lock (m_StateLock)
            {
                if (m_Disposed)
                    throw new ObjectDisposedException(nameof(AltetixAssetWorkflow));
                // Raised in the same lock as the enqueue, so a running pass sees
                // CanContinueRecovery turn false before the suspend item is reached.
                m_SuspensionRequested |= requestSuspension;
                m_WorkItems.Enqueue(command);
                m_WorkSignal.Set();
            }

            command.Completion!.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Chooses an item according to the current state, all under the state lock.
        /// </summary>
        private bool TryTakeWorkItem(out AltetixAssetWorkItem? item)
        {
            lock (m_StateLock)
            {
                item = null;
                // While storage is unavailable, only suspend, resume and rebase items are taken,
                // and everything else keeps its place.
                if (!m_Store.IsAvailable)
                    return TryTakeWorkItem(CanRunWhileStorageUnavailable, out item);

                // Before the first pass, only items with RequiresCompletion are taken; event items
                // stay queued until the pass has run.
                if (m_RecoveryPhase == RecoveryPhase.WaitingForArchiveIndexes)
                    return TryTakeWorkItem(queuedItem => queuedItem.RequiresCompletion, out item);

                if (m_WorkItems.Count > 0)
                {
                    item = m_WorkItems.Dequeue();
                    return true;
                }
                // An empty queue after replay means the recovered state has caught up, so the
                // phase becomes Live.
                if (m_RecoveryPhase == RecoveryPhase.Replaying)
                    m_RecoveryPhase = RecoveryPhase.Live;
                return false;
            }
        }

        /// <summary>
        /// Rotates the queue exactly once, takes the first match and re-enqueues the rest in their
        /// original order. With [A, B, C] where only B matches, the result is B and the queue
        /// becomes [A, C]. Using the count from before the loop stops re-enqueued items from being
        /// visited twice.
        /// </summary>
        private bool TryTakeWorkItem(Func<AltetixAssetWorkItem, bool> predicate, out AltetixAssetWorkItem? item)
        {
            item = null;
            int queued = m_WorkItems.Count;
            for (int i = 0; i < queued; i++)
            {
                var candidate = m_WorkItems.Dequeue();
                if (item == null && predicate(candidate))
                    item = candidate;
                else
                    m_WorkItems.Enqueue(candidate);
            }
            return item != null;
        }

        private static bool CanRunWhileStorageUnavailable(AltetixAssetWorkItem item)
        {
            return item.Kind == AltetixAssetWorkKind.SuspendStorage
                || item.Kind == AltetixAssetWorkKind.ResumeStorage
                || item.Kind == AltetixAssetWorkKind.StorageRebase;
        }

        /// <summary>
        /// Runs one item and settles its Completion, if it has one.
        /// </summary>
        private void ProcessWorkItem(AltetixAssetWorkItem item)
        {
            try
            {
                item.Execute(m_Operations, m_Store);
                // Clearing the flag once suspension has run allows recovery again as soon as the
                // other conditions hold.
                if (item.Kind == AltetixAssetWorkKind.SuspendStorage)
                {
                    lock (m_StateLock)
                        m_SuspensionRequested = false;
                }
                else if (item.Kind == AltetixAssetWorkKind.ResumeStorage)
                {
                    // Resuming schedules a non-startup pass, which the loop takes ahead of further
                    // queued items once CanContinueRecovery holds.
                    ScheduleRecovery(startupOnly: false);
                }
                item.Completion?.TrySetResult(true);
            }
            catch (Exception itemError)
            {
                // Items that a caller waits on get the exception. Other items are only logged, so
                // one failed event does not stop the ones after it.
                if (item.RequiresCompletion)
                {
                    // The flag is cleared on failure too; otherwise CanContinueRecovery would stay
                    // false.
                    if (item.Kind == AltetixAssetWorkKind.SuspendStorage)
                    {
                        lock (m_StateLock)
                            m_SuspensionRequested = false;
                    }
                    item.Completion!.TrySetException(itemError);
                }
                else
                {
                    m_Logger.Log(
                        TraceModule.AssetArchiver,
                        TraceLevel.Error,
                        $"AltetixAssetWorkflow::Process: {item.Kind} failed: {itemError}");
                }
            }
        }

        /// <summary>
        /// Drains the queue and fails each waiting caller with the given exception.
        /// </summary>
        private void FailPendingWorkItems(Exception exception)
        {
            lock (m_StateLock)
            {
                while (m_WorkItems.Count > 0)
                    m_WorkItems.Dequeue().Completion?.TrySetException(exception);
            }
        }

        /// <summary>
        /// Runs one pass and then sets the next phase based on how it ended.
        /// </summary>
        private void AttemptRecovery(bool startup)
        {
            var result = AltetixAssetRecovery.RecoveryResult.NotStarted;
            bool sourceHistoryChanged = false;
            try
            {
                // The pass receives CanContinueRecovery as its continuation check.
                result = m_Recovery.Recover(startup, () => CanContinueRecovery);
                // When the pass did not start, the phase goes back to waiting for a startup pass,
                // or to Live otherwise, and the same kind of request is re-armed. TryTakeRecovery
                // then takes it again once the conditions allow.
                if (result == AltetixAssetRecovery.RecoveryResult.NotStarted)
                {
                    lock (m_StateLock)
                    {
                        if (!m_Disposed && m_RecoveryPhase == RecoveryPhase.Recovering)
                            m_RecoveryPhase = startup ? RecoveryPhase.WaitingForArchiveIndexes : RecoveryPhase.Live;
                    }
                    ScheduleRecovery(startup);
                }
                else if (result != AltetixAssetRecovery.RecoveryResult.Succeeded
                         && !m_Cancellation.IsCancellationRequested)
                {
                    m_Logger.Log(
                        TraceModule.AssetArchiver,
                        TraceLevel.Warning,
                        $"AltetixAssetWorkflow::AttemptRecovery: recovery result: {result}");
                }
            }
            catch (Exception error)
            {
                // An exception counts as Failed, so the finally block still moves on to replay.
                result = AltetixAssetRecovery.RecoveryResult.Failed;
                if (!m_Cancellation.IsCancellationRequested)
                {
                    m_Logger.Log(
                        TraceModule.AssetArchiver,
                        TraceLevel.Error,
                        $"AltetixAssetWorkflow::AttemptRecovery: recovery pass abandoned: {error}");
                }
            }
            finally
            {
                // Every started pass, whatever its result, moves to Replaying so events queued
                // meanwhile are processed. The callback runs outside the lock and reports degraded
                // unless the result was Succeeded.
                if (result != AltetixAssetRecovery.RecoveryResult.NotStarted)
                {
                    lock (m_StateLock)
                    {
                        if (!m_Disposed)
                        {
                            m_RecoveryPhase = RecoveryPhase.Replaying;
                            sourceHistoryChanged = true;
                        }
                    }
                    if (sourceHistoryChanged)
                        NotifyRecoveryStateChanged(result != AltetixAssetRecovery.RecoveryResult.Succeeded);
                }
            }
        }

        /// <summary>
        /// Exceptions from the callback are logged and kept away from the worker loop.
        /// </summary>
        private void NotifyRecoveryStateChanged(bool degraded)
        {
            try
            {
                m_RecoveryStateChanged?.Invoke(degraded);
            }
            catch (Exception error)
            {
                m_Logger.Log(
                    TraceModule.AssetArchiver,
                    TraceLevel.Error,
                    $"AltetixAssetWorkflow::NotifyRecoveryStateChanged: failed to publish recovery state: {error}");
            }
        }

        /// <summary>
        /// True only when there is no cancellation and no pending suspension, the store is
        /// available, asset storage is not suspended, and both indexes are ready.
        /// </summary>
        private bool CanContinueRecovery
        {
            get
            {
                lock (m_StateLock)
                {
                    return !m_Cancellation.IsCancellationRequested
                        && !m_SuspensionRequested
                        && m_Store.IsAvailable
                        && !m_AssetIndex.IsStorageSuspended
                        && m_VideoArchiveIndex?.IndexReady == true
                        && m_SnapshotIndex?.IndexReady == true;
                }
            }
        }

        /// <summary>
        /// Items are silently dropped after disposal, unlike Submit, which throws.
        /// </summary>
        private void Enqueue(AltetixAssetWorkItem item)
        {
            lock (m_StateLock)
            {
                if (m_Disposed)
                    return;
                // Before the first pass, session-completed and clip-archived events are dropped
                // instead of queued.
                if (m_RecoveryPhase == RecoveryPhase.WaitingForArchiveIndexes && IsReconstructedByRecovery(item))
                    return;
                m_WorkItems.Enqueue(item);
                m_WorkSignal.Set();
            }
        }

        private static bool IsReconstructedByRecovery(AltetixAssetWorkItem item)
        {
            return item.Kind == AltetixAssetWorkKind.SessionCompleted
                || item.Kind == AltetixAssetWorkKind.ClipArchived;
        }

        /// <summary>
        /// Accepts a Guid, a 16-byte array, or any value whose string form parses as a Guid; a
        /// missing value fails the parse.
        /// </summary>
        private static bool TryGetSessionId(EventArgs e, out Guid sessionId)
        {
            sessionId = Guid.Empty;
            var raw = (e as EventManagerArgs)?[EventArgsNames.SessionId];
            if (raw is Guid id)
            {
                sessionId = id;
                return true;
            }

            if (raw is byte[] bytes && bytes.Length == 16)
            {
                sessionId = new Guid(bytes);
                return true;
            }

            return Guid.TryParse(Convert.ToString(raw), out sessionId);
        }

        /// <summary>
        /// Reads the duration as a count of 100-nanosecond ticks, so 10,000,000 is one second. A
        /// missing, non-numeric or negative value yields false.
        /// </summary>
        private static bool TryGetDuration(EventManagerArgs args, out TimeSpan duration)
        {
            duration = TimeSpan.Zero;
            object? raw = args?[EventArgsNames.Duration];
            if (raw == null)
                return false;
            try
            {
                duration = TimeSpan.FromTicks(Convert.ToInt64(raw));
                return duration >= TimeSpan.Zero;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Safe to call more than once: only the first call proceeds past the disposed check.
        /// </summary>
        public void Dispose()
        {
            Task? worker;
            lock (m_LifecycleLock)
            {
                // Marking disposed under the state lock makes concurrent Enqueue, Submit and
                // ScheduleRecovery calls see it at once.
                lock (m_StateLock)
                {
                    if (m_Disposed)
                        return;
                    m_Disposed = true;
                }
                try
                {
                    m_EventManager.Unregister(this);
                }
                finally
                {
                    // Runs even if unregistering throws, so the worker is always told to stop.
                    m_Cancellation.Cancel();
                    m_WorkSignal.Set();
                    worker = m_Worker;
                    // Without a worker, nothing else uses the handles, so they are released
                    // immediately.
                    if (worker == null)
                        DisposeSynchronizationResources();
                }
            }
            if (worker == null)
                return;
            // Waits up to five seconds. If the worker is still running after that, the handles are
            // released only when it ends, so it never waits on a disposed handle.
            if (worker.Wait(TimeSpan.FromSeconds(5)))
            {
                DisposeSynchronizationResources();
            }
            else
            {
                worker.ContinueWith(
                    _ => DisposeSynchronizationResources(),
                    CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously,
                    TaskScheduler.Default);
            }
        }

        /// <summary>
        /// Only called once the worker has stopped or was never started.
        /// </summary>
        private void DisposeSynchronizationResources()
        {
            m_Cancellation.Dispose();
            m_WorkSignal.Dispose();
        }
    }
}
