/*
 * Gathers clearance metadata for a time window into one GarsavikMetadata. PackageMetadata adds its
 * sources in a fixed order: system and timezone values, paths and values from the metadata
 * recorder's XML query result, recording times and audio state from archive clip ranges, the
 * user's pairs, video properties from the clips' ASF headers, and fixed defaults. Because Add
 * throws on a repeated key, system keys and XML element paths go through FindKeyParentName, which
 * appends a counter to names already in a shared list. Any exception from a step leaves the method
 * without a result.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.Core.Common;

namespace Ion.Clearance.GARSAVIK
{
    public class GarsavikMetadataPackager : IClearanceMetadataPackager
    {
        private readonly IMetadataRecorderService m_MetadataRecorderService;
        private readonly ISystemService m_SystemService;
        private readonly StorageManager m_StorageManager;
        private readonly IArchiveIndex m_ArchiveIndex;
        private readonly ILogger m_Logger;

        public GarsavikMetadataPackager(ILogger logger, IMetadataRecorderService metadataRecorderService, ISystemService systemService, IArchiveIndex archiveIndex, StorageManager storageManager)
        {
            m_MetadataRecorderService = metadataRecorderService;
            m_SystemService = systemService;
            m_ArchiveIndex = archiveIndex;
            m_Logger = logger;
            m_StorageManager = storageManager;
        }

        /// <summary>
        /// Order matters. The parents list is filled by GetSystemMetadata before the XML is read.
        /// User pairs come after the recording keys and before the ASF and misc keys, so a user key
        /// equal to any fixed key throws from Add.
        /// </summary>
        public IMetadata PackageMetadata(DateTime startTime, DateTime endTime, IUserMetadata userdata)
        {
            var metadata = new GarsavikMetadata();

            var metadataParentsNames = new List<string>();
            userdata.Validate();

            GetSystemMetadata(metadata, metadataParentsNames);

            // inter clearance metadata from xml save into nested Metadata Db metadata
            var metadataResult = m_MetadataRecorderService.Query(MetadataProvider.SaveToTag,
                                                                    startTime, endTime, true,
                                                                    MetadataOutputFormat.Xml);
            // A null or empty query result skips the XML step.
            if (!String.IsNullOrEmpty(metadataResult))
            {
                ExtractMetadataFromXml(metadataResult, metadata, metadataParentsNames);
            }

            // get the metadata from video archive
            // widen the requested range by one second on each side
            IList<VideoClipRangeBuilder.ClipRange> clipRange = new List<VideoClipRangeBuilder.ClipRange>();
            // For startTime 10:00:00 and endTime 10:05:00, ranges are built for 09:59:59 to
            // 10:05:01 on "videoinput_1:0"; the builder fills clipRange, which may stay empty.
            Ion.Framework.Helpers.VideoClipRangeBuilder.BuildClipVideoTimeRange(clipRange,
                                                                                startTime.Subtract(TimeSpan.FromSeconds(1d)),
                                                                                endTime.Add(TimeSpan.FromSeconds(1d)),
                                                                                "videoinput_1:0");
            // With no ranges the recording keys are left out, and so are the ASF header keys
            // below.
            if (clipRange.Count > 0)
            {
                ExtractMetadataFromVideoTimeRange(clipRange, metadata);
            }

            // custom user properties
            metadata.AddDict(userdata.ToDictionary());

            // Metadata from ASF files              
            var asfHeaders = new List<AsfHeaderObject>();
            // Every clip of every range has its archive file parsed and its ASF header collected,
            // but only the first header is read by ExtractMetadataFromAsfFiles.
            foreach (VideoClipRangeBuilder.ClipRange range in clipRange)
            {
                foreach (VideoTimeRange timeRange in range.Clips)
                {
                    var asfParser = new Ion.Framework.AsfFileParser.AsfFileParser(m_ArchiveIndex.GetEntryFullPath(timeRange));
                    asfParser.ParseFile(true, true, false);
                    asfHeaders.Add(asfParser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.ASF_Header_Object));
                }
            }
            if (asfHeaders.Count > 0)
            {
                ExtractMetadataFromAsfFiles(asfHeaders, metadata);
            }

            // Misc metadata
            GetMiscMetadata(metadata);
            return metadata;
        }

        /// <summary>
        /// Expects the ranges in time order. The first range's start and the last range's end bound
        /// the recording, and RecStart falls back to that start when no qualifying alarm event is
        /// found.
        /// </summary>
        private static void ExtractMetadataFromVideoTimeRange(IList<VideoClipRangeBuilder.ClipRange> clipRanges, 
                                                                GarsavikMetadata metadata)
        {
            // One check sets both keys: "ON" goes with mute "0", and "OFF" goes with mute "1".
            bool hasAudio = ClipRangeHasAudio(clipRanges);
            metadata.Add("RecordingHasAudio", hasAudio ? "ON" : "OFF");
            metadata.Add("RecordingMute", hasAudio ? "0" : "1");
            // Times are converted to UTC and formatted with DateTime.ToString, which follows the
            // current culture.
            metadata.Add("PreStart", clipRanges[0].TimeRange.StartDate.ToUniversalTime().ToString());
            metadata.Add("RecEnd", clipRanges[clipRanges.Count - 1].TimeRange.EndDate.ToUniversalTime().ToString());

            // DateTime.MinValue is the helper's result when no event was found.
            DateTime recordingStart = RecordingStartButton(clipRanges);
            if (recordingStart == DateTime.MinValue)
            {
                recordingStart = clipRanges[0].TimeRange.StartDate; // default to pre-event start
            }
            metadata.Add("RecStart", recordingStart.ToUniversalTime().ToString());

            // With the first range starting at 10:00:00 and the last ending at 10:00:10, the span
            // is 10 s and RecDR is 900000; any fractional tick is cut off by the cast.
            TimeSpan spanTime = clipRanges[clipRanges.Count - 1].TimeRange.EndDate.Subtract(clipRanges[0].TimeRange.StartDate);
            long dr = (long)(spanTime.TotalSeconds * 90000); // Value is required, in 1/90,000 of a second
            metadata.Add("RecDR", dr.ToString());            
        }

        /// <summary>
        /// Reads only the first header. A missing custom video stream info or video stream property
        /// throws, which ends PackageMetadata.
        /// </summary>
        private static void ExtractMetadataFromAsfFiles(IList<AsfHeaderObject> fileHeaders, GarsavikMetadata metadata)
        {
            // find the video stream info
            var customVideoStreamInfos = fileHeaders[0].GetHeaderObject<AsfCustomVideoStreamInfoHeaderObject>
                                                        (HeaderObjectType.HEADER_EXTENSION_CUSTOM_MEDIA_VIDEO_STREAM_INFO);
            if (customVideoStreamInfos != null)
            {
                metadata.Add("RecordingBitRate", customVideoStreamInfos.TargetBitrate.ToString());
                metadata.Add("RecordingFps", customVideoStreamInfos.TargetFramerate.ToString());                
            }
            else
            {
                throw new InvalidOperationException("no video stream info found in the header object");
            }

            // find the video stream property
            AsfStreamPropertyObject videoStreamProperty =
                fileHeaders[0].GetHeaderObjectList<AsfStreamPropertyObject
                >(HeaderObjectType.STREAM_PROPERTIES).FirstOrDefault(sp =>
                    sp.StreamType == StreamType.ASF_VIDEO_MEDIA);
            if (videoStreamProperty != null)
            {
                // The cast expects the video stream's specific data to be AsfVideoSpecificData;
                // any other type throws InvalidCastException.
                var streamSpecificData = (AsfVideoSpecificData)videoStreamProperty.StreamSpecificData;
                metadata.Add("RecordingRes", streamSpecificData.Width.ToString() + "x" +
                                                streamSpecificData.Height.ToString());
                // The width-to-height ratio is truncated to one decimal. 1920x1080 gives 1.777…,
                // then 17, then 1.7 and aspect "0"; 640x480 gives 1.3 and aspect "1"; 1280x1024
                // gives 1.2 and aspect "-1".
                double aspectRatio = Math.Floor((double)streamSpecificData.Width / streamSpecificData.Height * 10) / 10;
                if (Math.Abs(aspectRatio - 1.7) < Double.Epsilon)
                {
                    metadata.Add("RecordingAspect", "0");
                }
                else if (Math.Abs(aspectRatio - 1.3) < Double.Epsilon)
                {
                    metadata.Add("RecordingAspect", "1");
                }
                else
                {
                    metadata.Add("RecordingAspect", "-1");
                }                
            }
            else
            {
                throw new InvalidOperationException("no video stream property found in the header object.");
            }

            // setup because we don't actually do this.
            metadata.Add("RecordingAudioBitRate", "0");
            metadata.Add("RecordingVideoEncoding", "0");
            metadata.Add("RecordingCamera", "1");
        }

        /// <summary>
        /// Device keys pass through FindKeyParentName so their names are recorded in parents; when
        /// called from PackageMetadata the list starts empty, so these keys are the plain names.
        /// All four timezone keys are derived from the one TimeZone display name.
        /// </summary>
        private void GetSystemMetadata(GarsavikMetadata metadata, List<string> parents)
        {
            var parent = FindKeyParentName(parents, "SerialNum");
            metadata.Add(parent, m_SystemService.SerialNum);

            parent = FindKeyParentName(parents, "Model");
            metadata.Add(parent, m_SystemService.Model);

            parent = FindKeyParentName(parents, "MacAddress");
            metadata.Add(parent, m_SystemService.MacAddress);

            string timezone = m_SystemService.TimeZone;
            parent = FindKeyParentName(parents, "TimeZone");
            metadata.Add(parent, timezone);
            metadata.Add("TimezoneShortName", IonTimeZoneInfo.DisplayNameToOlson(timezone));
            metadata.Add("TimezoneRule", IonTimeZoneInfo.DisplayNameToPosix(timezone));
            metadata.Add("TimezoneStyleType", "24H");
            metadata.Add("TimezoneStyle", "YYYY-MM-DD hh:mm:ss");

            metadata.Add("FirmwareVersion", BoardInfoWrapper.GetFirmwareVersion().ToString());

            parent = FindKeyParentName(parents, "ActiveInterface");
            metadata.Add(parent, m_SystemService.ActiveInterface);

            // Only the first LocalStorage entry is used; without one, the three SD keys are left
            // out.
            var sdCardStorageInfo = m_StorageManager.GetStorageInformations().FirstOrDefault(x => x.StorageType == StorageType.LocalStorage);
            if (sdCardStorageInfo != null)
            {
                metadata.Add("SDModelNumber", sdCardStorageInfo.ModelNumber);
                metadata.Add("SDSerialNumber", sdCardStorageInfo.SerialNumber);
                metadata.Add("SDFwVersion", sdCardStorageInfo.FwVersion);
            }
        }

        /// <summary>
        /// Adds fixed values, except FOV, which comes from the sensor property and is "0" when no
        /// description is found.
        /// </summary>
        private static void GetMiscMetadata(GarsavikMetadata metadata)
        {
            metadata.Add("CameraIn", "1");
            var description = ServiceManager.GetInstance().GetPropertyDescription("videoinput_1:0.sensor.fov");
            var value = "0";
            if (description != null)
            {
                value = Convert.ToString(description.Value);
            }
            metadata.Add("FOV", value);
            metadata.Add("DistanceUnit", "KPH");
            metadata.Add("ImageStabilisation", "OFF");
            metadata.Add("StartEvent", "CAM");
            metadata.Add("StopEvent", "STOP");
            metadata.Add("RecordingMode", "ContStop");
            metadata.Add("UndockStreaming", "OFF");
        }
        
        /// <summary>
        /// Walks the nodes while parent holds the slash-joined path of the open elements: for
        /// &lt;a&gt;&lt;b x="1"&gt;v&lt;/b&gt;&lt;/a&gt; it adds "/a/b/x" = "1" and "/a/b" = "v".
        /// Each opened element's path is made unique by FindKeyParentName, so a second &lt;b&gt;
        /// under &lt;a&gt; becomes "/a/b_1". Errors are logged and rethrown, and the reader is
        /// closed in every case.
        /// </summary>
        private void ExtractMetadataFromXml(string filePath, GarsavikMetadata metadata, List<string> parents)
        {
            XmlTextReader reader = null;
            try
            {
                string parent = string.Empty;
                // Whitespace-only nodes are skipped, so Text nodes carry real content only; DTDs
                // are ignored rather than processed.
                reader = new XmlTextReader(filePath) {WhitespaceHandling = WhitespaceHandling.None, DtdProcessing = DtdProcessing.Ignore};
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            parent = FindKeyParentName(parents, parent + "/" + reader.Name);
                            if (reader.HasAttributes)
                            {
                                ExtractAttribute(reader, parent, metadata);
                            }
                            // An empty element produces no EndElement node, so its segment is
                            // removed here: "/a/c" goes back to "/a".
                            if (reader.IsEmptyElement)
                            {
                                int emptyIndex = parent.LastIndexOf("/" + reader.Name, StringComparison.Ordinal);
                                parent = parent.Remove(emptyIndex, parent.Length - emptyIndex);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // The path is cut at the last occurrence of "/name", which is the
                            // current element's own segment. A suffixed path
                            // still starts with "/name" and is cut there.
                            int index = parent.LastIndexOf("/" + reader.Name, StringComparison.Ordinal);
                            parent = parent.Remove(index, parent.Length - index);
                            break;
                        case XmlNodeType.Text:
                            // The key is the enclosing element's path, so a second text node under
                            // the same element repeats the key and throws from Add.
                            metadata.Add(parent, reader.Value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING, $"Error extracting metadata from XML: {ex.Message}");
                throw;
            }
            finally
            {
                reader?.Close();
            }
        }

        /// <summary>
        /// An attribute key is the element path plus the attribute name, with any prefix kept:
        /// "/a/b" with xml:lang gives "/a/b/xml:lang". MoveToElement puts the reader back on the
        /// element so that IsEmptyElement is read from it afterwards.
        /// </summary>
        private static void ExtractAttribute(XmlTextReader reader, string parent, GarsavikMetadata metadata)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                metadata.Add(parent + "/" + (reader.Prefix == string.Empty ? string.Empty : (reader.Prefix + ":")) +
                                reader.LocalName, reader.Value);
            }
            reader.MoveToElement();
        }

        /// <summary>
        /// Returns baseName if it is unused, otherwise the first free suffix: with "Model" and
        /// "Model_1" taken, it returns "Model_2". The result is added to parents, so the next call
        /// sees it.
        /// </summary>
        private static string FindKeyParentName(List<string> parents, string baseName)
        {
            string parent = baseName;
            if (parents.Contains(baseName))
            {
                int counter = 1;
                while (parents.Contains($"{baseName}_{counter}")) { ++counter; }
                parent = $"{baseName}_{counter}";
            }
            parents.Add(parent);
            return parent;
        }

        /// <summary>
        /// Scans the ranges and their clips in order and skips clips without alarms. It returns the
        /// timestamp of the first recordstart or recordstop event whose On flag is set, or
        /// DateTime.MinValue when there is none.
        /// </summary>
        private static DateTime RecordingStartButton(IList<VideoClipRangeBuilder.ClipRange> clipRanges)
        {
            foreach (var range in clipRanges)
            {
                foreach (var alarms in range.Clips.Select(clip => clip.Alarms).Where(alarms => alarms != null).ToList())
                {
                    foreach (var archiveEvent in alarms.Events)
                    {
                        if (archiveEvent.Alarm.Type == AlarmType.recordstart ||
                            archiveEvent.Alarm.Type == AlarmType.recordstop)
                        {
                            if (archiveEvent.On)
                                return archiveEvent.Timestamp;
                        }
                    }
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns true as soon as any clip in any range has audio, and false for no ranges or no
        /// audio.
        /// </summary>
        private static bool ClipRangeHasAudio(IList<VideoClipRangeBuilder.ClipRange> clipRanges)
        {
            foreach (var range in clipRanges)
            {
                if (range.Clips.Any(videoTimeRange => videoTimeRange.HasAudio))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
