/*
 * Describes the expected on-disk layout of a recording session's span and builds the assets that
 * fill it. GarsavikSpanLayout turns a session timeline into one GarsavikSegmentLayout per range
 * that has a file, and each of these carries the event ID and the directory, video and metadata
 * file names derived for it. GarsavikVideoSegment either converts an ASF recording to MP4 and
 * optionally signs it, or wraps an MP4 already on disk. FinalizeName then renames the video and
 * copies its timing from the segment layout. GarsavikSpanMetadata either writes the span-level
 * GENERAL XML that lists each segment's video and metadata files, or wraps such a file already
 * written; it signs the XML only when every metadata sidecar carries a signed hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ion.Common;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Core.Common;
using Mp4Protection.Core.Cryptography;
using Mp4Protection.Core.Models;
using Mp4Protection.Signing.XmlSidecar.Services;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    /// <summary>
    /// Immutable plan of the names and segments for one recording session. Instances come only from
    /// Create, which returns null rather than throwing for unusable sessions.
    /// </summary>
    internal sealed class GarsavikSpanLayout
    {
        /// <summary>
        /// Upper bound on timeline entries. Create rejects a session whose timeline holds more
        /// ranges than this before it builds any segment layout.
        /// </summary>
        private const int MAX_SEGMENT_COUNT = 10000;

        private GarsavikSpanLayout(
            Guid sessionId,
            DateTime sessionStartUtc,
            string spanEventId,
            string spanMetadataFileName,
            IReadOnlyList<GarsavikSegmentLayout> segments)
        {
            SessionId = sessionId;
            SessionStartUtc = sessionStartUtc;
            SpanEventId = spanEventId;
            SpanMetadataFileName = spanMetadataFileName;
            Segments = segments;
        }

        /// <summary>
        /// Returns null when the session is null, has no start time, or has a timeline that is
        /// empty or longer than MAX_SEGMENT_COUNT, so callers must check for null. Segment numbers
        /// are timeline indexes, not positions in Segments: for ranges [a, (no file), c] the
        /// segments get numbers 0 and 2.
        /// </summary>
        public static GarsavikSpanLayout Create(VideoArchiveRecordingSession recordingSession, string serial)
        {
            if (recordingSession == null || !recordingSession.Start.HasValue)
            {
                return null;
            }

            var timeline = recordingSession.Timeline;
            if (timeline.Count == 0 || timeline.Count > MAX_SEGMENT_COUNT)
            {
                return null;
            }

            var sessionStartUtc = recordingSession.Start.Value;
            var segments = new List<GarsavikSegmentLayout>();
            for (var segmentNumber = 0; segmentNumber < timeline.Count; segmentNumber++)
            {
                var range = timeline[segmentNumber];
                // Ranges without a file produce no segment, but the index still advances, which
                // leaves a gap in segment numbering.
                if (string.IsNullOrEmpty(range.File))
                {
                    continue;
                }

                segments.Add(new GarsavikSegmentLayout(range, (uint)segmentNumber, sessionStartUtc, serial));
            }

            // The span-level event ID and metadata name use segment number 0 and the session
            // start, with the suffix "b"; segment metadata names use "m" instead.
            var spanEventId = GarsavikAssetsHelper.GenerateEventID(sessionStartUtc, 0, serial);
            var spanMetadataFileName = GarsavikAssetsHelper.GenerateMetaFileName(sessionStartUtc, 0, spanEventId, "b");
            return new GarsavikSpanLayout(
                recordingSession.SessionId,
                sessionStartUtc,
                spanEventId,
                spanMetadataFileName,
                segments);
        }

        public Guid SessionId { get; }

        public DateTime SessionStartUtc { get; }

        public string SpanEventId { get; }

        public string SpanMetadataFileName { get; }

        public IReadOnlyList<GarsavikSegmentLayout> Segments { get; }

        /// <summary>
        /// Matches the range start by exact DateTime tick equality and returns the first hit, or
        /// null when no segment starts at that exact instant.
        /// </summary>
        public GarsavikSegmentLayout FindSegment(DateTime startTimeUtc)
        {
            return Segments.FirstOrDefault((segment) => segment.StartTimeUtc == startTimeUtc);
        }
    }

    /// <summary>
    /// Names and timing derived for one timeline range. Every value is computed once in the
    /// constructor from the range, its timeline index, the session start and the serial.
    /// </summary>
    internal sealed class GarsavikSegmentLayout
    {
        public GarsavikSegmentLayout(VideoTimeRange range, uint segmentNumber, DateTime sessionStartUtc, string serial)
        {
            Range = range;
            SegmentNumber = segmentNumber;
            EventId = GarsavikAssetsHelper.GenerateEventID(sessionStartUtc, segmentNumber, serial);
            // The per-segment directory is the range file's name without extension, so
            // "rec_001.asf" gives "rec_001". Any directory part of range.File is dropped.
            DirectoryName = Path.GetFileNameWithoutExtension(range.File);
            // The video name is built from range.Start as stored, while the metadata name below
            // converts range.Start to UTC first.
            VideoFileName = GarsavikAssetsHelper.GenerateVideoFileName(EventId, range.Start, segmentNumber);
            MetadataFileName = GarsavikAssetsHelper.GenerateMetaFileName(range.Start.ToUniversalTime(), segmentNumber, EventId, "m");
        }

        public VideoTimeRange Range { get; }

        public uint SegmentNumber { get; }

        public string EventId { get; }

        public string DirectoryName { get; }

        public string VideoFileName { get; }

        public string MetadataFileName { get; }

        public DateTime StartTimeUtc => Range.Start;

        public DateTime EndTimeUtc => Range.End;

        /// <summary>
        /// A segment counts as complete only when both its video file and its metadata file exist
        /// under spanPath/DirectoryName. Their content is not checked.
        /// </summary>
        public bool IsCompleteIn(string spanPath)
        {
            var segmentDirectory = Path.Combine(spanPath, DirectoryName);
            return File.Exists(Path.Combine(segmentDirectory, VideoFileName)) &&
                   File.Exists(Path.Combine(segmentDirectory, MetadataFileName));
        }
    }

    /// <summary>
    /// Span-level XML asset (the GENERAL document) for a session. It is marked unreliable when the
    /// general sidecar was left unsigned because signing was disabled or some segment metadata
    /// lacked a signed hash.
    /// </summary>
    internal sealed class GarsavikSpanMetadata : BaseGarsavikAsset
    {
        /// <summary>
        /// Current file location. It starts as the generated or existing file path and changes only
        /// through Relocate.
        /// </summary>
        private string m_Path;

        /// <summary>
        /// Writes the GENERAL XML into dirPath and takes its size from the written file. Because
        /// GenerateXML reports errors by returning an empty path, this constructor turns that
        /// result into an InvalidOperationException.
        /// </summary>
        internal GarsavikSpanMetadata(
            GarsavikSpanAssetsGeneratorServices services,
            List<GarsavikMetadata> metadataList,
            List<GarsavikVideoSegment> videoSegments,
            Dictionary<string, string> userMetadata,
            GarsavikSpanLayout layout,
            string dirPath,
            DateTime startTime,
            DateTime endTime,
            bool signGeneralSidecar = true)
        {
            EventId = layout.SpanEventId;
            m_Path = GenerateXML(services, metadataList, videoSegments, userMetadata, layout, dirPath,
                signGeneralSidecar, out var generalSigningSkipped);
            GeneralSigningSkipped = generalSigningSkipped;

            if (string.IsNullOrEmpty(m_Path))
            {
                throw new InvalidOperationException($"Failed to generate GARSAVIK m_Metadata XML file.");
            }

            if (GeneralSigningSkipped)
            {
                MarkAsUnreliable();
            }

            StartDateUtc = startTime;
            EndDateUtc = endTime;
            Size = new FileInfo(m_Path).Length;
        }

        /// <summary>
        /// Wraps a GENERAL XML that already exists at spanPath under the layout's span metadata
        /// name, without reading or regenerating it. Passing false for generalSidecarValid marks
        /// the asset unreliable, and FileInfo.Length throws if the file does not exist.
        /// </summary>
        internal GarsavikSpanMetadata(GarsavikSpanLayout layout, string spanPath, DateTime startTime, DateTime endTime,
            bool generalSidecarValid)
        {
            m_Path = System.IO.Path.Combine(spanPath, layout.SpanMetadataFileName);
            GeneralSigningSkipped = !generalSidecarValid;
            EventId = layout.SpanEventId;
            StartDateUtc = startTime;
            EndDateUtc = endTime;
            Size = new FileInfo(m_Path).Length;
            if (GeneralSigningSkipped)
            {
                MarkAsUnreliable();
            }
        }

        public override AssetType Type => AssetType.Session;

        public override AssetFileFormat Format => AssetFileFormat.XmlB;

        /// <summary>
        /// Captured at construction; Relocate does not refresh it.
        /// </summary>
        public override long Size { get; }

        public override string Path => m_Path;

        /// <summary>
        /// File name without extension, or empty when no path is set.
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

        public override DateTime StartDateUtc { get; }

        public override DateTime EndDateUtc { get; }

        public override string SourceId { get; }

        internal string EventId { get; }

        /// <summary>
        /// True when the GENERAL sidecar was left unsigned because signing was disabled or segment
        /// metadata was unsigned. A missing certificate or a signing error inside SignXmlbSidecar
        /// does not set it.
        /// </summary>
        public bool GeneralSigningSkipped { get; }

        public override string ToString()
        {
            return string.Format(
                    "GARSAVIK Span Metadata: Type: {0} / Format: {1} / Size: {2} / Path: {3} / StartDateUtc: {4} / EndDateUtc: {5}",
                    Type, Format, Size, Path, StartDateUtc, EndDateUtc);
        }

        /// <summary>
        /// Only repoints the stored path. No file is moved here, and Size keeps its earlier value.
        /// </summary>
        public void Relocate(string destination)
        {
            m_Path = destination;
        }

        /// <summary>
        /// Builds GENERAL with EVENTINFO, SNAPSHOT, BOOKMARK and USERINFO children, writes it, then
        /// decides whether to sign it. Any exception is logged and yields an empty string; on
        /// success the method returns the full destination path.
        /// </summary>
        private static string GenerateXML(GarsavikSpanAssetsGeneratorServices services, List<GarsavikMetadata> metadataList,
            List<GarsavikVideoSegment> videoSegments, Dictionary<string, string> userMetadata, GarsavikSpanLayout layout,
            string dirPath, bool signGeneralSidecar, out bool generalSigningSkipped)
        {
            generalSigningSkipped = false;
            var eventId = layout.SpanEventId;
            var destFilepath = System.IO.Path.Combine(dirPath, layout.SpanMetadataFileName);

            try
            {
                var document = new XDocument();
                var root = new XElement("GENERAL");
                root.Add(GenerateXMLbEVENTINFO(services.Logger, services.SystemService, metadataList, videoSegments,
                    userMetadata, eventId));
                root.Add(GenerateXMLbSNAPSHOT());
                root.Add(GenerateXMLbBOOKMARK());
                root.Add(GenerateXMLbUSERINFO());
                document.Add(root);

                // UTF-8 without a byte order mark, indented.
                var writerSettings = new XmlWriterSettings
                {
                    Encoding = new System.Text.UTF8Encoding(false),
                    Indent = true
                };

                // The writer is disposed before signing so that the file is flushed and closed.
                // SignXmlbSidecar reopens it with FileShare.None, which would fail while this
                // handle was still open.
                using (var fileWriter = XmlWriter.Create(destFilepath, writerSettings))
                {
                    document.Save(fileWriter);
                }

                // Collects each metadata file's signed content hash and drops nulls. The count
                // comparison below relies on the nulls being removed.
                var metaContentHashes = metadataList.Select(metadata => metadata.SignedMetaContentHash)
                    .Where(hash => hash != null)
                    .ToArray();
                // Signing happens only when it is enabled and every metadata entry has a hash. For
                // example, three metadata files with two hashes give 2 != 3, so signing is skipped
                // and the warning reports 1 unsigned sidecar. With an empty metadata list both
                // counts are 0, so nothing is signed and the span is not marked as skipped.
                if (!signGeneralSidecar || metaContentHashes.Length != metadataList.Count)
                {
                    generalSigningSkipped = true;
                    // The warning is logged only when signing was requested and at least one hash
                    // existed. When signing is disabled, or when no metadata is signed at all, the
                    // skip is silent.
                    if (signGeneralSidecar && metaContentHashes.Length > 0)
                    {
                        services.Logger.Log(TraceModule.TraceModuleNone, TraceLevel.LogLevelWarning,
                            $"GarsavikSpanMetadata::GenerateXML: Skipping GENERAL XML sidecar signing for {destFilepath} " +
                            $"because {metadataList.Count - metaContentHashes.Length} segment META sidecar(s) are unsigned. " +
                            "Span will be marked unreliable.");
                    }
                }
                else if (metaContentHashes.Length > 0)
                {
                    SignXmlbSidecar(destFilepath, services.UserCertificateManager, services.Logger, metaContentHashes);
                }
            }
            catch (Exception e)
            {
                services.Logger.Log(TraceModule.TraceModuleNone, TraceLevel.LogLevelError,
                    $"Error generating a XMLb file: {e}");
                return string.Empty;
            }

            return destFilepath;
        }

        /// <summary>
        /// Builds EVENTINFO from the span event ID, the recorder model and serial from the system
        /// service, and login data taken from userMetadata. Each metadata entry adds a video File
        /// element (ch 1, dtype w) when a video segment with the same number exists, and always
        /// adds a metadata File element (ch 0, dtype m). An empty Hash-Key element comes last.
        /// </summary>
        private static XElement GenerateXMLbEVENTINFO(ILogger logger, ISystemService systemService,
            List<GarsavikMetadata> metadataList, List<GarsavikVideoSegment> videoSegments,
            Dictionary<string, string> userMetadata, string eventId)
        {
            var loginInfo = new XElement("LoginInfo");
            var systemSettings = new XElement("SystemSettings");
            // GenerateUserdata fills loginInfo and systemSettings from userMetadata through ref.
            GarsavikAssetsHelper.GenerateUserdata(userMetadata, ref systemSettings, ref loginInfo);

            var eventInfo = new XElement("EVENTINFO",
                new XElement("EventID", eventId),
                new XElement("Recorder",
                    new XAttribute("model", systemService.Model),
                    new XAttribute("serial", systemService.SerialNum)),
                loginInfo);

            // With no metadata, EVENTINFO gets no FileList at all, only the empty Hash-Key.
            if (metadataList.Count == 0)
            {
                eventInfo.Add(new XElement("Hash-Key", ""));
                return eventInfo;
            }

            var fileList = new XElement("FileList");
            foreach (var metadata in metadataList)
            {
                var split = GarsavikAssetsHelper.FormatSplitAttribute(metadata.SegmentNumber);
                // Video and metadata are paired by SegmentNumber, which can have gaps, so the
                // lookup is by value rather than by list position.
                var videoSegment = videoSegments.Find((segment) => segment.SegmentNumber == metadata.SegmentNumber);
                // A missing video is logged and its File element is left out, but the metadata
                // File element below is still written.
                if (videoSegment == null)
                {
                    logger.Log(TraceModule.TraceModuleNone, TraceLevel.LogLevelError,
                        "GarsavikSpanMetadata::GenerateXMLbEVENTINFO: missing video segment for split " + split +
                        " and metadata file " + metadata.Path);
                }
                else
                {
                    fileList.Add(new XElement("File",
                        new XAttribute("ch", "1"),
                        new XAttribute("split", split),
                        new XAttribute("dtype", "w"),
                        new XAttribute("size", videoSegment.Size.ToString()),
                        new XElement("F-Name", System.IO.Path.GetFileName(videoSegment.Path)),
                        new XElement("EV", "CAM"),
                        new XElement("StopEV", "STOP"),
                        new XElement("PreST", GarsavikAssetsHelper.FormatUtcTimestamp(metadata.PreRecordingStart)),
                        new XElement("RecST", GarsavikAssetsHelper.FormatUtcTimestamp(metadata.RecordingStart)),
                        new XElement("RecET", GarsavikAssetsHelper.FormatUtcTimestamp(metadata.RecordingEnd)),
                        new XElement("RecDR", metadata.RecordingDuration)));
                }

                fileList.Add(new XElement("File",
                    new XAttribute("ch", "0"),
                    new XAttribute("split", split),
                    new XAttribute("dtype", "m"),
                    new XAttribute("size", metadata.Size.ToString()),
                    new XElement("F-Name", System.IO.Path.GetFileName(metadata.Path))));
            }

            eventInfo.Add(fileList);
            eventInfo.Add(new XElement("Hash-Key", ""));
            return eventInfo;
        }

        /// <summary>
        /// Signs the written GENERAL file in place with the asset signing certificate and embeds
        /// the segment metadata hashes. A missing certificate or any exception is logged and not
        /// rethrown, so the file stays unsigned and the caller is not told.
        /// </summary>
        private static void SignXmlbSidecar(string xmlPath, Ion.Common.IUserCertificateManager certManager,
            ILogger logger, IReadOnlyCollection<SignedFileHash> metaContentHashes)
        {
            try
            {
                // The certificate is disposed when signing ends.
                using (var cert = certManager.GetAssetSigningCert())
                {
                    if (cert == null)
                    {
                        logger.Log(TraceModule.TraceModuleNone, TraceLevel.LogLevelWarning,
                            "GarsavikSpanMetadata::SignXmlbSidecar: No asset signing certificate configured, skipping XML sidecar signing for " +
                            xmlPath + ".");
                        return;
                    }

                    // The file is opened for read/write with no sharing because the signer
                    // rewrites it through this stream.
                    using (var stream = new FileStream(xmlPath, FileMode.Open, FileAccess.ReadWrite,
                        FileShare.None))
                    {
                        var signer = new RsaPrivateKeySignatureProvider(cert);
                        // Blocks on the asynchronous signer until it finishes.
                        XmlSidecarSigningService.SignInPlaceGeneralAsync(stream, signer, metaContentHashes)
                            .GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception e)
            {
                logger.Log(TraceModule.TraceModuleNone, TraceLevel.LogLevelError,
                    $"GarsavikSpanMetadata::SignXmlbSidecar: Failed to sign XML sidecar {xmlPath}, continuing without signature: {e}");
            }
        }

        private static XElement GenerateXMLbSNAPSHOT()
        {
            return new XElement("SNAPSHOT");
        }

        private static XElement GenerateXMLbBOOKMARK()
        {
            return new XElement("BOOKMARK");
        }

        private static XElement GenerateXMLbUSERINFO()
        {
            return new XElement("USERINFO");
        }
    }

    /// <summary>
    /// MP4 video asset for one segment. After the ASF constructor, FinalizeName must still be
    /// called; until then the start time, end time and segment number hold default values and
    /// SignedFileHash is null.
    /// </summary>
    internal sealed class GarsavikVideoSegment : BaseGarsavikAsset
    {
        private Ion.Services.Media.Recorder.Mp4Converter.Mp4File m_File;
        private SignedFileHash m_SignedFileHash;
        private string m_SignatureHash;
        private DateTime m_StartTimeUtc;
        private DateTime m_EndTimeUtc;
        private uint m_SegmentNumber;

        /// <summary>
        /// Converts one ASF file into destDirectory, names the result after directoryName plus
        /// .mp4, and signs it when sign is true. A disabled or failed signature marks the asset
        /// unreliable and leaves m_SignatureHash empty. A null conversion result throws
        /// InvalidOperationException, and ValidationReport stays null on this path.
        /// </summary>
        public GarsavikVideoSegment(string asfFilePath, string directoryName, string destDirectory, bool sign)
        {
            var mp4File = Ion.Services.Media.Recorder.Mp4Converter.ConvertMp4FileFromAsfFiles(
                new[] { asfFilePath }, destDirectory) ?? throw new InvalidOperationException();

            mp4File.Rename(directoryName + ".mp4");

            if (!sign || !GarsavikMp4Signer.TrySign(mp4File.Path, out m_SignatureHash))
            {
                MarkAsUnreliable();
            }

            m_File = new Ion.Services.Media.Recorder.Mp4Converter.Mp4File(mp4File.Path);
        }

        /// <summary>
        /// Reloads a segment that is already in the span directory, at
        /// spanPath/DirectoryName/VideoFileName.
        /// </summary>
        public GarsavikVideoSegment(GarsavikSegmentLayout layout, string spanPath)
            : this(System.IO.Path.Combine(spanPath, layout.DirectoryName, layout.VideoFileName), layout)
        {
        }

        /// <summary>
        /// Wraps an existing MP4 without converting or signing it, so m_SignatureHash stays unset
        /// and SignedFileHash is always null. A null validation report marks the asset unreliable.
        /// FinalizeName already runs here, so no separate call is needed.
        /// </summary>
        internal GarsavikVideoSegment(string mp4Path, GarsavikSegmentLayout layout)
        {
            m_File = new Ion.Services.Media.Recorder.Mp4Converter.Mp4File(mp4Path);
            ValidationReport = GarsavikAssetsValidator.ValidateMp4(mp4Path);
            if (ValidationReport == null)
            {
                MarkAsUnreliable();
            }

            FinalizeName(layout);
        }

        public override string ToString()
        {
            return string.Format(
                    "GARSAVIK VideoEvidence: Type: {0} / Format: {1} / Size: {2} / Path: {3} / StartDateUtc: {4} / EndDateUtc: {5} / SegmentNumber: {6}",
                    Type, Format, Size, Path, StartDateUtc, EndDateUtc, SegmentNumber);
        }

        /// <summary>
        /// Replaces the file wrapper with one at destination; nothing is moved here.
        /// </summary>
        public void Relocate(string destination)
        {
            m_File = new Ion.Services.Media.Recorder.Mp4Converter.Mp4File(destination);
        }

        /// <summary>
        /// Aligns the file name and timing with the layout. The rename is skipped when the name
        /// already matches ignoring case, so a converted "rec_001.mp4" is renamed but a reloaded
        /// file already named VideoFileName is not. The signed hash is keyed by
        /// layout.VideoFileName, the name the file carries once this method has run.
        /// </summary>
        public void FinalizeName(GarsavikSegmentLayout layout)
        {
            if (!string.Equals(System.IO.Path.GetFileName(m_File.Path), layout.VideoFileName, StringComparison.OrdinalIgnoreCase))
            {
                m_File.Rename(layout.VideoFileName);
            }

            m_SignedFileHash = string.IsNullOrEmpty(m_SignatureHash)
                ? null
                : new SignedFileHash(layout.VideoFileName, m_SignatureHash);
            m_StartTimeUtc = layout.StartTimeUtc;
            m_EndTimeUtc = layout.EndTimeUtc;
            m_SegmentNumber = layout.SegmentNumber;
        }

        public override AssetType Type => AssetType.Video;

        public override AssetFileFormat Format => AssetFileFormat.Mp4;

        /// <summary>
        /// Read from the file wrapper on each access, unlike the span metadata's fixed Size.
        /// </summary>
        public override long Size => m_File.FileLength;

        public override string Path => m_File.Path;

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

        public override DateTime StartDateUtc => m_StartTimeUtc;

        public override DateTime EndDateUtc => m_EndTimeUtc;

        public uint SegmentNumber => m_SegmentNumber;

        public SignedFileHash SignedFileHash => m_SignedFileHash;

        public override string SourceId => string.Empty;

        /// <summary>
        /// Set only by the constructor that wraps an existing MP4; it is null for converted
        /// segments.
        /// </summary>
        internal Mp4Protection.Validation.Models.ValidationReport ValidationReport { get; }
    }
}
