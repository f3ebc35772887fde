using System;

namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// Flags describing an archived asset.
    /// </summary>
    [Flags]
    public enum AssetProperties
    {
        None = 0,

        /// <summary>
        /// The asset could not be fully validated (e.g. its signature was not checked).
        /// </summary>
        Unreliable = 1
    }
}
