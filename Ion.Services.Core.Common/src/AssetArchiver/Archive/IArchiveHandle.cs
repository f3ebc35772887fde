namespace Ion.Services.AssetArchiver.Common.Archive
{
    /// <summary>
    /// Handle an asset archive hands to the generator that fills it.
    /// </summary>
    public interface IArchiveHandle
    {
    }
}
