using System;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// Only MP4 files are defined. The value 0 is also the default for an unset SegmentFormat
    /// field.
    /// </summary>
    public enum SegmentFormat
    {
        /// <summary>
        /// Code that switches on SegmentFormat must handle any values added to this enum.
        /// </summary>
        MP4_FILE = 0,
    }

    /// <summary>
    /// Represents a packaged set of media that can be uploaded to the cloud hosted services.
    /// </summary>
    public interface ISegment : IDisposable
    {
        /// <summary>
        /// Gets the format of the media segment.
        /// </summary>
        SegmentFormat Format { get; }

        /// <summary>
        /// Gets the size of the media segment (in bytes).
        /// </summary>
        long Size { get; }

        /// <summary>
        /// Gets the path to media segment.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the UTC start time of the media segment.
        /// </summary>
        DateTime StartDateUtc { get; }

        /// <summary>
        /// Gets the UTC end time of the media segment.
        /// </summary>
        DateTime EndDateUtc { get; }
        
        /// <summary>
        /// Gets the number of the media segment withing its sequence.
        /// </summary>
        int SegmentNumber { get; }
    }
}
