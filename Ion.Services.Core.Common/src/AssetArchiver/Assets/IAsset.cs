using System;
using System.Collections.Generic;

namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// An archived asset: identity, kind, time range and links to other assets.
    /// </summary>
    public interface IAsset
    {
        Guid AssetGuid { get; }
        AssetType Type { get; }
        DateTime StartDateUtc { get; }
        DateTime EndDateUtc { get; }
        Dictionary<AssetRelation, List<Guid>> Relations { get; }
    }
}
