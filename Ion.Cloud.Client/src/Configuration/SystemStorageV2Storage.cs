/*
 * Plain storage record that holds raw values instead of ConfigurationParam wrappers; the strings
 * start empty rather than null, and the sizes are unsigned.
 */
namespace Ion.Cloud.Client.Configuration
{
    public sealed class SystemStorageV2Storage
    {
        public string StorageId { get; set; } = "";
        public string Name { get; set; } = "";
        public ulong TotalSize { get; set; }
        public ulong UsedSize { get; set; }
    }
}
