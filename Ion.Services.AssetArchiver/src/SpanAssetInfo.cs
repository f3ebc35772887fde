/*
 * Groups the assets of one session and works out the span they cover, the earliest start and the
 * latest end among them, once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Services.AssetArchiver.Common.Assets;
using Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver
{
    /// <see cref="ISpanAssets"/>
    public class SpanAssetInfo : ISpanAssets
    {
        private readonly Guid m_SessionGuid;
        private readonly string m_DisplayName;

        private readonly List<IAsset> m_AllAssets;

        public SpanAssetInfo(Guid sessionGuid, string displayName, List<IAsset> assets)
        {
            m_SessionGuid = sessionGuid;
            m_DisplayName = displayName;

            // The list is kept, not copied: assets added to it later change AllAssets and
            // AssetCount but not the start and end times.
            m_AllAssets = assets ?? new List<IAsset>();
            // With no assets both times are DateTime.MinValue. With assets 09:00–09:30 and
            // 09:15–10:00, StartTimeUtc is 09:00 and EndTimeUtc is 10:00.
            if (m_AllAssets.Count > 0)
            {
                StartTimeUtc = m_AllAssets.Min(a => a.StartDateUtc);
                EndTimeUtc = m_AllAssets.Max(a => a.EndDateUtc);
            }
            else
            {
                StartTimeUtc = DateTime.MinValue;
                EndTimeUtc = DateTime.MinValue;
            }
        }
        
        public IReadOnlyList<IAsset> AllAssets => m_AllAssets;

        public string DisplayName => m_DisplayName;

        public Guid SessionGuid => m_SessionGuid;

        public int AssetCount => m_AllAssets.Count;

        public List<IAsset> GetAssetsWithType(AssetType type)
        {
            return m_AllAssets.Where(a => a.Type == type).ToList();
        }

        public DateTime StartTimeUtc { get; set; }
        public DateTime EndTimeUtc { get; set; }
    }
}
