namespace Services.AssetArchiver.Common.Assets
{
    /// <summary>
    /// A collection of assets built by an asset generator. Its callers import it from this
    /// namespace, which has no Ion prefix.
    /// </summary>
    public interface IAssetCollection
    {
    }
}
