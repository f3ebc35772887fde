namespace Ion.Framework
{
    /// <summary>
    /// Event topic names under the spellings the command console and the port services use. They
    /// are constants, so they can name topics in EventPublisher and EventSubscriber attributes;
    /// each stands for the same topic as its EventTopics constant or as the topic's subscribers
    /// write it.
    /// </summary>
    public static class EventTopicNames
    {
        public const string ConfigurationReloadConfiguration = EventTopics.Configuration_ReloadConfiguration;
        public const string SystemUnmanagedWatchdog = EventTopics.System_UnmanagedWatchdog;
        public const string SystemOnNetworkInitialized = EventTopics.System_OnNetworkInitialized;
        public const string SystemActivateLog = EventTopics.System_ActivateLog;
        public const string ACTIVATE_LOG = EventTopics.System_ActivateLog;
        public const string SystemRecorderClipUpdated = EventTopics.System_OnRecorderClipUpdated;
        public const string BOARD_STARTED = EventTopics.System_BoardStarted;
        public const string BOARD_STOPPED = EventTopics.System_BoardStopped;
        public const string INSTANCES_UPDATED = EventTopics.System_OnInstanceUpdate;
        public const string VideoInputVideoSignal = EventTopics.VideoInput_VideoSignal;
        public const string VideoInputMotionEventInternal = EventTopics.VideoInput_MotionEventInternal;
        public const string InputPinStateChangeInternal = EventTopics.InputPin_StateChangeInternal;
        public const string VideoOutputDecoderStalled = EventTopics.VideoOutput_DecoderStalled;
        public const string SystemStartAndroidLog = "System/StartAndroidLog";
        public const string SystemStopAndroidLog = "System/StopAndroidLog";
        public const string SystemClearAndroidLog = "System/ClearAndroidLog";
        public const string SystemOnLowVirtualMemory = "System/OnLowVirtualMemory";
        public const string SystemGraphicDriverReset = "System/GraphicDriverReset";
        public const string SimulationAssetUploadSimulation = "Simulation/AssetUploadSimulation";
        public const string OUTPUT_RELAY_STATECHANGE = "OutputRelay/StateChange";
        public const string OUTPUT_RELAY_STATECHANGE_INTERNAL = "OutputRelay/StateChangeInternal";
    }
}
