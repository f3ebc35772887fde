/*
 * Tracks recording and pre-recording for one board input, turning requested RecordMode flags into
 * calls on the unmanaged recorder, video and audio stream requests, LED changes and state-change
 * events. StartRecording and StopRecording add or remove flags in CurrentlyRecorded under a shared
 * lock. The main recording is activated only when the first mode arrives and deactivated only when
 * the last active mode is stopped. Pre-recording runs on a separate recorder input; real recording
 * stops it and hands its buffer over, and after a stop ManagePreRecordingPermission may start it
 * again. One session id is shared by both inputs and is replaced only when recording is
 * deactivated. LED and event calls run after the lock is released.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Ion.Services.Media.Recorder
{
    public class RecorderInputRecording
    {
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly RecorderService m_Recorder;
        private readonly RecorderInputSources m_Sources;
        private readonly IServiceManager m_ServiceManager;
        /// <summary>
        /// Guards the mode flags and the activate/deactivate steps. The public Activate/Deactivate
        /// methods lock it again from inside StartRecording and StopRecording; C# locks are
        /// reentrant, so this does not deadlock.
        /// </summary>
        private readonly Object m_LockObject;
        private readonly int m_BoardInput;
        private readonly int m_BoardId;

        /// <summary>
        /// Bit set of RecordMode flags now being recorded; the code treats NotRecorded as the empty
        /// set.
        /// </summary>
        private RecordMode m_CurrentlyRecorded;
        /// <summary>
        /// Started when a recording begins and reset (which also stops it) when the main recording
        /// is deactivated, so the next StartTimer counts from zero.
        /// </summary>
        private readonly Stopwatch m_RecordingTimeStopwatch;
        /// <summary>
        /// Guid in byte form, handed to both the recorder and the pre-recorder input. It is
        /// replaced only after DeactivateRecording, so pre-recorded material and the recording that
        /// follows it share one id.
        /// </summary>
        private byte[] m_CurrentSessionId;

        public RecorderInputRecording(RecorderInputSources sources, RecorderService recorder,
            IServiceManager serviceManager, int boardId, int boardInput)
        {
            m_Sources = sources ?? throw new ArgumentNullException("sources");
            m_Recorder = recorder ?? throw new ArgumentNullException("recorder");
            // The service manager may be null; ManagePreRecordingPermission then assumes
            // pre-recording is allowed.
            m_ServiceManager = serviceManager;
            m_BoardId = boardId;
            m_BoardInput = boardInput;
            m_LockObject = new Object();
            m_RecordingTimeStopwatch = new Stopwatch();
            m_CurrentSessionId = Guid.NewGuid().ToByteArray();
        }

        /// <summary>
        /// Used both as the event source and as the "source" argument; for example, input 2 on
        /// board 1 gives "videoinput_2:1".
        /// </summary>
        private String VideoInputName => $"videoinput_{m_BoardInput}:{m_BoardId}";

        public RecordMode CurrentlyRecorded
        {
            get => m_CurrentlyRecorded;
            // Every assignment notifies the RecorderService, even when the value is unchanged, as
            // in ClearPendingRecording.
            set
            {
                m_CurrentlyRecorded = value;
                m_Recorder.RecorderInputStateChanged();
            }
        }

        /// <summary>
        /// Modes that RemoveRecordingMode marked for closure; they stay in CurrentlyRecorded until
        /// ClearPendingRecording or StopRecording drops them.
        /// </summary>
        public RecordMode PendingStopped { get; set; }

        /// <summary>
        /// Reads zero whenever RecordingStarted is false, whatever the stopwatch holds.
        /// </summary>
        public TimeSpan RecordingTime => RecordingStarted ? m_RecordingTimeStopwatch.Elapsed : new TimeSpan(0);

        public Boolean RecordingStarted { get; set; }

        public Boolean RecordingActive { get; set; }

        public Boolean PreRecordingActive { get; set; }

        public Boolean AudioStreamActive { get; set; }

        public void StartTimer()
        {
            m_RecordingTimeStopwatch.Start();
        }

        public void ResetTimer()
        {
            m_RecordingTimeStopwatch.Reset();
        }

        /// <summary>
        /// Returns the requested modes that were not active before this call, or NotRecorded if the
        /// source is not ready, no requested mode is enabled for the input, or every requested mode
        /// is already active. Example: active A, request A|B with both enabled gives a result of B
        /// and leaves A|B active.
        /// </summary>
        public RecordMode StartRecording(RecordMode recordMode, RecordMode inputRecordMode)
        {
            var activateRecording = false;
            var activatePreRecording = false;
            var remainingModes = RecordMode.NotRecorded;

            // If source not ready or already deleted...
            if (!m_Sources.IsReady)
            {
                return RecordMode.NotRecorded;
            }

            lock (m_LockObject)
            {
                // Filter report modes not enabled
                recordMode &= inputRecordMode;
                if (recordMode == RecordMode.NotRecorded)
                {
                    return RecordMode.NotRecorded;
                }

                // Filter report modes already active
                if ((recordMode & CurrentlyRecorded & ~PendingStopped) == recordMode)
                {
                    // Modes in PendingStopped do not count as active here. A request for a mode
                    // that is only pending closure therefore falls through and is revived below:
                    // ClearPendingRecording drops it, then the final OR adds it back. Repeated
                    // no-op requests are logged at most once per 24 hours.
                    m_Logger.LogOnce(TraceModule.SERVICE_MEDIA, TraceLevel.INFORMATION, new TimeSpan(24, 0, 0),
                        "RecorderInput::StartRecording - Input: {0} already in {1}", m_Sources.FriendlyName,
                        recordMode);
                    return RecordMode.NotRecorded;
                }

                // If recording not already started...
                if (CurrentlyRecorded == RecordMode.NotRecorded)
                {
                    // Only the first mode on an idle input starts the underlying recording; later
                    // modes just add flags.
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.INFORMATION,
                        "RecorderInput::StartRecording - Activate recording for input: {0}", m_Sources.FriendlyName);

                    // Stays false unless a pre-buffer save is requested, and is passed on to
                    // RegisterArchiveSession.
                    var preBufferedMediaAvailable = false;

                    // Relaunch the recorder for this stream
                    UpdateRecordingSession(m_Sources.RecorderInputId, false);
                    // UpdateRecordingSession fires the start-of-session event and gives the
                    // session id to the main input before ActivateRecording starts it.
                    ActivateRecording();

                    // If pre-recording is active, transfer the pre-record buffer to the main buffer
                    if (PreRecordingActive)
                    {
                        // Only when recording needed
                        if ((recordMode & ~RecordMode.EdgePreRecording) != RecordMode.NotRecorded)
                        {
                            // The pre-buffer is saved only when the request holds a mode other
                            // than EdgePreRecording. With EdgePreRecording alone, pre-recording is
                            // still stopped below, but its buffer is not saved.
                            var preRecordingBoundaryTimestampMs = 0UL;
                            // Both values are read from the main input just activated, and they
                            // bound the pre-buffer save. The first I-frame timestamp is the
                            // cutoff, and the wall-clock start is used for contiguity at the
                            // handoff.
                            var hasPreRecordingBoundary = LibWrap.IonRecorderGetFirstIframeTs(
                                m_Recorder.UnmanagedRecorder,
                                m_Sources.RecorderInputId,
                                ref preRecordingBoundaryTimestampMs);
                            var recordingStartWallTimestampMs = 0UL;
                            var hasRecordingStartWallTime = LibWrap.IonRecorderGetRecordingStartWall(
                                m_Recorder.UnmanagedRecorder,
                                m_Sources.RecorderInputId,
                                ref recordingStartWallTimestampMs);
                            if (!hasPreRecordingBoundary)
                            {
                                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.WARNING,
                                    "RecorderInput::StartRecording - Could not get first I-frame timestamp for input {0}; saving available pre-buffer without an exact cutoff.",
                                    m_Sources.FriendlyName);
                                // With no boundary available, UInt64.MaxValue is passed as the
                                // cutoff; the log above says the available pre-buffer is then
                                // saved without an exact cutoff.
                                preRecordingBoundaryTimestampMs = UInt64.MaxValue;
                            }
                            if (!hasRecordingStartWallTime)
                            {
                                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.WARNING,
                                    "RecorderInput::StartRecording - Could not get recording start wall time for input {0}; pre-buffer save will continue without exact header contiguity at the handoff.",
                                    m_Sources.FriendlyName);
                                // Zero is passed when the wall-clock start is unknown; per the
                                // log, the save continues without exact header contiguity.
                                recordingStartWallTimestampMs = 0UL;
                            }

                            // The save is asked of the pre-recorder input, with its configured
                            // pre-recording duration and the two values read from the main input.
                            LibWrap.IonRecorderSetSavePreBuffered(
                                m_Recorder.UnmanagedRecorder,
                                m_Sources.PreRecorderInputId,
                                m_Sources.GetPreRecordingDuration(),
                                preRecordingBoundaryTimestampMs,
                                recordingStartWallTimestampMs);
                            preBufferedMediaAvailable = true;
                        }

                        // Pre-recording is stopped for any pre-recording-active start, whether or
                        // not its buffer was saved; the actual stop happens after the lock is
                        // released.
                        activatePreRecording = true;
                    }
                    // Registers the same session id just given to the main input.
                    m_Recorder.RegisterArchiveSession(new Guid(m_CurrentSessionId), preBufferedMediaAvailable);

                    activateRecording = true;
                    StartTimer();
                    RecordingStarted = true;
                }

                // Pending modes are cleared before remainingModes is computed, so a pending mode
                // requested again is reported as newly added.
                ClearPendingRecording();
                remainingModes = recordMode & ~CurrentlyRecorded;
                CurrentlyRecorded |= recordMode;
            }

            // StopPreRecording takes the lock itself and raises its own event. Here the audio
            // stream is kept, because RecordingActive is already true.
            if (activatePreRecording)
            {
                StopPreRecording();
            }

            if (activateRecording)
            {
                // The LED and the "on" event fire only on the change from no modes to some.
                LedManager.GetInstance().StartRecording();

                var eventArgs = new EventManagerArgs(VideoInputName)
                {
                    ["source"] = VideoInputName,
                    ["state"] = "on",
                };
                m_Recorder.RaiseEvent(VideoInputName, "VideoInput/RecordingStateChanged", eventArgs);
            }

            return remainingModes;
        }

        /// <summary>
        /// Removes the requested modes that are both enabled for the input and active. Only when
        /// they cover every active mode is the recording torn down. Example: with A|B active,
        /// stopping B just clears B, while stopping A|B deactivates.
        /// </summary>
        public void StopRecording(RecordMode recordMode, RecordMode inputRecordMode)
        {
            var deactivateRecording = false;

            lock (m_LockObject)
            {
                // Filter report modes not enabled
                recordMode &= inputRecordMode;
                if (recordMode == RecordMode.NotRecorded)
                {
                    return;
                }

                // Filter modes not active
                if ((recordMode & CurrentlyRecorded) == RecordMode.NotRecorded)
                {
                    return;
                }

                // If recording stopped...
                if ((recordMode & CurrentlyRecorded) == CurrentlyRecorded)
                {
                    // Deactivation also generates a new session id for the next recording.
                    DeactivateRecording();
                    deactivateRecording = true;
                    ResetTimer();
                }

                // XOR with the intersection clears exactly the requested modes that were active.
                // Example: active A|B, request B|C gives B; A|B ^ B leaves A.
                CurrentlyRecorded ^= recordMode & CurrentlyRecorded;
                // All pending closures are dropped here, even ones that were not part of this
                // request.
                PendingStopped = RecordMode.NotRecorded;
            }

            // Runs even when other modes are still recording. With start null, pre-recording
            // restarts only if it is allowed and enabled, and StartPreRecording itself refuses
            // while any mode remains in CurrentlyRecorded.
            ManagePreRecordingPermission();

            if (deactivateRecording)
            {
                LedManager.GetInstance().StopRecording();

                var eventArgs = new EventManagerArgs(VideoInputName)
                {
                    ["source"] = VideoInputName,
                    ["state"] = "off",
                };
                m_Recorder.RaiseEvent(VideoInputName, "VideoInput/RecordingStateChanged", eventArgs);
            }
        }

        /// <summary>
        ///     Removes the given RecordMode from the recording state.
        /// </summary>
        /// <param name="stoppingMode"></param>
        /// <returns>
        ///     Returns true if any duration has reached zero and the appropriate modes have been
        ///     added to the PendingStopped mode flag.
        /// </returns>
        public Boolean RemoveRecordingMode(RecordMode stoppingMode)
        {
            lock (m_LockObject)
            {
                // If other modes remain, the stopping modes are removed at once and false is
                // returned. If removal would leave nothing active, CurrentlyRecorded is left as is
                // and the modes are added to PendingStopped, so recording keeps running. Example:
                // active A, stopping A returns true with A pending.
                var updatedMode = m_CurrentlyRecorded & ~stoppingMode;
                if (updatedMode != RecordMode.NotRecorded)
                {
                    CurrentlyRecorded = updatedMode;
                    return false;
                }

                // Mark recordings for closure at next block.
                PendingStopped |= stoppingMode;
                return true;
            }
        }

        /// <summary>
        ///     Emergency start/stop pre-recording behavior by user's role.
        ///     - start == true: immediate start; no role manages pre-recording so start is always done
        ///     - start == null: based on user's role
        ///     - start == false: immediate stop; no role manages pre-recording so stops
        /// </summary>
        public void ManagePreRecordingPermission(Boolean? start = null)
        {
            // Assume permission is granted when there is no service manager.
            // Specifically, during unit-tests.
            var hasPreRecordingPermission = true;
            if (m_ServiceManager != null)
            {
                var preRecPermission = m_ServiceManager.GetPropertyDescription("bodycamera.isprerecordingallowed");
                // A missing property or null value counts as allowed; a string value goes through
                // Convert.ToBoolean, which throws FormatException on text other than "True" or
                // "False".
                hasPreRecordingPermission = Convert.ToBoolean(preRecPermission?.Value ?? true);
            }

            m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.VERBOSE,
                $"ManagePreRecordingPermission: start={start}, allowed={hasPreRecordingPermission}");

            // Without permission, pre-recording is stopped whatever start says.
            if (hasPreRecordingPermission)
            {
                // With start null and pre-recording disabled, nothing happens; a running
                // pre-recording is not stopped here.
                if (start == null && m_Sources.PreRecordingEnabled)
                {
                    StartPreRecording();
                }
                else if (start == true)
                {
                    StartPreRecording();
                }
                else if (start == false)
                {
                    StopPreRecording();
                }
            }
            else
            {
                StopPreRecording();
            }
        }

        private void StartPreRecording()
        {
            var activatePreRecording = false;

            lock (m_LockObject)
            {
                // Starts only if not already running, the pre-recorder input exists (-1 means
                // none), the input allows a mode besides EdgePreRecording, and no real recording
                // mode is active.
                if (!PreRecordingActive
                    && m_Sources.IsPreRecordingReady
                    && m_Sources.PreRecorderInputId != -1
                    && (m_Sources.InputRecordMode & ~RecordMode.EdgePreRecording) != RecordMode.NotRecorded
                    && CurrentlyRecorded == RecordMode.NotRecorded)
                {
                    // With preRecording true, UpdateRecordingSession skips the session-start event
                    // but gives the current session id to the pre-recorder input.
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.VERBOSE, "PreRecording: start");

                    // Relaunch the recorder for this stream
                    UpdateRecordingSession(m_Sources.PreRecorderInputId, true);
                    ActivatePreRecording();

                    activatePreRecording = true;
                }
            }

            if (activatePreRecording)
            {
                LedManager.GetInstance().StartPreRecording();

                var eventArgs = new EventManagerArgs(VideoInputName)
                {
                    ["source"] = VideoInputName,
                    ["state"] = "on",
                };
                m_Recorder.RaiseEvent(VideoInputName, "VideoInput/PreRecordingStateChanged", eventArgs);
            }
        }

        private void StopPreRecording()
        {
            var deactivatePreRecording = false;

            lock (m_LockObject)
            {
                // Idempotent: when pre-recording is not active, no LED change or event occurs.
                if (PreRecordingActive)
                {
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.VERBOSE, "PreRecording: stop");

                    DeactivatePreRecording();

                    deactivatePreRecording = true;
                }
            }

            if (deactivatePreRecording)
            {
                LedManager.GetInstance().StopPreRecording();

                var eventArgs = new EventManagerArgs(VideoInputName)
                {
                    ["source"] = VideoInputName,
                    ["state"] = "off",
                };
                m_Recorder.RaiseEvent(VideoInputName, "VideoInput/PreRecordingStateChanged", eventArgs);
            }
        }

        /// <summary>
        /// Only a main-recording session fires the start-of-session event, stamped with the current
        /// UTC time in round-trip format. Both paths hand the current session id to the given
        /// recorder input.
        /// </summary>
        private void UpdateRecordingSession(int recorderInputId, Boolean preRecording)
        {
            if (!preRecording)
            {
                //
                // This becomes the start of a new archive session.
                //
                var eventArgs = new EventManagerArgs(VideoInputName)
                {
                    [EventArgsNames.SessionId] = new Guid(m_CurrentSessionId),
                    [EventArgsNames.SessionStartDateTime] =
                        DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture)
                };
                EventManager.GetInstance().Fire(VideoInputName, "System/RecorderStartOfVideoSession", eventArgs);
            }

            LibWrap.IonRecorderUpdateRecordingSession(m_Recorder.UnmanagedRecorder, recorderInputId,
                m_CurrentSessionId);
        }

        private void GenerateNewRecordingSession()
        {
            m_CurrentSessionId = Guid.NewGuid().ToByteArray();
        }

        public void ClearPendingRecording()
        {
            // Removes from CurrentlyRecorded only the pending modes that are actually set.
            // Example: active A|B, pending B|C leaves A.
            CurrentlyRecorded = CurrentlyRecorded ^ (CurrentlyRecorded & PendingStopped);
            PendingStopped = RecordMode.NotRecorded;
        }

        public void TriggerFileClose()
        {
            // Does nothing when the input has no recorder id (-1); otherwise the recorder closes
            // its file and the data is flushed to disk.
            if (m_Sources.RecorderInputId != -1)
            {
                LibWrap.IonRecorderTriggerFileClose(m_Recorder.UnmanagedRecorder, m_Sources.RecorderInputId);
                IonIO.FlushToDisk();
            }
        }

        public void ActivateRecording()
        {
            lock (m_LockObject)
            {
                ActivateRecordingCore(m_Sources.RecorderInputId, m_Sources.VideoSourceIndex);
                // Set after the core step, so the flag is false while the streams are being
                // requested.
                RecordingActive = true;
            }
        }

        public void ActivatePreRecording()
        {
            lock (m_LockObject)
            {
                ActivateRecordingCore(m_Sources.PreRecorderInputId, m_Sources.PreVideoSourceIndex);
                PreRecordingActive = true;
            }
        }

        /// <summary>
        /// A recorder start failure is logged and swallowed, and the video stream is still
        /// requested. Audio is requested once and shared by recording and pre-recording, tracked
        /// through AudioStreamActive.
        /// </summary>
        private void ActivateRecordingCore(int recoderInputId, uint videoSourceIndex)
        {
            try
            {
                LibWrap.IonRecorderStart(m_Recorder.UnmanagedRecorder, recoderInputId);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL,
                    "StartRecorder - Unhandled recorder exception.");
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, ex.ToString());
            }

            m_Recorder.VideoInputService.RequestStream(m_Sources.VideoInput.ToString(), VideoSourceType.ENHANCED,
                videoSourceIndex);

            if (m_Sources.AudioInput != null && !AudioStreamActive)
            {
                m_Recorder.AudioInputService.RequestStream(m_Sources.AudioInput.ToString());
                AudioStreamActive = true;
            }
        }

        public void DeactivateRecording()
        {
            lock (m_LockObject)
            {
                DeactivateRecordingCore(m_Sources.RecorderInputId, m_Sources.VideoSourceIndex);
                // Cleared only after the core step, because DeactivateRecordingCore reads
                // RecordingActive to decide whether audio is still in use.
                RecordingActive = false;

                // only after Recording has been stopped, we
                // update recording session id to ensure that
                // events like applcontrol-event and
                // bio-events will still carry with pre-recording
                // session id pre-recording is still ongoing .
                GenerateNewRecordingSession();
            }
        }

        public void DeactivatePreRecording()
        {
            lock (m_LockObject)
            {
                DeactivateRecordingCore(m_Sources.PreRecorderInputId, m_Sources.PreVideoSourceIndex);
                // Also cleared after the core step for the same audio check.
                PreRecordingActive = false;
            }
        }

        private void DeactivateRecordingCore(int recoderInputId, uint videoSourceIndex)
        {
            try
            {
                LibWrap.IonRecorderStop(m_Recorder.UnmanagedRecorder, recoderInputId);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL,
                    "StopRecorder - Unhandled recorder exception.");
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, ex.ToString());
            }

            try
            {
                m_Recorder.VideoInputService.ReleaseStream(m_Sources.VideoInput.ToString(),
                    VideoSourceType.ENHANCED, videoSourceIndex);

                if (m_Sources.AudioInput != null)
                {
                    // The flag of the side being torn down is still true. Exactly one true flag
                    // therefore means that side is the last user of the audio. Example: with both
                    // active, stopping pre-recording gives XOR false, and the audio is kept for
                    // the recording.
                    if (AudioStreamActive && (RecordingActive ^ PreRecordingActive))
                    {
                        m_Recorder.AudioInputService.ReleaseStream(m_Sources.AudioInput.ToString());
                        AudioStreamActive = false;
                    }
                }
            }
            catch (VideoInputException ex)
            {
                // Only VideoInputException is caught and logged here; if it is thrown by the video
                // release, the audio release in the same block is skipped. Other exceptions
                // propagate.
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.WARNING,
                    "DeactivateRecording: Cannot release recorded stream(s), input may have been forcibly removed.");
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.DEBUG, ex.ToString());
            }
        }

        public void ReleaseAudioStream()
        {
            // Acts only on the AudioStreamActive flag and leaves RecordingActive and
            // PreRecordingActive unchanged.
            if (AudioStreamActive)
            {
                m_Recorder.AudioInputService.ReleaseStream(m_Sources.AudioInput.ToString());
                AudioStreamActive = false;
            }
        }

        public void RequestAudioStream()
        {
            if (m_Sources.AudioInput != null)
            {
                // Requests audio again only while recording or pre-recording is active, then marks
                // the stream as held.
                if (RecordingActive || PreRecordingActive)
                {
                    m_Recorder.AudioInputService.RequestStream(m_Sources.AudioInput.ToString());
                    AudioStreamActive = true;
                }
            }
        }
    }
}
