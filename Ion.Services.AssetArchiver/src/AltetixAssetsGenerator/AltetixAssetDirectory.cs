/*
 * Writes and reads small JSON sidecar files that describe recorded media, with one sidecar per
 * video segment, per image snapshot, and per session. The Create methods serialize a Metadata
 * record into a "*.metadata" file named after an ID, then measure the written file. They wrap it
 * in an AltetixFileAsset, and for segments and snapshots they pair it through CreatePair with the
 * media file at the recorded local path when that file exists. TryReadStoredAsset does the
 * reverse: it rebuilds the same StoredAsset from a directory holding exactly one sidecar.
 * UpdateVideoMetadata rewrites an existing segment sidecar in place. All reads and writes share
 * one set of JSON options, so names written are the names expected back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

using Ion.Framework.Helpers;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
    internal static class AltetixAssetDirectory
    {
        /// <summary>
        /// IncludeFields is needed because Metadata and Sim expose public fields, not properties;
        /// without it those fields would be neither written nor read. The camel-case policy applies
        /// in both directions, so for example SpanId is written as "spanId" and is only matched
        /// under that name on read.
        /// </summary>
        private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions()
        {
            IncludeFields = true,
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        };

        /// <summary>
        /// Groups one sidecar with the media file it describes, if that file was found, plus the
        /// directory and session it belongs to.
        /// </summary>
        internal sealed class StoredAsset
        {
            public StoredAsset(string directoryPath, Guid sessionId, string sourcePath, IAssetFile metadata, IAssetFile? source)
            {
                DirectoryPath = directoryPath;
                SessionId = sessionId;
                // Stored as a full path with trailing separators removed, so paths that differ
                // only in those respects compare equal.
                SourcePath = NormalizePath(sourcePath);
                Metadata = metadata;
                Source = source;
            }

            public string DirectoryPath { get; }
            public Guid SessionId { get; }
            public string SourcePath { get; }
            public IAssetFile Metadata { get; }
            public IAssetFile? Source { get; }
            /// <summary>
            /// Either side can decide the kind, so a pair whose media file is absent is still
            /// classified from its sidecar type alone.
            /// </summary>
            public bool IsVideo => Metadata is { Type: AssetType.VideoMetadata } || Source is { Type: AssetType.Video };
            public bool IsSnapshot => Metadata is { Type: AssetType.ImageMetadata } || Source is { Type: AssetType.Image };

            /// <summary>
            /// Yields the sidecar first, then the media file only when Source is non-null.
            /// </summary>
            public IEnumerable<IAssetFile> Assets => new[] { Metadata, Source }.Where(asset => asset is not null)!;
        }

        /// <summary>
        /// Writes the sidecar for one MP4 segment and returns it paired with the segment file when
        /// that file exists at sourcePath. The sidecar's asset and source IDs link it to the
        /// segment by GUID.
        /// </summary>
        internal static StoredAsset? CreateSegmentMetadata(
            Guid metadataId,
            Guid sourceId,
            string input,
            string sourcePath,
            DateTime startTimeUtc,
            DateTime endTimeUtc,
            Guid sessionId,
            string directoryPath,
            string wearerId,
            string serialNumber,
            string macAddress,
            string lensId,
            double latitude,
            double longitude,
            List<Ion.Framework.Android.SimStatus>? sims,
            bool hasAudio)
        {
            // The file name is the sidecar's own asset ID; TryReadStoredAsset later rejects a
            // sidecar whose name does not match its AssetId.
            var path = Path.Combine(directoryPath, $"{metadataId}.metadata");
            // A null sims list is written as null rather than an empty list; Video is always true
            // here and Audio follows hasAudio.
            WriteAtomically(path, new Metadata
            {
                SchemaVersion = "1.0",
                AssetId = metadataId.ToString(),
                AssetSourceId = sourceId.ToString(),
                SourceId = input,
                LocalPath = sourcePath,
                StartedAt = FormatTimestamp(startTimeUtc),
                EndedAt = FormatTimestamp(endTimeUtc),
                SpanId = sessionId.ToString(),
                MediaType = "video/mp4",
                Type = "video",
                WearerId = wearerId,
                SerialNumber = serialNumber,
                MacAddress = macAddress,
                LensId = lensId,
                Lat = latitude,
                Long = longitude,
                Sims = sims?.Select(sim => new Sim { IMEI = sim.Imei, ICCID = sim.SimNumber }).ToList(),
                Audio = hasAudio,
                Video = true,
            });

            // The size is taken after the write, so it reflects the serialized JSON actually on
            // disk.
            return CreatePair(new AltetixFileAsset(
                metadataId,
                AssetType.VideoMetadata,
                AssetFileFormat.Json,
                path,
                new FileInfo(path).Length,
                input,
                startTimeUtc,
                endTimeUtc,
                sessionId,
                sourceId.ToString(),
                sourcePath), sourceId);
        }

        /// <summary>
        /// Same as the segment variant but for a single JPEG: start and end are both set to the one
        /// timestamp, and Audio and Video keep their default false.
        /// </summary>
        internal static StoredAsset? CreateSnapshotMetadata(
            Guid metadataId,
            Guid sourceId,
            string input,
            string sourcePath,
            DateTime timestampUtc,
            Guid sessionId,
            string directoryPath,
            string wearerId,
            string serialNumber,
            string macAddress,
            string lensId,
            double latitude,
            double longitude,
            List<Ion.Framework.Android.SimStatus>? sims)
        {
            var path = Path.Combine(directoryPath, $"{metadataId}.metadata");
            WriteAtomically(path, new Metadata
            {
                SchemaVersion = "1.0",
                AssetId = metadataId.ToString(),
                AssetSourceId = sourceId.ToString(),
                SourceId = input,
                LocalPath = sourcePath,
                StartedAt = FormatTimestamp(timestampUtc),
                EndedAt = FormatTimestamp(timestampUtc),
                SpanId = sessionId.ToString(),
                MediaType = "image/jpeg",
                Type = "image",
                WearerId = wearerId,
                SerialNumber = serialNumber,
                MacAddress = macAddress,
                LensId = lensId,
                Lat = latitude,
                Long = longitude,
                Sims = sims?.Select(sim => new Sim { IMEI = sim.Imei, ICCID = sim.SimNumber }).ToList(),
            });

            return CreatePair(new AltetixFileAsset(
                metadataId,
                AssetType.ImageMetadata,
                AssetFileFormat.Json,
                path,
                new FileInfo(path).Length,
                input,
                timestampUtc,
                timestampUtc,
                sessionId,
                sourceId.ToString(),
                sourcePath), sourceId);
        }

        /// <summary>
        /// Builds the session-level sidecar that lists every source and metadata asset of the
        /// session by GUID, spanning the earliest start to the latest end among them.
        /// </summary>
        internal static AltetixFileAsset CreateSpanMetadata(
            Guid sessionId,
            string sourceId,
            IEnumerable<IAssetFile> sessionAssets,
            string directoryPath)
        {
            // Existing session sidecars are excluded so the new one never lists itself or an older
            // session record; ordering by GUID keeps the ID lists stable between runs.
            var assets = sessionAssets
                .Where(asset => asset.Type != AssetType.Metadata)
                .OrderBy(asset => asset.AssetGuid)
                .ToList();
            // Min and Max throw InvalidOperationException when no non-Metadata asset remains, so
            // callers must pass at least one.
            var startTimeUtc = assets.Min(asset => asset.StartDateUtc);
            var endTimeUtc = assets.Max(asset => asset.EndDateUtc);
            // Video, Image and LogFile types count as sources; VideoMetadata, Log and
            // ImageMetadata count as metadata; any other type appears in neither list.
            var assetSourceIds = assets
                .Where(asset => asset.Type is AssetType.Video or AssetType.Image or AssetType.LogFile)
                .Select(asset => asset.AssetGuid.ToString())
                .ToList();
            var assetMetadataIds = assets
                .Where(asset => asset.Type is AssetType.VideoMetadata or AssetType.Log or AssetType.ImageMetadata)
                .Select(asset => asset.AssetGuid.ToString())
                .ToList();

            // Named after the session ID, with AssetId also set to the session ID, which is the
            // equality TryReadStoredAsset requires for type "metadata".
            var path = Path.Combine(directoryPath, $"{sessionId}.metadata");
            WriteAtomically(path, new Metadata
            {
                SchemaVersion = "1.0",
                Type = "metadata",
                SpanId = sessionId.ToString(),
                AssetId = sessionId.ToString(),
                SourceId = sourceId,
                AssetSourceIds = assetSourceIds,
                AssetMetadataIds = assetMetadataIds,
                StartedAt = startTimeUtc.ToString("o"),
                EndedAt = endTimeUtc.ToString("o"),
                LocalPath = path,
            });

            // Returned directly instead of through CreatePair, since a session sidecar has no
            // single media file; the link lists are passed in place of a source ID and local path.
            return new AltetixFileAsset(
                sessionId,
                AssetType.Metadata,
                AssetFileFormat.Json,
                path,
                new FileInfo(path).Length,
                sourceId,
                startTimeUtc,
                endTimeUtc,
                sessionId,
                null,
                null,
                assetSourceIds,
                assetMetadataIds);
        }

        /// <summary>
        /// Returns false with a message for every rejected directory and never lets an exception
        /// escape. Any I/O, JSON or date-parse failure becomes the exception's message.
        /// </summary>
        internal static bool TryReadStoredAsset(string directoryPath, out StoredAsset? storedAsset, out string? error)
        {
            storedAsset = null;
            error = null;

            try
            {
                // Ordering only makes the enumeration deterministic; zero or several sidecars are
                // rejected alike.
                var metadataPaths = Directory.EnumerateFiles(directoryPath, "*.metadata")
                    .OrderBy(path => path)
                    .ToArray();
                if (metadataPaths.Length != 1)
                {
                    error = "The directory does not contain exactly one metadata file.";
                    return false;
                }

                var path = metadataPaths[0];
                var metadata = Read<Metadata>(path);
                // Both IDs must be non-empty GUIDs, and the file name must equal the AssetId plus
                // ".metadata", ignoring case.
                if (metadata is null ||
                    !Guid.TryParse(metadata.AssetId, out var metadataId) || metadataId == Guid.Empty ||
                    !Guid.TryParse(metadata.SpanId, out var sessionId) || sessionId == Guid.Empty ||
                    !string.Equals(Path.GetFileName(path), $"{metadataId}.metadata", StringComparison.OrdinalIgnoreCase))
                {
                    error = "The metadata has an invalid asset or session ID.";
                    return false;
                }

                var metadataSessionId = sessionId;
                var metadataSize = new FileInfo(path).Length;
                var isVideo = string.Equals(metadata.Type, "video", StringComparison.OrdinalIgnoreCase);
                // A "video" or "image" sidecar whose AssetSourceId is not a GUID skips this
                // branch. It then fails the "metadata" check below and is reported as unsupported.
                if ((isVideo || string.Equals(metadata.Type, "image", StringComparison.OrdinalIgnoreCase)) &&
                    Guid.TryParse(metadata.AssetSourceId, out var sourceId))
                {
                    if (sourceId == Guid.Empty || string.IsNullOrEmpty(metadata.LocalPath) || string.IsNullOrEmpty(metadata.SourceId))
                    {
                        error = "The metadata does not contain a source path and source ID.";
                        return false;
                    }

                    var startTimeUtc = ParseUtc(metadata.StartedAt);
                    // Images carry a single moment, so EndedAt is ignored and the end equals the
                    // start.
                    var endTimeUtc = isVideo ? ParseUtc(metadata.EndedAt) : startTimeUtc;
                    var metadataFile = new AltetixFileAsset(
                        metadataId,
                        isVideo ? AssetType.VideoMetadata : AssetType.ImageMetadata,
                        AssetFileFormat.Json,
                        path,
                        metadataSize,
                        metadata.SourceId,
                        startTimeUtc,
                        endTimeUtc,
                        metadataSessionId,
                        metadata.AssetSourceId,
                        metadata.LocalPath);
                    storedAsset = CreatePair(metadataFile, sourceId);
                    return true;
                }

                // A session sidecar is accepted only if its AssetId equals its SpanId and it names
                // a source.
                if (string.Equals(metadata.Type, "metadata", StringComparison.OrdinalIgnoreCase))
                {
                    if (metadataId != metadataSessionId || string.IsNullOrEmpty(metadata.SourceId))
                    {
                        error = "The session metadata does not match its session.";
                        return false;
                    }

                    // There is no media file, so the sidecar path itself becomes the pair's
                    // SourcePath and Source stays null.
                    storedAsset = new StoredAsset(
                        directoryPath,
                        metadataSessionId,
                        path,
                        new AltetixFileAsset(
                            metadataId,
                            AssetType.Metadata,
                            AssetFileFormat.Json,
                            path,
                            metadataSize,
                            metadata.SourceId,
                            ParseUtc(metadata.StartedAt),
                            ParseUtc(metadata.EndedAt),
                            metadataSessionId,
                            null,
                            null,
                            metadata.AssetSourceIds,
                            metadata.AssetMetadataIds),
                        null);
                    return true;
                }

                error = "The metadata type is unsupported.";
                return false;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Field-based shape of the sidecar JSON; fields not set by a writer keep their defaults
        /// (null, 0 or false) and are still serialized.
        /// </summary>
        private sealed class Metadata
        {
            public string? SchemaVersion;
            public string? Type;
            public string? SpanId;
            public string? AssetId;
            public string? AssetSourceId;
            public string? SourceId;
            public string? LocalPath;
            public List<string>? AssetSourceIds;
            public List<string>? AssetMetadataIds;
            public string? StartedAt;
            public string? EndedAt;
            public string? MediaType;
            public string? WearerId;
            public string? SerialNumber;
            public string? MacAddress;
            public string? LensId;
            public double Lat;
            public double Long;
            public List<Sim>? Sims;
            public bool Audio;
            public bool Video;
        }

        private sealed class Sim
        {
            public string? IMEI;
            public string? ICCID;
        }

        /// <summary>
        /// Deserializes the whole file with the shared options; a file containing JSON null yields
        /// null.
        /// </summary>
        private static T? Read<T>(string path)
        {
            TransactedFile.Exists(path);
            return System.Text.Json.JsonSerializer.Deserialize<T>(File.ReadAllText(path), s_JsonOptions);
        }

        /// <summary>
        /// Looks for the media file at the sidecar's LocalPath and, when it exists, builds a
        /// Video/Mp4 or Image/Jpg asset from the sidecar's IDs and times. The asset type follows
        /// only whether the sidecar is VideoMetadata.
        /// </summary>
        private static StoredAsset CreatePair(AltetixFileAsset metadata, Guid sourceId)
        {
            var isVideo = metadata.Type == AssetType.VideoMetadata;
            var sourceFile = File.Exists(metadata.LocalPath)
                ? new AltetixFileAsset(
                    sourceId,
                    isVideo ? AssetType.Video : AssetType.Image,
                    isVideo ? AssetFileFormat.Mp4 : AssetFileFormat.Jpg,
                    metadata.LocalPath,
                    new FileInfo(metadata.LocalPath).Length,
                    metadata.SourceId,
                    metadata.StartDateUtc,
                    metadata.EndDateUtc,
                    metadata.SpanGuid)
                : null;

            // Links are added in both directions, only when the media file was found; a missing
            // file leaves the sidecar unlinked.
            if (sourceFile is not null)
            {
                metadata.AddLinks(new List<Guid> { sourceId });
                sourceFile.AddLinks(new List<Guid> { metadata.AssetGuid });
            }

            // The pair's directory is the folder holding the sidecar, not the folder of the media
            // file.
            return new StoredAsset(
                Path.GetDirectoryName(metadata.Path)!,
                metadata.SpanGuid,
                metadata.LocalPath,
                metadata,
                sourceFile);
        }

        /// <summary>
        /// Reloads the existing segment sidecar, replaces only its source ID and start and end
        /// times, and writes it back under the same name. All other fields, including AssetSourceId
        /// and LocalPath, are preserved.
        /// </summary>
        internal static StoredAsset UpdateVideoMetadata(StoredAsset asset, string input, DateTime startTimeUtc, DateTime endTimeUtc)
        {
            // Assumes the file deserializes to an object; a null result throws on the next line.
            var metadata = Read<Metadata>(asset.Metadata.Path)!;
            metadata.SourceId = input;
            metadata.StartedAt = FormatTimestamp(startTimeUtc);
            metadata.EndedAt = FormatTimestamp(endTimeUtc);
            WriteAtomically(asset.Metadata.Path, metadata);

            // Guid.Parse throws if the stored AssetSourceId is missing or not a GUID; otherwise
            // the result is re-paired exactly as at creation.
            return CreatePair(new AltetixFileAsset(
                asset.Metadata.AssetGuid,
                AssetType.VideoMetadata,
                AssetFileFormat.Json,
                asset.Metadata.Path,
                new FileInfo(asset.Metadata.Path).Length,
                input,
                startTimeUtc,
                endTimeUtc,
                asset.SessionId,
                metadata.AssetSourceId,
                metadata.LocalPath), Guid.Parse(metadata.AssetSourceId!));
        }

        /// <summary>
        /// The round-trip "o" format keeps the DateTime kind: a Utc value ends in "Z", a Local
        /// value carries an offset and an Unspecified value has neither.
        /// </summary>
        private static string FormatTimestamp(DateTime timestamp)
        {
            return timestamp.ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// AssumeUniversal treats text without an offset as UTC, and AdjustToUniversal converts
        /// text with an offset to UTC, so the result always has Kind Utc. A null value throws.
        /// </summary>
        private static DateTime ParseUtc(string? value)
        {
            return DateTime.Parse(
                value!,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        /// <summary>
        /// Null or empty input returns empty instead of reaching GetFullPath, which would throw.
        /// Relative paths resolve against the current directory, and a trailing separator such as
        /// "clips/a/" is dropped.
        /// </summary>
        internal static string NormalizePath(string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : Path.GetFullPath(path).TrimEnd(
                Path.DirectorySeparatorChar,
                Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Serializes the value to one string and writes it as UTF-8 without a byte-order mark,
        /// through a stream opened by TransactedFile with CreateAlways, so an existing file is
        /// replaced. Disposing the writer at the end of the method flushes and closes that stream.
        /// </summary>
        private static void WriteAtomically<T>(string path, T value)
        {
            using var writer = new StreamWriter(
                TransactedFile.CreateFileStream(path, TransactedFile.CreationOption.CreateAlways),
                new UTF8Encoding(false));
            writer.Write(System.Text.Json.JsonSerializer.Serialize(value, s_JsonOptions));
        }
    }
}
