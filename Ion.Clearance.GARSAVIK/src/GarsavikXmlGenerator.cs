/*
 * Builds the per-event XML metadata files for recorded video segments. Callers register metadata
 * per segment through AddMetadata, then GenerateXMLs writes one "m" file per segment and one "b"
 * summary file into a fresh timestamped export folder and returns that folder's path. Every file
 * is keyed on an event ID derived from the segment numbered 0, and both that segment's metadata
 * and the current segment's must carry the six required keys. The m files must be written before
 * the b file, because GenerateXMLm records each m file's path in a shared map that the b file's
 * file list reads for names and sizes. Dispose deletes the folder and everything in it, so output
 * must be consumed first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Ion.Clearance.Common;
using Ion.Framework;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// An xml generator for Leo II cameras. Each xml generator should belong to a single event. 
    /// </summary>
    public class GarsavikXmlGenerator : IClearanceXmlGenerator, IDisposable
    {
        private X509Certificate2 m_Certificate;

        /// <summary>
        /// Output folder for this instance. It is named after the construction time to the second,
        /// and Dispose deletes it with its contents.
        /// </summary>
        private readonly DirectoryInfo m_Directory;
        private readonly ILogger m_Logger;
        /// <summary>
        /// One entry per segment, holding the IMetadata instance first passed for that segment;
        /// later AddMetadata calls for the same segment add their items into that same instance.
        /// GenerateXMLs writes one m file per entry, and the entry whose segment number is 0
        /// supplies the event ID and serial number for all files.
        /// </summary>
        private readonly Dictionary<ISegment, IMetadata> m_SegmentsMetadata = new Dictionary<ISegment, IMetadata>();
        /// <summary>
        /// Maps a segment's file path to the full path of the m file written for it. GenerateXMLm
        /// fills it and GenerateXMLbEVENTINFO reads it during the same GenerateXMLs call, after
        /// which it is cleared. A segment whose m file was skipped has no entry.
        /// </summary>
        private readonly Dictionary<string, string> m_SegmentsFileNameXMLMName = new Dictionary<string, string>();
        /// <summary>
        /// Keys that must be non-empty, both in a segment's metadata and in the segment numbered 0,
        /// before any file is written for it.
        /// </summary>
        private readonly string[] m_RequiredMetadata = { "SerialNum", "FirmwareVersion", "Model", "ActiveInterface", "MacAddress", "TimeZone" };

        /// <summary>
        /// Creates a camera directory in %DATASTORE%\export
        /// </summary>
        /// <param name="logger"></param>
        public GarsavikXmlGenerator(ILogger logger)
        {
            m_Logger = logger;
            // Builds <private data store>\export\garsavik\<UTC time as yyyyMMddHHmmss>. Because
            // the name has one-second resolution, two generators built within the same second
            // resolve to the same folder.
            m_Directory = new DirectoryInfo(Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Constants.CommonStoreId), true).FullName, "export", "garsavik", DateTime.UtcNow.ToString("yyyyMMddHHmmss")));
            
            // An already existing folder raises an exception rather than being reused, so the
            // second of two generators built in the same second fails here.
            if (m_Directory == null || m_Directory.Exists)
            {
                throw new InvalidOperationException("XMLGenerator is trying to recreate an existing or null directory. Each XMLGenerator should have is own directory.");
            }

            m_Directory.Create();
        }

        /// <summary>
        /// Removes the camera directory.
        /// </summary>
        public void Dispose()
        {
            // The recursive delete also removes every generated m and b file, so the path returned
            // by GenerateXMLs is only usable until this runs.
            m_Directory?.Delete(true);
        }

        /// <summary>
        /// Adds the public certificate in case a signature is needed in the future.
        /// </summary>
        /// <param name="certificate"></param>
        public void AddCertificate(X509Certificate2 certificate)
        {
            m_Certificate = certificate;
        }

        /// <summary>
        /// Adds the metadata to the segment object. Should be used for every segment, including the first.
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="segment"></param>
        public void AddMetadata(IMetadata metadata, ISegment segment)
        {
            // For a known segment, each item of the new metadata is added into the stored
            // instance, and the passed object itself is not kept. For a new segment, the passed
            // instance is stored as is, and later calls may add to it.
            if (m_SegmentsMetadata.TryGetValue(segment, out var val))
            {
                foreach (var item in metadata.Metadata)
                {
                    val.Add(item.Key, item.Value);
                }
            }
            else
            {
                m_SegmentsMetadata.Add(segment, metadata);
            }
        }

        /// <summary>
        ///  Generates the XML files based on the collected metadata.
        /// </summary>
        public string GenerateXMLs()
        {
            // XMLm and b files are generated only when the first segment is received.
            if (m_SegmentsMetadata.Count > 0)
            {
                // Each m file is generated and its path recorded in m_SegmentsFileNameXMLMName. A
                // segment that fails validation, or whose XML cannot be built or saved, is logged
                // and skipped, and the loop continues.
                foreach (KeyValuePair<ISegment, IMetadata> item in m_SegmentsMetadata)
                {
                    GenerateXMLm(item.Key, item.Value, m_Directory.FullName);
                }

                // Must run after the loop, because the b file lists each m file by reading its
                // recorded path and its size on disk.
                GenerateXMLb(m_Directory.FullName);
            }

            // The m_SegmentsFileNameXMLMName holds all segment paths and the XMLm file name. For each new event, this should restart.
            m_SegmentsFileNameXMLMName.Clear();

            // The folder path is returned even when no files were written, for example when no
            // metadata was added or validation failed.
            return m_Directory.FullName;
        }

        /// <summary>
        /// Validates the metadata is filled with the required metadata needed for the XML generation.
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        private bool ValidateRequiredMetadata(IMetadata metadata)
        {
            // True only when all six required keys return a non-empty value; a single missing key,
            // such as an empty TimeZone, makes it false.
            return !m_RequiredMetadata.Any(name => string.IsNullOrEmpty(metadata.GetMetadataValue(name)));
        }

        /// <summary>
        /// Generates the XMLm file for each segment.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="metadata"></param>
        /// <param name="dirPath"></param>
        private void GenerateXMLm(ISegment segment, IMetadata metadata, string dirPath)
        {
            // The segment numbered 0 anchors the event. If none was added, firstSegment is null
            // and the dictionary lookup below throws outside the try block, so the exception
            // leaves GenerateXMLs; this is avoided only when the current segment's own check has
            // already failed.
            var firstSegment = m_SegmentsMetadata.Where(x => x.Key.SegmentNumber == 0).Select(y => y.Key).FirstOrDefault();

            //Validate if the metadata has the required metadata. If not, the file isn't generated.
            if (!ValidateRequiredMetadata(metadata) || !ValidateRequiredMetadata(m_SegmentsMetadata[firstSegment]))
            {
                // A skipped segment gets no map entry, so the b file later lists only its video
                // entry and logs the missing m entry.
                m_Logger.Log(TraceModule.DataServices, TraceLevel.Warning, "GarsavikXmlGenerator::GenerateXMLm: Missing required metadata, skipping the segment");
                return;
            }

            // The start time comes from the segment numbered 0, but the serial number comes from
            // the current segment's metadata, which validation has just shown to be non-empty.
            var eventID = GenerateEventID(firstSegment, metadata);
            // Example: segment 5 gives <eventID>_<current UTC time>_00_5m.xml in the output
            // folder.
            var fileName = GenerateMetaFileName(dirPath, segment.SegmentNumber, eventID, "m");

            // The path is recorded before the document is built, so it stays mapped even if saving
            // fails below; the b file's size lookup then throws, and that entry is logged and
            // dropped. Dictionary.Add throws, outside the try block, for a second segment with the
            // same path.
            m_SegmentsFileNameXMLMName.Add(segment.Path, fileName);

            try
            {
                // Sections are added in a fixed order: V-Info, P-Info, F-Info, then two AVHash
                // elements. Any exception while building or saving, such as an unparsable time or
                // user count, is caught below, so that segment simply has no m file.
                var XDocument = new XDocument();
                var root = new XElement("META");

                root.Add(GenerateXMLmVInfo(metadata));
                root.Add(GenerateXMLmPInfo(metadata));
                root.Add(GenerateXMLmFInfo(metadata, segment, eventID));
                // Both hash sections are written with no hash value: first an empty AVHash, then
                // an AVHash holding an empty Hash-Key.
                root.Add(GenerateXMLmAVHash());
                root.Add(GenerateXMLmMETAHash());

                XDocument.Add(root);
                XDocument.Save(fileName);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.DataServices, TraceLevel.Error, string.Format("Error generating a XMLm file: {0}", ex));
            }
        }


        /// <summary>
        /// Generates a unique event id.
        /// </summary>
        /// <param name="firstSegment"></param>
        /// <param name="metadata"></param>
        /// <returns></returns>
        private static string GenerateEventID(ISegment firstSegment, IMetadata metadata)
        {
            // The start time of the segment numbered 0, formatted to the second, so all files of
            // one event share this part of the ID.
            string date = firstSegment.StartDateUtc.ToString("yyyyMMddHHmmss");

            // Suffix digit: '0' for segment numbers up to 999; for 1000 to 9998 it is the first
            // digit, so 4521 gives '4'; 9999 and above throw. When called with the segment
            // numbered 0, it is always '0'.
            var extension = '0';

            if (firstSegment.SegmentNumber > 999)
            {
                if (firstSegment.SegmentNumber < 9999)
                {
                    extension = firstSegment.SegmentNumber.ToString()[0];
                }
                else
                {
                    throw new InvalidOperationException("Segment number too high for file name");
                }
            }

            // Example: serial "AB12CD" gives ab12cd_<yyyyMMddHHmmss start>e0. The parameterless
            // ToLower follows the current culture.
            return string.Format("{0}_{1}e{2}", metadata.GetMetadataValue("SerialNum").ToLower(), date, extension);
        }

        /// <summary>
        /// Events have multiple XML (def 1 meta + 1 backlog). Generates the name for each XMLm
        /// </summary>
        /// <param name="path"></param>
        /// <param name="segmentNb"></param>
        /// <param name="eventID"></param>
        /// <param name="xmlType"></param>
        /// <returns></returns>
        private static string GenerateMetaFileName(string path, int segmentNb, string eventID, string xmlType)
        {
            // Uses the current UTC time, not the segment time, so files written in different
            // seconds for the same event differ in this part.
            string date = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            string seg = segmentNb.ToString();

            // Only the first three digits are kept, so 12345 becomes "123" and segments 1230 to
            // 1239 share the same split text.
            if (seg.Length > 3)
            {
                seg = seg.Substring(0, 3);
            }

            // Example: an eventID, the current time, segment 7 and type "m" give
            // <eventID>_<now>_00_7m.xml.
            string tmpName = eventID + "_" + date + "_00_" + seg + xmlType + ".xml";
            return Path.Combine(path, tmpName);
        }

        #region XMLm

        /// <summary>
        /// Generates XMLm vInfo section
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        private static XElement GenerateXMLmVInfo(IMetadata metadata)
        {
            // Element and attribute values are copied straight from metadata. The MACAddress
            // attribute is named after the ActiveInterface value, so that value must be a valid
            // XML name; otherwise XAttribute throws, and the caller logs the error and skips the
            // segment.
            return new XElement("V-Info",
                                new XElement("FirmwareVersion", metadata.GetMetadataValue("FirmwareVersion")),
                                new XElement("Recorder", new XAttribute("model", metadata.GetMetadataValue("Model")), new XAttribute("serial", metadata.GetMetadataValue("SerialNum"))),
                                new XElement("Slot1", new XAttribute("sd", metadata.GetMetadataValue("SDModelNumber")), new XAttribute("serial", metadata.GetMetadataValue("SDSerialNumber")), new XAttribute("fwversion", metadata.GetMetadataValue("SDFwVersion"))),
                                new XElement("MACAddress", new XAttribute(metadata.GetMetadataValue("ActiveInterface"), metadata.GetMetadataValue("MacAddress")))
                );
        }

        /// <summary>
        /// Generates XMLm PSection. The metadata might contain contain gpx trkpt values up to trkpt_N + the default one (i.e /gpx/trk/trkseg/trkpt and /gpx/trk/trkseg/trkpt_N)
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        private static XElement GenerateXMLmPInfo(IMetadata metadata)
        {
            // Stays empty when the default trackpoint has no time, even if numbered trackpoints
            // exist.
            var tmpPinfoElement = new XElement("P-Info");

            if (!string.IsNullOrEmpty(metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/time")))
            {
                //index 0 does not have an underscore
                var dateTimeUtc = DateTime.Parse(metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/time"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                // The date is followed by the time with no separator between them: MM-dd-yyyy
                // immediately followed by HH:mm:ss.
                var date = dateTimeUtc.ToString("MM-dd-yyyyHH:mm:ss");
                var indexElement = new XElement("Index", new XAttribute("no", "0"));

                // The same formatted time fills both TS and GPS_TS.
                var ts = new XElement("TS", date);

                var gps = new XElement("GPS", new XElement("Latitude", metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/lat")),
                                              new XElement("Longitude", metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/lon")),
                                              new XElement("Altitude", metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/ele")),
                                              new XElement("Own", metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/extension/speed")),
                                              new XElement("GPS_TS", date),
                                              new XElement("Satelite", metadata.GetMetadataValue("/gpx/trk/trkseg/trkpt/sat")));


                indexElement.Add(ts, gps);
                indexElement.Add(new XElement("A-Mute", new XAttribute("bwc", metadata.GetMetadataValue("RecordingMute"))));
                indexElement.Add(new XElement("CameraIn", metadata.GetMetadataValue("CameraIn")));

                tmpPinfoElement.Add(indexElement);

                //index 1...N
                var index = 1;
                // Numbered points are read from 1 upward while their lat key is non-empty, so the
                // first gap ends the list: with trkpt_1 and trkpt_3 but no trkpt_2, only indexes 0
                // and 1 are written. Each point read must also carry a parsable time, or Parse
                // throws.
                while (!string.IsNullOrEmpty(metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/lat")))
                {
                    dateTimeUtc = DateTime.Parse(metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/time"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                    date = dateTimeUtc.ToString("MM-dd-yyyyHH:mm:ss");
                    // The no attribute carries the same number as the key suffix.
                    indexElement = new XElement("Index", new XAttribute("no", index.ToString()));
                    ts = new XElement("TS", date);

                    gps = new XElement("GPS", new XElement("Latitude", metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/lat")),
                                              new XElement("Longitude", metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/lon")),
                                              new XElement("Altitude", metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/ele")),
                                              new XElement("Own", metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/extension/speed")),
                                              new XElement("GPS_TS", date),
                                              new XElement("Satelite", metadata.GetMetadataValue($"/gpx/trk/trkseg/trkpt_{index}/sat")));

                    indexElement.Add(ts, gps);
                    indexElement.Add(new XElement("A-Mute", new XAttribute("bwc", metadata.GetMetadataValue("Mute"))));
                    indexElement.Add(new XElement("CameraIn", metadata.GetMetadataValue("CameraIn")));

                    tmpPinfoElement.Add(indexElement);
                    index++;
                }
            }
            return tmpPinfoElement;
        }

        /// <summary>
        /// Generates the XMLm XML FInfo section.
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="segment"></param>
        /// <param name="eventID"></param>
        /// <returns></returns>
        private static XElement GenerateXMLmFInfo(IMetadata metadata, ISegment segment, string eventID)
        {
            // Gets the segment number
            string seg = segment.SegmentNumber.ToString();

            // The split text is truncated the same way as in GenerateMetaFileName, so the File
            // attribute matches the split part of the m file name.
            if (seg.Length > 3)
            {
                seg = seg.Substring(0, 3);
            }

            var loginInfo = new XElement("LoginInfo");
            var systemSetting = new XElement("SystemSettings");

            // Fills both elements in place with field definitions and logins. It throws if the
            // user count keys are missing or not integers.
            GenerateUserdata(metadata, ref systemSetting, ref loginInfo);

            // Ch is fixed at 1 and dtype at w for the video file. PreST, RecST and RecET are
            // parsed as UTC and rewritten as yyyy-MM-dd,HH:mm:ss, so all three keys must hold
            // parsable times or the segment gets no m file. The remaining values are copied as
            // stored.
            return new XElement("F-Info",
                new XElement("CameraID", metadata.GetMetadataValue("SerialNum")),
                new XElement("EventID", eventID),
                new XElement("FileList", new XElement("File",
                                                      new XAttribute("ch", "1"),
                                                      new XAttribute("split", seg),
                                                      new XAttribute("dtype", "w"),
                                                      new XAttribute("size", segment.Size.ToString()),
                                                      new XElement("F-Name", Path.GetFileName(segment.Path)),
                                                      new XElement("EV", metadata.GetMetadataValue("StartEvent")),
                                                      new XElement("StopEV", metadata.GetMetadataValue("StopEvent")),
                                                      new XElement("PreST", DateTime.Parse(metadata.GetMetadataValue("PreStart"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToString("yyyy-MM-dd,HH:mm:ss")),
                                                      new XElement("RecST", DateTime.Parse(metadata.GetMetadataValue("RecStart"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToString("yyyy-MM-dd,HH:mm:ss")),
                                                      new XElement("RecET", DateTime.Parse(metadata.GetMetadataValue("RecEnd"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToString("yyyy-MM-dd,HH:mm:ss")),
                                                      new XElement("RecDR", metadata.GetMetadataValue("RecDR")))),
                loginInfo,
                systemSetting,
                new XElement("TimeSettings",
                    new XElement("TimeZone",
                        new XElement("ShortName", metadata.GetMetadataValue("TimezoneShortName")),
                        new XElement("LongName", metadata.GetMetadataValue("TimeZone")),
                        new XElement("Rule", metadata.GetMetadataValue("TimezoneRule"))),
                    new XElement("Style", new XAttribute("type", metadata.GetMetadataValue("TimezoneStyleType")), metadata.GetMetadataValue("TimezoneStyle"))),
                new XElement("StreamSettings",
                    new XElement("CameraIn", new XAttribute("id", metadata.GetMetadataValue("RecordingCamera")), new XElement("Cam-AudioIn", new XAttribute("sw", metadata.GetMetadataValue("RecordingHasAudio")))),
                    new XElement("Aspect", new XAttribute("id", "1"), metadata.GetMetadataValue("RecordingAspect")),
                    new XElement("Recording", new XAttribute("id", "1"), new XAttribute("resolution", metadata.GetMetadataValue("RecordingRes")), new XAttribute("bps", metadata.GetMetadataValue("RecordingBitRate")), new XAttribute("fps", metadata.GetMetadataValue("RecordingFps")), new XAttribute("audio-bps", metadata.GetMetadataValue("RecordingAudioBitRate")), new XAttribute("VideoEncoding", metadata.GetMetadataValue("RecordingVideoEncoding")))),
                new XElement("RecordingSettings",
                    new XElement("RecordingMode", metadata.GetMetadataValue("RecordingMode")),
                    new XElement("StartRecording",
                        new XElement("PowerDisconnection", new XAttribute("sw", metadata.GetMetadataValue("UndockStreaming"))))),
                new XElement("DeviceInformation", new XElement("S-Unit", metadata.GetMetadataValue("DistanceUnit"))),
                new XElement("CameraSettings", new XElement("CH", new XAttribute("ch", "1"), new XElement("ImageStabilization", metadata.GetMetadataValue("ImageStabilisation")), new XElement("FOV", metadata.GetMetadataValue("FOV")))));
        }

        /// <summary>
        /// Generates the XMLm XML AVHash
        /// </summary>
        /// <returns></returns>
        private static XElement GenerateXMLmAVHash()
        {
            return new XElement("AVHash");
        }

        /// <summary>
        /// Generates the XMLm AVHash with its hash key.
        /// </summary>
        /// <returns></returns>
        private static XElement GenerateXMLmMETAHash()
        {
            // Uses the same element name as GenerateXMLmAVHash, so the META root holds two AVHash
            // siblings; this one carries an empty Hash-Key child.
            return new XElement("AVHash", new XElement("Hash-Key"));
        }

        /// <summary>
        /// This will be needed when the segment is sent encripted and an AVHash signature is needed for the .m and .f file - assuming the shared secret key and the certificate in the xml are the same.
        /// </summary>
        /// <returns></returns>
        private static string GenerateHash(string path)
        {
            // Parses the file as XML and hashes the UTF-8 bytes of its InnerXml, so the hash
            // follows the markup as XmlDocument reserializes it rather than the raw file bytes.
            var document = new System.Xml.XmlDocument();
            var str = File.ReadAllText(path);
            document.LoadXml(str);

            var builder = new StringBuilder();
            using (var sha256 = SHA256.Create())
            {
                foreach (var item in sha256.ComputeHash(Encoding.UTF8.GetBytes(document.InnerXml)))
                {
                    // Each of the 32 SHA-256 bytes becomes two lower-case hex digits, giving a
                    // 64-character string.
                    builder.Append(item.ToString("x2"));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the user information from metadata.
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="systemSetting"></param>
        /// <param name="loginInfo"></param>
        private static void GenerateUserdata(IMetadata metadata, ref XElement systemSetting, ref XElement loginInfo)
        {
            // Both counts must be present and be integers; otherwise int.Parse throws, which stops
            // generation of the enclosing file.
            var fieldNumber = int.Parse(metadata.GetMetadataValue("/user/fieldDefinition/num"));
            var loginNumber = int.Parse(metadata.GetMetadataValue("/user/login/num"));

            // Metadata keys are 0-based while id attributes are 1-based, so key index 0 becomes id
            // 1.
            for (int i = 0; i < fieldNumber; i++)
            {
                systemSetting.Add(new XElement("FieldDefinition", new XAttribute("id", (i + 1).ToString()),
                                                                  new XElement("FieldName", metadata.GetMetadataValue($"/user/fieldDefinition/{i}/fieldName")),
                                                                  new XElement("FieldState", metadata.GetMetadataValue($"/user/fieldDefinition/{i}/fieldState")),
                                                                  new XElement("FieldDefault", metadata.GetMetadataValue($"/user/fieldDefinition/{i}/fieldDefault"))));

            }

            // Each login gets one Field element per field definition, so every login row shares
            // the field count, and each login also has its own officer count.
            for (int i = 0; i < loginNumber; i++)
            {
                var fieldElements = new List<object>();
                var officierElements = new List<object>();

                // The per-login officer count, which must be an integer like the totals above.
                var officierNumberPerRow = int.Parse(metadata.GetMetadataValue($"/user/login/{i}/officer/num"));
                for (int j = 0; j < fieldNumber; j++)
                {
                    fieldElements.Add(new XElement("Field", new XAttribute("id", (j + 1).ToString()), metadata.GetMetadataValue($"/user/login/{i}/field/{j}")));
                }

                for (int j = 0; j < officierNumberPerRow; j++)
                {
                    officierElements.Add(new XElement("Officier", new XAttribute("id", (j + 1).ToString()),
                                                                  new XElement("First", metadata.GetMetadataValue($"/user/login/{i}/officer/{j}/first")),
                                                                  new XElement("Middle", metadata.GetMetadataValue($"/user/login/{i}/officer/{j}/middle")),
                                                                  new XElement("Last", metadata.GetMetadataValue($"/user/login/{i}/officer/{j}/last")),
                                                                  new XElement("O-ID", metadata.GetMetadataValue($"/user/login/{i}/officer/{j}/id"))));
                }

                // Example: with 2 field definitions and a login holding 3 officers, the Login
                // element gets its ts attribute, an Officers element with Officier ids 1 to 3,
                // then Field ids 1 and 2.
                loginInfo.Add(new XElement("Login", new XAttribute("ts", metadata.GetMetadataValue($"/user/login/{i}/timestamp")), new XElement("Officers", officierElements.ToArray()), fieldElements.ToArray()));
            }
        }
        #endregion

        #region XMLb

        /// <summary>
        /// Generates the b XML file.
        /// </summary>
        /// <param name="dirPath"></param>
        private void GenerateXMLb(string dirPath)
        {
            //We need the serial number from the first segment for the xmlb. It saves space to have it in one place - the first segment. First segment has segmentnumber 0.
            var firstSegment = m_SegmentsMetadata.Where(x => x.Key.SegmentNumber == 0).Select(y => y.Key).FirstOrDefault();

            // Unlike in GenerateXMLm, a failed check here returns without logging, and no b file
            // is written. The lookup throws if no segment numbered 0 was added.
            if (!ValidateRequiredMetadata(m_SegmentsMetadata[firstSegment]))
            {
                return;
            }

            // This is the same event ID as the m files get, since both take the start time from
            // the segment numbered 0, and its serial number passed validation above.
            var eventID = GenerateEventID(firstSegment, m_SegmentsMetadata[firstSegment]);
            // The segment number is 0, so the split part of the name is "0", and the type is "b".
            var fileName = GenerateMetaFileName(dirPath, firstSegment.SegmentNumber, eventID, "b");

            try
            {
                // The root's sections come in a fixed order: EVENTINFO, then three empty sections.
                // Errors from EVENTINFO, such as unparsable user counts, are caught below and
                // leave no b file.
                var XDocument = new XDocument();
                var root = new XElement("GENERAL");

                root.Add(GenerateXMLbEVENTINFO(firstSegment));
                root.Add(GenerateXMLbSNAPSHOT());
                root.Add(GenerateXMLbBOOKMARK());
                root.Add(GenerateXMLbUSERINFO());

                XDocument.Add(root);
                XDocument.Save(fileName);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.DataServices, TraceLevel.Error, string.Format("Error generating a XMLb file: {0}", ex));
            }
        }

        /// <summary>
        /// Generates the eventinfo b section.
        /// </summary>
        /// <param name="firstSegment"></param>
        /// <returns></returns>
        private XElement GenerateXMLbEVENTINFO(ISegment firstSegment)
        {
            var loginInfo = new XElement("LoginInfo");
            var systemSetting = new XElement("SystemSettings");
            var eventID = GenerateEventID(firstSegment, m_SegmentsMetadata[firstSegment]);

            // User data comes from the first entry the dictionary enumerates, which is not looked
            // up by segment number, whereas the event ID and Recorder come from the segment
            // numbered 0.
            GenerateUserdata(m_SegmentsMetadata.First().Value, ref systemSetting, ref loginInfo);

            var tmpElement = new XElement("EVENTINFO",
                                          new XElement("EventID", eventID),
                                          new XElement("Recorder", new XAttribute("model", m_SegmentsMetadata[firstSegment].GetMetadataValue("Model")), new XAttribute("serial", m_SegmentsMetadata[firstSegment].GetMetadataValue("SerialNum"))),
                                          loginInfo);
            // Each segment contributes a video entry and, when its m file exists, an m entry right
            // after it.
            var filelist = new XElement("FileList");

            foreach (var item in m_SegmentsMetadata)
            {
                // Unlike in the F-Info section, the time fields in this entry are copied as
                // stored, without parsing or reformatting.
                var seg = item.Key.SegmentNumber.ToString();

                // Truncated to three digits, as in the m file name.
                if (seg.Length > 3)
                {
                    seg = seg.Substring(0, 3);
                }

                //Segment I-Frame
                filelist.Add(new XElement("File", new XAttribute("ch", "1"),
                                                 new XAttribute("split", seg),
                                                 new XAttribute("dtype", "w"),
                                                 new XAttribute("size", item.Key.Size.ToString()),
                                                 new XElement("F-Name", Path.GetFileName(item.Key.Path)),
                                                 new XElement("EV", item.Value.GetMetadataValue("StartEvent")),
                                                 new XElement("StopEV", item.Value.GetMetadataValue("StopEvent")),
                                                 new XElement("PreST", item.Value.GetMetadataValue("PreStart")),
                                                 new XElement("RecST", item.Value.GetMetadataValue("RecStart")),
                                                 new XElement("RecET", item.Value.GetMetadataValue("RecEnd")),
                                                 new XElement("RecDR", item.Value.GetMetadataValue("RecDR"))));

                // The lookup throws for segments whose m file was skipped, and FileInfo.Length
                // throws when the mapped file was never saved. In either case only this m entry is
                // dropped, and the loop continues.
                try
                {
                    //Some segments (last segment for example) do not have a XMLm. If we have a mobile device xmlm file creation can fail - it has to be implemented on ion framework.
                    var xmlmPath = m_SegmentsFileNameXMLMName[item.Key.Path];
                    var fileInfo = new FileInfo(xmlmPath);
                    // The size is the byte length of the saved m file, so the m files must already
                    // be on disk.
                    var xmlmFileSize = fileInfo.Length;
                    // The m entry uses ch 0 and dtype m, with the same split text as the video
                    // entry before it.
                    filelist.Add(new XElement("File", new XAttribute("ch", "0"),
                                                      new XAttribute("split", seg),
                                                      new XAttribute("dtype", "m"),
                                                      new XAttribute("size", xmlmFileSize.ToString()),
                                                      new XElement("F-Name", Path.GetFileName(xmlmPath))));
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.DataServices, TraceLevel.Error, string.Format("Could not open the xml file: {0}", ex));
                }

            }

            // The file list follows EventID, Recorder and LoginInfo inside EVENTINFO.
            tmpElement.Add(filelist);
            return tmpElement;
        }

        /// <summary>
        /// Gets the XMLB Snapshot XML section.
        /// </summary>
        /// <returns></returns>
        private static XElement GenerateXMLbSNAPSHOT()
        {
            // Returned with no content, as are BOOKMARK and USERINFO below.
            return new XElement("SNAPSHOT");
        }

        /// <summary>
        /// Gets the XMLB Bookmark XML section.
        /// </summary>
        /// <returns></returns>
        private static XElement GenerateXMLbBOOKMARK()
        {
            return new XElement("BOOKMARK");
        }

        /// <summary>
        /// Gets the XMLB Userinfo XML section.
        /// </summary>
        /// <returns></returns>
        private static XElement GenerateXMLbUSERINFO()
        {
            return new XElement("USERINFO");
        }
        #endregion
    }
}
