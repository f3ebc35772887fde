/*
 * Cached archive state of one video source: its id, the gateway summary and its clip time ranges.
 */
using Ion.BranoZo.Client;
using System.Collections.Generic;

namespace Ion.BranoZo.Protocol
{
    internal class MediaArchiveVideoSource
    {
        public string VideoSourceId { get; set; }
        public Archivesummary ArchiveSummary { get; set; }
        public List<Timerange> TimeRanges { get; set; }
    }
}
