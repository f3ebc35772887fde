/*
 * Keeps per-source clip time ranges in memory and persists them as an indented JSON file in the
 * data directory. The file is loaded once by the constructor, and the whole file is rewritten
 * whenever UpdateCache changes something. UpdateCache merges a gateway answer into the cache. It
 * drops leading ranges that ended before the gateway's new oldest clip, extends the last cached
 * range when an incoming range covers its end, and appends newer ranges with a filled-in
 * ProfileId. An unseen source gets a new entry. Every read and write of the in-memory cache
 * happens under m_LockObject, and the queries return new lists built inside the lock.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.BranoZo.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ion.BranoZo.Protocol
{
    internal class GatewayArchiveCache
    {
        /// <summary>
        /// Never null once the constructor returns, because Load replaces a null value with an
        /// empty cache.
        /// </summary>
        private MediaArchiveCache m_Cache;
        private readonly string m_ArchiveCachePath;
        private readonly object m_LockObject = new object();

        private readonly ILogger m_Logger = IonLogger.GetInstance();

        public GatewayArchiveCache()
        {
            var cacheFolder = EnvironmentInfo.GetIonDataDirectory().FullName;
            m_ArchiveCachePath = Path.Combine(cacheFolder, "archive.cache.v1.json");
            Load();
        }

        private void Load()
        {
            if(File.Exists(m_ArchiveCachePath))
            {
                try
                {
                    lock(m_LockObject)
                    {
                        // Deserializing a file that contains only "null" yields null, and that
                        // case is handled after the try.
                        m_Cache = JsonConvert.DeserializeObject<MediaArchiveCache>(File.ReadAllText(m_ArchiveCachePath));
                    }
                }
                catch
                {
                    // A file that cannot be read or parsed is deleted, and the cache starts empty.
                    File.Delete(m_ArchiveCachePath);
                }
            }

            lock(m_LockObject)
            {
                if(m_Cache == null)
                {
                    m_Cache = new MediaArchiveCache();
                }
            }
        }

        /// <summary>
        /// Serializes the full cache under the lock. An exception from the file write propagates to
        /// the caller of UpdateCache.
        /// </summary>
        private void Save()
        {
            lock (m_LockObject)
            {
                if (m_Cache != null)
                {
                    var val = JsonConvert.SerializeObject(m_Cache, Formatting.Indented);
                    File.WriteAllText(m_ArchiveCachePath, val);
                }
            }
        }

        /// <summary>
        /// Takes the last element of the first matching source's list as the newest range. This
        /// relies on the list being in time order, which UpdateCache maintains when appending.
        /// Returns null for an unknown source or an empty list.
        /// </summary>
        public Timerange GetLastestClipTimeRange(string sourceId)
        {
            lock (m_LockObject)
            {
                return m_Cache.MediaArchiveVideoSources.Where(avs => avs.VideoSourceId == sourceId && avs.TimeRanges != null && avs.TimeRanges.Any()).Select(avs => avs.TimeRanges.LastOrDefault()).FirstOrDefault();
            }
        }

        public List<Timerange> GetTimeRanges(string sourceId, DateTime startPoint, DateTime endPoint)
        {
            lock (m_LockObject)
            {
                // Only ranges lying wholly inside the window are returned. Example: for
                // 10:00–11:00, a range of 10:50–11:10 is excluded. A range with a null start or
                // end fails the comparison and is excluded too.
                return m_Cache.MediaArchiveVideoSources.Where(avs => avs.VideoSourceId == sourceId && avs.TimeRanges.Count() > 0).SelectMany(avs => avs.TimeRanges).Where(x => x.StartTimeUtc >= startPoint && x.EndTimeUtc <= endPoint).ToList();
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
            var exists = false;
            var changed = false;
            lock (m_LockObject)
            {
                // Only sources with at least one range match here, and the break handles at most
                // one matching entry.
                foreach (var avs in m_Cache.MediaArchiveVideoSources.Where(avs => avs.VideoSourceId == sourceId && avs.TimeRanges.Count() > 0))
                {
                    // The merge runs only when the gateway's oldest or newest bound differs from
                    // the cached summary. An unchanged summary leaves the ranges as they are.
                    if (!avs.ArchiveSummary.OldestClipStartTimeUtc.Equals(mediaArchive.ArchiveSummary.OldestClipStartTimeUtc) ||
                        !avs.ArchiveSummary.NewestClipEndTimeUtc.Equals(mediaArchive.ArchiveSummary.NewestClipEndTimeUtc))
                    {
                        avs.ArchiveSummary.OldestClipStartTimeUtc = mediaArchive.ArchiveSummary.OldestClipStartTimeUtc;
                        avs.ArchiveSummary.NewestClipEndTimeUtc = mediaArchive.ArchiveSummary.NewestClipEndTimeUtc;

                        // Finds the index of the last range in the leading run that ended before
                        // the new oldest start, or -1 if none did. Example: ends of 08:00, 09:00
                        // and 11:00 with an oldest start of 10:00 give 1, and the loop then
                        // removes index 1 and then index 0. Removing from the top down keeps the
                        // lower indices valid.
                        var toClip = avs.TimeRanges.Select((tr, index) => new { tr = tr, index = index }).TakeWhile(x => x.tr.EndTimeUtc < avs.ArchiveSummary.OldestClipStartTimeUtc).Select(x => x.index).DefaultIfEmpty(-1).Last();
                        while (toClip >= 0)
                        {
                            avs.TimeRanges.RemoveAt(toClip);
                            toClip--;
                            changed = true;
                        }

                        if (mediaArchive.TimeRanges.Any())
                        {
                            // Can be null if the trimming removed every range.
                            var lastTr = avs.TimeRanges.Count > 0 ? avs.TimeRanges.Last() : null;
                            if (lastTr == null)
                            {
                                // Ranges added here keep the ProfileId exactly as received.
                                avs.TimeRanges.AddRange(mediaArchive.TimeRanges);
                                changed = true;
                            }
                            else
                            {
                                // Looks for an incoming range that contains the cached end and
                                // runs past it, and copies its bounds into the last range.
                                // Example: cached 10:00–10:05 and incoming 10:00–10:12 give
                                // 10:00–10:12. The filter below then compares against this updated
                                // end, so that range is not appended a second time.
                                var timerange = mediaArchive.TimeRanges.FirstOrDefault(tr =>  lastTr.EndTimeUtc >= tr.StartTimeUtc && lastTr.EndTimeUtc < tr.EndTimeUtc);
                                if(timerange != null)
                                {
                                    lastTr.StartTimeUtc = timerange.StartTimeUtc;
                                    lastTr.EndTimeUtc = timerange.EndTimeUtc;
                                    changed = true;
                                }

                                // Appends only ranges that start after the last cached end, which
                                // keeps the list in time order.
                                mediaArchive.TimeRanges.Where(tr => tr.StartTimeUtc > lastTr.EndTimeUtc).ToList().ForEach(tr =>
                                {
                                    if (tr.Details?.VideoTrack != null) tr.Details.VideoTrack.ProfileId = tr.Details.VideoTrack.ProfileId?.Replace("\\u0000", "");
                                    // An empty ProfileId is derived from the encoding. "h265" in
                                    // any case becomes "h265_1", and every other or missing
                                    // encoding becomes "h264_1".
                                    if (tr.Details?.VideoTrack != null && string.IsNullOrEmpty(tr.Details.VideoTrack.ProfileId))
                                    {
                                        if(!string.IsNullOrEmpty(tr.Details?.VideoTrack?.Encoding))
                                        {
                                            switch(tr.Details.VideoTrack.Encoding.ToLower()) 
                                            {
                                                case "h265":
                                                    tr.Details.VideoTrack.ProfileId = "h265_1";
                                                    break;
                                                case "h264":
                                                default:
                                                    tr.Details.VideoTrack.ProfileId = "h264_1";
                                                    break;
                                            }
                                        }
                                        else  
                                        {
                                            tr.Details.VideoTrack.ProfileId = "h264_1";
                                        }
                                    }
                                    avs.TimeRanges.Add(tr);
                                    changed = true;
                                });                                
                            }
                        }
                    }
                    // The source counts as known even when nothing changed, which stops the
                    // new-entry branch below from running.
                    exists = true;
                    break;
                }
            }

            // A new source is added only if the answer has ranges. The summary object is shared
            // with the answer, while the range list is copied.
            if (!exists && mediaArchive.TimeRanges.Any())
            {
                var mvs = new MediaArchiveVideoSource()
                {
                    VideoSourceId = sourceId,
                    ArchiveSummary = mediaArchive.ArchiveSummary,
                    TimeRanges = new List<Timerange>(mediaArchive.TimeRanges)
                };
                lock (m_LockObject)
                {
                    m_Cache.MediaArchiveVideoSources.Add(mvs);
                }
                changed = true;
            }

            // The file is rewritten only when the cache actually changed.
            if(changed)
            {
                Save();
            }
        }
    }
}
