/*
 * Keeps an in-memory index of a device's remote cloud recordings and serves it to the framework's
 * clip-range and archive-index registries. Video inputs are registered under their ToString key.
 * Start hooks this object into both registries and launches a background thread that does a full
 * fetch for every registered input at most every five minutes. BuildEventVideoTimeRange first does
 * an incremental fetch per source, then turns the cached time ranges into event video time ranges
 * keyed by source id plus serial number. An archive-updated event for this organization and device
 * triggers an incremental fetch of the matching input. m_LockObject guards the input dictionaries,
 * and remote fetches run outside it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Ion.Framework;
using Ion.Cloud.Client;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Cloud;
using Ion.Services.Devices.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.BranoZo.Client.Protocol
{
	internal class BranoZoArchive : ApiObject, IDeviceArchive, IEventVideoTimeRangeBuilder, IVideoArchiveIndexSearch 
	{
        /// <summary>
        /// How long the sync thread waits for the stop signal before each pass, so Stop is noticed
        /// within about two seconds.
        /// </summary>
        private const int c_ArchiveSyncResetPeriodSeconds = 2;
        /// <summary>
        /// Minimum gap between two full syncs. The thread checks it on every two-second wake-up.
        /// </summary>
        private const int c_SyncRefreshPeriodMinutes = 5;

        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly IBranoZoDeviceClientHelper m_Client;
        private readonly BranoZoArchiveCache m_Cache;
        private readonly IBranoZoDevice m_Device;
        private readonly string m_SerialNumber;
        private bool m_Disposed;

        #region Private members
        /// <summary>
        /// Keyed by IVideoInput.ToString(). The same keys are passed to SyncCache and used as cache
        /// source ids.
        /// </summary>
        private readonly Dictionary<string, IVideoInput> m_VideoInputs = new Dictionary<string, IVideoInput>();
        private readonly Dictionary<string, bool> m_FirstSync = new Dictionary<string, bool>();
        private readonly object m_LockObject = new object();

        /// <summary>
        /// -1 means no sync thread is running. Start and Stop test it, and the thread resets it
        /// when it exits.
        /// </summary>
        private int m_ArchiveSyncThreadId = -1;
        /// <summary>
        /// Set only by Stop; it ends the sync thread's wait loop.
        /// </summary>
        private readonly ManualResetEvent m_ArchiveSyncResetEvent = new ManualResetEvent(false);
        #endregion

        public BranoZoArchive(IBranoZoDeviceClientHelper deviceClient, string componentName, IBranoZoDevice device)
            : base(device.DeviceActivationInfo.BaseDeviceId, componentName, true)
        {
            // Lower-cased once here, so every recording token and source id built from it uses
            // lower case.
            m_SerialNumber = device.SerialNumber.ToLower();
            m_Client = deviceClient;
            m_Device = device;
            m_Cache = new BranoZoArchiveCache(m_Client.DeviceDataPath);

            //Double registration so events come through api based and normal based subscribers.
            AddEventSubscriber("Device/BranoZoDeviceArchiveUpdated", OnBranoZoDeviceArchiveUpdated);
            // This registration is undone in Dispose(true).
            EventManager.GetInstance().Register(this);
        }

        public void RegisterVideoSource(IVideoInput videoInput)
        {
            lock (m_LockObject)
            {
                // A second registration with an equal ToString key is ignored, so the first
                // instance stays in use.
                var sourceId = videoInput.ToString();
                if (!m_VideoInputs.ContainsKey(sourceId))
                {
                    m_VideoInputs[sourceId] = videoInput;
                    m_FirstSync[sourceId] = true;
                }
            }
        }

        public void UnregisterVideoSource(IVideoInput videoInput)
        {
            lock (m_LockObject)
            {
                var sourceId = videoInput.ToString();
                // Unregistering an unknown input does nothing.
                if (m_VideoInputs.ContainsKey(sourceId))
                {
                    m_VideoInputs.Remove(sourceId);
                    m_FirstSync.Remove(sourceId);
                }
            }
        }

        public void Start()
        {
            lock (m_LockObject)
            {
                // Registering with both registries happens on every call, while the thread below
                // starts only once.
                VideoClipRangeBuilder.RegisterEventVideoTimeRangeBuilder(this);
                VideoArchiveIndex.RegisterArchiveIndexSearch(this);

                // Guards against a second sync thread when Start is called again while one is
                // running.
                if (m_ArchiveSyncThreadId == -1)
                {
                    // Clears a signal left by an earlier Stop; otherwise the new thread would see
                    // it and exit on its first wait.
                    m_ArchiveSyncResetEvent.Reset();
                    m_ArchiveSyncThreadId = ThreadManager.GetInstance().CreateThread("ArchiveSync", ArchiveSyncThread, true, null);
                }
            }
        }

        public void Stop()
        {
            if (m_ArchiveSyncThreadId != -1)
            {
                // Wakes the thread from its wait, so the loop ends without waiting out the
                // two-second period.
                m_ArchiveSyncResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_ArchiveSyncThreadId, 2000);
                // Cleared here as well as by the thread itself, so a later Start can create a new
                // thread.
                m_ArchiveSyncThreadId = -1;
            }

            VideoClipRangeBuilder.UnregisterEventVideoTimeRangeBuilder(this);
            VideoArchiveIndex.UnregisterArchiveIndexSearch(this);
        }

        private void ArchiveSyncThread()
        {
            // Starting at MinValue makes the first pass, two seconds after start, do a full sync
            // at once.
            DateTime lastSuccessSync = DateTime.MinValue;

            // WaitOne returns true only when Stop sets the event, which ends the loop. A timeout
            // returns false and runs one pass.
            while (!m_ArchiveSyncResetEvent.WaitOne(TimeSpan.FromSeconds(c_ArchiveSyncResetPeriodSeconds)))
            {
                try
                {
                    // SyncCache catches its own errors, so this timestamp advances even when
                    // fetches failed. Failed inputs are retried only after another five minutes.
                    if (DateTime.UtcNow.Subtract(lastSuccessSync).TotalMinutes >= c_SyncRefreshPeriodMinutes)
                    {
                        List<string> videoInputList = null;
                        lock (m_LockObject)
                        {
                            // A snapshot of the keys, so the slow remote fetches run without
                            // holding the lock and registrations aren't blocked meanwhile.
                            videoInputList = new List<string>(m_VideoInputs.Keys);
                        }

                        foreach (var input in videoInputList)
                        {
                            SyncCache(input);
                        }

                        lastSuccessSync = DateTime.UtcNow;
                        m_Logger.Log(TraceModule.TRC_MEDIA, TraceLevel.TRACE_DATA, string.Format("Last sync of the remote media archive: {0:MM-ddTHH:mm:ss.fffZ}", lastSuccessSync));
                    }
                }
                catch { /* Trying and trying, so why be noisy about error here? */  }
            }
            m_ArchiveSyncThreadId = -1;
        }

        #region IApiObject Implementation
        public override int BoardId
        {
            // Falls back to 0 when there is no device.
            get { return m_Device?.Id ?? 0; }
        }
        #endregion

        #region IEventVideoTimeRangeBulder implementation
        /// <summary>
        /// Construct the event time range dictionary.
        /// </summary>
        /// <param name="eventVideoTimeRanges">Event video time ranges.</param>
        /// <param name="inputStartPoint">Input start point.</param>
        /// <param name="inputEndPoint">Input end point.</param>
        public void BuildEventVideoTimeRange(IDictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
        {
            if (m_Cache != null)
            {
                List<string> videoSourceIdList = null;
                lock (m_LockObject)
                {
                    // A named source that isn't registered returns without touching the
                    // dictionary. With no name, every board-listed "videoinput_" instance is used,
                    // whether registered or not.
                    if (desiredSource != null)
                    {
                        if (!m_VideoInputs.ContainsKey(desiredSource))
                            return;
                        else
                            videoSourceIdList = new List<string>() { desiredSource };
                    }
                    else
                        videoSourceIdList = ServiceManager.GetInstance().GetPropertyInstanceNamesByBoard(BoardId, "videoinput_", true, true, false);
                }

                // Incremental sync: each source is fetched only from just after its last cached
                // range, or from the beginning if nothing is cached yet.
                videoSourceIdList.ForEach((x) => { SyncCache(x, false); }); //Preload any sources we do not have a cached info for already as well as refresh old sources

                // Missing bounds become the widest possible range, so all cached ranges qualify.
                var startPoint = DateTime.MinValue;
                var endPoint = DateTime.MaxValue;
                if (inputStartPoint.HasValue)
                    startPoint = inputStartPoint.Value;
                if (inputEndPoint.HasValue)
                    endPoint = inputEndPoint.Value;

                foreach (var videoSourceId in videoSourceIdList)
                {
                    // Only ranges lying fully inside the bounds are returned; one that crosses
                    // either bound is dropped.
                    var infoList = m_Cache.GetTimeRanges(videoSourceId, startPoint, endPoint);
                    if (infoList?.Count > 0)
                    {
                        var streamName = videoSourceId;
                        // For example, source "videoinput_1:7" with serial "ab12" gives the key
                        // "videoinput_1:7:ab12", the same form that QueryVideoForInputs returns.
                        var srcRecToken = videoSourceId + ":" + m_SerialNumber;
                        var sourceIdTok = videoSourceId.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);

                        var evtrList = new List<VideoClipRangeBuilder.EventVideoTimeRange>();
                        // Replaces any earlier list under this key. Sources without ranges leave
                        // the dictionary untouched.
                        eventVideoTimeRanges[srcRecToken] = evtrList;
                        infoList.ForEach(t => {
                            // A range without a video track has no track to report and is left out.
                            if (t.Details?.VideoTrack == null)
                                return;
                            var evtr = new VideoClipRangeBuilder.EventVideoTimeRange();
                            // Appending the start time's ticks gives each range of a source its
                            // own token.
                            evtr.RecordingToken = string.Format("{0}:{1}", srcRecToken, t.StartTimeUtc.Value.Ticks);

                            evtr.StartEventResult = new VideoClipRangeBuilder.FindEventResult
                            {
                                RecordingToken = evtr.RecordingToken,
                                TrackToken = streamName,
                                StartStateEvent = true,
                                Time = t.StartTimeUtc.Value
                            };

                            evtr.EndEventResult = new VideoClipRangeBuilder.FindEventResult
                            {
                                RecordingToken = evtr.RecordingToken,
                                TrackToken = streamName,
                                StartStateEvent = true,
                                Time = t.EndTimeUtc.Value
                            };

                            uint videoHeight = 0;
                            uint videoWidth = 0;
                            // Turns the resolution text into numeric width and height. Both stay 0
                            // if nothing is written to them.
                            VideoHelper.GetNumericResolution(t.Details.VideoTrack.Resolution, "NTSC", ref videoWidth, ref videoHeight);

                            // The track token is the profile id, which UpdateCache fills with a
                            // default when the remote data has none.
                            evtr.VideoTrackAttribute = new VideoClipRangeBuilder.TrackAttributes
                            {
                                TrackInformation = new VideoClipRangeBuilder.TrackInformation
                                {
                                    DataFrom = t.StartTimeUtc.Value,
                                    Description = String.Empty,
                                    TrackToken = t.Details.VideoTrack.ProfileId,
                                    TrackType = VideoClipRangeBuilder.TrackType.Video
                                },
                                VideoAttributes = new VideoClipRangeBuilder.VideoAttributes
                                {
                                    Bitrate = t.Details.VideoTrack.Bitrate / 1000,
                                    BitrateSpecified = true,
                                    Encoding = t.Details.VideoTrack.Encoding == "h265" ? VideoClipRangeBuilder.VideoEncoding.H265 : VideoClipRangeBuilder.VideoEncoding.H264,
                                    Framerate = t.Details.VideoTrack.Framerate,
                                    Height = (int)videoHeight,
                                    Width = (int)videoWidth
                                }
                            };

                            // Closes the track's data span at the range's end time.
                            if (evtr.VideoTrackAttribute != null && evtr.VideoTrackAttribute.TrackInformation != null)
                                evtr.VideoTrackAttribute.TrackInformation.DataTo = evtr.EndEventResult.Time;

                            if (evtr.AudioTrackAttribute != null && evtr.AudioTrackAttribute.TrackInformation != null)
                                evtr.AudioTrackAttribute.TrackInformation.DataTo = evtr.EndEventResult.Time;

                            evtrList.Add(evtr);
                        });
                    }
                }
            }
        }
        #endregion

        #region IArchiveIndexSearch implementation
        /// <summary>
        /// Query method to get specific archive entries.
        /// </summary>
        /// <param name="filter1">Parameter is unit id wildcard (for compatibility use filter2 instead).</param>
        /// <param name="filter2">Parameter is input id wildcard.</param>
        /// <param name="startDate">Start date to limit search.</param>
        /// <param name="endDate">Upper bound for search (non-inclusive).</param>
        /// <param name="includeFilePath">Extended property paths.</param>
        public List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includeFilePath)
        {
            // These three query methods throw on every call. Only QueryVideoForInputs answers
            // index searches.
            throw new Exception("Invalid call to QueryForEntries");
        }

        /// <summary>
        /// Query method to get the oldest archive entries which aren't locked
        /// </summary>
        /// <param name="filter1">Parameter is unit id wildcard (for compatibility use filter2 instead).</param>
        /// <param name="filter2">Parameter is input id wildcard.</param>
        public List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includeFilePath, bool mustIncludeAudio = false)
        {
            throw new Exception("Invalid call to QueryForOldestEntries");
        }

        /// <summary>
        /// Get the end timestamp for the newest video.
        /// </summary>
        public List<VideoTimeRange> QueryNewestVideoTimeRangeForInput(string unitWildcard, string inputWildcard, bool includeFilePath)
        {
            throw new Exception("Invalid call to QueryNewestVideoTimeRangeForInput");
        }

        public List<string> QueryVideoForInputs()
        {
            // For example, cached id "videoinput_1:7" with serial "ab12" becomes
            // "videoinput_1:7:ab12", matching the keys that BuildEventVideoTimeRange writes.
            return m_Cache.GetVideoSourceIds().Select(x => x + ":" + m_SerialNumber).ToList();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Fetches clip info for one input and merges it into the cache. A full sync asks for
        /// everything up to now, while an incremental one starts after the newest cached range.
        /// Every failure is logged and swallowed, and the cache is left as it was.
        /// </summary>
        private void SyncCache(string inputId, bool full = true)
        {
            try
            {
                // An id that isn't registered, such as a board-listed source passed in from
                // BuildEventVideoTimeRange, is caught and logged below like any failed fetch.
                var input = m_VideoInputs[inputId] as IBranoZoVideoInput;
                DateTime startPoint = DateTime.MinValue; //For initialization start from the beginning of time.
                var endPoint = DateTime.UtcNow;

                if (!full)
                {
                    var lastClip = m_Cache.GetLastestClipTimeRange(inputId);
                    if (lastClip != null)
                        startPoint = (lastClip.EndTimeUtc?.AddMilliseconds(1)).Value;
                }

                m_Logger.Log(TraceModule.TRC_MEDIA, TraceLevel.TRACE_DATA, string.Format("Try to get remote media archive ({0}) from: {1:MM-ddTHH:mm:ss.fffZ} to: {2:MM-ddTHH:mm:ss.fffZ}", inputId, startPoint, endPoint));
                var response = m_Client.ClipInfo(input.CloudVideoSourceId, startPoint, endPoint);
                // A null response leaves the cache unchanged.
                if (response != null)
                    m_Cache.UpdateCache(inputId, response);

            }
            catch
            {
                m_Logger.Log(TraceModule.TRC_MEDIA, TraceLevel.TRACE_INFO, "Error syncking the archive cache for input: " + inputId);
            }
        }

        #endregion

        /// <summary>
        /// Handles archive-updated events. It reacts only when both the organization and the cloud
        /// device id match this device, compared without regard to case.
        /// </summary>
        public void OnBranoZoDeviceArchiveUpdated(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            var organizationId = args[EventArgsNames.Organization] as string;
            var cloudDeviceId = args[EventArgsNames.Device] as string;

            if (!String.IsNullOrEmpty(organizationId) && organizationId.Equals(m_Device.OrganizationId, StringComparison.InvariantCultureIgnoreCase)
                && !String.IsNullOrEmpty(cloudDeviceId) && cloudDeviceId.Equals(m_Device.CloudDeviceId, StringComparison.InvariantCultureIgnoreCase))
            {
                // Rebuilds the registered key from the board id and the cloud video source id. The
                // "videoinput_1:" prefix means only a registered input stored under that prefix is
                // refreshed.
                var sourceId = m_Device.BoardId + BranoZoDeviceClientHelper.GetCloudVideoSourceId(args[EventArgsNames.VideoSource] as string);
                var cachedSourceId = $"videoinput_1:{sourceId}";
                if (m_VideoInputs.TryGetValue(cachedSourceId, out IVideoInput videoInput) && videoInput is IBranoZoVideoInput)
                    SyncCache(cachedSourceId, false); 
            }
		}

        #region IDisposable Support
        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The m_Disposed flag makes repeated calls do nothing. Unregistering from EventManager
        /// happens only on an explicit Dispose, not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                if (disposing)
                {
                    EventManager.GetInstance().Unregister(this);
                }

                m_Disposed = true;
            }
        }

        ~BranoZoArchive()
        {
            Dispose(false);
        }
        #endregion
    }
}
