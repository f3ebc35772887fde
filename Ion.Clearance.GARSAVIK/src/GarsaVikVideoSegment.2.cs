/*
 * Exposes one finished MP4 file as an evidence segment. Size and path come from the file. Start,
 * end and segment number are read on each access from the segment structure it was built with.
 */
using System;
using Ion.Clearance.Common;
using Ion.Services.Media.Recorder.Mp4Converter;

namespace Ion.Clearance.GARSAVIK
{
    using Path = String;

    internal class GarsaVikVideoSegment : ISegment
    {
        #region Attributes
        private readonly Mp4File m_File;

        private readonly ISegmentStructure m_Structure;
        #endregion

        #region Constructor
        /// <summary>
        /// Both arguments are required, and a null one throws ArgumentNullException naming that
        /// argument.
        /// </summary>
        public GarsaVikVideoSegment(Mp4File file, ISegmentStructure structure)
        {
            m_File = file      ?? throw new ArgumentNullException("file");
            m_Structure = structure ?? throw new ArgumentNullException("structure");
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The segment owns the file it wraps, so disposing the segment also disposes the file.
        /// </summary>
        public void Dispose()
        {
            m_File.Dispose();
        }
        #endregion

        #region Object Members
        public override string ToString()
        {
            return string.Format("GARSAVIK VideoEvidence: Size: {0} / Path: {1} / StartDateUtc: {2} / EndDateUtc: {3} / SegmentNumber: {4}",
                Size, Path, StartDateUtc, EndDateUtc, SegmentNumber);
        }
        #endregion

        #region ISegment Members
        public SegmentFormat Format
        {
            get { return SegmentFormat.MP4; }
        }

        public long Size
        {
            get { return m_File.FileLength; }
        }

        public Path Path
        {
            get { return m_File.Path; }
        }

        public DateTime StartDateUtc
        {
            get { return m_Structure.StartDateUtc; }
        }

        public DateTime EndDateUtc
        {
            get { return m_Structure.EndDateUtc; }
        }

        public Int32 SegmentNumber
        {
            get { return m_Structure.Index; }
        }
        #endregion
    }
}
