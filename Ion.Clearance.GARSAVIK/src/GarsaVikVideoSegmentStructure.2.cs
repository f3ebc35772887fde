/*
 * Holds the clips of one segment and, at construction, resolves each clip to its full archive file
 * path through the archive index. Start and end times come from the stored clips. The resolved
 * paths are exposed as the segment's resource list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.VideoArchive;

namespace Ion.Clearance.GARSAVIK
{
    internal class GarsaVikVideoSegmentStructure : ISegmentStructure
    {
        #region Attributes
        private readonly Int32 m_Index;
        private readonly IEvidenceStructure m_EvidenceStructure;
        private readonly List<VideoTimeRange> m_VideoTimeRanges;

        private readonly List<string>       m_FileList;
        #endregion

        #region Constructor
        public GarsaVikVideoSegmentStructure(List<VideoTimeRange> ranges, IEvidenceStructure evidenceStructure, Int32 index, IArchiveIndex archiveIndex)
        {
            m_Index = index;
            m_EvidenceStructure = evidenceStructure;
            // A copy is kept so the caller can clear or reuse its list afterwards, as the evidence
            // structure does.
            m_VideoTimeRanges = new List<VideoTimeRange>(ranges);
            m_FileList          = new List<string>();

            // One path is added per clip, in clip order, so RessourcesList lines up with the
            // stored ranges.
            foreach (var timeranges in ranges)
            {
                m_FileList.Add(archiveIndex.GetEntryFullPath(timeranges));

            }
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            var res = string.Format("Index: {0} / FileList: [ ", m_Index);

            foreach (var file in m_FileList)
            {
                // Each path gets a trailing comma, giving output such as "Index: 0 / FileList: [
                // a, b, ]".
                res += file + ", ";
            }

            res += "]";

            return res;
        }
        #endregion

        #region ISegmentStructure Members
        public Int32 Index
        {
            get { return m_Index; }
        }

        public IEvidenceStructure EvidenceStructure
        {
            get { return m_EvidenceStructure; }
        }

        /// <summary>
        /// Start and end come from the first and last clips as given, so they depend on the
        /// caller's ordering. With no clips, First and Last throw InvalidOperationException.
        /// </summary>
        public DateTime StartDateUtc
        {
            get { return m_VideoTimeRanges.First().Start; }
        }

        public DateTime EndDateUtc
        {
            get { return m_VideoTimeRanges.Last().End; }
        }

        public SegmentFormat Format
        {
            get { return SegmentFormat.MP4; }
        }

        public string[] RessourcesList
        {
            // A new array is returned on each call, so changing it does not change the stored
            // list.
            get { return m_FileList.ToArray(); }
        }
        #endregion
    }

}
