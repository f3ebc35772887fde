namespace Ion.Services.AssetArchiver.Common.Archive
{
    /// <summary>
    /// Query role of the asset archive index; the queries are declared by the index itself.
    /// </summary>
    public interface IAssetArchiveIndexLookup
    {
    }
}
