/*
 * Mirrors a gateway's clip archive into the framework's video archive lookups. Start registers
 * this object as an event time range builder and as an archive index search, then starts a
 * background thread. Every 10 minutes, checked every 5 seconds, that thread asks the gateway
 * client for the clip info of each registered source and merges each answer into a
 * GatewayArchiveCache. BuildEventVideoTimeRange and QueryVideoForInputs answer only from that
 * cache, never from the gateway directly. Source ids live in a list guarded by m_LockObject, and
 * the sync thread copies that list before making any network call.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.BranoZo.Client;
using Ion.Services.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ion.BranoZo.Protocol
{
    internal class GatewayArchive: IEventVideoTimeRangeBuilder, IVideoArchiveIndexSearch
    {
        /// <summary>
        /// Timeout of each wait in the sync loop, in seconds. The loop wakes this often to see
        /// whether Stop has signalled and whether a refresh is due.
        /// </summary>
        private const int c_ArchiveSyncResetPeriodSeconds = 5;
        /// <summary>
        /// Minimum time between two complete refresh passes over all sources.
        /// </summary>
        private const int c_SyncRefreshPeriodMinutes = 10;
        private readonly BranoZoGatewayClient m_Client;
        /// <summary>
        /// Keyed by IVideoInput.ToString(). Read and written only while m_LockObject is held.
        /// </summary>
        private readonly List<string> m_VideoInputIds = new List<string>();
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Set by Stop to end the sync loop, and reset by Start before a new thread is created.
        /// </summary>
        private readonly ManualResetEvent m_ArchiveSyncResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// -1 means no sync thread is running. Start creates a thread only while the value is -1,
        /// so calling Start again does not start a second one.
        /// </summary>
        private int m_ArchiveSyncThreadId = -1;
        private readonly GatewayArchiveCache m_Cache = new GatewayArchiveCache();
        /// <summary>
        /// Lowercased serial number, appended to source ids to build the recording tokens handed
        /// out by this class.
        /// </summary>
        private readonly string m_SerialNumber = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescriptionValue("system.serialnum", false, false)).ToLower();
        private readonly ILogger m_Logger = IonLogger.GetInstance();

        public GatewayArchive(BranoZoGatewayClient client)
        {
            m_Client = client;
        }

        /// <summary>
        /// Inputs are identified by their string form, so registering the same id twice leaves a
        /// single entry.
        /// </summary>
        public void RegisterVideoSource(IVideoInput videoInput)
        {
            lock (m_LockObject)
            {
                var id = videoInput.ToString();
                if (!m_VideoInputIds.Contains(id))
                {
                    m_VideoInputIds.Add(id);
                }
            }
        }

        /// <summary>
        /// Unregistering an id that is not in the list does nothing. The sync thread works from its
        /// own copy, so a removal takes effect at the next refresh pass.
        /// </summary>
        public void UnregisterVideoSource(IVideoInput videoInput)
        {
            lock (m_LockObject)
            {
                var id = videoInput.ToString();
                if (m_VideoInputIds.Contains(id))
                {
                    m_VideoInputIds.Remove(id);
                }
            }
        }

        /// <summary>
        /// Framework registration runs on every call to Start. The sync thread is created only when
        /// none is running.
        /// </summary>
        public void Start()
        {
            lock (m_LockObject)
            {
                VideoClipRangeBuilder.RegisterEventVideoTimeRangeBuilder(this);
                VideoArchiveIndex.RegisterArchiveIndexSearch(this);
                if (m_ArchiveSyncThreadId == -1)
                {
                    m_ArchiveSyncResetEvent.Reset();
                    m_ArchiveSyncThreadId = ThreadManager.GetInstance().CreateThread("ArchiveSync", ArchiveSyncThread, true, null);
                }
            }
        }

        /// <summary>
        /// Setting the event makes WaitOne return true, so the loop exits. StopThread is then given
        /// a timeout of 2000, and the id is cleared so a later Start can create a new thread.
        /// </summary>
        public void Stop()
        {
            if (m_ArchiveSyncThreadId != -1)
            {
                m_ArchiveSyncResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_ArchiveSyncThreadId, 2000);
                m_ArchiveSyncThreadId = -1;
            }
        }

        private void ArchiveSyncThread()
        {
            // MinValue makes the first due check pass, so the first refresh runs after the first
            // 5-second wait.
            var lastSync = DateTime.MinValue;

            // WaitOne returns false on timeout, which runs the body, and returns true once Stop
            // has set the event, which ends the loop.
            while (!m_ArchiveSyncResetEvent.WaitOne(TimeSpan.FromSeconds(c_ArchiveSyncResetPeriodSeconds)))
            {
                try
                {
                    // Example: after a pass at 12:00:00, wake-ups at 12:00:05 and later are
                    // skipped until the difference reaches 10 minutes.
                    if (DateTime.UtcNow.Subtract(lastSync).TotalMinutes >= c_SyncRefreshPeriodMinutes)
                    {
                        List<string> copy = null;
                        lock (m_LockObject)
                        {
                            // The snapshot lets the gateway calls below run without holding the
                            // lock, so Register and Unregister are not blocked by the network.
                            copy = new List<string>(m_VideoInputIds);
                        }
                        foreach (var sourceId in copy)
                        {
                            RemoteMediaArchive rma = null;
                            // When the cache already holds ranges for this source, only recent
                            // clips are requested.
                            var cachedTimerange = m_Cache.GetLastestClipTimeRange(sourceId);
                            if (cachedTimerange != null)
                            {
                                // Starts one second before the newest cached range, so that range
                                // is fetched again and UpdateCache can extend it. Example: a last
                                // range starting at 10:00:00 gives a query from 09:59:59 up to
                                // now.
                                rma = m_Client.ClipInfo(sourceId, cachedTimerange.StartTimeUtc.Value.AddSeconds(-1), DateTime.UtcNow);
                            }
                            else
                            {
                                // With nothing cached, the whole history up to now is requested.
                                rma = m_Client.ClipInfo(sourceId, DateTime.MinValue, DateTime.UtcNow);
                            }

                            // A null answer leaves the cache for this source untouched.
                            if (rma != null)
                            {
                                m_Cache.UpdateCache(sourceId, rma);
                            }
                        }
                        // Recorded only after every source has been processed. An exception from
                        // any source skips this line and is swallowed, so another full pass is
                        // attempted at the next 5-second wake-up.
                        lastSync = DateTime.UtcNow;
                    }
                }
                catch
                {
                }
            }

            // Clears the id when the loop ends, so Start can create a fresh thread.
            m_ArchiveSyncThreadId = -1;
        }

        /// <summary>
        /// Adds one dictionary entry per source that has cached ranges lying fully inside the
        /// window, and replaces any entry already stored under the same key. Missing bounds become
        /// MinValue and MaxValue, which makes the window unbounded. Without desiredSource, the
        /// sources are all property instances named with the "videoinput_" prefix.
        /// </summary>
        public void BuildEventVideoTimeRange(IDictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
        {
            if (m_Cache != null)
            {
                List<string> sourceIds;
                if(desiredSource != null)
                {
                    sourceIds = new List<string>() { desiredSource };
                }
                else
                {
                    sourceIds = ServiceManager.GetInstance().GetPropertyInstanceNames("videoinput_", true, true);
                }

                var targetStart = DateTime.MinValue;
                var targetEnd = DateTime.MaxValue;
                if (inputStartPoint.HasValue)
                {
                    targetStart = inputStartPoint.Value;
                }
                if (inputEndPoint.HasValue)
                {
                    targetEnd = inputEndPoint.Value;
                }

                foreach (var sourceId in sourceIds)
                {
                    var timeRanges = m_Cache.GetTimeRanges(sourceId, targetStart, targetEnd);
                    if (timeRanges != null && timeRanges.Count > 0)
                    {
                        // Example: source "cam1" with serial "sn01" gives the key "cam1:sn01", the
                        // same form that QueryVideoForInputs returns.
                        var sourceRecToken = $"{sourceId}:{m_SerialNumber}";

                        var evtrList = new List<VideoClipRangeBuilder.EventVideoTimeRange>();
                        // The entry is stored before ranges are filtered, so a source whose ranges
                        // all lack a video track still gets an empty list.
                        eventVideoTimeRanges[sourceRecToken] = evtrList;

                        timeRanges.ForEach(t =>
                        {
                            // A range without a video track has no track to report and is left out.
                            if (t.Details?.VideoTrack == null)
                            {
                                return;
                            }

                            var evtr = new VideoClipRangeBuilder.EventVideoTimeRange();
                            // Appending the start ticks makes each range's token unique within a
                            // source, as long as the ranges start at different times.
                            evtr.RecordingToken = $"{sourceRecToken}:{t.StartTimeUtc.Value.Ticks}";
                            evtr.StartEventResult = new VideoClipRangeBuilder.FindEventResult()
                            {
                                RecordingToken = evtr.RecordingToken,
                                TrackToken = sourceId,
                                StartStateEvent = true,
                                Time = t.StartTimeUtc.Value
                            };

                            evtr.EndEventResult = new VideoClipRangeBuilder.FindEventResult()
                            {
                                RecordingToken = evtr.RecordingToken,
                                TrackToken = sourceId,
                                StartStateEvent = true,
                                Time = t.EndTimeUtc.Value
                            };

                            uint videoHeight = 0;
                            uint videoWidth = 0;

                            // Width and height are filled through the ref arguments from the
                            // track's resolution string.
                            VideoHelper.GetNumericResolution(t.Details.VideoTrack.Resolution, "NTSC", ref videoWidth, ref videoHeight);

                            // Bitrate is divided by 1000, so 4000000 becomes 4000. Any encoding
                            // other than exactly "h265" is reported as H264.
                            evtr.VideoTrackAttribute = new VideoClipRangeBuilder.TrackAttributes()
                            {
                                TrackInformation = new VideoClipRangeBuilder.TrackInformation()
                                {
                                    DataFrom = t.StartTimeUtc.Value,
                                    Description = string.Empty,
                                    TrackToken = t.Details.VideoTrack.ProfileId,
                                    TrackType = VideoClipRangeBuilder.TrackType.Video
                                },
                                VideoAttributes = new VideoClipRangeBuilder.VideoAttributes()
                                {
                                    Bitrate = t.Details.VideoTrack.Bitrate / 1000,
                                    BitrateSpecified = true,
                                    Encoding = t.Details.VideoTrack.Encoding == "h265" ? VideoClipRangeBuilder.VideoEncoding.H265 : VideoClipRangeBuilder.VideoEncoding.H264,
                                    Framerate = t.Details.VideoTrack.Framerate,
                                    Height = (int)videoHeight,
                                    Width = (int)videoWidth
                                }
                            };

                            // The track's data range ends where the range's end event is.
                            if (evtr.VideoTrackAttribute != null && evtr.VideoTrackAttribute.TrackInformation != null)
                            {
                                evtr.VideoTrackAttribute.TrackInformation.DataTo = evtr.EndEventResult.Time;
                            }

                            if (evtr.AudioTrackAttribute != null && evtr.AudioTrackAttribute.TrackInformation != null)
                            {
                                evtr.AudioTrackAttribute.TrackInformation.DataTo = evtr.EndEventResult.Time;
                            }

                            evtrList.Add(evtr);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// This class serves only QueryVideoForInputs from the index search interface. The other
        /// three queries throw on every call.
        /// </summary>
        public List<IArchiveEntry> QueryForEntries(string filter1, string filter2, DateTime startDate, DateTime endDate, bool includeFilePath)
        {
            throw new Exception("Invalid call to QueryForEntries");
        }

        public List<IArchiveEntry> QueryForOldestEntries(string filter1, string filter2, bool allowLocked, bool includeFilePath, bool mustIncludeAudio = false)
        {
            throw new Exception("Invalid call to QueryForOldestEntries");
        }

        public List<VideoTimeRange> QueryNewestVideoTimeRangeForInput(string unitWildcard, string inputWildcard, bool includeFilePath)
        {
            throw new Exception("Invalid call to QueryNewestVideoTimeRangeForInput");
        }

        public List<string> QueryVideoForInputs()
        {
            // Returns every cached source as "sourceId:serial", matching the keys written by
            // BuildEventVideoTimeRange.
            return m_Cache.GetVideoSourceIds().Select(x => $"{x}:{m_SerialNumber}").ToList();
        }
    }
}
