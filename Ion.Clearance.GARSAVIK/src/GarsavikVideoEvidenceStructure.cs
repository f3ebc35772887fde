/*
 * Groups a fragmented range of video clips into consecutive segments for evidence export. The
 * private constructor walks the clips in order and collects them until the span from the first
 * collected clip's start to the newest clip's end reaches ten minutes. It then hands that batch to
 * a segment structure, along with this evidence and the segment's position. Clips left over at the
 * end form a final, shorter segment, and the summary properties read the first and last segments.
 */
using Ion.Clearance.Common;
using Ion.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ion.Clearance.GARSAVIK
{
    internal class GarsavikVideoEvidenceStructure : IEvidenceStructure
    {
        /// <summary>
        /// Builds a video evidence structure with multiple video clips from the range.
        /// </summary>
        /// <param name="range"> Fragmented range of video clips. </param>
        /// <param name="archiveIndex"> Archive index used to resolve the file of each clip. </param>
        public static IEvidenceStructure Build(Ion.Framework.Helpers.VideoClipRangeBuilder.ClipRange range, IArchiveIndex archiveIndex)
        {
            return new GarsavikVideoEvidenceStructure(range, archiveIndex);
        }

        private GarsavikVideoEvidenceStructure(Ion.Framework.Helpers.VideoClipRangeBuilder.ClipRange range, IArchiveIndex archiveIndex)
        {
            List<Ion.Framework.VideoArchive.VideoTimeRange> segmentRanges = new List<Ion.Framework.VideoArchive.VideoTimeRange>();

            GarsavikVideoSegmentStructure segment;

            foreach (Ion.Framework.VideoArchive.VideoTimeRange VTR in range.Clips)
            {
                segmentRanges.Add(VTR);
                // The span runs from the batch's first start to the newest end, so gaps between
                // clips count toward it; clips of 0–4, 4–8 and 8–12 minutes close one segment at
                // 12 minutes.
                if ((segmentRanges[segmentRanges.Count - 1].End - segmentRanges[0].Start).TotalMinutes >= 10)
                {
                    // The index is the count before adding, so segments are numbered 0, 1, 2 in
                    // creation order.
                    segment = new GarsavikVideoSegmentStructure(segmentRanges, this, m_SegmentsStructure.Count, archiveIndex);
                    m_SegmentsStructure.Add(segment);
                    // Clearing is safe here because the segment structure copies the list it
                    // receives.
                    segmentRanges.Clear();
                }
            }
            if (segmentRanges.Count != 0)
            {
                segment = new GarsavikVideoSegmentStructure(segmentRanges, this, m_SegmentsStructure.Count, archiveIndex);
                m_SegmentsStructure.Add(segment);
            }
        }
        
        private readonly List<ISegmentStructure> m_SegmentsStructure = new List<ISegmentStructure>();

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine($"GARSAVIK VideoEvidenceStructure: NbSegment: {NbSegment} / StartDateUtc: {StartDateUtc} / EndDateUtc: {EndDateUtc}");
            builder.AppendLine("Segments: ");
            foreach (ISegmentStructure item in SegmentsStructure)
            {
                builder.AppendLine($"[ {item} ]");
            }
            return builder.ToString();
        }

        public int NbSegment => SegmentsStructure.Count;

        /// <summary>
        /// With no clips there are no segments, so this and EndDateUtc throw on the empty list.
        /// </summary>
        public DateTime StartDateUtc => SegmentsStructure[0].StartDateUtc;

        public DateTime EndDateUtc => SegmentsStructure[SegmentsStructure.Count - 1].EndDateUtc;

        public List<ISegmentStructure> SegmentsStructure => m_SegmentsStructure;

    }
}
