using System;
using System.Collections.Generic;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// An interface for Pro evidence structure.
    /// </summary>
    public interface IEvidenceStructure
    {
        /// <summary>
        /// Represents the number of segments of the current dash or body cam session.
        /// </summary>
        int NbSegment { get; }

        /// <summary>
        /// Represents the complete start date of a dash or body cam session.
        /// </summary>
        DateTime StartDateUtc { get; }

        /// <summary>
        /// Represents the complete end date of a dash or body cam session.
        /// </summary>
        DateTime EndDateUtc { get; }

        /// <summary>
        /// Represents a list of ISegmentStructure containing file's structure and information.
        /// </summary>
        List<ISegmentStructure> SegmentsStructure { get; }
    }
}
