/*
 * Packages recorded video for clearance evidence. GetEvidenceStructureMap splits a time window
 * into clip ranges and wraps each range as an evidence structure backed by the archive index.
 * PackageSegment converts one segment's ASF resources into an MP4, names it and wraps it as a
 * video segment. The file name is built from the system serial number and the evidence start time.
 */
using System.Collections.Generic;
using Ion.Clearance.Common;
using Ion.Framework.Helpers;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Media.Recorder;

namespace Ion.Clearance.GARSAVIK
{
    public class GarsavikEvidencePackager : IClearanceEvidencePackager
    {
        private readonly ILogger m_Logger;
        /// <summary>
        /// Used only to build each evidence structure in GetEvidenceStructureMap.
        /// </summary>
        private readonly IArchiveIndex m_ArchiveIndex;
        private readonly ISystemService m_SystemService;

        public GarsavikEvidencePackager(ILogger logger, IArchiveIndex archiveIndex, ISystemService systemService)
        {
            m_Logger = logger;
            m_ArchiveIndex = archiveIndex;
            m_SystemService = systemService;
        }

        /// <summary>
        /// Converts the segment's ASF resources to one MP4 and names it serial_evidenceStart
        /// e(index/1000) _segmentStart _01_ (index%1000) w.mp4. With serial S and index 2005 this
        /// gives "S_&lt;evidence&gt;e2_&lt;segment&gt;_01_5w.mp4".
        /// </summary>
        public ISegment PackageSegment(ISegmentStructure segmentStructure)
        {
            Mp4Converter.Mp4File generatedFile = null;
            // If conversion or renaming throws, any file already produced is deleted and the
            // exception is rethrown, so no unnamed MP4 is left behind. If the conversion itself
            // throws, generatedFile is still null and nothing is deleted.
            try
            {
                generatedFile = Mp4Converter.ConvertMp4FileFromAsfFiles(segmentStructure.RessourcesList);
                // Index is split with integer division: the thousands go after 'e' and the
                // remainder goes before 'w'. For example, index 999 gives e0 and 999w.
                generatedFile.Rename($"{m_SystemService.SerialNum}_" +
                                    $"{segmentStructure.EvidenceStructure.StartDateUtc:yyyyMMddHHmmss}e" +
                                    $"{segmentStructure.Index/1000}_{segmentStructure.StartDateUtc:yyyyMMddHHmmss}_01_" +
                                    $"{segmentStructure.Index%1000}w.mp4");
            }
            catch
            {
                generatedFile?.DeleteFile();
                throw;
            }

            m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.DEBUG,
                "GarsaVikEvidencePackager::PackageSegment: Making file " + generatedFile.Path);
            return new GarsavikVideoSegment(generatedFile, segmentStructure);
        }

        /// <summary>
        /// Builds one evidence structure per clip range found for video input "videoinput_1:0"
        /// between startTime and endTime; if no range is found, the list is empty.
        /// </summary>
        public List<IEvidenceStructure> GetEvidenceStructureMap(System.DateTime startTime, System.DateTime endTime)
        {
            var evidence = new List<IEvidenceStructure>();
            IList<VideoClipRangeBuilder.ClipRange> _clipTimeRangesPreSelected = new List<VideoClipRangeBuilder.ClipRange>();

            // The builder fills the pre-created list in place. Only the ranges it adds become
            // evidence structures below.
            Ion.Framework.Helpers.VideoClipRangeBuilder.BuildClipVideoTimeRange(_clipTimeRangesPreSelected, startTime, endTime,
                "videoinput_1:0");

            for (int i = 0; i < _clipTimeRangesPreSelected.Count; i++)
            {
                Ion.Framework.Helpers.VideoClipRangeBuilder.ClipRange clip = _clipTimeRangesPreSelected[i];
                evidence.Add(GarsavikVideoEvidenceStructure.Build(clip, m_ArchiveIndex));
            }

            return evidence;
        }
    }
}
