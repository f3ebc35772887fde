/*
 * Describes one segment of an evidence export: the clip time ranges it covers and the archive file
 * path for each clip. Paths are resolved once, at construction and in clip order, through the
 * archive index. The start and end times come from the first and last range.
 */
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.VideoArchive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ion.Clearance.GARSAVIK
{
    internal class GarsavikVideoSegmentStructure : ISegmentStructure
    {
        private readonly int m_Index;
        private readonly IEvidenceStructure m_EvidenceStructure;
        private readonly List<VideoTimeRange> m_VideoTimeRanges;
        private readonly List<String> m_FileList;

        public GarsavikVideoSegmentStructure(List<VideoTimeRange> ranges, IEvidenceStructure evidenceStructure, int index, IArchiveIndex archiveIndex)
        {
            m_Index = index;
            m_EvidenceStructure = evidenceStructure;
            // Copies the ranges so the caller can clear or reuse its own list afterwards.
            m_VideoTimeRanges = new List<VideoTimeRange>(ranges);
            m_FileList = new List<string>();
            foreach (VideoTimeRange item in ranges)
            {
                m_FileList.Add(archiveIndex.GetEntryFullPath(item));
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append($"Index: {m_Index} / FileList: [ ");
            foreach (String item in m_FileList)
            {
                builder.Append($"{item + ", "}");
            }
            builder.Append("]");

            return builder.ToString();
        }

        public int Index => m_Index;

        public IEvidenceStructure EvidenceStructure => m_EvidenceStructure;
        /// <summary>
        /// Both times throw InvalidOperationException when the structure was built from an empty
        /// list.
        /// </summary>
        public DateTime StartDateUtc => m_VideoTimeRanges.First().Start;
        public DateTime EndDateUtc => m_VideoTimeRanges.Last().End;
        public SegmentFormat Format => SegmentFormat.MP4_FILE;

        /// <summary>
        /// Returns a new array on each call, in the same order as the clips.
        /// </summary>
        public string[] RessourcesList => m_FileList.ToArray();
    }
}
