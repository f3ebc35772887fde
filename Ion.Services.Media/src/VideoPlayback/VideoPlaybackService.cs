/*
 * Keeps two registries for media playback: playback inputs keyed by a string built from a unit and
 * an input name, and per-board pools of playback sources. Initialize fills board 0's pool with one
 * source per allowed concurrent connection, unless the main board is a video gateway or SlimVideo
 * board. Each source gets a video and an audio stream id from StreamIdGenerator and the recorder
 * service's encryption key. Archive-input events register and unregister inputs, and each list
 * change fires System/InstancesUpdated. Inputs borrow a source through RequestVideoPlaybackSource
 * and hand it back through ReleasePlaybackSource, with pool access serialized on m_LockVPS.
 * Encryption key changes are pushed to every source, and Shutdown disposes inputs first, then
 * sources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Recorder;

namespace Ion.Services.Media.VideoPlayback
{
    /// <summary>
    /// Responsible to handle media playback, including clips from video archives
    /// </summary>
    [DisplayName("Video Playback Service")]
    [Description("This is the video playback service.")]
    [ServiceIdentifier("VideoPlaybackService")]
    [ServiceCategory("1733D522-70C8-4222-84A6-9A50653D8F20")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.VideoPlaybackConfiguration, Ion.Services.Media")]
    [HealthCheck("VideoPlaybackService", "Video Playback Manager", "internalservice", "Internal Services")]
    [EventPublisher("System/InstancesUpdated")]
    public sealed class VideoPlaybackService : BaseService, IVideoPlaybackService, IEventSubscribers, IStatisticProviders
    {
        #region Private Members
        /// <summary>
        /// Inputs keyed by the string from GenerateInputKey; because a SortedList keeps keys
        /// ordered, GetInstanceNames returns names in key order, and a second registration under an
        /// existing key leaves the first in place.
        /// </summary>
        private readonly SortedList<string, IVideoPlaybackInput> m_PlaybackInputList = new SortedList<string, IVideoPlaybackInput>();
        /// <summary>
        /// Source pools per board id; board 0 holds the sources created in Initialize, lists are
        /// created on demand by GetVideoPlaybackSourcesList and dropped by
        /// UnregisterVideoPlaybackSources.
        /// </summary>
        private readonly Dictionary<int, List<IVideoPlaybackSource>> m_PlaybackSources = new Dictionary<int, List<IVideoPlaybackSource>>();
        /// <summary>
        /// Lock for m_PlaybackSources, the lists it holds, and the allocate/release state changes
        /// made on sources.
        /// </summary>
        private readonly object m_LockVPS = new object();
        /// <summary>
        /// Snapshot of MaxConcurrentConnections taken in Initialize and used as the number of
        /// sources to create; later configuration writes do not change it.
        /// </summary>
        private uint m_MaxConcurrentConnections;
        #endregion Private Members

        /// <summary>
        /// Indicates whether the product supports media playback
        /// </summary>
        public override bool IsServiceEnabled()
        {
            // A null answer from IsFeatureSupported counts as not supported, because
            // GetValueOrDefault turns it into false.
            return ProductManager.GetInstance().IsFeatureSupported("rtsp.media.playback").GetValueOrDefault();
        }

        /// <summary>
        /// Initializes the service's database
        /// </summary>
        public override bool InitializeDatabase()
        {
            // m_Configuration must be loaded here before Initialize reads
            // MaxConcurrentConnections; any failure marks health critical with
            // database_creation_failure and returns false.
            try
            {
                // Create database
                CreateDatabase("VideoPlaybackServiceConfiguration.xml", "VideoPlaybackServiceConfiguration", Resource.ResourceManager);

                // Retrieve configuration
                m_Configuration = Configuration.Retrieve("VideoPlaybackService", GetType().Name, typeof(VideoPlaybackConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on a background thread and reacts only when the recorder encryption key is among
        /// the changed attributes.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged", IsBackground = true)]
        private void OnConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            // A direct cast, so event arguments of any other type throw InvalidCastException.
            var evtArgs = (EventManagerArgs)e;
            if (evtArgs.Args.ContainsKey("ChangedList"))
            {
                if (evtArgs.Args["ChangedList"] is List<ConfigurationChangedInfo> changedList)
                {
                    // Only process the parts of the configuration we are interesting in
                    var passwordConfigurationInfo = changedList.Where(x => string.Compare(x.AttributeName, "recorder.encryptionkey") == 0).FirstOrDefault();
                    if (passwordConfigurationInfo != null)
                    {
                        // The new value is read by reflection from the changed configuration
                        // instance; Convert.ToString yields an empty string when that value is
                        // null.
                        var currentPassword = Convert.ToString(passwordConfigurationInfo.PropInfo.GetValue(passwordConfigurationInfo.Instance, null));
                        // Every source on every board receives the new key, not only those on
                        // board 0.
                        foreach (var vpsInstances in m_PlaybackSources.Values)
                        {
                            foreach (var instance in vpsInstances)
                            {
                                instance.UpdatePassword(currentPassword);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initialize service
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                // Initialize base service
                base.Initialize();

                // Initialize logger
                m_Logger = IonLogger.GetInstance();

                // Retrieve the max number of concurrent connections
                m_MaxConcurrentConnections = MaxConcurrentConnections;

                // Only the main board's type is checked to decide whether sources are created at
                // all.
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Mainboard);

                // Do not create dynamic Video Playback Sources on a video gateway board or a SlimVideo board
                if (boardType != BoardInfoBoardType.VideoGateway && boardType != BoardInfoBoardType.SlimVideo)
                {

                    // Retrieve the recorder service to know what is the encryption password
                    var recorderService = ServiceManager.GetInstance().GetService("RecorderService") as RecorderService;
                    // When the recorder service is absent or not a RecorderService, sources are
                    // created with an empty key.
                    var encryptionKey = recorderService != null ? recorderService.EncryptionKey : string.Empty;

                    // Create the playback video sources
                    for (uint i = 0; i < m_MaxConcurrentConnections; ++i)
                    {
                        // Each connection index i gets its own pair of playback stream ids, one
                        // for the video track and one for the audio track; with a limit of 3 this
                        // runs for i = 0, 1, 2.
                        var playbackVideoStreamId = StreamIdGenerator.GetPlaybackStreamId(i, StreamIdGeneratorTrackId.Video);
                        var playbackAudioStreamId = StreamIdGenerator.GetPlaybackStreamId(i, StreamIdGeneratorTrackId.Audio);
                        // The single-argument overload places every source in board 0's pool.
                        this.AddVideoPlaybackSource(new VideoPlaybackSource(playbackVideoStreamId, playbackAudioStreamId, encryptionKey));
                    }
                    m_Logger.Log(TraceModule.VideoPlaybackService, TraceLevel.Debug, "Playback video sources created: {0}.", m_MaxConcurrentConnections);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including from base.Initialize, marks health critical with the
                // initialization error code and returns false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.VideoPlaybackService, "Initialization error", ex);
                return false;
            }

            // Also reached when source creation is skipped for gateway or SlimVideo boards, so
            // those boards still report healthy.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Shutdown service
        /// </summary>
        public override void Shutdown()
        {
            // Inputs are torn down before sources, and subscribers are told the input list changed
            // before sources go away.
            m_Logger.Log(TraceModule.VideoPlaybackService, TraceLevel.Debug, "Removing playback inputs.");
            // clean playback input list
            List<string> keys = new List<string>(m_PlaybackInputList.Keys);
            // Iterates a copy of the keys because removing entries from the SortedList while
            // enumerating its own Keys would throw.
            keys.ForEach(input =>
            {
                var service = m_PlaybackInputList[input];
                m_PlaybackInputList.Remove(input);
                // The entry is removed before disposal, and a null value is tolerated.
                service?.Dispose();
            });

            // Tell anyone looking that our list has been updated
            var args = new EventManagerArgs("VideoPlaybackService");
            // Listeners are notified once after all inputs are removed, so they see the list as
            // empty.
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);

            m_Logger.Log(TraceModule.VideoPlaybackService, TraceLevel.Debug, "Cleaning playback video sources.");

            // Clear the list of video playback sources
            foreach (var vpsInstances in m_PlaybackSources.Values)
            {
                foreach (var vps in vpsInstances)
                {
                    vps.Dispose();
                }
            }
            lock (m_LockVPS)
            {
                m_PlaybackSources.Values.ToList().ForEach(vpsList => vpsList.ForEach(vps => vps.Dispose()));
            }
            // After this the map is empty; a later RequestVideoPlaybackSource creates an empty
            // list for its board and returns null.
            m_PlaybackSources.Clear();
        }

        /// <summary>
        /// Adds a video playback source to the main board
        /// </summary>
        public void AddVideoPlaybackSource(IVideoPlaybackSource source)
        {
            // Board 0 is the main board.
            AddVideoPlaybackSource(0, source);
        }

        /// <summary>
        /// Adds a video playback source to the specified board
        /// </summary>
        public void AddVideoPlaybackSource(int boardId, IVideoPlaybackSource source)
        {
            // The board's list is created if missing; the same source added twice appears twice in
            // the list.
            lock (m_LockVPS)
            {
                GetVideoPlaybackSourcesList(boardId).Add(source);
            }
        }

        public override bool Validate()
        {
            // Always reports the configuration as valid.
            return true;
        }

        #region Public Functions - Configuration
        /// <summary>
        /// The 1 to 200 range is declared through the Property attribute; each get converts the
        /// stored configuration value to uint, and a set only writes configuration, leaving the
        /// Initialize snapshot unchanged.
        /// </summary>
        [Property(MinValue = 1, MaxValue = 200)]
        public uint MaxConcurrentConnections
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["MaxConcurrentConnections"]);
            }
            set
            {
                m_Configuration["MaxConcurrentConnections"] = value;
            }
        }
        #endregion Public Functions - Configuration

        #region Public Functions
        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public IVideoPlaybackInput GetVideoPlaybackInput(string name)
        {
            IVideoPlaybackInput vpi = null;
            if (m_PlaybackInputList.ContainsKey(name))
            {
                vpi = m_PlaybackInputList[name];
            }
            return vpi;
        }

        /// <summary>
        /// Api for REST properties, get property
        /// </summary>
        /// <param name="propertyName">property name to get</param>
        /// <param name="alternatePropertyName">alternate property name, prefixed with the instance name</param>
        /// <param name="instance">instance</param>
        /// <returns>Property information</returns>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            // The instance name is the text before the first '.' of alternatePropertyName, so
            // "videoplayback1.Enabled" gives "videoplayback1". The property is looked up on that
            // input's runtime type and the same input object is returned as instance. Without a
            // '.' Substring throws, and an unknown name makes the indexer throw
            // KeyNotFoundException.
            PropertyInfo p = null;
            instance = null;
            string instanceName = alternatePropertyName.Substring(0, alternatePropertyName.IndexOf('.'));
            if (instanceName != null)
            {
                p = m_PlaybackInputList[instanceName].GetType().GetProperty(propertyName);
                instance = GetVideoPlaybackInput(instanceName);
            }
            return p;
        }

        /// <summary>
        /// Returns the instance list name of a specified component
        /// </summary>
        /// <param name="componentName">component name</param>
        /// <returns>String Array containing the list</returns>
        public override string[] GetInstanceNames(string componentName)
        {
            // Only a default branch exists, so every component name gets the same list of
            // registered input keys.
            string[] instances = null;
            switch (componentName)
            {
                default:
                    // Locks on the list object itself to snapshot its keys into the array.
                    lock (m_PlaybackInputList)
                    {
                        instances = new string[m_PlaybackInputList.Count];
                        int instanceIndex = 0;
                        foreach (var key in m_PlaybackInputList.Keys)
                        {
                            instances[instanceIndex++] = key;
                        }
                    }
                    break;
            }
            return instances;
        }

        public IEnumerable<IVideoPlaybackInput> GetVideoPlaybackInputs(int boardId)
        {
            // ToList returns a snapshot, so later registrations do not change what the caller
            // holds.
            return m_PlaybackInputList.Values.Where(input => input.BoardId == boardId).ToList();
        }

        /// <summary>
        /// Returns null when the board has no pool, its pool is empty, or no source has the given
        /// video stream id.
        /// </summary>
        public IVideoPlaybackSource GetVideoPlaybackSource(int boardId, uint videoStreamId)
        {
            List<IVideoPlaybackSource> vpsInstances = null;
            IVideoPlaybackSource vpsInstance = null;

            lock (m_LockVPS)
            {
                if (m_PlaybackSources.TryGetValue(boardId, out vpsInstances) && (vpsInstances.Count > 0))
                {
                    vpsInstance = vpsInstances.FirstOrDefault(vps => vps.VideoStreamManagerStreamId == videoStreamId);
                }
            }

            return vpsInstance;
        }

        /// <summary>
        /// Called by a playback input object when media is playing
        /// </summary>
        public IVideoPlaybackSource RequestVideoPlaybackSource(IVideoPlaybackInput input)
        {
            IVideoPlaybackSource vpsInstance = null;

            // The board is derived from the input's component name, so inputs on other boards draw
            // from other pools.
            int boardId = Framework.Core.ServiceManager.GetBoardIdFromComponentName(input.Input);

            lock (m_LockVPS)
            {
                // An unknown board gets a new empty pool here, so the request returns null.
                var instances = GetVideoPlaybackSourcesList(boardId);

                // The first pass takes a suspend-capable source that is in Suspend, or a
                // non-capable one with no current input. The second pass takes a suspend-capable
                // source in Stop. With one suspended and one stopped capable source, the suspended
                // one is chosen first.
                vpsInstance = instances.FirstOrDefault(vps => (vps.IsSuspendResumeSupported == true ? vps.StreamingState == StreamingState.Suspend : vps.CurrentInput == null));

                if (vpsInstance == null)
                {
                    vpsInstance = instances.FirstOrDefault(vps => (vps.IsSuspendResumeSupported == true ? vps.StreamingState == StreamingState.Stop : vps.CurrentInput == null));
                }
                m_Logger.Log(TraceModule.VideoPlaybackService, TraceLevel.Verbose, $"PlaybackService - PLAYBACK SOURCE ALLOCATED.  Board ID: {boardId}, StreamId: {vpsInstance?.VideoStreamManagerStreamId}, IsSuspended: {vpsInstance?.StreamingState == StreamingState.Suspend}.");
                // Only an empty slot gets the new input; a suspended source that still holds its
                // previous input keeps it. When every source is busy, null is returned and nothing
                // changes.
                if (vpsInstance != null && vpsInstance.CurrentInput == null)
                {
                    vpsInstance.CurrentInput = input;
                }
            }

            return vpsInstance;
        }

        /// <summary>
        /// Called by a playback input object when media is stop playing
        /// </summary>
        public void ReleasePlaybackSource(IVideoPlaybackSource source)
        {
            lock (m_LockVPS)
            {
                // A null source is ignored.
                if (source == null)
                {
                    return;
                }
                // The board id defaults to 0 when the source has no current input; it is used only
                // for logging.
                int boardId = 0;
                if (source.CurrentInput != null)
                {
                    boardId = Framework.Core.ServiceManager.GetBoardIdFromComponentName(source.CurrentInput.Input);
                }
                lock (m_LockVPS)
                {
                    lock (m_LockVPS)
                    {
                        var instances = GetVideoPlaybackSourcesList(boardId);
                    }
                    // Suspend-capable sources keep their CurrentInput and enter Suspend, which
                    // makes them first-pass candidates for the next request. Other sources are
                    // stopped and cleared so any input can take them.
                    if (source.IsSuspendResumeSupported)
                    {
                        source.StreamingState = StreamingState.Suspend;
                    }
                    else
                    {
                        source.StreamingState = StreamingState.Stop;
                        source.CurrentInput = null;
                    }

                    m_Logger.Log(TraceModule.VideoPlaybackService, TraceLevel.Debug, $"PlaybackService - PLAYBACK SOURCE RELEASED.  Board ID: {boardId}, StreamId: {source.VideoStreamManagerStreamId}, IsSuspended: {source?.StreamingState == StreamingState.Suspend}.");
                }
            }
        }

        /// <summary>
        /// Register a video playback input service
        /// </summary>
        public string RegisterVideoPlaybackInput(IVideoPlaybackInput input)
        {
            // Returns the key in every case, but the list changes and the event fires only when
            // the key is new; for an existing key the passed input is not stored.
            var key = GenerateInputKey(input.Unit, input.Input);
            if (!m_PlaybackInputList.ContainsKey(key))
            {
                m_PlaybackInputList.Add(key, input);
                // Tell anyone looking that our list has been updated
                var args = new EventManagerArgs("VideoPlaybackService");
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }
            return key;
        }

        /// <summary>
        /// Unregister a video playback input service
        /// </summary>
        public void UnregisterVideoPlaybackInput(string key)
        {
            // Unknown keys are ignored; subscribers are notified before the removed input is
            // disposed.
            if (m_PlaybackInputList.ContainsKey(key))
            {
                var playbackInput = m_PlaybackInputList[key];
                m_PlaybackInputList.Remove(key);
                // Tell anyone looking that our list has been updated
                var args = new EventManagerArgs("VideoPlaybackService");
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
                playbackInput?.Dispose();
            }
        }

        /// <summary>
        /// Called by a recorder archive manager when that archive manager is removed
        /// </summary>
        public void UnregisterVideoPlaybackSources(int boardId)
        {
            // Disposes every source of the board and drops its list; an unknown board id does
            // nothing.
            lock (m_LockVPS)
            {
                List<IVideoPlaybackSource> vpsInstances = null;
                if (m_PlaybackSources.TryGetValue(boardId, out vpsInstances))
                {
                    vpsInstances.ForEach(vps => vps.Dispose());
                    m_PlaybackSources.Remove(boardId);
                }
            }
        }
        #endregion Public Functions

        #region Event Management

        /// <summary>
        /// The event arguments are expected to carry "unit", "input" and "action" entries.
        /// </summary>
        [EventSubscriber("System/VideoArchiveInputUpdated")]
        public void OnVideoArchiveInputUpdated(object sender, string topicName, EventArgs e)
        {
            try
            {
                var args = e as EventManagerArgs;
                this.UpdatePlaybackInput(args["unit"] as string, args["input"] as string, args["action"] as string);
            }
            catch
            {
                // Any failure is rethrown as a generic exception without the original one
                // attached.
                throw new Exception("Unhandled exception while processing OnVideoArchiveInputUpdated event.");
            }
        }

        #endregion Event Management

        #region Private Functions
        private void UpdatePlaybackInput(string unit, string input, string action)
        {
            // Archive input names map to playback names, so "videoinput1" becomes
            // "videoplayback1"; a null input throws here and surfaces through the caller's catch.
            input = input.Replace("videoinput", "videoplayback");
            // Only "added" and "removed" act; any other action is ignored.
            if (action == "added")
            {
                // Create a VPI
                RegisterVideoPlaybackInput(new VideoPlaybackInput(unit, input));
            }
            if (action == "removed")
            {
                // Remove the VPI
                UnregisterVideoPlaybackInput(GenerateInputKey(unit, input));
            }
        }

        /// <summary>
        /// Monitor locks are reentrant, so callers that already hold m_LockVPS can call this
        /// without deadlock.
        /// </summary>
        private List<IVideoPlaybackSource> GetVideoPlaybackSourcesList(int boardId)
        {
            List<IVideoPlaybackSource> vpsInstances = null;
            lock (m_LockVPS)
            {
                if (!m_PlaybackSources.TryGetValue(boardId, out vpsInstances))
                {
                    vpsInstances = new List<IVideoPlaybackSource>();
                    m_PlaybackSources[boardId] = vpsInstances;
                }
            }
            return vpsInstances;
        }

        /// <summary>
        /// The main board's serial is read on every call, and the unit is compared to it ignoring
        /// case.
        /// </summary>
        private static string GenerateInputKey(string unit, string input)
        {
            BoardInfoString mainSerial = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.Mainboard, ref mainSerial);

            string name;

            // A unit that differs from the main serial is appended: input "videoplayback1" with
            // unit "X" gives "videoplayback1:0:X", and "videoplayback1:2" gives
            // "videoplayback1:2:X". An empty unit or the main serial yields the bare input name.
            if (!String.IsNullOrEmpty(unit) && (String.Compare(unit, (string)mainSerial, true) != 0))
            {
                // Key format depends on whether we pass the index or not.
                name = input.Contains(":") ? String.Format("{0}:{1}", input, unit) : String.Format("{0}:0:{1}", input, unit);
            }
            else
            {
                name = input;
            }
            return name;
        }
        #endregion Private Functions

        /// <summary>
        /// Statistics
        /// </summary>
        [Statistic("video.playback", true)]
        private List<StatisticElement> VideoPlaybackServiceStatistics
        {
            get
            {
                // Both elements share one collector delegate, which tells them apart by element
                // name.
                List<StatisticElement> statisticsList = new List<StatisticElement>();
                var dataCollector = new StatisticDataCollectorDelegate(StatisticDataCollector);
                statisticsList.Add(new StatisticElement("video.playback/storage.current.MB", dataCollector));
                statisticsList.Add(new StatisticElement("video.playback/storage.maximum.MB", dataCollector));

                return statisticsList;
            }
        }

        private object StatisticDataCollector(StatisticElement element)
        {
            switch (element.Name)
            {
                // Current storage is always 0, maximum is "Unspecified", and an unknown name gets
                // an empty string.
                case "video.playback/storage.current.MB":
                    return 0;
                case "video.playback/storage.maximum.MB":
                    return "Unspecified";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the same two handlers that carry EventSubscriber attributes, with the same
        /// topics.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var subscribers = new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChanged),
                new EventSubscriberAttribute("System/VideoArchiveInputUpdated", OnVideoArchiveInputUpdated)
            };

            return subscribers.GetEnumerator();
        }

        /// <summary>
        /// The lambda defers reading VideoPlaybackServiceStatistics, so the element list is rebuilt
        /// each time the provider is queried.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            // Build list of all exposed statistics
            var attributes = new List<StatisticAttribute>()
            {
                new StatisticAttribute("video.playback", true, () => VideoPlaybackServiceStatistics)
            };

            return attributes.GetEnumerator();
        }

    }
}
