/*
 * Holds one asset's metadata as an immutable IAssetFile: every value is passed to the constructor,
 * stored in a readonly field and returned unchanged by a getter. AssetRecord.ToAssetInfo builds
 * instances from stored records and passes the record's session Guid as the span Guid. Dates are
 * stored as given, with no change to their Kind.
 */
using System;
using System.Collections.Generic;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver
{
    /// <see cref="IAssetFile"/>
    public class AssetInfo : IAssetFile
    {
        private readonly Guid m_AssetGuid;
        private readonly AssetType m_Type;
        private readonly AssetFileFormat m_Format;
        private readonly long m_Size;
        private readonly string m_Path;
        private readonly string m_DisplayName;
        private readonly DateTime m_StartDateUtc;
        private readonly DateTime m_EndDateUtc;
        /// <summary>
        /// Readonly only fixes the reference. The dictionary and its lists stay mutable and are the
        /// same objects the caller passed in, so edits made through Relations also reach the
        /// caller's data.
        /// </summary>
        private readonly Dictionary<AssetRelation, List<Guid>> m_Relations;
        private readonly AssetProperties m_Properties;
        private readonly Guid m_SpanGuid;
        private readonly string m_SourceId;

        public AssetInfo(
            Guid assetGuid,
            Guid spanGuid,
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
            m_AssetGuid = assetGuid;
            m_SpanGuid = spanGuid;
            m_Type = type;
            m_Format = format;
            m_Size = size;
            m_Path = path;
            m_DisplayName = displayName;
            m_StartDateUtc = startDateUtc;
            m_EndDateUtc = endDateUtc;
            // A null relations argument becomes an empty dictionary, so Relations is never null
            // and callers can look up keys without a null check.
            m_Relations = relations ?? new Dictionary<AssetRelation, List<Guid>>();
            m_Properties = properties;
            m_SourceId = sourceId;
        }

        public Guid AssetGuid => m_AssetGuid;
        public Guid SpanGuid => m_SpanGuid;
        public AssetType Type => m_Type;
        public AssetFileFormat Format => m_Format;
        public long Size => m_Size;
        public string Path => m_Path;
        public string DisplayName => m_DisplayName;
        public DateTime StartDateUtc => m_StartDateUtc;
        public DateTime EndDateUtc => m_EndDateUtc;

        public AssetProperties Properties => m_Properties;

        public Dictionary<AssetRelation, List<Guid>> Relations => m_Relations;

        public string SourceId => m_SourceId;
    }
}
