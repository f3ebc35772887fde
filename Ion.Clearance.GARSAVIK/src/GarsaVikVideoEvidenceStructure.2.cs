/*
 * Groups a clip range into consecutive segments of at least ten minutes each, except possibly the
 * last, and builds each one as a GarsaVikVideoSegmentStructure that resolves its clips to archive
 * files. Build is the only entry point, and the constructor does all the grouping once. The
 * evidence-wide count, start and end are then read from the first and last segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.Helpers.VideoClipRangeBuilder;

namespace Ion.Clearance.GARSAVIK
{
    internal class GarsaVikVideoEvidenceStructure : IEvidenceStructure
    {
        #region Methods
        public static IEvidenceStructure Build(ClipRange range, IArchiveIndex archiveIndex)
        {
            return new GarsaVikVideoEvidenceStructure(range, archiveIndex);
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Filled in clip order with indices 0, 1, 2 and so on, so each segment's Index equals its
        /// position here.
        /// </summary>
        private readonly List<ISegmentStructure> m_SegmentsStructure = new List<ISegmentStructure>();
        #endregion

        #region Constructor
        private GarsaVikVideoEvidenceStructure(ClipRange range, IArchiveIndex archiveIndex)
        {

            var videoTimeRanges = new List<Ion.Framework.VideoArchive.VideoTimeRange>();

            foreach (var clip in range.Clips)
            {
                videoTimeRanges.Add(clip);

                // The span runs from the group's first start to its latest end, and clips are
                // never split. With clips at 0–4, 4–8 and 8–11 minutes, the third one makes the
                // span 11 and closes the group. A single clip of ten minutes or more forms a
                // segment on its own.
                if ((videoTimeRanges.Last().End - videoTimeRanges.First().Start).TotalMinutes >= 10)
                {
                    var segmentStructure = new GarsaVikVideoSegmentStructure(videoTimeRanges, this, m_SegmentsStructure.Count, archiveIndex);
                    m_SegmentsStructure.Add(segmentStructure);
                    // Clearing is harmless because the segment constructor copies the list it
                    // receives.
                    videoTimeRanges.Clear();
                }
            }

            // Leftover clips spanning under ten minutes become a final, shorter segment.
            if (videoTimeRanges.Count != 0)
            {
                var segmentStructure = new GarsaVikVideoSegmentStructure(videoTimeRanges, this, m_SegmentsStructure.Count, archiveIndex);
                m_SegmentsStructure.Add(segmentStructure);
            }
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            string result = "";

            result += string.Format("GARSAVIK VideoEvidenceStructure: NbSegment: {0} / StartDateUtc: {1} / EndDateUtc: {2}\n Segments: \n",
                   NbSegment, StartDateUtc, EndDateUtc);

            foreach (var segmentStructure in SegmentsStructure)
            {
                result += string.Format("[ {0} ]\n", segmentStructure);
            }

            return result;
        }
        #endregion

        #region IEvidenceStructure Members
        public Int32 NbSegment
        {
            get { return SegmentsStructure.Count; }
        }

        public DateTime StartDateUtc
        {
            // If there are no clips, First throws InvalidOperationException, and Last does the
            // same in EndDateUtc. ToString reads both.
            get { return SegmentsStructure.First().StartDateUtc; }
        }

        public DateTime EndDateUtc
        {
            get { return SegmentsStructure.Last().EndDateUtc; }
        }
        #endregion

        #region List Members
        public List<ISegmentStructure> SegmentsStructure
        {
            get { return m_SegmentsStructure; }
        }
        #endregion
    }
}
