namespace Ion.Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// Kind of link from an asset to other assets, keyed by asset GUID in <see cref="IAsset.Relations"/>.
    /// </summary>
    public enum AssetRelation
    {
        /// <summary>
        /// Assets that belong together, e.g. a media file and its metadata, each naming the other.
        /// </summary>
        Links,

        /// <summary>
        /// Assets this asset is a child of.
        /// </summary>
        ChildOf,

        /// <summary>
        /// Assets this asset is the parent of.
        /// </summary>
        ParentOf,

        /// <summary>
        /// The event the asset was recorded for.
        /// </summary>
        EVENTID
    }
}
