namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Unique ids of the in-memory configurations of the data objects that are not stored
    /// (DataObject gives its own memory configurations the id 0).
    /// </summary>
    internal static class ConfigurationElement
    {
        public const int ALL = 0;
    }
}
