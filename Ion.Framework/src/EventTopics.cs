/*
 * Gathers the event topic names as string constants, each a slash-separated path whose first
 * segment groups it by area, such as System, VideoInput, InputPin or UnitManagement. Being const,
 * every value is copied into each assembly that uses it at compile time, so a changed string takes
 * effect there only once those assemblies are rebuilt.
 */
namespace Ion.Framework
{
    /// <summary>
    /// Sealed holder of constants only; its members are reached through the class name, and no
    /// instance is needed.
    /// </summary>
    public sealed class EventTopics
	{
        /// <summary>
        /// Unlike some System topics further down, this string keeps the On prefix of the
        /// constant's name.
        /// </summary>
        public const string System_OnAgentStarted   = "System/OnAgentStarted";
        public const string System_OnServicesRegistered = "System/OnServicesRegistered";
		/// <summary>
		/// The value reads InstancesUpdated, not the constant's name, so a search for this topic by
		/// its text must use the string.
		/// </summary>
		public const string System_OnInstanceUpdate = "System/InstancesUpdated";
        public const string System_OnComponentsChange = "System/ComponentsChange";
        public const string System_OnComponentsCreated = "System/ComponentsCreated";
		public const string System_OnCriticalLog    = "System/OnCriticalLog";
        public const string System_StreamingConfigurationChanged = "System/StreamingConfigurationChanged";
        public const string System_FirmwareUpgradeProgress = "System/FirmwareUpgradeProgress";
        public const string System_SlaveUpdateState = "System/SlaveUpdateState";
        public const string System_BoardStarted = "System/BoardStarted";
        public const string System_BoardStopped = "System/BoardStopped";
        public const string System_SystemFailure = "System/SystemFailure";
        public const string System_ManagedWatchdog = "System/ManagedWatchdog";
        public const string System_UnmanagedWatchdog = "System/UnmanagedWatchdog";
        public const string System_UnmanagedVolatileLogs = "System/UnmanagedVolatileLogs";
		/// <summary>
		/// Here too the text, IpChange, differs from the constant's name.
		/// </summary>
		public const string System_IpChanged = "System/IpChange";

        /// <summary>
        /// The only topic under the Logger segment; the unmanaged volatile logs topic above stays
        /// under System.
        /// </summary>
        public const string Logger_UnmanagedLog = "Logger/UnmanagedLog";

        public const string AccessControl_UserRemoved = "AccessControl/UserRemoved";

        public const string VideoInput_RegisterVideoSource = "VideoInput/RegisterVideoSource";
        public const string VideoInput_UnregisterVideoSource = "VideoInput/UnregisterVideoSource";
        public const string VideoInput_VideoSignal = "VideoInput/VideoSignal";
        /// <summary>
        /// Pairs with VideoInput_MotionEvent below: these are two distinct topics whose strings
        /// differ only by the Internal suffix.
        /// </summary>
        public const string VideoInput_MotionEventInternal = "VideoInput/MotionEventInternal";
        public const string VideoInput_MotionEvent = "VideoInput/MotionEvent";
        /// <summary>
        /// One of the few three-segment topics, with VideoSource between the area and the event
        /// name; the audio counterpart below has the same shape with AudioSource.
        /// </summary>
        public const string VideoInput_StreamingConfigurationChanged = "VideoInput/VideoSource/StreamingConfigurationChanged";
		public const string AudioInput_StreamingConfigurationChanged = "AudioInput/AudioSource/StreamingConfigurationChanged";
		
		public const string AudioOutput_MediaChange                   = "AudioOutput/MediaChange";
        public const string VideoOutput_MediaChange                   = "VideoOutput/MediaChange";
        public const string MediaInput_EndOfStream                    = "MediaInput/EndOfStream";

