/*
 * Kinds of change reported for a USB network adapter, with Unknown as the default value 0.
 */
namespace Ion.Services.Core
{
    public enum UsbNetworkAdapterEventTopic
    {
        Unknown,
        Created,
        Modified,
        Deleted
    }
}
