namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The values follow declaration order, so add new ones only at the end.
    /// </summary>
    public enum MetadataSourceStatus
    {
        // Metadata Source ready with some data available
        Ready,

        // Metadata Source ready but without available data
        NoData,

        // Metadata Source not ready
        Disconnected
    }
}