		public const string InputPin_RegisterInputPin                 = "InputPin/RegisterInputPin";
        public const string InputPin_UnregisterInputPin               = "InputPin/UnregisterInputPin";
        /// <summary>
        /// As with the motion pair, the Internal topic and InputPin_StateChange are separate
        /// strings.
        /// </summary>
        public const string InputPin_StateChangeInternal              = "InputPin/StateChangeInternal";
        public const string InputPin_StateChange                      = "InputPin/StateChange";

        public const string Configuration_ReloadConfiguration         = "Configuration/ReloadConfiguration";
        public const string Configuration_ConfigurationChanged        = "Configuration/ConfigurationChanged";

		public const string System_OnTemperatureError                 = "System/OnTemperatureError";
        public const string System_OnNetworkInitialized               = "System/OnNetworkInitialized";

        /// <summary>
        /// Although named System_, these two topics sit under the RTSP segment in their strings.
        /// </summary>
        public const string System_RtspStreamLiveness                 = "RTSP/StreamLiveness";
        public const string System_RtpTcpSocketError                  = "RTSP/RtpTcpSocketError";
        
        public const string System_OnLowMemory                        = "System/OnLowMemory";

        /// <summary>
        /// These System topics drop the On prefix in their strings, e.g. System/NvrServerConnLost,
        /// and the heartbeat pair below does the same.
        /// </summary>
        public const string System_OnNvrServerConnLost                = "System/NvrServerConnLost";
        public const string System_OnNvrServerConnRestored            = "System/NvrServerConnRestored";

        public const string System_OnNvrServerApiHeartbeatLost        = "System/NvrServerApiHeartbeatLost";
        public const string System_OnNvrServerApiHeartbeatRestored    = "System/NvrServerApiHeartbeatRestored";

        /// <summary>
        /// System_OnVideoArchiveInputUpdated and System_OnRecorderClipUpdated also drop On in their
        /// strings.
        /// </summary>
        public const string System_OnVideoArchiveInputUpdated         = "System/VideoArchiveInputUpdated";
        public const string System_PrivateDataStoreChanged            = "System/PrivateDataStoreChanged";
        public const string System_DriveListChanged                   = "System/DriveListChanged";
        public const string System_OnRecorderClipUpdated              = "System/RecorderClipUpdated";

        public const string System_RecorderInputConfigUpdated         = "System/RecorderInputConfigUpdated";

        /// <summary>
        /// The only topic under Recorder; the other recording topics sit under System or
        /// VideoInput.
        /// </summary>
        public const string Recorder_RecorderStateChanged             = "Recorder/RecorderStateChanged";
        public const string VideoInput_RecordingStateChanged          = "VideoInput/RecordingStateChanged";
        public const string System_ArchiveStorageInitialized          = "System/ArchiveStorageInitialized";

        public const string VideoOutput_DecoderStalled                = "VideoOutput/DecoderStalled";
        public const string VideoOutput_ActiveConnStateChanged        = "VideoOutput/ActiveConnStateChanged";

        public const string System_ActivateLog                        = "System/ActivateLog";
        
        public const string UnitManagement_UnitDiscovery              = "UnitManagement/UnitDiscovery";
        public const string UnitManagement_UnitAdded                  = "UnitManagement/UnitAdded";
        public const string UnitManagement_UnitUpdated                = "UnitManagement/UnitUpdated";
        public const string UnitManagement_UnitRemoved                = "UnitManagement/UnitRemoved";
        public const string UnitManagement_UnitFound                  = "UnitManagement/UnitFound";
        public const string UnitManagement_UnitLost                   = "UnitManagement/UnitLost";

        public const string Workflow_StateChange                      = "Workflow/StateChange";

        /// <summary>
        /// The only topics whose first segment is UnitEventAggregator, named for a unit's
        /// synchronization succeeding or failing.
        /// </summary>
        public const string UnitEventAggregator_UnitSynchronized             = "UnitEventAggregator/UnitSynchronized";
        public const string UnitEventAggregator_UnitSynchronizationFailed    = "UnitEventAggregator/UnitSynchronizationFailed";
	}
}
