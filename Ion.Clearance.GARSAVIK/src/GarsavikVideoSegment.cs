/*
 * Exposes a converted MP4 file as an exportable segment, taking size and path from the file and
 * its times and number from the segment structure it was built from.
 */
using System;
using Ion.Clearance.Common;
using static Ion.Services.Media.Recorder.Mp4Converter;

namespace Ion.Clearance.GARSAVIK
{
    internal class GarsavikVideoSegment : ISegment, IDisposable
    {
        private readonly Mp4File m_File;
        private readonly ISegmentStructure m_Structure;

        public GarsavikVideoSegment(Mp4File file, ISegmentStructure structure)
        {
            // Both arguments are required; a null throws here rather than failing later inside a
            // property.
            m_File = file ?? throw new ArgumentNullException(nameof(file));
            m_Structure = structure ?? throw new ArgumentNullException(nameof(structure));
        }

        /// <summary>
        /// Disposing deletes the underlying MP4 file, so dispose only once the segment has been
        /// consumed.
        /// </summary>
        public void Dispose()
        {
            m_File.DeleteFile();
        }
        public override string ToString()
        {
            return $"GARSAVIK VideoEvidence: Size: {Size} / Path: {Path} / StartDateUtc: {StartDateUtc} / EndDateUtc: {EndDateUtc} / SegmentNumber: {SegmentNumber}";
        }

        public SegmentFormat Format => SegmentFormat.MP4_FILE;

        public long Size => m_File.FileLength;

        public string Path => m_File.Path;

        public DateTime StartDateUtc => m_Structure.StartDateUtc;

        public DateTime EndDateUtc => m_Structure.EndDateUtc;

        public int SegmentNumber => m_Structure.Index;
    }
}
