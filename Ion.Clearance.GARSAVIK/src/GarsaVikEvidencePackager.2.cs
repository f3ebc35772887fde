/*
 * Turns recorded video into upload items. PackageSegment converts a segment's ASF resources into
 * one MP4 file, names it from the system service's serial number, the evidence and segment start
 * times and the segment index, and wraps it in a segment. GetEvidenceStructureMap splits a time
 * span into clip ranges of one video input and builds one evidence structure per range from the
 * archive index.
 */
using Ion.Clearance.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Media.Recorder;
using System;
using System.Collections.Generic;
using Ion.Framework;
using static Ion.Services.Media.Recorder.Mp4Converter;

namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// This class provides a simple interface to package evidence to upload to the clearance's cloud.
    /// </summary>
    public class GarsaVikEvidencePackager : IClearanceEvidencePackager
    {
        #region Constructor
        public GarsaVikEvidencePackager(ILogger logger, IArchiveIndex archiveIndex, ISystemService systemService)
        {
            m_Logger = logger;
            m_ArchiveIndex = archiveIndex;
            m_SystemService = systemService;
        }
        #endregion

        #region IClearanceEvidencePackager

        public ISegment PackageSegment(ISegmentStructure segmentStruct)
        {
            Mp4File file = null;

            try
            {
                // On any failure the converted file, if one exists, is disposed and the exception
                // rethrown. On success the file is handed to the returned segment.
                file = GetMp4FileFromAsf(segmentStruct.RessourcesList);
                // Index is split in two: with 2005 the name carries "e2" after the evidence start
                // and "_5w.mp4" at the end.
                file.Rename($"{m_SystemService.SerialNum}_" +
                            $"{segmentStruct.EvidenceStructure.StartDateUtc:yyyyMMddHHmmss}e" +
                            $"{segmentStruct.Index / 1000}" +
                            $"_{segmentStruct.StartDateUtc:yyyyMMddHHmmss}_01" +
                            $"_{segmentStruct.Index % 1000}w.mp4");
 
            }
            catch
            {
                file?.Dispose();
                throw;
            }

            m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_DEBUG,
                "GarsaVikEvidencePackager::PackageSegment: Making file " + file.Path);
            return new GarsaVikVideoSegment(file, segmentStruct);
        }

        public List<IEvidenceStructure> GetEvidenceStructureMap(DateTime startTime, DateTime endTime)
        {
            var evidenceStructMap = new List<IEvidenceStructure>();
            IList<VideoClipRangeBuilder.ClipRange> clipList = new List<VideoClipRangeBuilder.ClipRange>();
            VideoClipRangeBuilder.BuildClipVideoTimeRange(clipList, startTime, endTime, "videoinput_1:0");
            // Ranges keep their order, so the result matches clipList; no range gives an empty
            // list.
            for (int i = 0; i < clipList.Count; i++)
            {
                VideoClipRangeBuilder.ClipRange clip = clipList[i];
                evidenceStructMap.Add(GarsaVikVideoEvidenceStructure.Build(clip, m_ArchiveIndex));
            }
            return evidenceStructMap;
        }
        #endregion

        #region Private Members
        private readonly ILogger m_Logger;
        private readonly IArchiveIndex m_ArchiveIndex;
        private readonly ISystemService m_SystemService;
        #endregion
    }
}
