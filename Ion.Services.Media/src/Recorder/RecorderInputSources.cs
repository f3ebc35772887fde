/*
 * Binds one recorder input to a video input, its main and pre-record video sources and an optional
 * audio input, and registers the two sources with the native recorder as separate inputs. Settings
 * such as mute, metadata, wearer id, audio association and camera name are kept in fields, so they
 * can be set before registration and are replayed by each Register method once a native id exists.
 * VideoSourceIndex and PreVideoSourceIndex must be assigned before the matching Register call,
 * because that index picks the source. UpdateEncoder re-registers a changed source by
 * unregistering it and registering it again. The recording side reads IsReady, IsPreRecordingReady
 * and GetPreRecordingDuration to decide whether to start recording and pre-recording, and how long
 * a pre-buffer to keep.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using System;
using System.IO;
using System.Text;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// Holds the video, pre-recorder and audio bindings of one recorder input and their native
    /// recorder input ids. The id -1 means not registered. Every setting is pushed to both native
    /// inputs when they are registered.
    /// </summary>
    public class RecorderInputSources
    {
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly RecorderService m_Recorder;
        /// <summary>
        /// Read once in the constructor from the USB board info. RegisterVideoSource uses it to
        /// decide whether the device serial comes from the board or from the video input.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType;
        /// <summary>
        /// The property description is kept rather than its value, so Value is read again each time
        /// a wearer id is pushed. It is null when the service manager has no such property, and
        /// every use goes through a null-conditional check.
        /// </summary>
        private readonly Ion.Framework.Service.PropertyDescription m_WearerIdPropertyDescription;
        /// <summary>
        /// Taken by the Register, Unregister, UpdateMediaAssociation, UpdateMuteAudio and
        /// UpdateFriendlyCameraName methods. SetAssociatedWearerId and UpdateMetadata read the ids
        /// without it.
        /// </summary>
        private readonly Object m_LockObject;
        /// <summary>
        /// Stays empty until RegisterVideoSource sets it. A pre-recorder registered first through
        /// the manager lookup is therefore registered with an empty serial.
        /// </summary>
        private string m_DeviceSerial = string.Empty;
        private string m_FriendlyName = string.Empty;
        private string m_SanitizedFriendlyName = string.Empty;
        private IVideoInput m_VideoInput;
        private IVideoSource m_VideoSource;
        private IVideoSource m_PreRecorderVideoSource;
        private IAudioInput m_AudioInput;
        private int m_RecorderInputId = -1;
        private int m_PreRecorderInputId = -1;
        /// <summary>
        /// Kept so that a mute set before registration is replayed when either native input is
        /// registered.
        /// </summary>
        private Boolean m_MuteAudio;

        public RecorderInputSources(RecorderService recorder)
        {
            m_Recorder = recorder ?? throw new ArgumentNullException("recorder");
            // Looked up through the global service manager rather than passed in, so building this
            // class needs that singleton to be available.
            m_WearerIdPropertyDescription = ServiceManager.GetInstance().GetPropertyDescription("bodycamera.currentwearerid");
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.USB);
            m_LockObject = new Object();
            // Starting empty makes every IsNullOrWhiteSpace check skip metadata until a caller
            // assigns it.
            AssociatedMetadata = string.Empty;
        }

        public IVideoInput VideoInput => m_VideoInput;

        public IVideoSource VideoSource => m_VideoSource;

        public IVideoSource PreRecorderVideoSource => m_PreRecorderVideoSource;

        public IAudioInput AudioInput => m_AudioInput;

        public string DeviceSerial => m_DeviceSerial;

        public string AssociatedMetadata { get; set; }

        public int RecorderInputId => m_RecorderInputId;

        public int PreRecorderInputId => m_PreRecorderInputId;

        public string FriendlyName
        {
            get => m_FriendlyName;
            set
            {
                m_FriendlyName = value;

                // Characters that are not valid in file names become '_'. For example, "Cam/1"
                // becomes "Cam_1". The sanitized form is what gets passed to the native recorder.
                var nameList = Path.GetInvalidFileNameChars();
                var friendlyName = new StringBuilder(m_FriendlyName);
                foreach (var inv in nameList)
                {
                    friendlyName.Replace(inv, '_');
                }
                m_SanitizedFriendlyName = friendlyName.ToString();
                // Does nothing until a video input is bound. The Register methods push the
                // sanitized name later if it is not blank.
                UpdateFriendlyCameraName();
            }
        }

        public string SanitizedFriendlyName => m_SanitizedFriendlyName;

        public uint VideoSourceIndex { get; set; }

        public uint PreVideoSourceIndex { get; set; }

        public Boolean PreRecordingEnabled { get; set; }

        public uint PreRecordingDuration { get; set; }

        public RecordMode InputRecordMode { get; set; }

        /// <summary>
        /// Falls back to ENHANCED while no source is bound. UpdateMediaAssociation uses this value
        /// to pick which encoders receive an I-frame request.
        /// </summary>
        public VideoSourceType VideoSourceType => m_VideoSource?.VideoSourceType ?? VideoSourceType.ENHANCED;

        public string VideoInputId => m_VideoInput?.ToString() ?? string.Empty;

        public void RegisterVideoSource(IVideoInput videoInput, int boardId, int boardInput)
        {
            lock (m_LockObject)
            {
                // Binding again with the same input is allowed and registers it again. A different
                // input throws.
                if (m_VideoInput != null && m_VideoInput != videoInput)
                {
                    throw new Exception("Recorder input already bound to a video input.");
                }

                // The null check comes after the binding check. A null argument with an input
                // already bound throws the generic exception, because null differs from the bound
                // input. With nothing bound, a null argument throws ArgumentNullException.
                m_VideoInput = videoInput ?? throw new ArgumentNullException("videoInput");

                // Check if the recording board is the body camera.
                // If it is, then use the recording video input's
                // serial (legacy behavior). Otherwise, assume it's
                // one of the naked boards and use their serial.
                if (m_BoardType == BoardInfoBoardType.HP1 || m_BoardType == BoardInfoBoardType.HP3)
                {
                    var serial = default(BoardInfoString);
                    BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.USB, ref serial);
                    // The board serial is lowercased before it is handed to the native recorder.
                    m_DeviceSerial = serial.value.ToLower();
                }
                else
                {
                    // Colons become underscores, for example "aa:bb:cc" becomes "aa_bb_cc".
                    m_DeviceSerial = m_VideoInput.GetDeviceSerial().Replace(':', '_');
                }

                // Errors from here on are only logged. m_VideoInput and m_DeviceSerial stay set,
                // and m_RecorderInputId keeps its previous value if the native registration
                // throws.
                try
                {
                    // VideoSourceIndex must be set before binding.
                    m_VideoSource = m_VideoInput.Base.GetVideoSource(VideoSourceIndex);

                    // The last argument is 0 here and 1 in RegisterPreRecorderVideoSource, which
                    // is the only difference between the two registrations.
                    m_RecorderInputId = LibWrap.IonRecorderRegisterVideoSource(m_Recorder.UnmanagedRecorder,
                        m_DeviceSerial, boardId, boardInput, (int)m_VideoSource.StreamManagerStreamId,
                        m_SanitizedFriendlyName, 0);
                    // Settings made before registration (mute, metadata, wearer, audio, name) are
                    // replayed onto the new native input.
                    LibWrap.IonRecorderMuteAudio(m_Recorder.UnmanagedRecorder,
                        m_RecorderInputId, m_MuteAudio ? 1 : 0);
                    if (!string.IsNullOrWhiteSpace(AssociatedMetadata))
                    {
                        LibWrap.IonRecorderUpdateMetadata(m_Recorder.UnmanagedRecorder,
                            m_RecorderInputId, AssociatedMetadata);
                    }
                    SetAssociatedWearerId();

                    if (m_AudioInput != null)
                    {
                        // The audio stream id is derived from the audio input's board and board
                        // input, the same way UpdateMediaAssociation derives it.
                        var audioStreamId = StreamIdGenerator.GetAudioInputStreamId((BoardInfoBoard)m_AudioInput.BoardId,
                            (uint)m_AudioInput.BoardInput);
                        LibWrap.IonRecorderUpdateMediaAssociation(m_Recorder.UnmanagedRecorder,
                            m_RecorderInputId, (int)audioStreamId);
                    }

                    // UpdateFriendlyCameraName takes m_LockObject again. C# lock is reentrant on
                    // the same thread, so this nested call does not block.
                    if (!string.IsNullOrWhiteSpace(m_FriendlyName))
                    {
                        UpdateFriendlyCameraName();
                    }
                }
                catch (Exception ex)
                {
                    // Nothing is rethrown, so callers cannot tell a failed registration from a
                    // successful one except by RecorderInputId.
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL,
                        "RegisterVideoSource - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, ex.ToString());
                }
            }
        }

        public void RegisterPreRecorderVideoSource(int boardId, int boardInput)
        {
            lock (m_LockObject)
            {
                try
                {
                    // Registering again is a no-op while already registered.
                    if (m_PreRecorderInputId == -1)
                    {
                        // This method is called before the video-input is connected to the RecorderInputSource.
                        // When the registration is done maniually, the m_VideoInput is not set.
                        // Obtain the video-input's reference using the video-input manager service and register the pre-recorded source.
                        if (m_VideoInput == null)
                        {
                            // The fallback lookup uses only boardInput, and boardId is not used to
                            // find the input.
                            var videoInputService = ServiceManager.GetInstance().GetService<VideoInputManagerService>();
                            // The found input is stored as the binding. A later
                            // RegisterVideoSource with the same object passes the binding check,
                            // while a different object throws.
                            m_VideoInput = videoInputService?.GetVideoInput(boardInput);
                            if (m_VideoInput == null)
                            {
                                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, string.Format
                                    ("RegisterPreRecorderVideoSource - Video input for board input {0} not found. ", boardInput) +
                                    "Pre-recorder video source registration aborted.");
                                // Returning here leaves m_PreRecorderInputId at -1, so a later
                                // call tries the lookup again.
                                return;
                            }
                        }

                        // The pre-record source is picked by PreVideoSourceIndex from the same
                        // video input as the main source.
                        m_PreRecorderVideoSource = m_VideoInput.Base.GetVideoSource(PreVideoSourceIndex);

                        // Uses the device serial and sanitized name set by any earlier binding.
                        // These may still be empty when the video input was found through the
                        // manager service.
                        m_PreRecorderInputId = LibWrap.IonRecorderRegisterVideoSource(m_Recorder.UnmanagedRecorder,
                            m_DeviceSerial, boardId, boardInput, (int)m_PreRecorderVideoSource.StreamManagerStreamId,
                            m_SanitizedFriendlyName, 1);
                        LibWrap.IonRecorderMuteAudio(m_Recorder.UnmanagedRecorder,
                            m_PreRecorderInputId, m_MuteAudio ? 1 : 0);
                        if (!string.IsNullOrWhiteSpace(AssociatedMetadata))
                        {
                            LibWrap.IonRecorderUpdateMetadata(m_Recorder.UnmanagedRecorder,
                                m_PreRecorderInputId, AssociatedMetadata);
                        }
                        // The wearer id is pushed inline instead of through SetAssociatedWearerId,
                        // which would also push it to the main input.
                        LibWrap.IonRecorderUpdateWearerId(m_Recorder.UnmanagedRecorder, m_PreRecorderInputId,
                            m_WearerIdPropertyDescription?.Value == null
                                ? string.Empty
                                : Convert.ToString(m_WearerIdPropertyDescription.Value));

                        if (m_AudioInput != null)
                        {
                            var audioStreamId = StreamIdGenerator.GetAudioInputStreamId((BoardInfoBoard)m_AudioInput.BoardId,
                                (uint)m_AudioInput.BoardInput);
                            LibWrap.IonRecorderUpdateMediaAssociation(m_Recorder.UnmanagedRecorder,
                                m_PreRecorderInputId, (int)audioStreamId);
                        }

                        if (!string.IsNullOrWhiteSpace(m_FriendlyName))
                        {
                            // Pushes the name to every registered input, so the main input is
                            // updated again as well.
                            UpdateFriendlyCameraName();
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL,
                        "RegisterPreRecorderVideoSource - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, ex.ToString());
                }
            }
        }

        public void UnregisterVideoSource()
        {
            lock (m_LockObject)
            {
                if (m_VideoInput == null)
                {
                    // Calling this twice, or before any binding, throws.
                    throw new Exception("Recorder input not bound to a video input.");
                }

                // The pre-recorder is not unregistered here, and m_AudioInput is kept.
                LibWrap.IonRecorderUnregisterVideoSource(m_Recorder.UnmanagedRecorder, m_RecorderInputId);
                m_RecorderInputId = -1;
                // With m_VideoInput cleared, IsReady becomes false and UpdateFriendlyCameraName
                // does nothing, even though the pre-recorder may still be registered.
                m_VideoInput = null;
                m_VideoSource = null;
            }
        }

        public void UnregisterPreRecorderVideoSource()
        {
            lock (m_LockObject)
            {
                // Repeated calls do nothing once the id is back to -1.
                if (m_PreRecorderInputId != -1)
                {
                    LibWrap.IonRecorderUnregisterVideoSource(m_Recorder.UnmanagedRecorder, m_PreRecorderInputId);
                    m_PreRecorderInputId = -1;
                    m_PreRecorderVideoSource = null;
                }
            }
        }

        public void UpdateMediaAssociation(IAudioInput audioInput)
        {
            lock (m_LockObject)
            {
                if (m_VideoInput == null)
                {
                    throw new Exception("Recorder input must be bound to a video input.");
                }

                // Passing the current audio input again skips the native update but still stores
                // it and requests I-frames below.
                if (audioInput != m_AudioInput)
                {
                    // Clear stream ID to avoid indicating an association or clears an association if it exists.
                    var audioStreamId = StreamIdGenerator.InvalidStreamId;
                    if (audioInput != null)
                    {
                        audioStreamId = StreamIdGenerator.GetAudioInputStreamId((BoardInfoBoard)audioInput.BoardId,
                            (uint)audioInput.BoardInput);
                    }

                    // The pre-recorder is updated only when the main recorder is registered.
                    if (m_RecorderInputId != -1)
                    {
                        LibWrap.IonRecorderUpdateMediaAssociation(m_Recorder.UnmanagedRecorder,
                            m_RecorderInputId, (int)audioStreamId);

                        if (m_PreRecorderInputId != -1)
                        {
                            LibWrap.IonRecorderUpdateMediaAssociation(m_Recorder.UnmanagedRecorder,
                                m_PreRecorderInputId, (int)audioStreamId);
                        }
                    }
                }

                // Stored even when no native input is registered, so the Register methods can
                // replay the association later.
                m_AudioInput = audioInput;

                if (m_VideoInput != null)
                {
                    // Request an I-Frame on an encoder of the same type as used to record.
                    foreach (var videoSource in m_VideoInput.VideoSourceList)
                    {
                        // Matched against the VideoSourceType property, which is ENHANCED when no
                        // main source is bound.
                        if (videoSource.VideoSourceType == VideoSourceType)
                        {
                            videoSource.RequestIFrame();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only an encoder that is already bound is re-registered, so the native recorder picks up
        /// the changed stream.
        /// </summary>
        public void UpdateEncoder(IVideoInput videoInput, IVideoSource videoSource, int boardId, int boardInput)
        {
            // The comparison is by reference. If nothing is bound and both arguments are null, the
            // condition holds and UnregisterVideoSource throws.
            if (m_VideoInput == videoInput
                && m_VideoSource == videoSource)
            {
                UnregisterVideoSource();
                // RegisterVideoSource takes the source again from VideoSourceIndex on the input,
                // not from the videoSource argument.
                RegisterVideoSource(videoInput, boardId, boardInput);
            }

            // m_VideoInput is read after the re-registration above, which rebinds the same input,
            // so this check sees that binding.
            if (m_PreRecorderInputId != -1 && m_VideoInput == videoInput
                && m_PreRecorderVideoSource == videoSource)
            {
                UnregisterPreRecorderVideoSource();
                // m_VideoInput is non-null here, so the re-registration skips the manager lookup.
                RegisterPreRecorderVideoSource(boardId, boardInput);
            }
        }

        public void UpdateFriendlyCameraName()
        {
            // This check is made outside the lock, while the ids are read inside it.
            if (m_VideoInput == null)
            {
                return;
            }

            try
            {
                lock (m_LockObject)
                {
                    if (m_RecorderInputId != -1)
                    {
                        LibWrap.IonRecorderUpdateFriendlyCameraName(m_Recorder.UnmanagedRecorder,
                            m_RecorderInputId, m_SanitizedFriendlyName);
                    }

                    if (m_PreRecorderInputId != -1)
                    {
                        LibWrap.IonRecorderUpdateFriendlyCameraName(m_Recorder.UnmanagedRecorder,
                            m_PreRecorderInputId, m_SanitizedFriendlyName);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL,
                    "UpdateFriendlyCameraName - Unhandled recorder exception.");
                m_Logger.Log(TraceModule.SERVICE_MEDIA, TraceLevel.CRITICAL, ex.ToString());
            }
        }

        private void SetAssociatedWearerId()
        {
            // A missing property or a null value is sent as an empty string, so any earlier wearer
            // id is overwritten with empty.
            var wearerId = m_WearerIdPropertyDescription?.Value == null
                ? string.Empty
                : Convert.ToString(m_WearerIdPropertyDescription.Value);
            SetAssociatedWearerId(wearerId);
        }

        public void SetAssociatedWearerId(string wearerId)
        {
            // Called even when m_RecorderInputId is -1.
            LibWrap.IonRecorderUpdateWearerId(m_Recorder.UnmanagedRecorder, m_RecorderInputId, wearerId);
            if (m_PreRecorderInputId != -1)
            {
                LibWrap.IonRecorderUpdateWearerId(m_Recorder.UnmanagedRecorder, m_PreRecorderInputId, wearerId);
            }
        }

        public void UpdateMuteAudio(Boolean mute)
        {
            lock (m_LockObject)
            {
                m_MuteAudio = mute;
                if (m_RecorderInputId != -1)
                {
                    LibWrap.IonRecorderMuteAudio(m_Recorder.UnmanagedRecorder,
                        m_RecorderInputId, mute ? 1 : 0);
                }
                if (m_PreRecorderInputId != -1)
                {
                    LibWrap.IonRecorderMuteAudio(m_Recorder.UnmanagedRecorder,
                        m_PreRecorderInputId, mute ? 1 : 0);
                }
            }
        }

        public void UpdateMetadata()
        {
            // Empty metadata is skipped for the main input but still sent to the pre-recorder.
            if (!string.IsNullOrWhiteSpace(AssociatedMetadata))
            {
                // The main id is not checked for -1 here, unlike the pre-recorder id below.
                LibWrap.IonRecorderUpdateMetadata(m_Recorder.UnmanagedRecorder,
                    m_RecorderInputId, AssociatedMetadata);
            }
            if (m_PreRecorderInputId != -1)
            {
                LibWrap.IonRecorderUpdateMetadata(m_Recorder.UnmanagedRecorder,
                    m_PreRecorderInputId, AssociatedMetadata);
            }
        }

        /// <summary>
        /// EdgeRecordingState on the recorder service gates both recording and pre-recording.
        /// </summary>
        public Boolean IsReady => m_VideoInput != null && m_VideoInput.Enabled
                                                       && m_VideoSource != null && m_VideoSource.Enabled
                                                       && m_Recorder.EdgeRecordingState;

        /// <summary>
        /// Requires IsReady as well, so the main source must also be bound and enabled before
        /// pre-recording can start.
        /// </summary>
        public Boolean IsPreRecordingReady => PreRecordingEnabled && IsReady && m_PreRecorderVideoSource != null
                                                                 && m_PreRecorderVideoSource.Enabled;

        /// <summary>
        /// Returns 0 rather than PreRecordingDuration when no pre-record source is bound. Example:
        /// PreRecordingDuration 30 with an intra interval of 50 frames at 25 fps gives 30 + 2 = 32.
        /// </summary>
        public uint GetPreRecordingDuration()
        {
            if (m_PreRecorderVideoSource == null)
            {
                // No video source available to calculate the extra buffer due to rounding the intra-interval to the nearest whole seconds.
                return 0;
            }

            // Add the intra interval, rounded up to whole seconds, to the target duration.
            return PreRecordingDuration + (uint)Math.Ceiling(m_PreRecorderVideoSource.IntraInterval / m_PreRecorderVideoSource.FrameRate);
        }
    }
}
