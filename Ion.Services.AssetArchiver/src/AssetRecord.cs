/*
 * Mutable, storable form of an asset. FromIAssets copies an IAssetFile's values into a record
 * tagged with a session Guid, and ToAssetInfo turns a record back into an AssetInfo, where the
 * session Guid becomes the span Guid. The parameterless constructor and public setters let a
 * record be filled property by property, but only the full constructor adjusts the Kind of the
 * dates.
 */
using System;
using System.Collections.Generic;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver
{
    public class AssetRecord
    {
        public AssetRecord()
        {
            // Starts Relations empty, so a record filled through setters has a non-null dictionary
            // unless a setter assigns null.
            Relations = new Dictionary<AssetRelation, List<Guid>>();
        }

        public AssetRecord(
            Guid assetGuid,
            Guid sessionGuid,
            AssetType type,
            AssetFileFormat format,
            long size,
            string path,
            string displayName,
            DateTime startDateUtc,
            DateTime endDateUtc,
            Dictionary<AssetRelation, List<Guid>> relations,
            AssetProperties properties,
            string sourceId)
        {
            AssetGuid = assetGuid;
            SessionGuid = sessionGuid;
            Type = type;
            Format = format;
            Size = size;
            Path = path;
            DisplayName = displayName;
            // SpecifyKind only relabels the value and does not shift the clock: a Local 10:00
            // becomes 10:00 Utc, so the times passed in need to be in UTC already.
            StartDateUtc = startDateUtc.Kind != DateTimeKind.Utc ? DateTime.SpecifyKind(startDateUtc, DateTimeKind.Utc) : startDateUtc;
            EndDateUtc = endDateUtc.Kind != DateTimeKind.Utc ? DateTime.SpecifyKind(endDateUtc, DateTimeKind.Utc) : endDateUtc;
            Relations = relations ?? new Dictionary<AssetRelation, List<Guid>>();
            Properties = properties;
            SourceId = sourceId;
        }

        public Guid AssetGuid { get; set; }
        public Guid SessionGuid { get; set; }
        public AssetType Type { get; set; }
        public AssetFileFormat Format { get; set; }
        public long Size { get; set; }
        public string Path { get; set; }
        public string DisplayName { get; set; }
        public DateTime StartDateUtc { get; set; }
        public DateTime EndDateUtc { get; set; }

        public AssetProperties Properties { get; set; }

        public Dictionary<AssetRelation, List<Guid>> Relations { get; set; }

        public string SourceId { get; set; }

        /// <summary>
        /// Throws ArgumentNullException on a null asset. The Relations dictionary is passed by
        /// reference, so the record shares it with the source asset.
        /// </summary>
        public static AssetRecord FromIAssets(IAssetFile asset, Guid sessionGuid)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            return new AssetRecord(
                asset.AssetGuid,
                sessionGuid,
                asset.Type,
                asset.Format,
                asset.Size,
                asset.Path,
                asset.DisplayName,
                asset.StartDateUtc,
                asset.EndDateUtc,
                asset.Relations,
                asset.Properties,
                asset.SourceId);
        }

        /// <summary>
        /// The dates pass through unchanged, so a record built by the full constructor yields an
        /// AssetInfo whose dates have Utc kind.
        /// </summary>
        public IAssetFile ToAssetInfo()
        {
            return new AssetInfo(
                AssetGuid,
                SessionGuid,
                Type,
                Format,
                Size,
                Path,
                DisplayName,
                StartDateUtc,
                EndDateUtc,
                Relations,
                Properties,
                SourceId);
        }
    }
}
