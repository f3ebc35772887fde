/*
 * Holds the time ranges fetched from the remote archive in memory, one entry per video source id,
 * all behind a single lock. UpdateCache fills in missing summary and profile data on incoming
 * ranges. It then appends the ranges after the cached ones or replaces the cached list. The
 * readers build their result lists inside the lock, so callers never enumerate the live list while
 * it changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Ion.BranoZo.Client.Protocol
{
    internal class BranoZoArchiveCache
    {
        private MediaArchiveCache m_Cache;
        private readonly object m_LockObject = new object();

        public BranoZoArchiveCache(string basePath)
        {
            Load();
        }

        private void Load()
        {
            lock (m_LockObject)
            {
                // Creates the container only once, so repeated loads keep what is already cached.
                if (m_Cache == null)
                {
                    m_Cache = new MediaArchiveCache();
                }
            }
        }

        /// <summary>
        /// Returns the last range of the first source with this id that has ranges, or null if
        /// there is none. It relies on each list being kept in time order by UpdateCache.
        /// </summary>
        public Timerange GetLastestClipTimeRange(string sourceId)
        {
            lock (m_LockObject)
            {
                return m_Cache.MediaArchiveVideoSources
                        .Where(avs => avs.VideoSourceId == sourceId && avs.TimeRanges != null && avs.TimeRanges.Any())
                        .Select(avs => avs.TimeRanges.LastOrDefault())
                        .FirstOrDefault();
            }
        }

        public List<Timerange> GetTimeRanges(string sourceId, DateTime startPoint, DateTime endPoint)
        {
            lock (m_LockObject)
            {
                // Returns an empty list, not null, when the id isn't cached.
                return m_Cache.MediaArchiveVideoSources
                               .Where(avs => avs.VideoSourceId == sourceId && avs.TimeRanges.Count() > 0)
                               .SelectMany(avs => avs.TimeRanges)
                               .Where(x => x.StartTimeUtc >= startPoint && x.EndTimeUtc <= endPoint)
                               .ToList(); //Grab them all this way the slow query happens inside the locked area (Important in case the cache changes while being queried).
            }
        }

        public List<string> GetVideoSourceIds()
        {
            lock (m_LockObject)
            {
                return m_Cache.MediaArchiveVideoSources.Select(avs => avs.VideoSourceId).ToList();
            }
        }

        public void UpdateCache(string sourceId, RemoteMediaArchive mediaArchive)
        {
            lock (m_LockObject)
            {
                var epoch = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // DateTime equality ignores Kind, so this matches a default summary value. In that
                // case it is filled with the earliest start among the incoming ranges.
                if (mediaArchive.ArchiveSummary.OldestClipStartTimeUtc == epoch && mediaArchive.TimeRanges.Length > 0)
                {
                    mediaArchive.ArchiveSummary.OldestClipStartTimeUtc = mediaArchive.TimeRanges.Min(tr => tr.StartTimeUtc);
                }

                mediaArchive.TimeRanges.ToList().ForEach(tr => {
                    if (tr.Details?.VideoTrack == null)
                        return;
                    tr.Details.VideoTrack.ProfileId = tr.Details?.VideoTrack?.ProfileId?.Replace("\\u0000","");
                    if (String.IsNullOrEmpty(tr.Details.VideoTrack.ProfileId))
                    {
                        if (!String.IsNullOrEmpty(tr.Details?.VideoTrack?.Encoding))
                        {
                            // An empty profile id is derived from the encoding, compared without
                            // regard to case: "h265" gives "h265_1", and anything else, or no
                            // encoding at all, gives "h264_1".
                            if (tr.Details.VideoTrack.Encoding.ToLower() == "h265")
                                tr.Details.VideoTrack.ProfileId = "h265_1";
                            else //H264
                                tr.Details.VideoTrack.ProfileId = "h264_1";
                        }
                        else
                            tr.Details.VideoTrack.ProfileId = "h264_1"; //Default to h264_1 just in case.
                    }
                    });

                var cachedSource = m_Cache.MediaArchiveVideoSources.FirstOrDefault(avs => avs.VideoSourceId == sourceId);
                if (cachedSource != null)
                {
                    // An empty fetch leaves an existing source untouched.
                    if (mediaArchive.TimeRanges.Length > 0)
                    {
                        var startTime = mediaArchive.TimeRanges.First().StartTimeUtc;
                        var endTime = cachedSource.TimeRanges.LastOrDefault()?.EndTimeUtc;
                        // If the cached list is empty, endTime is null and this comparison is
                        // false, so the incoming ranges replace the list. For example, with a
                        // cached end of 10:00 and an incoming first start of 10:00:00.001, the new
                        // ranges are appended; an incoming start of 09:00 replaces the whole list.
                        if (startTime > endTime)
                        {
                            cachedSource.TimeRanges.AddRange(mediaArchive.TimeRanges.Where(tr => tr.StartTimeUtc > cachedSource.TimeRanges.Last().EndTimeUtc));
                        }
                        else
                        {
                            cachedSource.TimeRanges.Clear();
                            cachedSource.TimeRanges.AddRange(mediaArchive.TimeRanges);
                        }
                    }
                }
                else
                {
                    // The summary is taken only when a source is first cached; later updates
                    // change only the ranges.
                    var source = new MediaArchiveVideoSource {
                        VideoSourceId = sourceId,
                        ArchiveSummary = mediaArchive.ArchiveSummary,
                        TimeRanges = new List<Timerange>(mediaArchive.TimeRanges)
                    };
                    m_Cache.MediaArchiveVideoSources.Add(source);
                }
            }
        }
    }

    internal class MediaArchiveCache
    {
        public MediaArchiveCache()
        {
            MediaArchiveVideoSources = new List<MediaArchiveVideoSource>();
        }

        public List<MediaArchiveVideoSource> MediaArchiveVideoSources { get; internal set; }
    }

    /// <summary>
    /// One cached source: its id, the archive summary and its time ranges in arrival order.
    /// </summary>
    internal class MediaArchiveVideoSource
    {
        public string VideoSourceId { get; set; }
        public Archivesummary ArchiveSummary { get; set; }
        public List<Timerange> TimeRanges { get; set; }
    }
}
