using System;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// An inteface for a Pro segment structure.
    /// </summary>
    public interface ISegmentStructure
    {
        /// <summary>
        /// Represents the class of the current dash or body cam index.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Represents the GarsaVikEvidenceStructure associated to the current GarsaVikSegmentStructure.
        /// </summary>
        IEvidenceStructure EvidenceStructure { get; }

        /// <summary>
        /// Represents the starting date of the segment represented by the current SegmentStructure.
        /// </summary>
        DateTime StartDateUtc { get; }

        /// <summary>
        /// Represents the ending date of the segment represented by the current SegmentStructure.
        /// </summary>
        DateTime EndDateUtc { get; }

        /// <summary>
        /// Represents the type of the file represented by the current SegmentStructure.
        /// </summary>
        SegmentFormat Format { get; }

        /// <summary>
        /// Represents the resources list contained in the current segment.
        /// </summary>
        string[] RessourcesList { get; }
    }
}
