using System;
using System.Collections.Generic;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// Represents the functionality required of a clearance packager that packages media segments.
    /// </summary>
    /// <remarks>
    /// A packager is created for packaging a number media segments, typically morethan one as this reduces machine impact.
    /// The packager can be used to package any number of segments.
    /// </remarks>
    public interface IClearanceEvidencePackager
    {
        /// <summary>
        /// Package the segment defined by the arguemnts.
        /// </summary>
        /// <param name="segmentStructure">The information regarding the structure of a segment(s) that will be packaged.</param>
        /// <returns>A <see cref="ISegment"/> that represents the packaged segment.</returns>
        /// <remarks>
        /// The structure of the segment.
        /// It is typically the responsibility of the caller to know what information that is to packaged into a single segment
        /// and what should be the naming convention of the segments. The amount of information
        /// in the segment should be kept to a minimum, typically less then one minute to avoid long upload times.
        /// The underlaying packagers should not make any assumptions about the structure and naming of the media files that
        /// the segment will be containing.
        /// </remarks>
        ISegment PackageSegment(ISegmentStructure segmentStructure);

        /// <summary>
        /// Get the structure of available set of segments within the provided dates.
        /// </summary>
        /// <param name="startTime">The start date of the range of segments to get the structure of (in UTC)</param>
        /// <param name="endTime">The end date of the range of segments to get the structure of (in UTC).</param>
        /// <returns>The list of structures of available segments.</returns>
        List<IEvidenceStructure> GetEvidenceStructureMap(DateTime startTime, DateTime endTime);
    }
}
