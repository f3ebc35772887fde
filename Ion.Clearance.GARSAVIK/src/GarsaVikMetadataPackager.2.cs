using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Recorder;
using Ion.Framework.VideoArchive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// builds up the metadata informations needed to upload an evidence
    /// to the Garsavik's cloud.
    /// </summary>
    public class GarsaVikMetadataPackager : IClearanceMetadataPackager
    {
        #region Constructor
        public GarsaVikMetadataPackager(ILogger logger, IMetadataRecorderService metadataRecorderService, ISystemService systemService,
            IArchiveIndex archiveIndex, StorageManager storageManager)
        {
            m_MetadataRecorderService = metadataRecorderService;
            m_SystemService = systemService;
            m_ArchiveIndex = archiveIndex;
            m_Logger = logger;
            m_StorageManager = storageManager;
        }
        #endregion

        #region IClearanceMetadataPackager

        /// <summary>
        /// extracts all needed metadata between start time and end time.
        /// </summary>
        /// <param name="startTime">when extraction shall begin</param>
        /// <param name="endTime">when extraction shall stop</param>
        /// <param name="userdata">Additional user data</param>
        /// <returns>a valid GARSAVIK metadata object</returns>
        public IMetadata PackageMetadata(DateTime startTime, DateTime endTime, Dictionary<string, string> userdata)
        {
            var metadata = new GarsaVikMetadata();

            // This list is shared by the system fields and the XML element paths.
            // FindKeyParentName uses it to add a numeric suffix to repeated names, keeping the
            // keys unique.
            var parents = new List<string>(); //to check for nonunique top parent names
            GetSystemMetadata(metadata, parents); // get the metadata from the system service.

            var filePath = m_MetadataRecorderService.Query(MetadataProvider.MetadataRecorderXml, startTime, endTime); // file containing all the metadata for the given start and end time.
            if (!string.IsNullOrEmpty(filePath))
            {
                ExtractMetadataFromXml(filePath, metadata, parents);
            }

            //Extract VideoAttributes by asf parser
            var clipRanges = new List<VideoClipRangeBuilder.ClipRange>();
            // The range is widened by one second on each side, so clips touching the requested
            // bounds are included.
            VideoClipRangeBuilder.BuildClipVideoTimeRange(clipRanges,
                startTime.Subtract(TimeSpan.FromSeconds(1)),
                endTime.Add(TimeSpan.FromSeconds(1)),
                "videoinput_1:0");

            // Without clip ranges the recording fields are skipped, and so are the ASF header
            // fields below.
            if (clipRanges.Count > 0)
            {
                ExtractMetadataFromVideoTimeRange(clipRanges, metadata);
            }

            // append user data
            foreach (var item in userdata)
            {
                // User data keys go through Add, so one that collides with a key already generated
                // throws InvalidOperationException.
                metadata.Add(item.Key, item.Value);
            }

            //Extract metadata from clip descriptions: RecordingBitRate, RecordingFps, RecordingRes, 
            var fileList = new List<AsfHeaderObject>();
            foreach (var range in clipRanges)
            {
                foreach (var clip in range.Clips)
                {
                    var apf = new Ion.Framework.AsfFileParser.AsfFileParser(m_ArchiveIndex.GetEntryFullPath(clip));
                    apf.ParseFile(true, false, false);
                    fileList.Add(apf.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HeaderObject));
                }
            }
            if (fileList.Count > 0)
            {
                ExtractMetadataFromAsfFiles(fileList, metadata);
            }
            GetMiscMetadata(metadata);

            return metadata;
        }
        #endregion // IClearanceMetadataPackager

        #region Metadata extraction helpers

        /// <summary>
        /// extracts the recording metadata informations from the clip ranges.
        /// </summary>
        /// <param name="clipRanges">all the archive informations</param>
        /// <param name="metadata">object to store the metadata to.</param>
        private void ExtractMetadataFromVideoTimeRange(IList<VideoClipRangeBuilder.ClipRange> clipRanges, GarsaVikMetadata metadata)
        {
            var hasAudio = ClipRangeHasAudio(clipRanges);
            metadata.Add("RecordingHasAudio", hasAudio ? "ON" : "OFF");
            metadata.Add("RecordingMute", hasAudio ? "0" : "1");

            // The first range start and the last range end bound the recording.
            metadata.Add("PreStart", clipRanges.First().TimeRange.StartDate.ToUniversalTime().ToString());
            metadata.Add("RecEnd", clipRanges.Last().TimeRange.EndDate.ToUniversalTime().ToString());
            var recordingStart = RecordingStartButton(clipRanges);
            // MinValue means no start button or manual start alarm was found, so the first range
            // start is used instead.
            if (recordingStart == DateTime.MinValue)
            {
                recordingStart = clipRanges.First().TimeRange.StartDate;
            }
            metadata.Add("RecStart", recordingStart.ToUniversalTime().ToString());
            var recordingDuration = clipRanges.Last().TimeRange.EndDate - clipRanges.First().TimeRange.StartDate;
            // The duration is expressed in 90 kHz ticks. Example: 2 s becomes 180000.
            var RecDr = (long)(recordingDuration.TotalSeconds * 90000.0);
            metadata.Add("RecDR", RecDr.ToString());
        }

        /// <summary>
        /// extracts the recording metadata from the asf file headers.
        /// </summary>
        /// <param name="fileHeaders">the ASF files to exctract from</param>
        /// <param name="metadata">objet to stroe values to.</param>
        private void ExtractMetadataFromAsfFiles(IList<AsfHeaderObject> fileHeaders, GarsaVikMetadata metadata)
        {
            //RecordingFps, RecordingBitRate, RecordingRes, RecordingAspect
            var videoInfo = fileHeaders.First().GetHeaderObject<AsfCustomVideoStreamInfoHeaderObject>(HeaderObjectType.AsfCustomVideoStreamInfoHeaderObject);
            if (videoInfo != null)
            {
                metadata.Add("RecordingBitRate", videoInfo.TargetBitrate.ToString());
                metadata.Add("RecordingFps", videoInfo.TargetFramerate.ToString());
            }
            else
            {
                throw new InvalidOperationException("no video stream info found in the header object");
            }

            // Only the first file's header is read. Resolution and aspect are assumed to be the
            // same for every clip.
            var videoStreamProperty = fileHeaders.First().GetHeaderObjectList<AsfStreamPropertyObject>(HeaderObjectType.AsfStreamPropertyObject).Where(sp => sp.StreamType == StreamType.Video).FirstOrDefault();
            if (videoStreamProperty != null)
            {
                var videoSpecificData = (AsfVideoSpecificData)videoStreamProperty.StreamSpecificData;
                metadata.Add("RecordingRes", videoSpecificData.Width.ToString() + "x" + videoSpecificData.Height.ToString());
                // The ratio is truncated to one decimal. For example, 1920x1080 gives 1.7 and
                // 640x480 gives 1.3, and any other ratio maps to -1.
                var videoAspect = Math.Floor((double)videoSpecificData.Width / videoSpecificData.Height * 10) / 10;
                if (videoAspect == 1.7)
                {
                    metadata.Add("RecordingAspect", "0");//16:9
                }
                else if (videoAspect == 1.3)
                {
                    metadata.Add("RecordingAspect", "1");//4:3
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
            //Audio not supported
            metadata.Add("RecordingAudioBitRate", "0"); //Not supported
                                                        //Other constant values
            metadata.Add("RecordingVideoEncoding", "0"); //MPEG-4
            metadata.Add("RecordingCamera", "1");
        }

        /// <summary>
        /// extract all required metadata from the system service.
        /// </summary>
        /// <param name="metadata">metadata struct to store the informations to.</param>
        private void GetSystemMetadata(GarsaVikMetadata metadata, List<string> parents)
        {
            // System fields register their names before the XML is parsed. A matching top-level
            // XML path therefore gets the "_1" suffix instead of colliding.
            string fieldName = FindKeyParentName(parents, "SerialNum");
            metadata.Add(fieldName, m_SystemService.SerialNum);

            fieldName = FindKeyParentName(parents, "Model");
            metadata.Add(fieldName, m_SystemService.Model);

            fieldName = FindKeyParentName(parents, "MacAddress");
            metadata.Add(fieldName, m_SystemService.MacAddress);

            var timeZoneFullName = m_SystemService.TimeZone;
            fieldName = FindKeyParentName(parents, "TimeZone");
            metadata.Add(fieldName, timeZoneFullName);
            // The short name and the rule are both derived from the full display name stored
            // above.
            metadata.Add("TimezoneShortName", IonTimeZoneInfo.DisplayNameToOlson(timeZoneFullName));
            metadata.Add("TimezoneRule", IonTimeZoneInfo.DisplayNameToPosix(timeZoneFullName));
            metadata.Add("TimezoneStyleType", "24H");
            metadata.Add("TimezoneStyle", "YYYY-MM-DD hh:mm:ss");

            metadata.Add("FirmwareVersion", BoardInfoWrapper.GetFirmwareVersion().ToString());

            fieldName = FindKeyParentName(parents, "ActiveInterface");
            metadata.Add(fieldName, m_SystemService.ActiveInterface);

            // Only the first storage of video archive type is reported. If none exists, the three
            // SD fields are omitted entirely.
            var sdInfo = m_StorageManager.GetStorageInformations().Where(x => x.StorageType == StorageType.VideoArchive).FirstOrDefault();
            if (sdInfo != null)
            {
                metadata.Add("SDModelNumber", sdInfo.ModelNumber);
                metadata.Add("SDSerialNumber", sdInfo.SerialNumber);
                metadata.Add("SDFwVersion", sdInfo.FwVersion);
            }
        }

        /// <summary>
        /// add additional fixed or static metadata values.
        /// </summary>
        /// <param name="metadata">metadata structure to store the metadata to.</param>
        private void GetMiscMetadata(GarsaVikMetadata metadata)
        {
            metadata.Add("CameraIn", "1");

            // If the sensor property is absent, FOV falls back to "0".
            var fov = ServiceManager.GetInstance().GetPropertyDescription("videoinput_1:0.sensor.fov");
            string fovValue = "0";
            if (fov != null)
            {
                fovValue = Convert.ToString(fov.Value);
            }
            metadata.Add("FOV", fovValue);
            metadata.Add("DistanceUnit", "KPH");
            metadata.Add("ImageStabilisation", "OFF");
            metadata.Add("StartEvent", "CAM"); //definition of StartEvent: GPS, MOTION or CAM (INDEX, IMU in rev 6b)
            metadata.Add("StopEvent", "STOP");
            metadata.Add("RecordingMode", "ContStop");
            metadata.Add("UndockStreaming", "OFF");
        }

        /// <summary>
        /// choose the method to use to extract metadata informations from the xml file.
        /// </summary>
        /// <param name="filePath">the metadata temporary xml file path</param>
        /// <param name="metadata">the metadatas structure where to store the informations to</param>
        private void ExtractMetadataFromXml(string filePath, GarsaVikMetadata metadata, List<string> parents)
        {
            XmlTextReader reader = null;
            try
            {
                string currentElementPath = string.Empty;
                // Setting XmlResolver to null stops the reader from loading external resources
                // referenced by the file.
                reader = new XmlTextReader(filePath)
                {
                    WhitespaceHandling = WhitespaceHandling.None,
                    XmlResolver = null
                };

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Each element is appended to the path and made unique. For example, a
                            // second "/a/b" sibling becomes "/a/b_1", so its text does not
                            // collide.
                            currentElementPath = FindKeyParentName(parents, currentElementPath + "/" + reader.Name);
                            if (reader.HasAttributes)
                            {
                                ExtractAttribute(reader, currentElementPath, metadata);
                            }
                            if (reader.IsEmptyElement)
                            {
                                var emptyIndex = currentElementPath.LastIndexOf("/" + reader.Name);
                                currentElementPath = currentElementPath.Remove(emptyIndex, currentElementPath.Length - emptyIndex);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // The end tag is removed by finding its last "/name" in the path. When
                            // a suffix was added, this cuts from the "/name" part, which also
                            // drops the "_1".
                            var index = currentElementPath.LastIndexOf("/" + reader.Name);
                            currentElementPath = currentElementPath.Remove(index, currentElementPath.Length - index);
                            break;
                        case XmlNodeType.Text:
                            // Text is stored under the path of the enclosing element. If an
                            // element has two text nodes, the second Add throws.
                            metadata.Add(currentElementPath, reader.Value);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "Error extracting metadata from XML: " + e.Message);
                // The error is logged and rethrown, so metadata packaging fails as a whole instead
                // of producing partial XML data.
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// extract all the attributes of an xml node and appends them to metadata informations.
        /// </summary>
        /// <param name="reader">xml extractor</param>
        /// <param name="parent">the current node name</param>
        /// <param name="metadata">the metadatas informations structure.</param>
        private void ExtractAttribute(XmlTextReader reader, string parent, GarsaVikMetadata metadata)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                metadata.Add(parent + "/" + reader.Name, reader.Value);
            }
            // Returns the reader to the element so that Read continues from the element and not
            // from its last attribute.
            reader.MoveToElement();
        }

        /// <summary>
        /// Returns baseName if unused, or otherwise the first free baseName_N starting at 1. The
        /// returned name is recorded as used.
        /// </summary>
        private string FindKeyParentName(List<string> parents, string baseName)
        {
            string parentName = baseName;
            if (parents.Contains(baseName))
            {
                int retcurrent = 1;
                for (; parents.Contains($"{baseName}_{retcurrent}"); retcurrent++);
                parentName = $"{baseName}_{retcurrent}";
            }
            parents.Add(parentName);
            return parentName;
        }

        /// <summary>
        /// Get the recording start button from the alarms.
        /// </summary>
        /// <param name="clipRanges"></param>
        /// <returns></returns>
        private DateTime RecordingStartButton(IList<VideoClipRangeBuilder.ClipRange> clipRanges)
        {
            foreach (var clipRange in clipRanges)
            {
                foreach (var clip in clipRange.Clips)
                {
                    if (clip.Alarms != null)
                    {
                        foreach (var alarm in clip.Alarms.Events)
                        {
                            if ((alarm.Alarm.Type == AlarmType.recordstart) || (alarm.Alarm.Type == AlarmType.ondemand))
                            {
                                if (alarm.On)
                                {
                                    return alarm.Timestamp;
                                }
                            }
                        }
                    }
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// check whether any clip ranges has audio recorded or not
        /// </summary>
        /// <param name="clipRanges"></param>
        /// <returns></returns>
        private bool ClipRangeHasAudio(IList<VideoClipRangeBuilder.ClipRange> clipRanges)
        {
            foreach (var clipRange in clipRanges)
            {
                foreach (var clip in clipRange.Clips)
                {
                    if (clip.HasAudio)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region member fields
        /// <summary>
        /// access to devices metadatas.
        /// </summary>
        private readonly IMetadataRecorderService m_MetadataRecorderService;

        /// <summary>
        /// access to system informations.
        /// </summary>
        private readonly ISystemService m_SystemService;

        private readonly StorageManager m_StorageManager;

        /// <summary>
        /// access to map between user and file informations.
        /// </summary>
        private readonly IArchiveIndex m_ArchiveIndex;

        /// <summary>
        /// debug and operation trace function.
        /// </summary>
        private readonly ILogger m_Logger;
        #endregion
    }
}
