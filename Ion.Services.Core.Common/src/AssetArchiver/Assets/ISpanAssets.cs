using System;
using System.Collections.Generic;

namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// The assets of one span (recording session).
    /// </summary>
    public interface ISpanAssets
    {
        Guid SessionGuid { get; }
        string DisplayName { get; }
        IReadOnlyList<IAsset> AllAssets { get; }
        int AssetCount { get; }
        DateTime StartTimeUtc { get; }
        DateTime EndTimeUtc { get; }
    }
}
