/*
 * Builds, writes and, when it can, signs the XML metadata sidecar for one recorded video segment,
 * and can also wrap an existing sidecar as an archive asset. The generating constructor first
 * derives the segment number, event ID and recording times from the segment layout, because the
 * XML builders read those properties. GenerateXML then assembles a META document from device, GPS,
 * file and hash-template sections and saves it. When a signed video hash is supplied, it also
 * signs the file in place and keeps the result in SignedMetaContentHash and MetaHashKey. A
 * caller-supplied previous file name and hash key, when present, become a PrevMETAHash link to an
 * earlier sidecar. The loading constructor only recomputes the same times and stores the signing
 * data it is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common.Assets;
using Mp4Protection.Core.Cryptography;
using Mp4Protection.Core.Models;
using Mp4Protection.Signing.XmlSidecar.Models;
using Mp4Protection.Signing.XmlSidecar.Services;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    /// <summary>
    /// Metadata asset for one segment: Path, Size and the recording times are fixed by whichever
    /// constructor runs, and only Relocate changes the path afterwards.
    /// </summary>
    internal sealed class GarsavikMetadata : BaseGarsavikAsset
    {
        /// <summary>
        /// Full path of the sidecar; set by either constructor and replaced by Relocate.
        /// </summary>
        private string m_Path;
        private DateTime m_StartDateUtc;
        private DateTime m_EndDateUtc;

        /// <summary>
        /// Creates the sidecar on disk. Any failure inside GenerateXML is logged there and shows up
        /// here only as an InvalidOperationException. A signing failure does not throw; it just
        /// leaves SignedMetaContentHash and MetaHashKey null.
        /// </summary>
        internal GarsavikMetadata(GarsavikSpanAssetsGeneratorServices services, IAssetFile videoAsset, GarsavikSegmentLayout layout, Dictionary<string, string> userMetadata, string dirPath, SignedFileHash signedVideoFileHash, 
            string previousMetaFileName, string previousMetaHashKey)
        {
            SegmentNumber = layout.SegmentNumber;
            EventID = layout.EventId;
            // Must run before GenerateXML, because the F-Info section reads the four
            // recording-time properties and both F-Info and AVHash read SegmentNumber; running it
            // later would write default values into the file.
            InitializeRecordingTimes(layout.Range);
            
            m_Path = GenerateXML(services, videoAsset, layout, userMetadata, dirPath, signedVideoFileHash, 
                previousMetaFileName, previousMetaHashKey);
            if (string.IsNullOrEmpty(m_Path))
            {
                throw new InvalidOperationException("Failed to generate GARSAVIK m_Metadata XML file.");
            }

            // Read after the file is written and, when possible, signed in place, so the size
            // matches what is left on disk.
            Size = new FileInfo(m_Path).Length;
        }

        /// <summary>
        /// Sets the pre-recording, recording and duration times from <paramref name="videoTimeRange"/>.
        /// The recording start falls back to the range start when unknown, and is clamped to the range bounds.
        /// </summary>
        private void InitializeRecordingTimes(VideoTimeRange videoTimeRange)
        {
            var recordingStart = GarsavikAssetsHelper.RecordingStartButton(videoTimeRange);
            if (recordingStart == DateTime.MinValue)
                recordingStart = videoTimeRange.Start;

            PreRecordingStart = videoTimeRange.Start.ToUniversalTime();
            RecordingStart = ClampToClip(recordingStart, videoTimeRange.Start, videoTimeRange.End).ToUniversalTime();
            RecordingEnd = videoTimeRange.End.ToUniversalTime();
            // Converts the span from .NET ticks (10,000,000 per second) to units of 1/90000
            // second, multiplying first so fractions of a second survive the integer division; for
            // example a 2.5 s span is 25,000,000 ticks, times 90000 and divided by 10,000,000
            // gives 225,000. The product fits in a long for spans up to roughly 118 days.
            RecordingDuration = (RecordingEnd.Subtract(RecordingStart).Ticks * 90000) / 10000000;
            // Start and end dates cover the whole range including pre-recording, not just the part
            // after RecordingStart.
            m_StartDateUtc = videoTimeRange.Start.ToUniversalTime();
            m_EndDateUtc = videoTimeRange.End.ToUniversalTime();
        }

        /// <summary>
        /// Returns clipStart when the timestamp is earlier, clipEnd when it is later, and the
        /// timestamp itself otherwise.
        /// </summary>
        private static DateTime ClampToClip(DateTime timestamp, DateTime clipStart, DateTime clipEnd) =>
            timestamp < clipStart ? clipStart : (timestamp > clipEnd ? clipEnd : timestamp);

        public override AssetType Type => AssetType.Metadata;

        public override AssetFileFormat Format => AssetFileFormat.Xmlw;

        public override long Size { get; }

        public override string Path => m_Path;

        /// <summary>
        /// File name without directory or extension. After construction an empty Path can come only
        /// from Relocate, because the generating constructor throws on an empty path and an empty
        /// combined path makes FileInfo throw in the loading one.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(Path))
                {
                    return System.IO.Path.GetFileNameWithoutExtension(Path);
                }

                return string.Empty;
            }
        }

        public override DateTime StartDateUtc => m_StartDateUtc;

        public override DateTime EndDateUtc => m_EndDateUtc;

        public override string SourceId => string.Empty;

        public override string ToString()
        {
            return $"GARSAVIK Metadata: Type: {Type} / Format: {Format} / Size: {Size} / Path: {Path} / StartDateUtc: {StartDateUtc} / EndDateUtc: {EndDateUtc} / SegmentNumber: {SegmentNumber}";
        }

        /// <summary>
        /// Updates only the stored path, so Path and DisplayName follow the new location; the file
        /// is not moved or checked here, and Size keeps the value read at construction.
        /// </summary>
        public void Relocate(string destination)
        {
            m_Path = destination;
        }

        public DateTime PreRecordingStart { get; private set; }

        public DateTime RecordingStart { get; private set; }

        public DateTime RecordingEnd { get; private set; }

        public long RecordingDuration { get; private set; }

        public string EventID { get; private set; }

        public uint SegmentNumber { get; private set; }

        /// <summary>
        /// Signed hash of this XML sidecar; null if no signing certificate is available or signing failed.
        /// </summary>
        public SignedFileHash SignedMetaContentHash { get; private set; }

        /// <summary>
        /// Meta hash key returned when this XML sidecar was signed.
        /// </summary>
        public string MetaHashKey { get; private set; }

        /// <summary>
        /// Loads an existing XMLm file of the given <see cref="GarsavikSegmentLayout"/> from <paramref name="spanPath"/>,
        /// using the given <paramref name="signedMetaContentHash"/>/<paramref name="metaHashKey"/>; the asset is
        /// marked unreliable when no signed content hash is given.
        /// </summary>
        internal GarsavikMetadata(GarsavikSegmentLayout layout, string spanPath, SignedFileHash signedMetaContentHash, string metaHashKey)
        {
            // The file must already exist, since FileInfo.Length below throws
            // FileNotFoundException otherwise. Recording times are rebuilt from the layout rather
            // than read back from the XML, so they match what the generating constructor computes
            // for the same layout.
            m_Path = System.IO.Path.Combine(spanPath, layout.DirectoryName, layout.MetadataFileName);
            SignedMetaContentHash = signedMetaContentHash;
            MetaHashKey = metaHashKey;
            if (SignedMetaContentHash is null)
                MarkAsUnreliable();
            SegmentNumber = layout.SegmentNumber;
            EventID = layout.EventId;
            InitializeRecordingTimes(layout.Range);
            Size = new FileInfo(m_Path).Length;
        }

        /// <summary>
        /// Returns the written path, or an empty string when any step throws; the caller treats the
        /// empty string as failure. Sections are added to META in a fixed order: V-Info, P-Info,
        /// F-Info, AVHash, the optional PrevMETAHash, then METAHash.
        /// </summary>
        private string GenerateXML(GarsavikSpanAssetsGeneratorServices services, IAssetFile videoAsset, GarsavikSegmentLayout layout, Dictionary<string, string> userMetadata, string dirPath, SignedFileHash signedVideoFileHash,
            string previousMetaFileName, string previousMetaHashKey)
        {
            string path;
            try
            {
                var videoTimeRange = layout.Range;
                path = System.IO.Path.Combine(dirPath, layout.MetadataFileName);

                var xml = new XDocument();
                var meta = new XElement("META");

                meta.Add(GenerateXMLmVInfo(services.SystemService, services.StorageManager));
                meta.Add(GenerateXMLmPInfo(services.MetadataRecorderService, services.Logger, videoTimeRange));
                meta.Add(GenerateXMLmFInfo(videoAsset, userMetadata, services.SystemService, services.ServiceManager, services.ArchiveIndex, videoTimeRange));
                meta.Add(GenerateXMLmAVHashTemplate());
                // The PrevMETAHash link is written only when a previous hash key is supplied; with
                // a null or empty key the element is left out even if a file name is given.
                if (!string.IsNullOrEmpty(previousMetaHashKey))
                {
                    meta.Add(GenerateXMLmPrevMETAHash(previousMetaFileName, previousMetaHashKey));
                }

                // Like the Hash-Key in AVHash, this one is written with an empty value.
                meta.Add(GenerateXMLmMETAHashTemplate());
                xml.Add(meta);

                // UTF-8 without a byte-order mark, indented.
                var settings = new XmlWriterSettings
                { 
                    Encoding = new System.Text.UTF8Encoding(false),
                    Indent = true
                };

                // Disposing the writer closes the file before signing, so SignXmlmSidecar can
                // reopen it with FileShare.None.
                using (var writer = XmlWriter.Create(path, settings))
                {
                    xml.Save(writer);
                }

                // Signing is attempted only when the video's signed hash is available, because the
                // sidecar signature references it; without it the file stays unsigned and
                // SignedMetaContentHash stays null.
                if (signedVideoFileHash is not null)
                {
                    var signingResult = SignXmlmSidecar(path, services.UserCertificateManager, services.Logger, signedVideoFileHash);
                    if (signingResult is not null)
                    {
                        // The signed hash is keyed by the bare file name, not the full path.
                        SignedMetaContentHash = signingResult.ToSignedFileHash(System.IO.Path.GetFileName(path));
                        MetaHashKey = signingResult.MetaHashKey;
                    }
                }
            }
            catch (Exception ex)
            {
                services.Logger.Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Error, $"Error generating a XMLm file: {ex}");
                return string.Empty;
            }

            return path;
        }

        /// <summary>
        /// Describes the recorder: firmware version, model and serial, the first archive storage
        /// card when one is reported, and the MAC address. XElement ignores null content, so a
        /// missing card drops the Slot1 element entirely, while a missing active interface still
        /// writes an empty MACAddress element.
        /// </summary>
        private static XElement GenerateXMLmVInfo(Ion.Services.Core.Common.ISystemService systemService, IStorageManager storageManager)
        {
            // We don't want the external msv drive, nor the Cloud-bound one
            var storageInformations = storageManager.GetStorageInformations().FirstOrDefault(x => x.StorageType == StorageType.Archive);
            var firmwareVersion = BoardInfoWrapper.GetFirmwareVersion();

            return new XElement("V-Info",
                new XElement("FirmwareVersion", firmwareVersion.ToString()),
                new XElement("Recorder",
                    new XAttribute("model", systemService.Model),
                    new XAttribute("serial", systemService.SerialNum)),
                // The card's details, as the metadata packagers add them, when the board reports
                // its card.
                storageInformations == null ? null : new XElement("Slot1",
                    new XAttribute("sd", storageInformations.ModelNumber),
                    new XAttribute("serial", storageInformations.SerialNumber),
                    new XAttribute("fwversion", storageInformations.FwVersion)),
                // The address is named after the active interface, on the boards that have one.
                new XElement("MACAddress", systemService.ActiveInterfaceAvailable() ? new XAttribute(systemService.ActiveInterface, systemService.MacAddress) : null)
            );
        }

        /// <summary>
        /// Queries GPS metadata for the segment's range and turns the flattened key/value pairs
        /// into numbered Index elements. Keys for the first point have no suffix (trkpt), while
        /// later points use trkpt_1, trkpt_2 and so on, numbered 0, 1, 2 in the same order. When
        /// the query returns nothing or the first point has no time, P-Info is written empty.
        /// </summary>
        private XElement GenerateXMLmPInfo(IMetadataRecorderService metadataRecorderService, ILogger logger, VideoTimeRange videoTimeRange)
        {
            var data = new Dictionary<string, string>();
            var dataExcluded = new List<string>();
            var result = metadataRecorderService.Query(MetadataProvider.Gps, videoTimeRange.Start, videoTimeRange.End, true, MetadataOutputFormat.Xml);
            // Sets each point's A-Mute bwc to 0 when the range has audio and to 1 when it does
            // not.
            var hasAudio = videoTimeRange.HasAudio;

            if (!string.IsNullOrEmpty(result))
            {
                GarsavikAssetsHelper.ExtractMetadataFromXml(logger, data, dataExcluded, result);
            }

            var pinfo = new XElement("P-Info");

            // Add default node values first
            if (data.ContainsKey("/gpx/trk/trkseg/trkpt/time") && !string.IsNullOrEmpty(data["/gpx/trk/trkseg/trkpt/time"]))
            {
                // AssumeUniversal without AdjustToUniversal yields a local-kind DateTime. TS below
                // is therefore local wall-clock time with milliseconds, while GPS_TS is converted
                // back to UTC with whole seconds.
                var timeStamp = DateTime.Parse(data["/gpx/trk/trkseg/trkpt/time"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                var formattedLocalTimestamp = timeStamp.ToString("yyyy-MM-dd,HH:mm:ss,fff", CultureInfo.InvariantCulture);
                var formatteduTCTimestamp = timeStamp.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
                var index = 1;

                // The dictionary indexer throws KeyNotFoundException if any of these keys is
                // absent. GenerateXML catches that exception, so the whole sidecar fails rather
                // than just this point.
                var defaultIndex = new XElement("Index",
                    new XAttribute("no", "0"),
                    new XElement("TS", formattedLocalTimestamp),
                    new XElement("GPS",
                        new XElement("Latitude", data["/gpx/trk/trkseg/trkpt/lat"]),
                        new XElement("Longitude", data["/gpx/trk/trkseg/trkpt/lon"]),
                        new XElement("Altitude", data["/gpx/trk/trkseg/trkpt/ele"]),
                        new XElement("Own", data["/gpx/trk/trkseg/trkpt/extension/speed"]),
                        new XElement("GPS_TS", formatteduTCTimestamp),
                        new XElement("Satelite", data["/gpx/trk/trkseg/trkpt/sat"])),
                    new XElement("A-Mute", new XAttribute("bwc", hasAudio ? "0" : "1")),
                    new XElement("CameraIn", "1"));

                pinfo.Add(defaultIndex);

                // Search for more gps data
                while (data.ContainsKey(string.Format("/gpx/trk/trkseg/trkpt_{0}/lat", index)) && !string.IsNullOrEmpty(data[string.Format("/gpx/trk/trkseg/trkpt_{0}/lat", index)]))
                {
                    timeStamp = DateTime.Parse(data[string.Format("/gpx/trk/trkseg/trkpt_{0}/time", index)], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                    formattedLocalTimestamp = timeStamp.ToString("yyyy-MM-dd,HH:mm:ss,fff", CultureInfo.InvariantCulture);
                    formatteduTCTimestamp = timeStamp.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

                    defaultIndex = new XElement("Index",
                    new XAttribute("no", index),
                    new XElement("TS", formattedLocalTimestamp),
                    new XElement("GPS",
                        new XElement("Latitude", data[string.Format("/gpx/trk/trkseg/trkpt_{0}/lat", index)]),
                        new XElement("Longitude", data[string.Format("/gpx/trk/trkseg/trkpt_{0}/lon", index)]),
                        new XElement("Altitude", data[string.Format("/gpx/trk/trkseg/trkpt_{0}/ele", index)]),
                        new XElement("Own", data[string.Format("/gpx/trk/trkseg/trkpt_{0}/extension/speed", index)]),
                        new XElement("GPS_TS", formatteduTCTimestamp),
                        new XElement("Satelite", data[string.Format("/gpx/trk/trkseg/trkpt_{0}/sat", index)])),
                    new XElement("A-Mute", new XAttribute("bwc", hasAudio ? "0" : "1")),
                    new XElement("CameraIn", "1"));

                    pinfo.Add(defaultIndex);

                    index++;
                }
            }

            return pinfo;
        }

        /// <summary>
        /// Builds the file-information section from device settings, user metadata and the values
        /// set in InitializeRecordingTimes, so it relies on those having run first.
        /// </summary>
        private XElement GenerateXMLmFInfo(IAssetFile videoAsset, Dictionary<string, string> userMetadata, Ion.Services.Core.Common.ISystemService systemService, IServiceManager serviceManager, IArchiveIndex archiveIndex, VideoTimeRange videoTimeRange)
        {
            var splitNumber = GarsavikAssetsHelper.FormatSplitAttribute(SegmentNumber);
            // A missing property yields a null or empty value here, which XElement writes as an
            // empty FOV element.
            var fov = Convert.ToString(serviceManager.GetPropertyDescription("videoinput_1:0.sensor.fov")?.Value);
            var timeZone = systemService.TimeZone;
            var hasAudio = videoTimeRange.HasAudio;
            // Must supply the RecordingAspect, RecordingRes, RecordingBitRate and RecordingFps
            // entries read below for the section to build.
            var cameraSettings = GarsavikAssetsHelper.ExtractMetadataFromAsfFile(archiveIndex, videoTimeRange);
            var loginInfo = new XElement("LoginInfo");
            var systemSettings = new XElement("SystemSettings");

            // Fills the two empty elements from the user metadata by reference before they are
            // placed into F-Info.
            GarsavikAssetsHelper.GenerateUserdata(userMetadata, ref systemSettings, ref loginInfo);

            // PreST, RecST and RecET come from InitializeRecordingTimes. The split attribute uses
            // the same formatted segment number as the AVHash entry, so both File entries refer to
            // the same video file.
            return new XElement("F-Info",
                new XElement("CameraID", systemService.DeviceName),
                new XElement("EventID", EventID),
                new XElement("FileList",
                    new XElement("File",
                    new XAttribute("ch", "1"),
                    new XAttribute("split", splitNumber),
                    new XAttribute("dtype", "w"),
                    new XElement("F-Name", System.IO.Path.GetFileName(videoAsset.Path)),
                    new XElement("EV", "CAM"),
                    new XElement("StopEV", "STOP"),
                    new XElement("PreST", GarsavikAssetsHelper.FormatUtcTimestamp(PreRecordingStart)),
                    new XElement("RecST", GarsavikAssetsHelper.FormatUtcTimestamp(RecordingStart)),
                    new XElement("RecET", GarsavikAssetsHelper.FormatUtcTimestamp(RecordingEnd)),
                    new XElement("RecDR", RecordingDuration.ToString()))),
                loginInfo,
                systemSettings,
                new XElement("TimeSettings",
                    new XElement("TimeZone",
                         new XElement("ShortName", IonTimeZoneInfo.DisplayNameToOlson(timeZone)),
                         new XElement("LongName", timeZone),
                         new XElement("Rule", IonTimeZoneInfo.DisplayNameToPosixExpanded(timeZone))),
                         new XElement("Style",
                            new XAttribute("type", "24H"), "YYYY-MM-DDThh:mm:ss.fffZ")),
                new XElement("StreamSettings",
                    new XElement("CameraIn",
                        new XAttribute("id", "1"),
                        new XElement("Cam-AudioIn", new XAttribute("sw", hasAudio ? "ON" : "OFF"))),
                    new XElement("Aspect",
                        new XAttribute("id", "1"),
                        cameraSettings["RecordingAspect"]),
                    new XElement("Recording",
                        new XAttribute("id", "1"),
                        new XAttribute("resolution", cameraSettings["RecordingRes"]),
                        new XAttribute("bps", cameraSettings["RecordingBitRate"]),
                        new XAttribute("fps", cameraSettings["RecordingFps"]),
                        new XAttribute("audio-bps", "0"),
                        new XAttribute("VideoEncoding", "0"))),
                new XElement("RecordingSettings",
                    new XElement("RecordingMode", "ContStop"),
                    new XElement("StartRecording",
                        new XElement("PowerDisconnection", new XAttribute("sw", "OFF")))),
                new XElement("DeviceInformation", new XElement("S-Unit", "KPH")),
                new XElement("CameraSettings", new XElement("CH",
                    new XAttribute("ch", "1"),
                    new XElement("ImageStabilization", "OFF"),
                    new XElement("FOV", fov))));
        }

        /// <summary>
        /// Uses the same ch, split and dtype attributes as the F-Info File entry, with an empty
        /// Hash-Key.
        /// </summary>
        private XElement GenerateXMLmAVHashTemplate()
        {
            var splitNumber = GarsavikAssetsHelper.FormatSplitAttribute(SegmentNumber);
            return new XElement("AVHash",
                new XElement("HashMethod", "3"),
                new XElement("FileList",
                    new XElement("File",
                    new XAttribute("ch", "1"),
                    new XAttribute("split", splitNumber),
                    new XAttribute("dtype", "w"),
                    new XElement("Hash-Key", ""))));
        }

        /// <summary>
        /// Carries the caller's previous sidecar name and hash key verbatim.
        /// </summary>
        private static XElement GenerateXMLmPrevMETAHash(string previousMetaFileName, string previousMetaHashKey)
        {
            return new XElement("PrevMETAHash",
                new XElement("F-Name", previousMetaFileName),
                new XElement("Hash-Key", previousMetaHashKey));
        }

        private static XElement GenerateXMLmMETAHashTemplate()
        {
            return new XElement("METAHash", new XElement("Hash-Key", ""));
        }

        /// <summary>
        /// Signs the already written XML sidecar at <paramref name="xmlPath"/> in place with the device's
        /// asset-signing certificate, referencing <paramref name="signedVideoFileHash"/>. Returns null (logged)
        /// when no certificate is configured or signing fails, leaving the sidecar unsigned.
        /// </summary>
        private static XmlSidecarSigningResult SignXmlmSidecar(string xmlPath, IUserCertificateManager certManager, ILogger logger, SignedFileHash signedVideoFileHash)
        {
            try
            {
                // The certificate is disposed when this block ends, after signing has finished.
                using (var cert = certManager.GetAssetSigningCert())
                {
                    if (cert is null)
                    {
                        logger.Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Warning, $"GarsavikMetadata::SignXmlmSidecar: No asset signing certificate configured, skipping XML sidecar signing for {xmlPath}.");
                        return null;
                    }

                    // FileShare.None keeps any other reader or writer out while the file is
                    // rewritten in place.
                    using (var xmlStream = new FileStream(xmlPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        var signer = new RsaPrivateKeySignatureProvider(cert);
                        // Waits synchronously on the async signer; GetResult rethrows the original
                        // exception, which the catch below logs and turns into a null result.
                        return XmlSidecarSigningService.SignInPlaceMetaAsync(xmlStream, signer, new[] { signedVideoFileHash }).GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(TraceModule.GarsavikSpanAssetsGenerator, TraceLevel.Error, $"GarsavikMetadata::SignXmlmSidecar: Failed to sign XML sidecar {xmlPath}, continuing without signature: {ex}");
                return null;
            }
        }
    }
}
